using UnityEngine;
using UnityEngine.UI;

public class UIWindowStoreMercenary : MonoBehaviour
{
	public Text textPrice;

	private UIStoreMenu uiStoreMenu;
	private SfxUIController sfxUIController;
	private int mercenaryIndex;

	public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController, int mercenaryIndex)
	{
		this.uiStoreMenu = uiStoreMenu;
		this.sfxUIController = sfxUIController;
		this.mercenaryIndex = mercenaryIndex;
		UIStoreMenu.IsSubWindowOpen = true;
		textPrice.text = ConfigPrefsController.storePriceMercenary[mercenaryIndex].ToString("###,###,##0");
	}

	public void ButtonAccept()
	{
		sfxUIController.PlaySound(SfxUI.ClickDefault);
		Close();
		uiStoreMenu.BuyMercenary(mercenaryIndex);
	}

	public void ButtonCancel()
	{
		sfxUIController.PlaySound(SfxUI.ClickClose);
		Close();
	}

	private void Close()
	{
		UIStoreMenu.IsSubWindowOpen = false;
		Destroy(gameObject);
	}
}

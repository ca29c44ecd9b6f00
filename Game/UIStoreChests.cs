using UnityEngine;
using UnityEngine.UI;

public class UIStoreChests : MonoBehaviour
{
	public Text[] textPriceChest;

	private UIStoreMenu uiStoreMenu;
	private SfxUIController sfxUIController;

	public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
	{
		this.uiStoreMenu = uiStoreMenu;
		this.sfxUIController = sfxUIController;

		for (int i = 0; i < textPriceChest.Length; i++)
		{
			textPriceChest[i].text = ConfigPrefsController.storePriceChest[i].ToString("###,###,##0");
		}
	}

	public void ButtonBuyChest(int chestIndex)
	{
		sfxUIController.PlaySound(SfxUI.ClickDefault);

		if (PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceChest[chestIndex])
		{
			uiStoreMenu.BuyChest(chestIndex);
		}
		else
		{
			uiStoreMenu.ButtonPanel(0);
		}
	}
}

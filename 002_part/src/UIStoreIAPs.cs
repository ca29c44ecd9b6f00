using UnityEngine;

public class UIStoreIAPs : MonoBehaviour
{
	public int[] gemsPack;

	private SfxUIController sfxUIController;

	public void Initialize(SfxUIController sfxUIController)
	{
		this.sfxUIController = sfxUIController;
	}

	public void ButtonBuyIAP(int packIndex)
	{
		sfxUIController.PlaySound(SfxUI.ClickDefault);
		int gems = gemsPack[packIndex];
		Evledex4Unity pay = Evledex4Unity.Instance;
		AdPayCallback.Instance.SetCallback(() => AddGems(gems));
		pay.Pay(packIndex);
	}

	private static void AddGems(int gems)
	{
		PlayerPrefsController.playerGems += gems;
		PlayerPrefs.Save();
		UIStoreMenu uiStoreMenu = StationInjector.the.InjectInstance<UIStoreMenu>();
		if (uiStoreMenu != null)
		{
			uiStoreMenu.UpdateGemsUI();
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

public class UIStoreHeroes : MonoBehaviour
{
	public static bool IsUnlockingTutorial;

	public Text[] textPriceHero;
	public GameObject[] heroOwned;

	private UIStoreMenu uiStoreMenu;
	private SfxUIController sfxUIController;

	public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
	{
		this.uiStoreMenu = uiStoreMenu;
		this.sfxUIController = sfxUIController;

		for (int i = 0; i < textPriceHero.Length; i++)
		{
			bool owned = PlayerPrefsController.heroeLvl[i] > 0;
			heroOwned[i].SetActive(owned);
			textPriceHero[i].gameObject.SetActive(!owned);
			textPriceHero[i].text = ConfigPrefsController.storePriceHero[i].ToString("###,###,##0");
		}
	}

	public void ButtonBuyHero(int heroIndex)
	{
		if (PlayerPrefsController.heroeLvl[heroIndex] == 0)
		{
			sfxUIController.PlaySound(SfxUI.ClickDefault);

			if (PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceHero[heroIndex])
			{
				IsUnlockingTutorial = false;
				uiStoreMenu.BuyHero(heroIndex);
			}
			else
			{
				uiStoreMenu.ButtonPanel(0);
			}
		}
	}
}

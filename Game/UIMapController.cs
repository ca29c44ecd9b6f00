using UnityEngine;
using UnityEngine.UI;

public class UIMapController : MonoBehaviour
{
	public Text textGems;
	public GameObject heroNotification;
	public GameObject mercenaryNotification;

	private void Awake()
	{
		StationInjector.the.SetObject(this);
	}

	private void Start()
	{
		UpdateUIGems();
		UpdateNotifications();
	}

	public void UpdateUIGems()
	{
		textGems.text = PlayerPrefsController.playerGems.ToString("###,###,##0");
	}

	public void UpdateNotifications()
	{
		bool hero = false;
		bool mercenary = false;

		for (int i = 0; i < PlayerPrefsController.heroeLvl.Length; i++)
		{
			hero |= PlayerPrefsController.heroeLvl[i] == 0 && PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceHero[i];
		}

		for (int i = 0; i < PlayerPrefsController.UnitsTechMercenary.Length; i++)
		{
			mercenary |= !PlayerPrefsController.UnitsTechMercenary[i]
				&& PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[i]
				&& PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceMercenary[i];
		}

		heroNotification.SetActive(hero);
		mercenaryNotification.SetActive(mercenary);
	}

	private void OnDestroy()
	{
		StationInjector.the.RemoveObject<UIMapController>(false);
	}
}

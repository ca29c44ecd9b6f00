using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public Text textGems;
	public GameObject[] heroButtons;

	private void Awake()
	{
		StationInjector.the.SetObject(this);
	}

	private void Start()
	{
		UpdateUIGems();
		UpdateUIUpgrade();
	}

	public void UpdateUIGems()
	{
		textGems.text = PlayerPrefsController.playerGems.ToString("###,###,##0");
	}

	public void UpdateUIUpgrade()
	{
		for (int i = 0; i < heroButtons.Length; i++)
		{
			heroButtons[i].SetActive(PlayerPrefsController.heroeLvl[i] > 0);
		}
	}

	private void OnDestroy()
	{
		StationInjector.the.RemoveObject<UIController>(false);
	}
}

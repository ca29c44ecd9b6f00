using UnityEngine;

public class UpgradesController : MonoBehaviour
{
	public GameObject[] heroes;

	private void Start()
	{
		SetHeroes();
	}

	public void SetHeroes()
	{
		for (int i = 0; i < heroes.Length; i++)
		{
			heroes[i].SetActive(PlayerPrefsController.heroeLvl[i] > 0);
		}
	}
}

using UnityEngine;

public class TavernController : MonoBehaviour
{
	public int challengeWaveIndex
	{
		get { return PlayerPrefs.GetInt("challengeWaveIndex", 0); }
	}

	public int hasWonDaily
	{
		get { return PlayerPrefs.GetInt("hasWonDaily", 0); }
		set { Save("hasWonDaily", value); }
	}

	public int challengesCompleted
	{
		get { return PlayerPrefs.GetInt("challengesCompleted", 0); }
		set { Save("challengesCompleted", value); }
	}

	private void Awake()
	{
		StationInjector.the.SetObject(this);
	}

	private void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	private void OnDestroy()
	{
		StationInjector.the.RemoveObject<TavernController>(false);
	}
}

using UnityEngine;

public static class AudioPrefsController
{
	public static float volumeMaster
	{
		get { return PlayerPrefs.GetFloat("volumeMaster", 1f); }
	}

	public static float volumeBattle
	{
		get { return PlayerPrefs.GetFloat("volumeBattle", 1f); }
	}

	public static float volumeUI
	{
		get { return PlayerPrefs.GetFloat("volumeUI", 1f); }
	}
}

using Firebase.Analytics;
using UnityEngine;

public class StationEngineFirebase : MonoBehaviour
{
	private const string UNIQUE_KEY_PREFIX = "UniqueAnalitic_";

	private void Awake()
	{
		StationInjector.the.SetObject(this);
	}

	public void SendCustomAnalitic(string name, string[] keys, string[] values)
	{
		Parameter[] parameters = new Parameter[keys.Length];
		for (int i = 0; i < keys.Length; i++)
		{
			parameters[i] = new Parameter(keys[i], values[i]);
		}
		FirebaseAnalytics.LogEvent(name, parameters);
	}

	public void SendCustomAnalitic(string name, params string[] keyValues)
	{
		Parameter[] parameters = new Parameter[keyValues.Length / 2];
		for (int i = 0; i < parameters.Length; i++)
		{
			parameters[i] = new Parameter(keyValues[i * 2], keyValues[i * 2 + 1]);
		}
		FirebaseAnalytics.LogEvent(name, parameters);
	}

	public void SendUniqueAnalitic(string name, float value)
	{
		if (PlayerPrefs.GetInt(UNIQUE_KEY_PREFIX + name, 0) == 1)
		{
			return;
		}
		PlayerPrefs.SetInt(UNIQUE_KEY_PREFIX + name, 1);
		PlayerPrefs.Save();
		FirebaseAnalytics.LogEvent(name, float.IsInfinity(value) ? new Parameter[0] : new Parameter[] { new Parameter("value", value) });
	}
}

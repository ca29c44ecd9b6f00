using UnityEngine;

public class StationEngine : MonoBehaviour
{
	private void Awake()
	{
		if (StationInjector.the.HasInstance<StationEngine>())
		{
			Destroy(gameObject);
			return;
		}
		StationInjector.the.SetObject(this);
		DontDestroyOnLoad(gameObject);
	}
}

using UnityEngine;

public class MainController : MonoBehaviour
{
	public static WorldScreen worldScreen;

	private void Awake()
	{
		StationInjector.the.SetObject(this);
	}

	public void ShowOffer()
	{
		Instantiate(Resources.Load("UI/WindowOffer"));
	}

	private void OnDestroy()
	{
		StationInjector.the.RemoveObject<MainController>(false);
	}
}

using UnityEngine;

public class UIStoreIAPs : MonoBehaviour
{
	private SfxUIController sfxUIController;

	public void Initialize(SfxUIController sfxUIController)
	{
		this.sfxUIController = sfxUIController;
	}
}

using UnityEngine;

public class SfxUIController : MonoBehaviour
{
	public AudioClip[] clips;

	private AudioSource audioSource;

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySound(SfxUI sfx)
	{
		if (PlayerPrefsController.isSfx)
		{
			audioSource.PlayOneShot(clips[(int)sfx], AudioPrefsController.volumeUI * AudioPrefsController.volumeMaster);
		}
	}
}

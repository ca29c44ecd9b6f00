using UnityEngine;

public class MusicController : MonoBehaviour
{
	public AudioClip[] tracks;

	private AudioSource audioSource;
	private int nextTrack = -1;

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
		StationInjector.the.SetObject(this);
	}

	public void ChangeTrack(int track, int next)
	{
		nextTrack = next;
		audioSource.clip = tracks[track];
		audioSource.volume = AudioPrefsController.volumeMaster;
		audioSource.Play();
	}

	private void Update()
	{
		if (nextTrack >= 0 && !audioSource.isPlaying)
		{
			ChangeTrack(nextTrack, -1);
		}
	}

	private void OnDestroy()
	{
		StationInjector.the.RemoveObject<MusicController>(false);
	}
}

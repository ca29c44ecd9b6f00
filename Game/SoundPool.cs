using UnityEngine;

[System.Serializable]
public class SoundPool
{
	public AudioClip[] clips;
	public float volumeModifier = 1f;

	public AudioClip GetRandomSound()
	{
		if (clips == null || clips.Length == 0)
		{
			return null;
		}
		return clips[Random.Range(0, clips.Length)];
	}

	public void PlayRandomSound(AudioSource source, float volume)
	{
		AudioClip clip = GetRandomSound();
		if (clip != null)
		{
			source.PlayOneShot(clip, volume * volumeModifier);
		}
	}
}

/*
 * Plays one-shot clips through a pool of AudioSource objects parented under this object.
 * GetAudioSourcePool reuses a disabled source or builds a new one. Update returns each stopped
 * source to the pool and disables it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlobalSFX : MonoBehaviour
{

    Queue<AudioSource> audioSourcesPool;
    List<AudioSource> audioSourcesPlaying;

    int lastSoundID = 0;

    Transform transform;

    void Awake()
    {
        audioSourcesPool = new Queue<AudioSource>();
        audioSourcesPlaying = new List<AudioSource>();
        transform = GetComponent<Transform>();
        StationInjector.the.SetObject<GlobalSFX>(this);
    }

    void Update()
    {
        // The index advances only when a source is kept, since RemoveAt shifts the next entry into
        // slot i.
        for (int i = 0; i < audioSourcesPlaying.Count;)
        {
            AudioSource source = audioSourcesPlaying[i];
            if (!source.isPlaying)
            {
                source.gameObject.SetActive(false);
                audioSourcesPlaying.RemoveAt(i);
                audioSourcesPool.Enqueue(source);
            }
            else
            {
                ++i;
            }
        }
    }

    public void PlaySoundClip(AudioClip clip, Vector3 position, float volume = 1f)
    {
        // Nothing is played or taken from the pool while PlayerPrefsController.isSfx is false.
        if (PlayerPrefsController.isSfx)
        {
            AudioSource source = GetAudioSourcePool();
            source.transform.position = position;
            source.PlayOneShot(clip, volume);
        }
    }

    /// <summary>
    /// A caller must start playback before the next Update, or the source, not yet playing, is sent
    /// straight back to the pool.
    /// </summary>
    public AudioSource GetAudioSourcePool()
    {
        AudioSource source = null;
        if (audioSourcesPool.Count > 0)
        {
            source = audioSourcesPool.Dequeue();
            source.gameObject.SetActive(true);
        }
        else
        {
            GameObject go = new GameObject();
            go.name = "Global Sound #" + lastSoundID;
            ++lastSoundID;
            go.transform.parent = transform;
            source = go.AddComponent<AudioSource>();
        }
        audioSourcesPlaying.Add(source);

        return source;
    }

    void OnDestroy()
    {
        StationInjector.the.RemoveObject<GlobalSFX>(false);
    }

}

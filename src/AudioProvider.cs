/*
 * Finds a sound's settings by name in audioList and, when found, copies them onto the given
 * AudioSource and plays it; an unknown name plays nothing.
 */
using UnityEngine;
using System.Collections.Generic;

// Registry of named sounds, filled from audioList.
public class AudioProvider : MonoBehaviour
{
    public static AudioProvider Instance;

    public List<DCAudioData> audioList;

    void Awake()
    {
        Instance = this;
    }

    // Null for an unknown name.
    public DCAudioData GetAudioData(string audioName)
    {
        // With duplicate names the first entry wins.
        return audioList.Find(data => data.name == audioName);
    }

    public bool GetSoundIsAvailable(DCAudioData data)
    {
        return data.clip != null;
    }

    public void PlayAudioSource(AudioSource src, string audioName)
    {
        DCAudioData data = GetAudioData(audioName);
        if (data == null) return;
        src.clip = data.clip;
        src.volume = data.volume;
        src.maxDistance = data.range;
        // Range 500 gives minDistance 250 and maxDistance 500.
        src.minDistance = data.range / 2.0f;
        src.spread = data.spread;
        src.pitch = data.pitch;
        src.Play();
    }
}

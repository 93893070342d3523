using UnityEngine;
using System.Collections.Generic;

// Registry of named sounds, filled from audioList.
public class AudioProvider : MonoBehaviour
{
    public static AudioProvider Instance;

    public List<DCAudioData> audioList;

    Dictionary<string, DCAudioData> audioDict;
    Dictionary<DCAudioData, float> lastPlayTime = new Dictionary<DCAudioData, float>();

    void Awake()
    {
        Instance = this;
        audioDict = new Dictionary<string, DCAudioData>();
        foreach (DCAudioData data in audioList)
        {
            // The first entry of a name wins.
            if (!audioDict.ContainsKey(data.name)) audioDict[data.name] = data;
        }
    }

    // Null for an unknown name.
    public DCAudioData GetAudioData(string audioName)
    {
        DCAudioData data;
        if (audioName == null || !audioDict.TryGetValue(audioName, out data)) return null;
        return data;
    }

    // A sound can play when it has a clip and was not already started in this frame, so hits at
    // the same moment do not stack the same sound. Answering true counts as starting it.
    public bool GetSoundIsAvailable(DCAudioData data)
    {
        float last;
        if (data == null || data.clip == null) return false;
        if (lastPlayTime.TryGetValue(data, out last) && last == Time.unscaledTime) return false;
        lastPlayTime[data] = Time.unscaledTime;
        return true;
    }

    public void PlayAudioSource(AudioSource src, string audioName)
    {
        DCAudioData data = GetAudioData(audioName);
        if (data == null) return;
        src.clip = data.clip;
        src.volume = data.volume;
        src.maxDistance = data.range;
        src.minDistance = data.range / 2.0f;
        src.spread = data.spread;
        src.pitch = data.pitch;
        src.Play();
    }
}

using UnityEngine;

// Settings of one named sound in AudioProvider.
[System.Serializable]
public class DCAudioData
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;
    public float range = 500f;
    public float spread;
    public float pitch = 1f;
}

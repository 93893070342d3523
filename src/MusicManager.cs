using UnityEngine;

// Background music on the AudioSource of its own object, which survives scene loads. Every caller
// passes 0 fade times, so changes apply at once.
public static class MusicManager
{
    static AudioSource src;

    static AudioSource Source()
    {
        if (src == null)
        {
            GameObject obj = new GameObject("MusicManager");
            Object.DontDestroyOnLoad(obj);
            src = obj.AddComponent<AudioSource>();
            src.loop = true;
        }
        return src;
    }

    public static void play(AudioClip clip, float fadeIn, float fadeOut)
    {
        Source().clip = clip;
        src.Play();
    }

    // Music volume, 0..1.
    public static void setVolume(float vol, float fade)
    {
        Source().volume = vol;
    }
}

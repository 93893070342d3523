using UnityEngine;

// Background music on an AudioSource of a DontDestroyOnLoad object, with fades in unscaled time.
public class MusicManager : MonoBehaviour
{
    static MusicManager instance;

    AudioSource src;
    float volume = 1f;
    float fadeFrom;
    float fadeTo;
    float fadeTime;
    float fadeElapsed;
    float fadeInTime;
    AudioClip nextClip;

    static MusicManager Get()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("MusicManager");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<MusicManager>();
            instance.src = obj.AddComponent<AudioSource>();
            instance.src.loop = true;
            instance.src.playOnAwake = false;
        }
        return instance;
    }

    // Fades the current music out over fadeOut seconds, then plays clip fading in over fadeIn.
    public static void play(AudioClip clip, float fadeIn, float fadeOut)
    {
        MusicManager m = Get();
        // The music already playing goes on.
        if (m.src.isPlaying && m.src.clip == clip) return;
        m.nextClip = clip;
        m.fadeInTime = fadeIn;
        if (m.src.isPlaying) m.StartFade(0f, fadeOut);
        else m.SwitchClip();
    }

    // Music volume (0..1), reached over fade seconds.
    public static void setVolume(float vol, float fade)
    {
        MusicManager m = Get();
        m.volume = vol;
        m.StartFade(vol, fade);
    }

    void SwitchClip()
    {
        src.clip = nextClip;
        src.Play();
        nextClip = null;
        src.volume = fadeInTime > 0f ? 0f : volume;
        StartFade(volume, fadeInTime);
    }

    void StartFade(float to, float time)
    {
        fadeFrom = src.volume;
        fadeTo = to;
        fadeTime = time;
        fadeElapsed = 0f;
        Apply();
    }

    void Apply()
    {
        float t = fadeTime > 0f ? Mathf.Clamp01(fadeElapsed / fadeTime) : 1f;
        src.volume = Mathf.Lerp(fadeFrom, fadeTo, t);
        if (t >= 1f && nextClip != null) SwitchClip();
    }

    void Update()
    {
        if (fadeElapsed < fadeTime)
        {
            fadeElapsed += Time.unscaledDeltaTime;
            Apply();
        }
    }
}

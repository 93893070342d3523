// Stand-in for UnityEngine (engine): AudioSource (keeps its clip and play state over game time), AudioClip, AudioListener.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f, spread;
        public bool loop, mute, playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        float m_Start = -1f, m_PausedAt = -1f, m_OneShotEnd = -1f;

        static float Now => Time.time;
        float Length => clip == null ? 0f : clip.length / Mathf.Max(Mathf.Abs(pitch), 1e-4f);
        bool Running => m_Start >= 0f && (loop || Now - m_Start < Length);

        public bool isPlaying => Running || Now < m_OneShotEnd;
        public float time
        {
            get
            {
                if (m_PausedAt >= 0f) return m_PausedAt;
                if (!Running) return 0f;
                float t = (Now - m_Start) * Mathf.Abs(pitch);
                return clip.length > 0f ? t % clip.length : 0f;
            }
            set { if (Running) m_Start = Now - value / Mathf.Max(Mathf.Abs(pitch), 1e-4f); else if (m_PausedAt >= 0f) m_PausedAt = value; }
        }

        public void Play() { if (clip == null) return; m_Start = Now; m_PausedAt = -1f; }
        public void Stop() { m_Start = -1f; m_PausedAt = -1f; m_OneShotEnd = -1f; }
        public void Pause() { if (Running) { m_PausedAt = time; m_Start = -1f; } }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f)
        {
            if (c != null) m_OneShotEnd = Mathf.Max(m_OneShotEnd, Now + c.length / Mathf.Max(Mathf.Abs(pitch), 1e-4f));
        }
    }
}

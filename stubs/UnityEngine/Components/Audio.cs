// Stand-in for UnityEngine (engine): AudioSource (keeps its clip and play state over game time), AudioClip, AudioListener.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, spread;
        public bool loop, playOnAwake = true;
        float m_Start = -1f;

        /// <summary>
        /// Nothing sounds: playing lasts clip length over |pitch| in game seconds, or forever when
        /// looping.
        /// </summary>
        public bool isPlaying => m_Start >= 0f && (loop || Time.time - m_Start < (clip == null ? 0f : clip.length / Mathf.Max(Mathf.Abs(pitch), 1e-4f)));

        public void Play() { if (clip == null) return; m_Start = Time.time; }
        public void Stop() { m_Start = -1f; }
    }
}

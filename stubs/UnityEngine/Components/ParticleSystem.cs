// Stand-in for UnityEngine (engine): ParticleSystem (plain data: rates, sizes, play state; no particles are simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float emissionRate = 10f, startSpeed = 5f, startSize = 1f, startLifetime = 5f, playbackSpeed = 1f, time;
        public Color startColor = Color.white;
        public bool loop = true, playOnAwake = true;
        public int particleCount => 0;
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) { isPlaying = true; }
        public void Stop(bool withChildren = true) { isPlaying = false; time = 0f; }
        public void Pause(bool withChildren = true) { isPlaying = false; }
        public void Clear(bool withChildren = true) { }
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            time = restart ? t : time + t;
            isPlaying = false;
        }
    }

    public class ParticleSystemRenderer : Renderer { }
}

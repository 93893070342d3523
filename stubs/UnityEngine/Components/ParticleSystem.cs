// Stand-in for UnityEngine (engine): ParticleSystem (plain data: rates and sizes; no particles are simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float emissionRate = 10f, startSpeed = 5f, startSize = 1f;
        public int particleCount => 0;

        public void Clear(bool withChildren = true) { }
        public void Simulate(float t, bool withChildren = true, bool restart = true) { }
    }
}

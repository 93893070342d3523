// Stand-in for UnityEngine (engine): Random (int Range excludes max, float Range includes it).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random();

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }
        public static float value => s_Rng.Next(0x1000001) / (float)0x1000000;
        public static int Range(int min, int max) => min < max ? s_Rng.Next(min, max) : min > max ? max + 1 + s_Rng.Next(min - max) : min;
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}

// Stand-in for the Unity engine API (UnityEngine): Random, seeded (0 after EngineHost.Reset) so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);

        internal static void InitState(int seed) { rng = new System.Random(seed); }

        // Inclusive of both ends.
        public static float value { get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        // max is exclusive; min when the range is empty.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return min + rng.Next(max - min);
        }
    }
}

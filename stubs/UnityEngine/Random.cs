// Plain stand-in for Unity's UnityEngine.Random: seeded, so a run repeats (the seed is reset with the world).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_random = new System.Random(0);
        static readonly object s_lock = new object();

        public static void InitState(int seed) { lock (s_lock) s_random = new System.Random(seed); }

        public static int seed { set { InitState(value); } }

        // Max is exclusive; when max <= min, min comes back, as in Unity.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (s_lock) return s_random.Next(min, max);
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            lock (s_lock) return min + (float)s_random.NextDouble() * (max - min);
        }

        public static float value { get { lock (s_lock) return (float)s_random.NextDouble(); } }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
            }
        }
    }
}

// Stand-in for Unity's engine (UnityEngine): Random, seeded so that a run repeats exactly.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random(0);

        public static void InitState(int seed) => s_Rng = new System.Random(seed);

        public static float value => (float)s_Rng.NextDouble();

        // int: max exclusive (min when max <= min); float: both inclusive.
        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);

        public static float Range(float min, float max) => min + (max - min) * (float)(s_Rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));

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

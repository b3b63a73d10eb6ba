// Stand-in for Unity's UnityEngine.Random (the engine is not available here). Backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        /// <summary>Float in [min, max], both ends included (as in Unity).</summary>
        public static float Range(float min, float max)
        {
            float t = (float)rng.NextDouble();
            return min + (max - min) * t;
        }

        /// <summary>Int in [min, max), max excluded; min when equal; in (max, min] when reversed (as in Unity).</summary>
        public static int Range(int min, int max)
        {
            if (max == min) return min;
            if (max < min) return rng.Next(max + 1, min + 1);
            return rng.Next(min, max);
        }
    }
}

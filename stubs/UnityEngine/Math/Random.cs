// Stand-in for Unity's Random, written for this project (behaviour follows Unity's documentation).
using System;

namespace UnityEngine
{
    /// <summary>Static random source backed by one System.Random.</summary>
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>Restarts the sequence from a seed, as Unity's Random.InitState does.</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>Random float in [0, 1] (both ends inclusive).</summary>
        public static float value
        {
            get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
        }

        /// <summary>Random float in [minInclusive, maxInclusive].</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        /// <summary>Random int in [minInclusive, maxExclusive); returns minInclusive when maxExclusive &lt;= minInclusive.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return rng.Next(minInclusive, maxExclusive);
        }

        /// <summary>Random point inside or on a sphere of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    float x = Range(-1f, 1f), y = Range(-1f, 1f), z = Range(-1f, 1f);
                    if (x * x + y * y + z * z <= 1f) return new Vector3(x, y, z);
                }
            }
        }
    }
}

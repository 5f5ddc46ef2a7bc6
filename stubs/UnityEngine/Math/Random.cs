// Stand-in for Unity's Random, written for this project (behaviour follows Unity's documentation).
using System;

namespace UnityEngine
{
    /// <summary>Static random source backed by one System.Random.</summary>
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>Reseeds the generator so that the following sequence is repeatable.</summary>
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

        /// <summary>Random point on the surface of a sphere of radius 1.</summary>
        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = insideUnitSphere;
                    float sq = v.sqrMagnitude;
                    if (sq > 1e-6f) return v / MathF.Sqrt(sq);
                }
            }
        }

        /// <summary>Random point inside or on a circle of radius 1.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    float x = Range(-1f, 1f), y = Range(-1f, 1f);
                    if (x * x + y * y <= 1f) return new Vector2(x, y);
                }
            }
        }

        /// <summary>Uniformly distributed random rotation.</summary>
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, u2 = value * 2f * MathF.PI, u3 = value * 2f * MathF.PI;
                float s1 = MathF.Sqrt(1f - u1), s2 = MathF.Sqrt(u1);
                return new Quaternion(s1 * MathF.Sin(u2), s1 * MathF.Cos(u2), s2 * MathF.Sin(u3), s2 * MathF.Cos(u3));
            }
        }

        public static Quaternion rotationUniform { get { return rotation; } }

        public static Color ColorHSV() { return ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f); }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
        {
            Color c = Color.HSVToRGB(Mathf.Lerp(hueMin, hueMax, value), Mathf.Lerp(saturationMin, saturationMax, value), Mathf.Lerp(valueMin, valueMax, value));
            c.a = Mathf.Lerp(alphaMin, alphaMax, value);
            return c;
        }
    }
}

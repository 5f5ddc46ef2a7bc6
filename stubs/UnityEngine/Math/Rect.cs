// Stand-in for Unity's Rect, written for this project (behaviour follows Unity's documentation).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>2D rectangle given by its position (minimum corner) and size.</summary>
    public struct Rect : IEquatable<Rect>, IFormattable
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
        public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }

        /// <summary>Setting xMin/yMin keeps the opposite edge in place.</summary>
        public float xMin { get { return MathF.Min(x, x + width); } set { float oldMax = xMax; x = value; width = oldMax - x; } }
        /// <summary>
        /// With a negative width or height these getters give the lower and higher edge, unlike
        /// Unity, where xMin and yMin are x and y and xMax and yMax are x + width and y + height.
        /// </summary>
        public float yMin { get { return MathF.Min(y, y + height); } set { float oldMax = yMax; y = value; height = oldMax - y; } }
        public float xMax { get { return MathF.Max(x, x + width); } set { width = value - x; } }
        public float yMax { get { return MathF.Max(y, y + height); } set { height = value - y; } }

        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        public bool Equals(Rect other) { return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height); }
        public override int GetHashCode() { return HashCode.Combine(x, y, width, height); }

        public override string ToString() { return ToString(null, null); }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format)) format = "F2";
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture;
            return "(x:" + x.ToString(format, formatProvider) + ", y:" + y.ToString(format, formatProvider)
                + ", width:" + width.ToString(format, formatProvider) + ", height:" + height.ToString(format, formatProvider) + ")";
        }
    }
}

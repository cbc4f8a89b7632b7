// Stand-in for the Unity engine, written from the game's calls so that its scripts run without Unity:
// vectors, colours and the random numbers.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => FormattableString.Invariant($"({x}, {y})");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        /// <summary>
        /// Trailing zeros are dropped here, so white prints as RGBA(1, 1, 1, 1); Unity prints three
        /// decimals, RGBA(1.000, 1.000, 1.000, 1.000).
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})");
    }

    public static class ColorUtility
    {
        /// <summary>Reads "#RRGGBB".</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default;
            // Only "#RRGGBB" is read here; Unity also accepts "#RGB", "#RGBA", "#RRGGBBAA" and
            // colour names such as "red".
            if (htmlString == null || htmlString.Length != 7 || htmlString[0] != '#'
                || !int.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int v))
                return false;
            color = new Color((v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>max is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>max is included.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + random.Next(0x1000001) / (float)0x1000000 * (maxInclusive - minInclusive);
    }
}

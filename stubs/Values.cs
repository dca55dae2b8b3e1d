// Stand-in for Unity's value types: Vector3, Vector2Int, Quaternion, Color, ColorUtility and KeyCode.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0);
        public float sqrMagnitude => x * x + y * y + z * z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2Int
    {
        public int x, y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);

        /// <summary>
        /// Prints #RRGGBBAA here, while Unity prints RGBA( ) with decimal channels.
        /// </summary>
        public override string ToString() => "#" + string.Concat(Array.ConvertAll(new[] { r, g, b, a }, c => ((int)Math.Round(c * 255)).ToString("X2")));
    }

    public static class ColorUtility
    {
        /// <summary>
        /// Reads "#RRGGBB".
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            var rgb = 0;
            // Only the 7-character #RRGGBB form parses here; Unity also accepts short, alpha and
            // named forms.
            var ok = htmlString.Length == 7 && int.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, null, out rgb);
            color = ok ? new Color((rgb >> 16) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1) : Color.white;
            return ok;
        }
    }

    public enum KeyCode
    {
        C,
        Escape,
        X
    }
}

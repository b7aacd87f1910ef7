// Stand-in for Unity's Color: an RGBA float colour; == allows a small tolerance.
using System;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        /// <summary>
        /// Each channel here may differ by up to 1e-4, while Unity compares the colours as Vector4
        /// and needs the whole difference vector to be shorter than 1e-5.
        /// </summary>
        public static bool operator ==(Color x, Color y)
        {
            const float tolerance = 1e-4f;
            return Math.Abs(x.r - y.r) < tolerance && Math.Abs(x.g - y.g) < tolerance
                && Math.Abs(x.b - y.b) < tolerance && Math.Abs(x.a - y.a) < tolerance;
        }

        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }

        public override string ToString()
        {
            return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")";
        }
    }
}

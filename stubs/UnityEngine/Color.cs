// Stand-in for UnityEngine's Color value type and ColorUtility (the engine is not available here).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A colour with red, green, blue and alpha in 0..1.</summary>
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float i_R, float i_G, float i_B, float i_A)
        {
            r = i_R;
            g = i_G;
            b = i_B;
            a = i_A;
        }

        /// <summary>An opaque colour.</summary>
        public Color(float i_R, float i_G, float i_B)
            : this(i_R, i_G, i_B, 1f)
        {
        }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
        public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
        public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        /// <summary>Equal when the channels are closer than 1e-5 (as a 4-vector), as in Unity.</summary>
        public static bool operator ==(Color i_A, Color i_B)
        {
            float dr = i_A.r - i_B.r, dg = i_A.g - i_B.g, db = i_A.b - i_B.b, da = i_A.a - i_B.a;
            return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
        }

        public static bool operator !=(Color i_A, Color i_B) { return !(i_A == i_B); }

        public bool Equals(Color i_Other) { return r.Equals(i_Other.r) && g.Equals(i_Other.g) && b.Equals(i_Other.b) && a.Equals(i_Other.a); }
        public override bool Equals(object i_Other) { return i_Other is Color && Equals((Color)i_Other); }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }

        /// <summary>"RGBA(r, g, b, a)" with three decimals, as Unity prints it.</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    /// <summary>Conversions between colours and HTML colour strings.</summary>
    public static class ColorUtility
    {
        /// <summary>
        /// Reads "#RGB", "#RRGGBB" or "#RRGGBBAA" (hex digits, any case; alpha 1 when not given).
        /// On a string it cannot read it returns false and white.
        /// </summary>
        public static bool TryParseHtmlString(string i_HtmlString, out Color o_Color)
        {
            o_Color = Color.white;
            if (string.IsNullOrEmpty(i_HtmlString) || i_HtmlString[0] != '#')
            {
                return false;
            }

            string digits = i_HtmlString.Substring(1);
            uint value;
            if (!uint.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }

            switch (digits.Length)
            {
                case 3:
                    // Each digit stands for a doubled one: #F80 is #FF8800.
                    o_Color = new Color(((value >> 8) & 0xF) * 17 / 255f, ((value >> 4) & 0xF) * 17 / 255f, (value & 0xF) * 17 / 255f, 1f);
                    return true;
                case 6:
                    o_Color = new Color(((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f, 1f);
                    return true;
                case 8:
                    o_Color = new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>"RRGGBBAA" in upper-case hex, without '#'.</summary>
        public static string ToHtmlStringRGBA(Color i_Color)
        {
            return ToHtmlStringRGB(i_Color) + toByte(i_Color.a).ToString("X2", CultureInfo.InvariantCulture);
        }

        /// <summary>"RRGGBB" in upper-case hex, without '#'.</summary>
        public static string ToHtmlStringRGB(Color i_Color)
        {
            return toByte(i_Color.r).ToString("X2", CultureInfo.InvariantCulture)
                + toByte(i_Color.g).ToString("X2", CultureInfo.InvariantCulture)
                + toByte(i_Color.b).ToString("X2", CultureInfo.InvariantCulture);
        }

        private static byte toByte(float i_Channel)
        {
            return (byte)Math.Round(Mathf.Clamp01(i_Channel) * 255f);
        }
    }
}

// Stand-in for UnityEngine's Mathf float helpers (the engine is not available here).
using System;

namespace UnityEngine
{
    /// <summary>Float math as Unity offers it.</summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float i_F) { return Math.Abs(i_F); }
        public static int Abs(int i_Value) { return Math.Abs(i_Value); }

        public static float Min(float i_A, float i_B) { return i_A < i_B ? i_A : i_B; }
        public static int Min(int i_A, int i_B) { return i_A < i_B ? i_A : i_B; }
        public static float Max(float i_A, float i_B) { return i_A > i_B ? i_A : i_B; }
        public static int Max(int i_A, int i_B) { return i_A > i_B ? i_A : i_B; }

        public static float Sin(float i_F) { return (float)Math.Sin(i_F); }
        public static float Cos(float i_F) { return (float)Math.Cos(i_F); }
        public static float Sqrt(float i_F) { return (float)Math.Sqrt(i_F); }

        /// <summary>1 for zero or positive values, -1 for negative ones.</summary>
        public static float Sign(float i_F) { return i_F >= 0f ? 1f : -1f; }

        public static float Clamp(float i_Value, float i_Min, float i_Max)
        {
            if (i_Value < i_Min)
            {
                return i_Min;
            }

            return i_Value > i_Max ? i_Max : i_Value;
        }

        public static int Clamp(int i_Value, int i_Min, int i_Max)
        {
            if (i_Value < i_Min)
            {
                return i_Min;
            }

            return i_Value > i_Max ? i_Max : i_Value;
        }

        public static float Clamp01(float i_Value)
        {
            return Clamp(i_Value, 0f, 1f);
        }

        /// <summary>Linear interpolation, i_T clamped to 0..1.</summary>
        public static float Lerp(float i_A, float i_B, float i_T)
        {
            return i_A + (i_B - i_A) * Clamp01(i_T);
        }

        /// <summary>Interpolation with smoothing at both ends, i_T clamped to 0..1.</summary>
        public static float SmoothStep(float i_From, float i_To, float i_T)
        {
            i_T = Clamp01(i_T);
            i_T = -2f * i_T * i_T * i_T + 3f * i_T * i_T;
            return i_To * i_T + i_From * (1f - i_T);
        }

        /// <summary>Rounds to the nearest integer, a half to the even one (as Unity does).</summary>
        public static int RoundToInt(float i_F) { return (int)Math.Round(i_F); }
        public static int FloorToInt(float i_F) { return (int)Math.Floor(i_F); }
        public static int CeilToInt(float i_F) { return (int)Math.Ceiling(i_F); }

        /// <summary>True when the two floats differ by no more than rounding noise.</summary>
        public static bool Approximately(float i_A, float i_B)
        {
            return Math.Abs(i_B - i_A) < Math.Max(1E-06f * Math.Max(Math.Abs(i_A), Math.Abs(i_B)), float.Epsilon * 8f);
        }
    }
}

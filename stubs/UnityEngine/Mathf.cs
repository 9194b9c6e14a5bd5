// Stand-in for UnityEngine's Mathf float helpers (the engine is not available here).
using System;

namespace UnityEngine
{
    /// <summary>Float math as Unity offers it.</summary>
    public static class Mathf
    {
        public static float Abs(float i_F) { return Math.Abs(i_F); }

        public static float Min(float i_A, float i_B) { return i_A < i_B ? i_A : i_B; }
        public static float Max(float i_A, float i_B) { return i_A > i_B ? i_A : i_B; }

        public static float Sin(float i_F) { return (float)Math.Sin(i_F); }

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

        /// <summary>Interpolation with smoothing at both ends, i_T clamped to 0..1.</summary>
        public static float SmoothStep(float i_From, float i_To, float i_T)
        {
            i_T = Clamp01(i_T);
            i_T = -2f * i_T * i_T * i_T + 3f * i_T * i_T;
            return i_To * i_T + i_From * (1f - i_T);
        }

        /// <summary>Rounds to the nearest integer, a half to the even one (as Unity does).</summary>
        public static int RoundToInt(float i_F) { return (int)Math.Round(i_F); }
    }
}

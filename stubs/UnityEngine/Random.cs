// Stand-in for UnityEngine's Random number source (the engine is not available here).
using System;

namespace UnityEngine
{
    /// <summary>Random numbers as Unity gives them.</summary>
    public static class Random
    {
        private const long k_ValueSteps = 1L << 24;
        private static System.Random m_Source = new System.Random();

        /// <summary>A reset world (tests) draws the same numbers each time.</summary>
        internal static void Reseed()
        {
            m_Source = new System.Random(0);
        }

        /// <summary>A float in 0..1, both ends included.</summary>
        public static float value
        {
            get
            {
                lock (typeof(Random))
                {
                    return m_Source.NextInt64(0, k_ValueSteps + 1) / (float)k_ValueSteps;
                }
            }
        }

        /// <summary>A float between i_Min and i_Max, both included.</summary>
        public static float Range(float i_Min, float i_Max)
        {
            return i_Min + (i_Max - i_Min) * value;
        }

        /// <summary>An int from i_Min up to but not including i_Max; i_Min when i_Max is not above it.</summary>
        public static int Range(int i_Min, int i_Max)
        {
            if (i_Max <= i_Min)
            {
                return i_Min;
            }

            lock (typeof(Random))
            {
                return m_Source.Next(i_Min, i_Max);
            }
        }
    }
}

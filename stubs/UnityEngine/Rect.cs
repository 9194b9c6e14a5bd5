// Stand-in for UnityEngine's Rect value type (the engine is not available here).
using System;

namespace UnityEngine
{
    /// <summary>A rectangle; only its size is kept.</summary>
    [Serializable]
    public struct Rect
    {
        private float m_Width;
        private float m_Height;

        public Rect(float i_X, float i_Y, float i_Width, float i_Height)
        {
            m_Width = i_Width;
            m_Height = i_Height;
        }

        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
    }
}

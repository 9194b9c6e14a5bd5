// Stand-in for UnityEngine's Rect value type (the engine is not available here).
using System;

namespace UnityEngine
{
    /// <summary>A rectangle: position of its corner and its size.</summary>
    [Serializable]
    public struct Rect
    {
        private float m_X;
        private float m_Y;
        private float m_Width;
        private float m_Height;

        public Rect(float i_X, float i_Y, float i_Width, float i_Height)
        {
            m_X = i_X;
            m_Y = i_Y;
            m_Width = i_Width;
            m_Height = i_Height;
        }

        public float x { get { return m_X; } set { m_X = value; } }
        public float y { get { return m_Y; } set { m_Y = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
    }
}

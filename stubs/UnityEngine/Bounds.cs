// Stand-in for UnityEngine's Bounds axis-aligned box (the engine is not available here).
using System;

namespace UnityEngine
{
    /// <summary>An axis-aligned box given by its centre and size (a collider's bounds).</summary>
    [Serializable]
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 i_Center, Vector3 i_Size)
        {
            m_Center = i_Center;
            m_Extents = i_Size * 0.5f;
        }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }

        /// <summary>The full size of the box (twice the extents).</summary>
        public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }

        /// <summary>Half the size of the box.</summary>
        public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }

        public Vector3 min { get { return m_Center - m_Extents; } }
        public Vector3 max { get { return m_Center + m_Extents; } }

        /// <summary>True when the two boxes overlap; boxes that only touch count.</summary>
        public bool Intersects(Bounds i_Other)
        {
            Vector3 min = this.min, max = this.max, otherMin = i_Other.min, otherMax = i_Other.max;
            return min.x <= otherMax.x && max.x >= otherMin.x
                && min.y <= otherMax.y && max.y >= otherMin.y
                && min.z <= otherMax.z && max.z >= otherMin.z;
        }
    }
}

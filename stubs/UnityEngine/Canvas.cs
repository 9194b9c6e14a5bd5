// Stand-in for UnityEngine's Canvas, the root of a UI hierarchy (the engine is not available here).

namespace UnityEngine
{
    /// <summary>
    /// The root of a UI hierarchy. Nothing is drawn; the host reads sortingOrder to pick the topmost
    /// of several objects with the same name.
    /// </summary>
    public sealed class Canvas : Behaviour
    {
        private int m_SortingOrder;
        private Camera m_WorldCamera;
        private float m_PlaneDistance = 100f;

        /// <summary>Drawing order among canvases: a higher order is drawn on top.</summary>
        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        /// <summary>The camera the canvas is drawn in front of.</summary>
        public Camera worldCamera
        {
            get { return m_WorldCamera; }
            set { m_WorldCamera = value; }
        }

        /// <summary>How far in front of the world camera the canvas is drawn.</summary>
        public float planeDistance
        {
            get { return m_PlaneDistance; }
            set { m_PlaneDistance = value; }
        }
    }
}

// Stand-in for the Unity engine's Collider and LayerMask (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A box collider: bounds = (position + center, size scaled by lossyScale). A trigger sends
    /// OnTriggerEnter to both objects when another collider starts to overlap it.
    /// </summary>
    public class Collider : Component
    {
        [NonSerialized]
        internal bool m_IsListening;

        [NonSerialized]
        internal Bounds? m_FrameBounds;

        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>The world box the collider covers.</summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); }
        }

        /// <summary>bounds, computed once a frame (the engine clears it before the trigger pass).</summary>
        internal Bounds FrameBounds
        {
            get { return (m_FrameBounds ?? (m_FrameBounds = bounds)).Value; }
        }
    }

    /// <summary>The project's layers by name.</summary>
    public struct LayerMask
    {
        /// <summary>The layer number of i_LayerName: Default 0, UI 5, Hidden 8, Collectible 9, Enemy 10; -1 if unknown.</summary>
        public static int NameToLayer(string i_LayerName)
        {
            switch (i_LayerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "Hidden": return 8;
                case "Collectible": return 9;
                case "Enemy": return 10;
                default: return -1;
            }
        }
    }
}

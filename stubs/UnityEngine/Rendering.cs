// Stand-in for the Unity engine's Renderer, MeshRenderer, Material, TextMesh and ParticleSystem
// (engine not available here; nothing is drawn).
using System;

namespace UnityEngine
{
    /// <summary>A surface's look; only its colour matters here.</summary>
    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Material i_Source)
        {
            name = i_Source.name;
            color = i_Source.color;
        }

        public Color color { get; set; } = Color.white;
    }

    /// <summary>
    /// Draws its object with a material. "Visible" while its position is inside the main camera's view
    /// (OnBecameVisible / OnBecameInvisible are sent to its object when that changes).
    /// </summary>
    public class Renderer : Component
    {
        private Material m_SharedMaterial;

        [NonSerialized]
        private bool m_IsOwnMaterial;

        [NonSerialized]
        internal bool m_IsVisible;

        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material: a copy of the shared one made on first access.</summary>
        public Material material
        {
            get
            {
                if (!m_IsOwnMaterial)
                {
                    Material source = m_SharedMaterial ?? new Material();
                    m_SharedMaterial = new Material(source) { name = source.name + " (Instance)" };
                    m_IsOwnMaterial = true;
                }

                return m_SharedMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                m_IsOwnMaterial = true;
            }
        }
    }

    /// <summary>A renderer of a mesh (a brick, a ball).</summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>A text placed in the world.</summary>
    public class TextMesh : Component
    {
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    /// <summary>A particle effect; it plays and stops, nothing is drawn.</summary>
    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;

        /// <summary>Seconds one cycle of the effect lasts.</summary>
        public float duration { get; set; } = 5f;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}

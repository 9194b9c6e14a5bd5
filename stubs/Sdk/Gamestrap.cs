// Stand-in for the Gamestrap UI effects package (Gamestrap), which is not available here: the shadow effect keeps
// its settings (nothing is drawn).
using UnityEngine;

namespace Gamestrap
{
    /// <summary>A drop shadow behind a UI element (stand-in: settings only).</summary>
    public class ShadowEffect : MonoBehaviour
    {
        /// <summary>The shadow's colour.</summary>
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);

        /// <summary>The shadow's offset in UI units.</summary>
        public Vector2 effectDistance = new Vector2(1f, -1f);
    }
}

namespace Gamestrap.GlassEffect
{
    /// <summary>Placeholder: the game only names this namespace in using directives.</summary>
    internal static class NamespacePlaceholder
    {
    }
}

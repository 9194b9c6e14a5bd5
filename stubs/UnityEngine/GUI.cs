// Stand-in for the Unity engine's immediate-mode GUI: GUI.Label, GUIStyle, GUIStyleState (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>OnGUI drawing; only labels, read by Host.PrintScreen (which calls OnGUI).</summary>
    public static class GUI
    {
        private static List<string> m_Labels;

        public static void Label(Rect i_Position, string i_Text, GUIStyle i_Style)
        {
            m_Labels?.Add(i_Text);
        }

        /// <summary>Calls OnGUI of every active, enabled behaviour and returns the labels they drew.</summary>
        internal static List<string> Capture()
        {
            m_Labels = new List<string>();
            try
            {
                Engine.SendToAll(i_Messages => i_Messages.OnGUI, null, true);
                return m_Labels;
            }
            finally
            {
                m_Labels = null;
            }
        }
    }

    /// <summary>How GUI text is drawn.</summary>
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }

        public int fontSize { get; set; }

        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    /// <summary>The look of a GUIStyle in one state.</summary>
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}

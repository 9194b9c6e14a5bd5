// Stand-in for the Unity engine's Time, Input, Screen and QualitySettings (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Game time over frames of 1/30 s stepped by the host; scaled by timeScale.</summary>
    public static class Time
    {
        internal static double m_Time;
        internal static double m_UnscaledTime;
        internal static float m_DeltaTime = Engine.k_FrameTime;
        internal static float m_TimeScale = 1f;
        internal static int m_FrameCount;

        /// <summary>Scaled seconds since the start, at the beginning of this frame.</summary>
        public static float time
        {
            get { return (float)m_Time; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)m_UnscaledTime; }
        }

        /// <summary>Scaled seconds this frame lasts (1/30 × timeScale, as it was when the frame began).</summary>
        public static float deltaTime
        {
            get { return m_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.k_FrameTime; }
        }

        /// <summary>How fast game time runs: 1 normal, 0 paused.</summary>
        public static float timeScale
        {
            get { return m_TimeScale; }
            set { m_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            m_Time = 0;
            m_UnscaledTime = 0;
            m_TimeScale = 1f;
            m_DeltaTime = Engine.k_FrameTime;
            m_FrameCount = 0;
        }
    }

    /// <summary>Keys, the "Jump" button and mouse button 0 as the host presses them, each for one frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> m_PendingKeys = new HashSet<KeyCode>();
        internal static bool m_PendingTap;
        private static readonly HashSet<KeyCode> m_Keys = new HashSet<KeyCode>();
        private static bool m_IsTap;

        public static bool GetKeyDown(KeyCode i_Key)
        {
            return m_Keys.Contains(i_Key);
        }

        /// <summary>"Jump": a tap, or the space key.</summary>
        public static bool GetButtonDown(string i_ButtonName)
        {
            return i_ButtonName == "Jump" && (m_IsTap || m_Keys.Contains(KeyCode.Space));
        }

        /// <summary>Button 0: a tap, or KeyCode.Mouse0.</summary>
        public static bool GetMouseButtonDown(int i_Button)
        {
            return i_Button == 0 && (m_IsTap || m_Keys.Contains(KeyCode.Mouse0));
        }

        internal static void BeginFrame()
        {
            m_Keys.Clear();
            m_Keys.UnionWith(m_PendingKeys);
            m_PendingKeys.Clear();
            m_IsTap = m_PendingTap;
            m_PendingTap = false;
        }

        internal static void EndFrame()
        {
            m_Keys.Clear();
            m_IsTap = false;
        }

        internal static void Reset()
        {
            m_PendingKeys.Clear();
            m_PendingTap = false;
            EndFrame();
        }
    }

    /// <summary>A phone screen in portrait, 1080 × 1920 pixels.</summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    /// <summary>Rendering quality settings; nothing is rendered, the values are kept.</summary>
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }
}

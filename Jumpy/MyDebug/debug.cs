/*
 * Logs to the Unity console and, when DebugLog is set, appends numbered lines to that on-screen
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyDebug
{
    public static class debug
    {
        public static Text DebugLog;
        public static bool IsLoggingEnabled = true;
        /// <summary>
        /// Shared by both overloads; advances only when a line reaches DebugLog, so console-only
        /// messages take no number.
        /// </summary>
        static int logindex = 1;
        public static void Log(string i_Log)
        {
            if (IsLoggingEnabled)
            {
                Debug.Log(i_Log);
                if (DebugLog)
                {
                    DebugLog.text += "\n" + (logindex++) + ". " + i_Log;
                }
            }
        }
        public static void Log(string i_Log, Color i_Color)
        {
            if (IsLoggingEnabled)
            {
                // Yields hex digits without '#', e.g. opaque red gives FF0000FF, so the format
                // adds '#'.
                string colorHex = ColorUtility.ToHtmlStringRGBA(i_Color);
                string s = string.Format("\n<color=#{0}><b>{1}</b></color>", colorHex, i_Log);
                Debug.Log(s);
                if (DebugLog)
                {
                    s = string.Format("\n<color=#{0}>{1}. {2}</color>", colorHex, logindex++, i_Log);
                    DebugLog.text += s;
                }
            }
        }
    }
}

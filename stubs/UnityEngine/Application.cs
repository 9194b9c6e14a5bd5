// Stand-in for the Unity engine's Application, Debug and LogType (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>Kinds of console messages.</summary>
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    /// <summary>The running application: its data folder, settings, URLs, quitting and the console's messages.</summary>
    public static class Application
    {
        /// <summary>Receives each console message: its text, stack trace and kind.</summary>
        public delegate void LogCallback(string i_Condition, string i_StackTrace, LogType i_Type);

        private static bool m_IsInLogCallback;

        /// <summary>Raised for each Debug.Log*, and for each exception the engine catches (LogType.Exception).</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>The folder the game saves in (set by the host).</summary>
        public static string persistentDataPath
        {
            get { return Host.PersistentDataPath; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isShowingSplashScreen
        {
            get { return false; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Opening a URL is shown as a console line.</summary>
        public static void OpenURL(string i_Url)
        {
            Host.Say("[Application] OpenURL " + i_Url);
        }

        /// <summary>Quits: OnApplicationQuit to every active behaviour (once); Host.HasQuit tells the host to stop.</summary>
        public static void Quit()
        {
            if (Host.HasQuit)
            {
                return;
            }

            Host.HasQuit = true;
            Host.Say("[Application] Quit");
            Engine.Quit();
        }

        internal static void RaiseLog(string i_Condition, string i_StackTrace, LogType i_Type)
        {
            LogCallback callback = logMessageReceived;
            if (callback == null || m_IsInLogCallback)
            {
                return;
            }

            m_IsInLogCallback = true;
            try
            {
                callback(i_Condition, i_StackTrace, i_Type);
            }
            catch (Exception e)
            {
                Host.Say("[Exception] " + e.GetType().Name + ": " + e.Message + " (in a logMessageReceived handler)");
            }
            finally
            {
                m_IsInLogCallback = false;
            }
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            m_IsInLogCallback = false;
            targetFrameRate = -1;
        }
    }

    /// <summary>The console: each call prints one line (Host.Say) and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        public static void Log(object i_Message)
        {
            write(i_Message, LogType.Log, string.Empty);
        }

        public static void LogWarning(object i_Message)
        {
            write(i_Message, LogType.Warning, "[Warning] ");
        }

        public static void LogError(object i_Message)
        {
            write(i_Message, LogType.Error, "[Error] ");
        }

        /// <summary>Prints "[Exception] Type: message" and reports it as LogType.Exception with its stack trace.</summary>
        public static void LogException(Exception i_Exception)
        {
            string condition = i_Exception.GetType().Name + ": " + i_Exception.Message;
            Host.Say("[Exception] " + condition);
            Application.RaiseLog(condition, i_Exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        /// <summary>Pauses the editor; there is none here.</summary>
        public static void Break()
        {
        }

        private static void write(object i_Message, LogType i_Type, string i_Prefix)
        {
            string text = i_Message != null ? i_Message.ToString() : "Null";
            Host.Say(i_Prefix + text.Trim('\r', '\n'));
            Application.RaiseLog(text, string.Empty, i_Type);
        }
    }
}

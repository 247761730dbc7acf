// Plain stand-in for Unity's UnityEngine.Application: platform, paths and the log events, from settings.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;

        static RuntimePlatform? s_platform;
        static string s_persistentDataPath;

        public static bool isPlaying { get; set; } = true;

        // From GK_PLATFORM (a RuntimePlatform name; Android by default) unless set from code.
        public static RuntimePlatform platform
        {
            get
            {
                if (s_platform == null)
                {
                    RuntimePlatform p;
                    var v = Environment.GetEnvironmentVariable("GK_PLATFORM");
                    s_platform = !string.IsNullOrEmpty(v) && Enum.TryParse(v.Trim(), true, out p) ? p : RuntimePlatform.Android;
                }
                return s_platform.Value;
            }
            set { s_platform = value; }
        }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool isEditor { get { return false; } }

        // From GK_APP_VERSION (the app's version as a store shows it); "1.0.0" by default.
        public static string version
        {
            get
            {
                var v = Environment.GetEnvironmentVariable("GK_APP_VERSION");
                return !string.IsNullOrEmpty(v) ? v.Trim() : "1.0.0";
            }
        }

        // From GK_PERSISTENT_DATA_PATH, else a folder under the system temp dir; created when first asked for.
        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    var v = Environment.GetEnvironmentVariable("GK_PERSISTENT_DATA_PATH");
                    s_persistentDataPath = !string.IsNullOrEmpty(v) ? v : Path.Combine(Path.GetTempPath(), "GKClient", "persistent");
                }
                Directory.CreateDirectory(s_persistentDataPath);
                return s_persistentDataPath;
            }
            set { s_persistentDataPath = value; }
        }

        public static string temporaryCachePath
        {
            get
            {
                var p = Path.Combine(Path.GetTempPath(), "GKClient", "cache");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        // The player stops; here the start hears of it through `quitting`.
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            var q = quitting;
            if (q != null) q();
        }

        // A phone opens the browser; here the address is logged.
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        [ThreadStatic] static bool s_raising;

        // As in Unity, a message logged by a log handler is written but reaches no handler again.
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (s_raising) return;
            s_raising = true;
            try
            {
                Raise(logMessageReceived, condition, stackTrace, type);
                Raise(logMessageReceivedThreaded, condition, stackTrace, type);
            }
            finally { s_raising = false; }
        }

        static void Raise(LogCallback cb, string condition, string stackTrace, LogType type)
        {
            if (cb == null) return;
            foreach (LogCallback h in cb.GetInvocationList())
            {
                try { h(condition, stackTrace, type); }
                catch (Exception e) { Console.Error.WriteLine("log handler failed: " + e.Message); }
            }
        }

        internal static void ResetSettings()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            quitting = null;
            s_platform = null;
            s_persistentDataPath = null;
            isPlaying = true;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }
}

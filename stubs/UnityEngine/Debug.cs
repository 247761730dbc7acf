// Plain stand-in for Unity's UnityEngine.Debug: one line on standard output per message, and the log events.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_lock = new object();
        static bool? s_isDebugBuild;

        // From GK_DEBUG_BUILD (1/true) unless set from code.
        public static bool isDebugBuild
        {
            get
            {
                if (s_isDebugBuild == null)
                {
                    var v = Environment.GetEnvironmentVariable("GK_DEBUG_BUILD");
                    s_isDebugBuild = v != null && (v.Trim() == "1" || v.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
                }
                return s_isDebugBuild.Value;
            }
            set { s_isDebugBuild = value; }
        }

        internal static void ResetSettings() { s_isDebugBuild = null; }

        public static void Log(object message) { Write(LogType.Log, Text(message), null); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, Text(message), null); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Text(message), null); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        static void Write(LogType type, string condition, string stackTrace)
        {
            // Plain Log messages are passed on with an empty stack trace here, while Unity by
            // default passes the script stack trace for them too.
            if (stackTrace == null) stackTrace = type == LogType.Log ? "" : new System.Diagnostics.StackTrace(2, false).ToString();
            string prefix;
            switch (type)
            {
                case LogType.Warning: prefix = "[Warning] "; break;
                case LogType.Error: prefix = "[Error] "; break;
                case LogType.Exception: prefix = "[Exception] "; break;
                case LogType.Assert: prefix = "[Assert] "; break;
                default: prefix = "[Log] "; break;
            }
            // Only the printed line has its line breaks turned into spaces, one line per message;
            // the log event still gets the text with its breaks, and Unity keeps them in its log.
            lock (s_lock) Console.Out.WriteLine(prefix + condition.Replace("\r\n", " ").Replace('\n', ' '));
            Application.RaiseLog(condition, stackTrace, type);
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}

// Stand-in for UnityEngine.Debug and Application's log event, written for this project: messages go to the
// host's log (standard error unless the host turns it off) and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Lowest level echoed to standard error (host setting; Log echoes everything).</summary>
        public static LogType EchoLevel = LogType.Warning;

        static int Rank(LogType t)
        {
            switch (t) { case LogType.Log: return 0; case LogType.Warning: return 1; case LogType.Exception: return 3; default: return 2; }
        }
        static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            if (Rank(type) >= Rank(EchoLevel)) Console.Error.WriteLine("[" + type + "] " + text);
            Application.RaiseLog(text, stack ?? "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception, exception == null ? null : exception.StackTrace); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
    }
}

// Stand-in for UnityEngine.Application, Screen and SystemInfo, written for this project: a phone-sized
// screen, this machine's folders, the log event.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(condition, stack, type);
        }

        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath
        {
            get { string p = Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)); Directory.CreateDirectory(p); return p; }
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        /// <summary>
        /// safeArea here is always the full width and height, unlike Unity, where devices with
        /// notches or rounded corners report a smaller area.
        /// </summary>
        public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }
    }
}

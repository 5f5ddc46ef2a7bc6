// Stand-in for UnityEngine.Application, Screen and SystemInfo, written for this project: a phone-sized
// screen, this machine's folders, the log event.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { English = 10, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(condition, stack, type);
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version { get; set; } = "1.0";
        public static string productName { get; set; } = "Game";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath
        {
            get { string p = Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)); Directory.CreateDirectory(p); return p; }
        }
        public static bool QuitRequested { get; private set; }
        public static void Quit() { QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get { return 160f; } }
        public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}

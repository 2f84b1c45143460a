// Stand-in for Unity's engine (UnityEngine): Application, Debug, Screen and Input of a phone; device outputs print one line.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage
    {
        Chinese, English, French, ChineseSimplified, ChineseTraditional
    }

    public static class Application
    {
        public static bool isPlaying => true;

        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Env UNITY_PERSISTENT_DATA_PATH, else "UnityPlayer" under the user's local application data folder.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayer");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

        internal static void Reset() => internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        sealed class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static ILogger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled) Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) => Log(message);
        public static void LogException(Exception exception, Object context) => Log(exception);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 400f;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
    }
}

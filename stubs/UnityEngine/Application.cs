// Stand-in for Unity's Application, Debug and Screen: settings the host can set, log to stdout, quit by flag.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        /// <summary>
        /// Settable here and Android unless the host changes it, unlike Unity, where platform and
        /// internetReachability are read-only and report the real device.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool isQuitting { get; internal set; }
        // Set by Quit; the start stops when it sees it.
        public static bool QuitRequested;

        // Version and identifier come from the game assembly's attributes (its project settings).
        static Assembly Game
        {
            get
            {
                Assembly a = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == "Assembly-CSharp");
                try
                {
                    return a ?? Assembly.Load("Assembly-CSharp");
                }
                catch (IOException)
                {
                    return null;
                }
            }
        }

        public static string version
        {
            get { return Game?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? ""; }
        }

        public static string identifier
        {
            get { return Game?.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(m => m.Key == "ApplicationIdentifier")?.Value ?? ""; }
        }

        // $GAME_DATA_PATH, else ~/.local/share/tablehockey; made on first use.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "tablehockey");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static void Quit()
        {
            isQuitting = true;
            foreach (Component c in EngineLoop.Live())
                c.Send("OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Only prints the URL in this stub, unlike Unity, which opens it in the default
            // browser or the app that handles it.
            Console.WriteLine("OpenURL: " + url);
        }

        static bool logging;

        internal static void Log(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            if (type == LogType.Exception)
                Console.WriteLine(stackTrace);
            // A handler that logs is not called again for its own message.
            if (logging)
                return;
            logging = true;
            try
            {
                logMessageReceived?.Invoke(message, stackTrace, type);
            }
            finally
            {
                logging = false;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message?.ToString() ?? "Null", "", LogType.Log); }
        public static void LogWarning(object message) { Application.Log(message?.ToString() ?? "Null", "", LogType.Warning); }
        public static void LogError(object message) { Application.Log(message?.ToString() ?? "Null", "", LogType.Error); }
        public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 in this stub, unlike Unity, which reports the current screen or
        /// window size in pixels.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }
}

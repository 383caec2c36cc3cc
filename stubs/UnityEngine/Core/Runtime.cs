// Stand-in for Unity's runtime statics: Application, Time, Debug, Screen, SystemInfo and the platform enums.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability { ReachableViaLocalAreaNetwork = 2 }

    public enum ScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }

    public enum ThreadPriority { Normal = 2 }

    public enum iPhoneGeneration { Unknown = 0, iPad1Gen = 7, iPad2Gen = 10 }

    public static class iPhoneSettings
    {
        public static iPhoneGeneration generation
        {
            get { return iPhoneGeneration.Unknown; }
        }
    }

    public static class iPhoneKeyboard
    {
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
    }

    public static class Application
    {
        internal static string s_LoadedLevelName = "";
        internal static int s_LoadedLevel;

        // The save folder: UNITY_PERSISTENT_DATA_PATH, else a folder under the user's home.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".kartgame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static RuntimePlatform platform
        {
            // Always reports Android, where Unity reports the platform the player actually runs
            // on.
            get { return RuntimePlatform.Android; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static string loadedLevelName
        {
            get { return s_LoadedLevelName; }
        }

        public static void LoadLevel(string name)
        {
            PlayerLoop.RequestLevel(name, false);
        }

        public static void LoadLevelAdditive(string name)
        {
            PlayerLoop.RequestLevel(name, true);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return PlayerLoop.RequestLevel(name, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return PlayerLoop.RequestLevel(name, true);
        }

        public static void OpenURL(string url)
        {
            // Only logs the address, where Unity opens it in the system browser.
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only logs, where Unity's Quit closes the running player.
            Debug.Log("Application.Quit");
        }
    }

    public static class Time
    {
        internal static float s_LevelLoadTime;
        private static float s_Time;
        private static float s_DeltaTime;
        private static float s_TimeScale = 1f;

        public static float time
        {
            get { return s_Time; }
        }

        public static float deltaTime
        {
            get { return s_DeltaTime; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Mathf.Max(0f, value); }
        }

        public static float timeSinceLevelLoad
        {
            get { return s_Time - s_LevelLoadTime; }
        }

        // Each frame is one fixed step of game time, scaled by timeScale.
        internal static void BeginFrame()
        {
            // deltaTime is a fixed step instead of Unity's measured time since the last frame, so
            // game time advances the same per frame however fast frames really run.
            s_DeltaTime = fixedDeltaTime * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = 0f;
            s_DeltaTime = 0f;
            s_TimeScale = 1f;
            s_LevelLoadTime = 0f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return true; }
        }

        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text.Replace("\r\n", " ").Replace('\n', ' '));
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void Log(object message, Object context)
        {
            // The context object is ignored, where Unity uses it to highlight that object in the
            // editor.
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void LogError(object message, Object context)
        {
            Write("Error: ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace);
        }

        public static void Break()
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Screen
    {
        public static int width
        {
            // Fixed size, where Unity reports the actual screen or window size in pixels.
            get { return 1024; }
        }

        public static int height
        {
            get { return 768; }
        }

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        // One id per save folder, so two players on one machine differ.
        public static string deviceUniqueIdentifier
        {
            get
            {
                uint hash = 2166136261;
                foreach (char ch in Application.persistentDataPath)
                {
                    hash = (hash ^ ch) * 16777619;
                }
                return "standin" + hash.ToString("x8");
            }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }
    }
}

// Stands in for the Unity engine (UnityEngine): the engine services — Debug (to the console),
// Application (OpenURL printed, not opened), PlayerPrefs (kept in a file: env DUMMY_PLAYERPREFS,
// default ./playerprefs.json; saved on Save() and on each Set), Screen (fixed size), Handheld
// (Vibrate printed), SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Set false to silence Debug.Log (warnings and errors still print). Env DUMMY_QUIET_LOG set = false.</summary>
        public static bool LogEnabled = Environment.GetEnvironmentVariable("DUMMY_QUIET_LOG") == null;

        private static TextWriter s_logWriter, s_errorWriter;

        /// <summary>Where Debug.Log goes (default: standard output).</summary>
        public static TextWriter LogWriter { get { return s_logWriter ?? Console.Out; } set { s_logWriter = value; } }

        /// <summary>Where warnings, errors and exceptions go (default: standard error).</summary>
        public static TextWriter ErrorWriter { get { return s_errorWriter ?? Console.Error; } set { s_errorWriter = value; } }

        public static bool isDebugBuild { get { return true; } }
        public static bool developerConsoleVisible { get; set; }

        /// <summary>Every message logged goes here too (message, type).</summary>
        public static event Action<string, LogType> MessageLogged;

        private static string Text(object message)
        {
            if (message == null) return "Null";
            return message.ToString();
        }

        private static void Emit(string text, LogType type)
        {
            Action<string, LogType> h = MessageLogged;
            if (h != null) h(text, type);
            if (type == LogType.Log)
            {
                if (LogEnabled) LogWriter.WriteLine(text);
            }
            else
            {
                string prefix = type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
                ErrorWriter.WriteLine(prefix + text);
            }
        }

        public static void Log(object message) { Emit(Text(message), LogType.Log); }
        public static void Log(object message, Object context) { Emit(Text(message), LogType.Log); }
        public static void LogFormat(string format, params object[] args) { Emit(string.Format(format, args), LogType.Log); }
        public static void LogFormat(Object context, string format, params object[] args) { Emit(string.Format(format, args), LogType.Log); }
        public static void LogWarning(object message) { Emit(Text(message), LogType.Warning); }
        public static void LogWarning(object message, Object context) { Emit(Text(message), LogType.Warning); }
        public static void LogWarningFormat(string format, params object[] args) { Emit(string.Format(format, args), LogType.Warning); }
        public static void LogError(object message) { Emit(Text(message), LogType.Error); }
        public static void LogError(object message, Object context) { Emit(Text(message), LogType.Error); }
        public static void LogErrorFormat(string format, params object[] args) { Emit(string.Format(format, args), LogType.Error); }

        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            if (exception == null) return;
            string where = (object)context != null ? " (in " + context.GetType().Name + " on '" + SafeName(context) + "')" : "";
            Emit(exception.GetType().Name + ": " + exception.Message + where + Environment.NewLine + exception.StackTrace, LogType.Exception);
            PlayerLoop.RaiseException(exception);
        }

        private static string SafeName(Object o)
        {
            try { return o.name; } catch (Exception) { return "?"; }
        }

        public static void Assert(bool condition) { if (!condition) Emit("Assertion failed", LogType.Assert); }
        public static void Assert(bool condition, object message) { if (!condition) Emit("Assertion failed: " + Text(message), LogType.Assert); }
        public static void Assert(bool condition, string message) { if (!condition) Emit("Assertion failed: " + message, LogType.Assert); }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English = 10, Thai = 36, Unknown = 42 }
    public enum ApplicationSandboxType { Unknown, NotSandboxed, Sandboxed, SandboxBroken }

    public static class Application
    {
        /// <summary>Every URL passed to OpenURL, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static event Action<string> URLOpened;

        /// <summary>Prints "OpenURL: url" instead of opening it.</summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.Out.WriteLine("OpenURL: " + url);
            Action<string> h = URLOpened;
            if (h != null) h(url);
        }

        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static string productName { get; set; } = "Dummy";
        public static string companyName { get; set; } = "";
        public static string identifier { get; set; } = "com.example.dummy";
        [Obsolete] public static string bundleIdentifier { get { return identifier; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Thai; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static string streamingAssetsPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets"); } }
        [Obsolete("Use SceneManager.GetActiveScene().name")] public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        [Obsolete("Use SceneManager.LoadScene")] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        public static bool QuitRequested { get; private set; }
        public static event Action quitting;

        public static void Quit()
        {
            QuitRequested = true;
            Console.Out.WriteLine("Application.Quit");
            Action h = quitting;
            if (h != null) h();
        }

        public static void Quit(int exitCode) { Quit(); }
    }

    /// <summary>
    /// PlayerPrefs kept in a file: the path comes from the environment variable DUMMY_PLAYERPREFS,
    /// default "playerprefs.json" in the current directory. Every Set and Save writes the file.
    /// The format is one JSON object: key -> {"t":"i"|"f"|"s","v":value}.
    /// </summary>
    public static class PlayerPrefs
    {
        private sealed class Entry { public char type; public string value; }

        private static Dictionary<string, Entry> s_prefs;
        private static string s_path;

        public static string FilePath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("DUMMY_PLAYERPREFS");
                return string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json") : env;
            }
        }

        private static Dictionary<string, Entry> Prefs
        {
            get
            {
                string path = FilePath;
                if (s_prefs == null || s_path != path)
                {
                    s_path = path;
                    s_prefs = Read(path);
                }
                return s_prefs;
            }
        }

        private static Dictionary<string, Entry> Read(string path)
        {
            Dictionary<string, Entry> d = new Dictionary<string, Entry>();
            try
            {
                if (!File.Exists(path)) return d;
                LitJson.JsonData root = LitJson.JsonMapper.ToObject(File.ReadAllText(path, Encoding.UTF8));
                if (!root.IsObject) return d;
                foreach (string key in root.Keys)
                {
                    LitJson.JsonData e = root[key];
                    string t = e.Keys.Contains("t") ? (string)e["t"] : "s";
                    LitJson.JsonData v = e["v"];
                    string value = v.IsString ? (string)v : v.ToJson();
                    d[key] = new Entry { type = t.Length > 0 ? t[0] : 's', value = value };
                }
            }
            catch (Exception ex)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + ex.Message);
            }
            return d;
        }

        private static void Write()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                LitJson.JsonWriter w = new LitJson.JsonWriter(sb);
                w.PrettyPrint = true;
                w.WriteObjectStart();
                foreach (KeyValuePair<string, Entry> kv in Prefs)
                {
                    w.WritePropertyName(kv.Key);
                    w.WriteObjectStart();
                    w.WritePropertyName("t"); w.Write(kv.Value.type.ToString());
                    w.WritePropertyName("v"); w.Write(kv.Value.value);
                    w.WriteObjectEnd();
                }
                w.WriteObjectEnd();
                string dir = Path.GetDirectoryName(Path.GetFullPath(s_path));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllText(s_path, sb.ToString(), new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                Debug.LogWarning("PlayerPrefs: cannot write " + s_path + ": " + ex.Message);
            }
        }

        private static void Set(string key, char type, string value)
        {
            if (key == null) throw new ArgumentNullException("key");
            Prefs[key] = new Entry { type = type, value = value };
            Write();
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            Entry e;
            if (key == null || !Prefs.TryGetValue(key, out e) || e.type != 'i') return defaultValue;
            int v;
            return int.TryParse(e.value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            Entry e;
            if (key == null || !Prefs.TryGetValue(key, out e) || e.type != 'f') return defaultValue;
            float v;
            return float.TryParse(e.value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            Entry e;
            if (key == null || !Prefs.TryGetValue(key, out e) || e.type != 's') return defaultValue;
            return e.value;
        }

        public static bool HasKey(string key) { return key != null && Prefs.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (key != null && Prefs.Remove(key)) Write();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Write();
        }

        public static void Save() { Prefs.GetHashCode(); Write(); }

        /// <summary>Forgets what was read, so the next use reads the file again (tests).</summary>
        public static void Reload() { s_prefs = null; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    /// <summary>A fixed 1280x720 landscape screen.</summary>
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 160f; } }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Handheld
    {
        /// <summary>Prints "Handheld.Vibrate" instead of vibrating.</summary>
        public static void Vibrate() { Console.Out.WriteLine("Handheld.Vibrate"); }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
        public static bool use32BitDisplayBuffer { get; set; }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("DUMMY_DEVICE_ID") ?? "stand-in-device-0001"; } }
        public static string deviceModel { get { return "Stand-in"; } }
        public static string deviceName { get { return "stand-in"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return "Android OS (stand-in)"; } }
        public static int systemMemorySize { get { return 2048; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string graphicsDeviceName { get { return "none"; } }
    }
}

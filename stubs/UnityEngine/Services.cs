// Stands in for the Unity engine (UnityEngine): the engine services — Debug (to the console),
// Application (OpenURL printed, not opened), PlayerPrefs (kept in a file: env DUMMY_PLAYERPREFS,
// default ./playerprefs.json; saved on Save() and on each Set), Screen (fixed size), Handheld
// (Vibrate printed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The enum has no Assert member, which Unity's LogType has between Error and Warning, so
    /// numeric values differ from Unity's for Warning, Log and Exception.
    /// </summary>
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Set false to silence Debug.Log (warnings and errors still print). Env DUMMY_QUIET_LOG set = false.</summary>
        public static bool LogEnabled = Environment.GetEnvironmentVariable("DUMMY_QUIET_LOG") == null;

        private static TextWriter s_logWriter, s_errorWriter;

        /// <summary>Where Debug.Log goes (default: standard output).</summary>
        public static TextWriter LogWriter { get { return s_logWriter ?? Console.Out; } set { s_logWriter = value; } }

        /// <summary>Where warnings, errors and exceptions go (default: standard error).</summary>
        public static TextWriter ErrorWriter { get { return s_errorWriter ?? Console.Error; } set { s_errorWriter = value; } }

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
        public static void LogWarning(object message) { Emit(Text(message), LogType.Warning); }
        public static void LogError(object message) { Emit(Text(message), LogType.Error); }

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
    }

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
            // The file is rewritten on every Set here; Unity keeps changes in memory and writes
            // them on Save or when the application quits.
            Write();
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            Entry e;
            if (key == null || !Prefs.TryGetValue(key, out e) || e.type != 'i') return defaultValue;
            int v;
            return int.TryParse(e.value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            Entry e;
            if (key == null || !Prefs.TryGetValue(key, out e) || e.type != 's') return defaultValue;
            return e.value;
        }

        public static bool HasKey(string key) { return key != null && Prefs.ContainsKey(key); }
    }

    /// <summary>A fixed 1280x720 landscape screen.</summary>
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Handheld
    {
        /// <summary>Prints "Handheld.Vibrate" instead of vibrating.</summary>
        public static void Vibrate() { Console.Out.WriteLine("Handheld.Vibrate"); }
    }
}

// Stands in for the Unity engine (UnityEngine): immediate-mode GUI (GUI, GUIStyle, GUISkin —
// nothing is drawn; TextField gives back its text), the on-screen keyboard (TouchScreenKeyboard,
// which the player types into with TouchScreenKeyboard.Type), and Social with
// UnityEngine.SocialPlatforms (a local user that never authenticates).
using System;

namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { if (other != null) fontSize = other.fontSize; }

        public int fontSize { get; set; }
    }

    public sealed class GUISkin : ScriptableObject
    {
        [NonSerialized] private GUIStyle m_textField = new GUIStyle();

        public GUIStyle textField { get { return m_textField; } set { m_textField = value; } }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; controls give back their value unchanged.</summary>
    public static class GUI
    {
        private static GUISkin s_skin;

        public static GUISkin skin
        {
            get { if ((object)s_skin == null) { s_skin = ScriptableObject.CreateInstance<GUISkin>(); s_skin.name = "GameSkin"; } return s_skin; }
            set { s_skin = value; }
        }

        public static void SetNextControlName(string name) { }

        public static string TextField(Rect position, string text, GUIStyle style) { return text; }
    }

    // ---- on-screen keyboard ------------------------------------------------------------------

    public enum TouchScreenKeyboardType
    {
        Default, NumbersAndPunctuation
    }

    /// <summary>
    /// The on-screen keyboard. Opening one (Open or the constructor) makes it the Last one and
    /// visible; the player types into it with TouchScreenKeyboard.Type(text, done), which sets its
    /// text and, with done, closes it (done = true, active = false).
    /// </summary>
    public class TouchScreenKeyboard
    {
        private static TouchScreenKeyboard s_last;

        private string m_text;
        private bool m_active;
        private bool m_done;
        private bool m_wasCanceled;

        public TouchScreenKeyboard(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            m_text = text ?? "";
            m_active = true;
            s_last = this;
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text, keyboardType, autocorrection, multiline, false, false, ""); }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            return new TouchScreenKeyboard(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
        }

        /// <summary>The keyboard opened last (null before any), for the player to type into.</summary>
        public static TouchScreenKeyboard Last { get { return s_last; } }

        /// <summary>
        /// The player types: the last opened keyboard's text becomes text; with done it is closed
        /// as by the Done key. False if no keyboard was ever opened.
        /// </summary>
        public static bool Type(string text, bool done = true)
        {
            TouchScreenKeyboard k = s_last;
            if (k == null) return false;
            k.m_text = text ?? "";
            if (done) { k.m_done = true; k.m_active = false; }
            else k.m_active = true;
            return true;
        }

        /// <summary>The player closes the last opened keyboard with its back key: done, and cancelled.</summary>
        public static bool Cancel()
        {
            TouchScreenKeyboard k = s_last;
            if (k == null) return false;
            k.m_done = k.m_wasCanceled = true;
            k.m_active = false;
            return true;
        }

        internal static void ResetState() { s_last = null; }

        public string text { get { return m_text; } set { m_text = value ?? ""; } }
        public bool active { get { return m_active; } set { m_active = value; if (value) s_last = this; } }
        public bool done { get { return m_done; } }
        public bool wasCanceled { get { return m_wasCanceled; } }
    }

    // ---- Social ------------------------------------------------------------------------------

    /// <summary>Game-service sign-in: a local user that never authenticates.</summary>
    public static class Social
    {
        private static SocialPlatforms.ISocialPlatform s_active;

        public static SocialPlatforms.ISocialPlatform Active
        {
            get { if (s_active == null) s_active = new SocialPlatforms.Local(); return s_active; }
            set { s_active = value; }
        }

        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    /// <summary>The local user: Authenticate always answers false; id and userName stay empty.</summary>
    public class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
        public bool authenticated { get { return false; } }
        public string userName { get { return ""; } }
        public string id { get { return ""; } }
    }

    public class Local : ISocialPlatform
    {
        private readonly LocalUser m_user = new LocalUser();
        public ILocalUser localUser { get { return m_user; } }
        public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
        public void ShowLeaderboardUI() { }
    }
}

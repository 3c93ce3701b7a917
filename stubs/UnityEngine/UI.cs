// Stands in for the Unity engine (UnityEngine): immediate-mode GUI (GUI, GUIStyle, GUISkin —
// nothing is drawn; TextField gives back its text), the on-screen keyboard (TouchScreenKeyboard,
// which the player types into with TouchScreenKeyboard.Type), and Social with
// UnityEngine.SocialPlatforms (a local user that never authenticates).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextClipping { Overflow, Clip }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    public class GUIContent
    {
        public string text { get; set; }
        public Texture image { get; set; }
        public string tooltip { get; set; }
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public static GUIContent none { get { return new GUIContent(""); } }
    }

    public class GUIStyle
    {
        public GUIStyle() { name = ""; normal = new GUIStyleState(); hover = new GUIStyleState(); active = new GUIStyleState(); focused = new GUIStyleState(); }

        public GUIStyle(GUIStyle other) : this()
        {
            if (other == null) return;
            name = other.name;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            font = other.font;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            richText = other.richText;
            clipping = other.clipping;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
            stretchWidth = other.stretchWidth;
            stretchHeight = other.stretchHeight;
            normal.textColor = other.normal.textColor;
            normal.background = other.normal.background;
            padding = other.padding;
            margin = other.margin;
            border = other.border;
        }

        public string name { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }
        public TextClipping clipping { get; set; }
        public ImagePosition imagePosition { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; }
        public bool stretchHeight { get; set; }
        public GUIStyleState normal { get; set; }
        public GUIStyleState hover { get; set; }
        public GUIStyleState active { get; set; }
        public GUIStyleState focused { get; set; }
        public RectOffset padding { get; set; } = new RectOffset();
        public RectOffset margin { get; set; } = new RectOffset();
        public RectOffset border { get; set; } = new RectOffset();
        public float lineHeight { get { return fontSize > 0 ? fontSize : 16; } }

        public static GUIStyle none { get { return new GUIStyle(); } }
        public Vector2 CalcSize(GUIContent content) { return new Vector2((content.text ?? "").Length * lineHeight * 0.5f, lineHeight); }
        public float CalcHeight(GUIContent content, float width) { return lineHeight; }

        public static implicit operator GUIStyle(string str) { GUIStyle s = new GUIStyle(); s.name = str; return s; }
    }

    public sealed class GUISettings
    {
        public Color cursorColor { get; set; } = Color.white;
        public float cursorFlashSpeed { get; set; } = -1f;
        public Color selectionColor { get; set; } = new Color(0.5f, 0.5f, 1f);
        public bool doubleClickSelectsWord { get; set; } = true;
    }

    public sealed class GUISkin : ScriptableObject
    {
        [NonSerialized] private GUIStyle m_box = new GUIStyle(), m_button = new GUIStyle(), m_label = new GUIStyle(),
            m_textField = new GUIStyle(), m_textArea = new GUIStyle(), m_toggle = new GUIStyle(), m_window = new GUIStyle();

        public Font font { get; set; }
        public GUIStyle box { get { return m_box; } set { m_box = value; } }
        public GUIStyle button { get { return m_button; } set { m_button = value; } }
        public GUIStyle label { get { return m_label; } set { m_label = value; } }
        public GUIStyle textField { get { return m_textField; } set { m_textField = value; } }
        public GUIStyle textArea { get { return m_textArea; } set { m_textArea = value; } }
        public GUIStyle toggle { get { return m_toggle; } set { m_toggle = value; } }
        public GUIStyle window { get { return m_window; } set { m_window = value; } }
        public GUISettings settings { get; } = new GUISettings();
        public GUIStyle GetStyle(string styleName) { return new GUIStyle { name = styleName }; }
        public GUIStyle FindStyle(string styleName) { return GetStyle(styleName); }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; controls give back their value unchanged.</summary>
    public static class GUI
    {
        private static GUISkin s_skin;
        private static string s_nextControlName;
        private static string s_focused = "";

        public static GUISkin skin
        {
            get { if ((object)s_skin == null) { s_skin = ScriptableObject.CreateInstance<GUISkin>(); s_skin.name = "GameSkin"; } return s_skin; }
            set { s_skin = value; }
        }

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static int depth { get; set; }

        public static void SetNextControlName(string name) { s_nextControlName = name; }
        public static string GetNameOfFocusedControl() { return s_focused; }
        public static void FocusControl(string name) { s_focused = name ?? ""; }

        public static string TextField(Rect position, string text) { return TextField(position, text, skin.textField); }
        public static string TextField(Rect position, string text, int maxLength) { return TextField(position, text, skin.textField); }
        public static string TextField(Rect position, string text, GUIStyle style) { s_nextControlName = null; return text; }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return TextField(position, text, style); }
        public static string TextArea(Rect position, string text) { return text; }
        public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
        public static string PasswordField(Rect position, string password, char maskChar) { return password; }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static bool Button(Rect position, Texture image) { return false; }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return false; }
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect clientRect, GUI.WindowFunction func, string text) { return clientRect; }
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        public delegate void WindowFunction(int id);
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void Space(float pixels) { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption { }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }

    public sealed class Event
    {
        public static Event current { get { return null; } }
        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public Vector2 mousePosition { get; set; }
        public void Use() { }
    }

    // ---- on-screen keyboard ------------------------------------------------------------------

    public enum TouchScreenKeyboardType
    {
        Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, NintendoNetworkAccount, Social, Search
    }

    /// <summary>
    /// The on-screen keyboard. Opening one (Open or the constructor) makes it the Last one and
    /// visible; the player types into it with TouchScreenKeyboard.Type(text, done), which sets its
    /// text and, with done, closes it (done = true, active = false).
    /// </summary>
    public class TouchScreenKeyboard
    {
        private static TouchScreenKeyboard s_last;
        private static bool s_hideInput;

        private string m_text;
        private bool m_active;
        private bool m_done;
        private bool m_wasCanceled;

        public TouchScreenKeyboard(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            m_text = text ?? "";
            this.keyboardType = keyboardType;
            this.secure = secure;
            this.multiline = multiline;
            this.textPlaceholder = textPlaceholder ?? "";
            m_active = true;
            s_last = this;
        }

        public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default, true, false, false, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return Open(text, keyboardType, true, false, false, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) { return Open(text, keyboardType, autocorrection, false, false, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text, keyboardType, autocorrection, multiline, false, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return Open(text, keyboardType, autocorrection, multiline, secure, false, ""); }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) { return Open(text, keyboardType, autocorrection, multiline, secure, alert, ""); }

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

        /// <summary>The player cancels the last opened keyboard.</summary>
        public static bool Cancel()
        {
            TouchScreenKeyboard k = s_last;
            if (k == null) return false;
            k.m_wasCanceled = true;
            k.m_done = true;
            k.m_active = false;
            return true;
        }

        internal static void ResetState() { s_last = null; }

        public string text { get { return m_text; } set { m_text = value ?? ""; } }
        public bool active { get { return m_active; } set { m_active = value; if (value) s_last = this; } }
        public bool done { get { return m_done; } }
        public bool wasCanceled { get { return m_wasCanceled; } }
        public TouchScreenKeyboardType keyboardType { get; private set; }
        public bool secure { get; private set; }
        public bool multiline { get; private set; }
        public string textPlaceholder { get; private set; }
        public int characterLimit { get; set; }
        public RangeInt selection { get; set; }
        public Status status { get { return m_wasCanceled ? Status.Canceled : m_done ? Status.Done : m_active ? Status.Visible : Status.LostFocus; } }

        public enum Status { Visible, Done, Canceled, LostFocus }

        public static bool hideInput { get { return s_hideInput; } set { s_hideInput = value; } }
        public static bool visible { get { return s_last != null && s_last.m_active; } }
        public static Rect area { get { return visible ? new Rect(0, 0, Screen.width, Screen.height / 2f) : new Rect(0, 0, 0, 0); } }
        public static bool isSupported { get { return true; } }
    }

    public struct RangeInt
    {
        public int start;
        public int length;
        public RangeInt(int start, int length) { this.start = start; this.length = length; }
        public int end { get { return start + length; } }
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
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void LoadScores(string leaderboardID, Action<SocialPlatforms.IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IScore
    {
        void ReportScore(Action<bool> callback);
        string leaderboardID { get; set; }
        long value { get; set; }
        DateTime date { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
    }

    /// <summary>The local user: Authenticate always answers false; id and userName stay empty.</summary>
    public class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
        public void Authenticate(Action<bool, string> callback) { if (callback != null) callback(false, "Authentication is not available"); }
        public void LoadFriends(Action<bool> callback) { if (callback != null) callback(false); }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
        public bool authenticated { get { return false; } }
        public bool underage { get { return false; } }
        public string userName { get { return ""; } }
        public string id { get { return ""; } }
        public bool isFriend { get { return false; } }
        public UserState state { get { return UserState.Offline; } }
        public Texture2D image { get { return null; } }
    }

    public class Local : ISocialPlatform
    {
        private readonly LocalUser m_user = new LocalUser();
        public ILocalUser localUser { get { return m_user; } }
        public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void LoadScores(string leaderboardID, Action<IScore[]> callback) { if (callback != null) callback(new IScore[0]); }
    }
}

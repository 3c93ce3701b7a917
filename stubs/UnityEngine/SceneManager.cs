// Stands in for the Unity engine (UnityEngine.SceneManagement): loading a scene by name from a
// table the player program registers. No scene files exist: a scene is its builder.
//
// LoadScene happens at the start of the next PlayerLoop.RunFrame (LoadSceneNow at once): every
// root object not kept by DontDestroyOnLoad is destroyed, the active scene becomes name, then the
// builder runs. If it made no enabled "MainCamera", a default "Main Camera" (orthographic size 5
// at (0, 0, -10)) is added, as a Unity 2D scene holds one.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene : IEquatable<Scene>
    {
        private readonly int m_handle;
        private readonly string m_name;

        internal Scene(int handle, string name) { m_handle = handle; m_name = name; }

        public string name { get { return m_name ?? ""; } }
        public bool IsValid() { return m_handle != 0; }

        public static bool operator ==(Scene a, Scene b) { return a.m_handle == b.m_handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_handle != b.m_handle; }
        public bool Equals(Scene other) { return m_handle == other.m_handle; }
        public override bool Equals(object other) { return other is Scene && Equals((Scene)other); }
        public override int GetHashCode() { return m_handle; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> s_table = new Dictionary<string, Action>();
        private static int s_nextHandle = 2;
        private static Scene s_active = new Scene(1, "");
        private static readonly Scene s_ddol = new Scene(-1, "DontDestroyOnLoad");
        private static string s_pending;
        private static AsyncOperation s_pendingOp;
        private static bool s_loading;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        internal static Scene ActiveSceneInternal { get { return s_active; } }
        internal static Scene DontDestroyOnLoadScene { get { return s_ddol; } }

        /// <summary>Registers (or replaces) the builder that creates the root objects of the scene called name.</summary>
        public static void RegisterScene(string name, Action createRoots)
        {
            if (name == null) throw new ArgumentNullException("name");
            s_table[name] = createRoots;
        }

        public static Scene GetActiveScene() { return s_active; }

        /// <summary>Loads the scene at the start of the next frame (see the file's top).</summary>
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Check(sceneName)) return;
            s_pending = sceneName;
        }

        private static bool Check(string sceneName)
        {
            if (sceneName != null && s_table.ContainsKey(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings (SceneManager.RegisterScene).");
            return false;
        }

        /// <summary>Loads the scene at once: destroys the scene's objects, then runs the builder.</summary>
        public static void LoadSceneNow(string sceneName)
        {
            if (!Check(sceneName)) return;
            if (s_loading) { s_pending = sceneName; return; }
            s_loading = true;
            try
            {
                Scene old = s_active;
                Engine.DestroySceneObjects();
                if (old.IsValid() && old.name.Length > 0)
                {
                    Action<Scene> u = sceneUnloaded;
                    if (u != null) u(old);
                }
                s_active = new Scene(s_nextHandle++, sceneName);
                Action build = s_table[sceneName];
                if (build != null)
                {
                    try { build(); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
                // Every scene of a Unity 2D project holds a "Main Camera"; if the builder made
                // none and none was kept, the scene gets the default one.
                if ((object)Camera.main == null)
                {
                    GameObject cam = new GameObject("Main Camera");
                    cam.tag = "MainCamera";
                    cam.transform.position = new Vector3(0f, 0f, -10f);
                    cam.AddComponent<Camera>();
                    cam.AddComponent<AudioListener>();
                }
                Action<Scene, Scene> ac = activeSceneChanged;
                if (ac != null) ac(old, s_active);
                Action<Scene, LoadSceneMode> l = sceneLoaded;
                if (l != null) l(s_active, LoadSceneMode.Single);
            }
            finally
            {
                s_loading = false;
            }
        }

        internal static void ProcessPendingLoad()
        {
            for (int guard = 0; guard < 10 && s_pending != null; guard++)
            {
                string name = s_pending;
                AsyncOperation op = s_pendingOp;
                s_pending = null;
                s_pendingOp = null;
                LoadSceneNow(name);
                if (op != null) op.isDone = true;
            }
        }

        internal static void ResetState()
        {
            s_pending = null;
            s_pendingOp = null;
            s_active = new Scene(1, "");
        }
    }
}

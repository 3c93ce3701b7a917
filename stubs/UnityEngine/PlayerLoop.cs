// Stands in for the Unity engine (UnityEngine): the player loop, Time and Input.
//
// THE PUBLIC ENTRY POINTS A PLAYER PROGRAM CALLS
//   UnityEngine.PlayerLoop.RunFrame(float deltaTime)
//       Runs one frame: Time advances by deltaTime; a scene load asked for (SceneManager.LoadScene)
//       happens; the queued mouse input is applied (OnMouseDown / OnMouseUp / OnMouseUpAsButton /
//       OnMouseDrag, Input.GetMouseButtonDown/Up); Start on behaviours that have not started
//       (active and enabled only); Update; coroutines waiting on null / 0 / WaitForSeconds /
//       WaitUntil / another coroutine; LateUpdate; coroutines waiting on WaitForEndOfFrame;
//       objects destroyed with Destroy go (OnDisable, OnDestroy). OnGUI is not called.
//   UnityEngine.PlayerLoop.RunFor(float seconds, float deltaTime = 1/30f)
//       Runs frames until that much stand-in time has passed.
//   UnityEngine.PlayerLoop.Click(GameObject go)
//       Queues a click on go: the next RunFrame presses (Input.mousePosition at go's screen
//       point, GetMouseButtonDown(0), OnMouseDown), the one after releases (GetMouseButtonUp(0),
//       OnMouseUpAsButton then OnMouseUp, in Unity's order). Returns false (and queues nothing)
//       if go is inactive, destroyed, on layer 2 ("Ignore Raycast"), or has colliders that are
//       all disabled (a disabled collider takes no clicks). Like Unity's SendMessage, the
//       messages go to every MonoBehaviour on go, private methods too, disabled ones too.
//   UnityEngine.PlayerLoop.ClickNow(GameObject go, float deltaTime = 1/30f)
//       Click, then runs the two frames.
//   UnityEngine.PlayerLoop.Drag(GameObject go, Vector2 screenDelta, int frames = 5)
//       Queues a press on go, a move by screenDelta over that many frames (OnMouseDrag each
//       frame), and a release (OnMouseUp; OnMouseUpAsButton only if the move is under a pixel).
//   UnityEngine.PlayerLoop.AddComponent<T>(GameObject go, Action<T> beforeAwake)
//       For scene builders: adds T with beforeAwake run after the placeholders are filled and
//       before Awake/OnEnable, as a scene file's values are set before Awake.
//   UnityEngine.TouchScreenKeyboard.Type(string text, bool done = true)
//       Types into the last opened on-screen keyboard (TouchScreenKeyboard.Last).
//   UnityEngine.SceneManagement.SceneManager.RegisterScene(string name, System.Action createRoots)
//       The scene table (see SceneManager.cs).
//   UnityEngine.Placeholders.Configure<T>(Action<T> beforeAwake), Placeholders.BlankChildren(...)
//       What a prefab or scene file would hold for every T (see Placeholders.cs).
//   UnityEngine.Debug.LogWriter / ErrorWriter / LogEnabled
//       Where Debug.Log (stdout) and warnings/errors/exceptions (stderr) go.
//   UnityEngine.PlayerLoop.ExceptionLogged (event) / PlayerLoop.LoggedExceptions
//       Exceptions thrown by the game's messages and coroutines are logged and the loop goes on,
//       as in Unity; these let a caller see them.
//   UnityEngine.PlayerLoop.Reset()
//       Destroys every object, clears the scene table's current scene, coroutines and time (tests).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float DefaultDeltaTime = 1f / 30f;

        private static bool s_inFrame;

        /// <summary>Exceptions thrown inside the game's messages and coroutines, as logged.</summary>
        public static event Action<Exception> ExceptionLogged;

        public static readonly List<Exception> LoggedExceptions = new List<Exception>();

        internal static void RaiseException(Exception ex)
        {
            lock (LoggedExceptions) LoggedExceptions.Add(ex);
            Action<Exception> h = ExceptionLogged;
            if (h != null) h(ex);
        }

        ///
        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void RunFrame(float deltaTime)
        {
            if (s_inFrame) throw new InvalidOperationException("RunFrame called from inside a frame");
            s_inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                SceneManagement.SceneManager.ProcessPendingLoad();
                Input.BeginFrame();
                Engine.RunStarts();
                Engine.RunMessage("Update");
                Coroutines.RunUpdatePass();
                Engine.RunMessage("LateUpdate");
                Coroutines.RunEndOfFramePass();
                Engine.ProcessDestroyQueue();
                Input.EndFrame();
            }
            finally
            {
                s_inFrame = false;
            }
        }

        public static void RunFrame() { RunFrame(DefaultDeltaTime); }

        ///
        ///
        /// <summary>Queues a click on go over the next two frames; false if go can't be clicked.</summary>
        public static bool Click(GameObject go)
        {
            if (!IsClickable(go)) return false;
            Input.QueueClick(go);
            return true;
        }

        /// <summary>Clicks go and runs the two frames the click takes.</summary>
        public static bool ClickNow(GameObject go, float deltaTime = DefaultDeltaTime)
        {
            if (!Click(go)) return false;
            RunFrame(deltaTime);
            RunFrame(deltaTime);
            return true;
        }

        ///
        ///
        /// <summary>Whether Unity would send go mouse messages: active, not ignored by raycasts, a collider enabled if it has any.</summary>
        public static bool IsClickable(GameObject go)
        {
            if ((object)go == null || !go.IsAlive || !go.activeInHierarchy) return false;
            if (go.layer == 2) return false;
            bool hasCollider = false, enabledCollider = false;
            foreach (Component c in go.ComponentsRaw)
            {
                if (!c.IsAlive) continue;
                Collider2D c2 = c as Collider2D;
                if ((object)c2 != null) { hasCollider = true; if (c2.enabled) enabledCollider = true; }
                Collider c3 = c as Collider;
                if ((object)c3 != null) { hasCollider = true; if (c3.enabled) enabledCollider = true; }
            }
            return !hasCollider || enabledCollider;
        }

        /// <summary>Sends a mouse message (OnMouseDown, ...) to every MonoBehaviour on go, as Unity's SendMessage does.</summary>
        internal static void SendMouse(GameObject go, string message)
        {
            if ((object)go == null || !go.IsAlive || !go.activeInHierarchy) return;
            foreach (Component c in go.ComponentsRaw.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || !mb.IsAlive) continue;
                if (!go.activeInHierarchy) break;
                Engine.Call(mb, message);
            }
        }

        /// <summary>
        /// Adds a T to go with beforeAwake run before its Awake and OnEnable (after the blank
        /// placeholders are filled), as a scene file's values are in place before Awake.
        /// </summary>
        public static T AddComponent<T>(GameObject go, Action<T> beforeAwake) where T : Component
        {
            if ((object)go == null) throw new ArgumentNullException("go");
            bool wasActive = go.activeSelf;
            if (wasActive) go.m_activeSelf = false; // no messages: the object only seems inactive while T is set up
            T comp;
            try
            {
                comp = go.AddComponent<T>();
                if (beforeAwake != null && comp != null) beforeAwake(comp);
            }
            finally
            {
                if (wasActive) go.m_activeSelf = true;
            }
            if ((object)comp != null && go.activeInHierarchy) Engine.ActiveChanged(go, true); // wakes T and the blanks made for it
            return comp;
        }

        /// <summary>Destroys every object and forgets coroutines, pending loads and time (for tests).</summary>
        public static void Reset()
        {
            Engine.ResetAll();
            SceneManagement.SceneManager.ResetState();
            Input.Reset();
            Time.Reset();
            TouchScreenKeyboard.ResetState();
            lock (LoggedExceptions) LoggedExceptions.Clear();
        }

        ///
        /// <summary>Every live GameObject (active or not), in creation order.</summary>
        public static GameObject[] AllGameObjects() { return Engine.AllGameObjects().ToArray(); }

        ///    }

    public static class Time
    {
        private static float s_time;
        private static float s_deltaTime = PlayerLoop.DefaultDeltaTime;
        private static int s_frameCount;
        private static float s_unscaledTime;

        /// <summary>Stand-in time at the start of this frame, in seconds (advances only with frames).</summary>
        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return s_frameCount; } }

        private static float s_levelLoadTime;

        internal static void Advance(float dt)
        {
            if (dt < 0f) dt = 0f;
            s_unscaledTime += dt;
            s_deltaTime = dt * timeScale;
            s_time += s_deltaTime;
            s_frameCount++;
        }

        internal static void LevelLoaded() { s_levelLoadTime = s_time; }

        internal static void Reset()
        {
            s_time = 0f; s_unscaledTime = 0f; s_frameCount = 0; s_levelLoadTime = 0f;
            s_deltaTime = PlayerLoop.DefaultDeltaTime; timeScale = 1f;
        }
    }

    /// <summary>
    /// Mouse state as the player's clicks leave it (see PlayerLoop.Click): mousePosition in screen
    /// pixels, GetMouseButtonDown(0) in the press frame, GetMouseButton(0) while held,
    /// GetMouseButtonUp(0) in the release frame. Keys are never pressed; there are no touches.
    /// </summary>
    public static class Input
    {
        private sealed class PointerStep
        {
            public GameObject target;
            public bool down, up, drag, asButton;
            public Vector2 delta;
        }

        private static readonly Queue<PointerStep> s_steps = new Queue<PointerStep>();
        private static Vector3 s_mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        private static bool s_down, s_up, s_held;
        private static GameObject s_pressed;
        private static GameObject s_clickTarget;

        public static Vector3 mousePosition { get { return s_mousePosition; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }

        /// <summary>The object being clicked now (press to release), for Physics2D.OverlapPointAll.</summary>
        internal static GameObject ClickTarget { get { return s_clickTarget; } }

        internal static bool IsAtClickPoint(Vector2 worldPoint)
        {
            Camera cam = Camera.main;
            Vector3 w = (object)cam != null ? cam.ScreenToWorldPoint(s_mousePosition) : s_mousePosition;
            return Math.Abs(w.x - worldPoint.x) < 1e-3f && Math.Abs(w.y - worldPoint.y) < 1e-3f;
        }

        internal static void QueueClick(GameObject go)
        {
            s_steps.Enqueue(new PointerStep { target = go, down = true });
            s_steps.Enqueue(new PointerStep { target = go, up = true, asButton = true });
        }

        private static Vector3 ScreenPointOf(GameObject go)
        {
            Camera cam = Camera.main;
            Vector3 p = go.transform.position;
            if ((object)cam == null) return new Vector3(p.x, p.y, 0f);
            Vector3 s = cam.WorldToScreenPoint(p);
            return new Vector3(s.x, s.y, 0f);
        }

        /// <summary>Applies the next queued pointer step and sends its mouse messages.</summary>
        internal static void BeginFrame()
        {
            s_down = false;
            s_up = false;
            if (s_steps.Count == 0)
            {
                if (s_held && (object)s_pressed != null && s_pressed.IsAlive) PlayerLoop.SendMouse(s_pressed, "OnMouseDrag");
                return;
            }
            PointerStep step = s_steps.Dequeue();
            GameObject go = step.target;
            bool alive = (object)go != null && go.IsAlive;
            if (step.down)
            {
                if (alive) s_mousePosition = ScreenPointOf(go);
                s_down = true;
                s_held = true;
                s_clickTarget = alive ? go : null;
                s_pressed = alive && PlayerLoop.IsClickable(go) ? go : null;
                if ((object)s_pressed != null) PlayerLoop.SendMouse(s_pressed, "OnMouseDown");
            }
            else if (step.drag)
            {
                s_mousePosition += new Vector3(step.delta.x, step.delta.y, 0f);
                if ((object)s_pressed != null && s_pressed.IsAlive) PlayerLoop.SendMouse(s_pressed, "OnMouseDrag");
            }
            else if (step.up)
            {
                s_up = true;
                s_held = false;
                GameObject pressed = s_pressed;
                s_pressed = null;
                if ((object)pressed != null && pressed.IsAlive)
                {
                    if (step.asButton && PlayerLoop.IsClickable(pressed)) PlayerLoop.SendMouse(pressed, "OnMouseUpAsButton");
                    PlayerLoop.SendMouse(pressed, "OnMouseUp");
                }
            }
        }

        internal static void EndFrame()
        {
            if (!s_held) s_clickTarget = null;
        }

        internal static void Reset()
        {
            s_steps.Clear();
            s_down = s_up = s_held = false;
            s_pressed = null;
            s_clickTarget = null;
            s_mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }
    }
}

// Stands in for the Unity engine (UnityEngine): the player loop, Time and Input.
// The player program drives it: PlayerLoop.RunFrame runs a frame (Time advances, a pending scene
// load happens, queued mouse input is applied, then Start, Update, coroutines, LateUpdate,
// end-of-frame coroutines, and destroyed objects go; OnGUI is not called); Click / ClickNow queue
// a press and a release over two frames, Drag a press, moves and a release, one a frame;
// AddComponent sets values before Awake; Reset (tests).
// Exceptions from the game's messages and coroutines are logged and the loop goes on, as in Unity.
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

        /// <summary>Queues a click on go over the next two frames; false if go can't be clicked.</summary>
        public static bool Click(GameObject go)
        {
            if (!IsClickable(go)) return false;
            Input.QueueClick(go);
            return true;
        }

        /// <summary>
        /// Queues a drag of go over the next moves + 2 frames: a press on it, moves by (by.x, by.y) world
        /// units in all, a release; false if go can't be clicked.
        /// </summary>
        public static bool Drag(GameObject go, Vector2 by, int moves)
        {
            if (!IsClickable(go)) return false;
            Input.QueueDrag(go, by, moves);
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

        /// <summary>Whether Unity would send go mouse messages: active, not ignored by raycasts, a collider enabled if it has any.</summary>
        public static bool IsClickable(GameObject go)
        {
            if ((object)go == null || !go.IsAlive || !go.activeInHierarchy) return false;
            if (go.layer == 2) return false;
            bool hasCollider = false, enabledCollider = false;
            foreach (Component c in go.ComponentsRaw)
            {
                if (!c.IsAlive) continue;
                Collider2D collider2D = c as Collider2D;
                if ((object)collider2D != null) { hasCollider = true; if (collider2D.enabled) enabledCollider = true; }
                Collider collider = c as Collider;
                if ((object)collider != null) { hasCollider = true; if (collider.enabled) enabledCollider = true; }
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

        /// <summary>Every live GameObject (active or not), in creation order.</summary>
        public static GameObject[] AllGameObjects() { return Engine.AllGameObjects().ToArray(); }
    }

    public static class Time
    {
        private static float s_time;
        private static float s_deltaTime = PlayerLoop.DefaultDeltaTime;
        private static int s_frameCount;

        /// <summary>Stand-in time at the start of this frame, in seconds (advances only with frames).</summary>
        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return s_frameCount; } }

        internal static void Advance(float dt)
        {
            if (dt < 0f) dt = 0f;
            s_deltaTime = dt * timeScale;
            s_time += s_deltaTime;
            s_frameCount++;
        }

        internal static void Reset()
        {
            s_time = 0f; s_frameCount = 0;
            s_deltaTime = PlayerLoop.DefaultDeltaTime; timeScale = 1f;
        }
    }

    /// <summary>
    /// Mouse state as the player's clicks and drags leave it (see PlayerLoop.Click, Drag): mousePosition
    /// in screen pixels, GetMouseButtonDown(0) in the press frame, GetMouseButtonUp(0) in the release frame.
    /// </summary>
    public static class Input
    {
        private sealed class PointerStep
        {
            public GameObject target;
            public bool down, up, asButton;
            public Vector3 move;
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

        internal static void QueueDrag(GameObject go, Vector2 by, int moves)
        {
            Camera cam = Camera.main;
            Vector3 screenBy = (object)cam != null ? cam.WorldToScreenPoint(by) - cam.WorldToScreenPoint(Vector3.zero) : (Vector3)by;
            s_steps.Enqueue(new PointerStep { target = go, down = true });
            for (int i = 0; i < moves; i++) s_steps.Enqueue(new PointerStep { target = go, move = screenBy / moves });
            s_steps.Enqueue(new PointerStep { target = go, up = true });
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
            else
            {
                s_mousePosition += step.move;
                if ((object)s_pressed != null && s_pressed.IsAlive) PlayerLoop.SendMouse(s_pressed, "OnMouseDrag");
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

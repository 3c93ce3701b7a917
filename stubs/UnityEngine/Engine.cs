// Stands in for the Unity engine (UnityEngine): the engine's bookkeeping behind the object model —
// the live GameObjects and behaviours, the magic messages (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy...), activation, and destruction at the end of the frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        private static readonly List<GameObject> s_gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();

        private struct PendingDestroy { public Object obj; public float at; }
        private static readonly List<PendingDestroy> s_destroyQueue = new List<PendingDestroy>();

        // ---- registries ----------------------------------------------------------------------

        internal static void RegisterGameObject(GameObject go)
        {
            if (go.m_registered) return;
            go.m_registered = true;
            s_gameObjects.Add(go);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            if (mb.m_registered) return;
            mb.m_registered = true;
            s_behaviours.Add(mb);
        }

        /// <summary>Snapshot of the live scene GameObjects, in creation order.</summary>
        internal static List<GameObject> AllGameObjects()
        {
            List<GameObject> list = new List<GameObject>(s_gameObjects.Count);
            foreach (GameObject g in s_gameObjects) if (!g.m_destroyed) list.Add(g);
            return list;
        }

        internal static List<MonoBehaviour> AllBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>(s_behaviours.Count);
            foreach (MonoBehaviour b in s_behaviours) if (!b.m_destroyed && !b.m_gameObject.m_destroyed) list.Add(b);
            return list;
        }

        internal static List<GameObject> RootObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject g in s_gameObjects)
                if (!g.m_destroyed && (object)g.transform.parent == null) list.Add(g);
            return list;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject g in AllGameObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) { yield return g; continue; }
                foreach (Component c in g.ComponentsRaw.ToArray())
                {
                    if (!c.IsAlive || !type.IsInstanceOfType(c)) continue;
                    yield return c;
                }
            }
        }

        // ---- components ----------------------------------------------------------------------

        /// <summary>Concrete stand-ins for Unity's abstract component types.</summary>
        internal static Type ConcreteType(Type t)
        {
            // Unity refuses to add a component of an abstract type, logging an error and returning
            // null, but this stub substitutes a concrete class for three of them: a request for
            // Renderer gets a SpriteRenderer, Collider2D gets a BoxCollider2D and Collider gets a
            // BoxCollider. Only other abstract types give null here, which AddComponentTo reports
            // with an error and CreateComponentInstance turns into an ArgumentException.
            if (!t.IsAbstract) return t;
            if (t == typeof(Renderer)) return typeof(SpriteRenderer);
            if (t == typeof(Collider2D)) return typeof(BoxCollider2D);
            if (t == typeof(Collider)) return typeof(BoxCollider);
            return null;
        }

        internal static Component CreateComponentInstance(Type t)
        {
            Type ct = ConcreteType(t);
            if (ct == null) throw new ArgumentException("Cannot add a component of abstract type " + t);
            try
            {
                return (Component)Activator.CreateInstance(ct, true);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                throw ex.InnerException ?? ex;
            }
        }

        internal static Component AddComponentTo(GameObject go, Type type, int placeholderDepth)
        {
            Type ct = ConcreteType(type);
            if (ct == null)
            {
                Debug.LogError("Cannot add component of abstract type " + type.Name + " to " + go.name);
                return null;
            }
            foreach (RequireComponent rc in ct.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (req == null || req == typeof(Transform)) continue;
                    bool has = false;
                    foreach (Component c in go.ComponentsRaw) if (c.IsAlive && req.IsInstanceOfType(c)) { has = true; break; }
                    if (!has) AddComponentTo(go, req, placeholderDepth);
                }
            }
            if (ct.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                foreach (Component c in go.ComponentsRaw)
                    if (c.IsAlive && c.GetType() == ct) return c;
            }
            Component comp = CreateComponentInstance(ct);
            comp.AttachTo(go);
            // Blank stand-ins for the serialized references a scene or prefab would have set.
            Placeholders.FillFields(comp, placeholderDepth);
            Placeholders.ApplyConfigurations(comp);
            MonoBehaviour mb = comp as MonoBehaviour;
            if ((object)mb != null && !go.m_isAsset)
            {
                RegisterBehaviour(mb);
                if (go.activeInHierarchy) Wake(mb);
            }
            return comp;
        }

        // ---- messages ------------------------------------------------------------------------

        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo MessageMethod(Type t, string name)
        {
            Dictionary<string, MethodInfo> d;
            if (!s_messages.TryGetValue(t, out d)) { d = new Dictionary<string, MethodInfo>(); s_messages[t] = d; }
            MethodInfo m;
            if (!d.TryGetValue(name, out m))
            {
                m = Reflect.FindMethod(t, name, 0);
                d[name] = m;
            }
            return m;
        }

        /// <summary>Calls a parameterless message (private too); an exception is logged, as Unity does.</summary>
        internal static bool Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = MessageMethod(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, null);
                System.Collections.IEnumerator e = r as System.Collections.IEnumerator;
                if (e != null && mb.IsAlive && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex, mb);
            }
            return true;
        }

        /// <summary>Awake (once), then OnEnable when enabled.</summary>
        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake");
            }
            if (mb.IsAlive && mb.EnabledRaw && !mb.m_onEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (mb.m_onEnableCalled)
            {
                mb.m_onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (!mb.IsAlive || !mb.m_awoken || !mb.gameObject.activeInHierarchy) return;
            if (value) Wake(mb); else Sleep(mb);
        }

        /// <summary>The object's activeInHierarchy changed: wakes or disables its subtree.</summary>
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.m_isAsset) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.ComponentsRaw.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || !mb.IsAlive) continue;
                    if (nowActive)
                    {
                        if (!g.activeInHierarchy) break;
                        Wake(mb);
                    }
                    else
                    {
                        if (g.activeInHierarchy) break;
                        Sleep(mb);
                        Coroutines.StopAll(mb); // coroutines die when the object is deactivated
                    }
                }
            }
        }

        internal static void ActivateTree(GameObject root)
        {
            if (root.activeInHierarchy) ActiveChanged(root, true);
        }

        private static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.transform.ChildrenRaw.ToArray()) Collect(t.gameObject, list);
        }

        // ---- frame phases --------------------------------------------------------------------

        internal static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in AllBehaviours())
                {
                    if (mb.m_started || !mb.m_awoken) continue;
                    if (!mb.IsAlive || !mb.EnabledRaw || !mb.gameObject.activeInHierarchy) continue;
                    mb.m_started = true;
                    any = true;
                    Call(mb, "Start");
                }
                if (!any) break;
            }
        }

        internal static void RunMessage(string name)
        {
            foreach (MonoBehaviour mb in AllBehaviours())
            {
                if (!mb.m_started) continue;
                if (!mb.IsAlive || !mb.EnabledRaw || !mb.gameObject.activeInHierarchy) continue;
                Call(mb, name);
            }
        }

        // ---- destroy -------------------------------------------------------------------------

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!obj.IsAlive) return;
            s_destroyQueue.Add(new PendingDestroy { obj = obj, at = Time.time + Math.Max(0f, t) });
        }

        internal static void ProcessDestroyQueue()
        {
            for (int guard = 0; guard < 100 && s_destroyQueue.Count > 0; guard++)
            {
                List<PendingDestroy> due = new List<PendingDestroy>();
                List<PendingDestroy> later = new List<PendingDestroy>();
                foreach (PendingDestroy p in s_destroyQueue) (p.at <= Time.time ? due : later).Add(p);
                if (due.Count == 0) break;
                s_destroyQueue.Clear();
                s_destroyQueue.AddRange(later);
                foreach (PendingDestroy p in due) DestroyNow(p.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null) { DestroyGameObject(go); return; }
            Component c = obj as Component;
            if ((object)c != null) { DestroyComponent(c); return; }
            obj.m_destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            // Destroying a Transform returns silently in this stub, with no message, unlike Unity,
            // which logs an error telling the caller to destroy the GameObject instead; in both
            // cases the Transform stays on its object.
            if (c is Transform) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                Sleep(mb);
                Coroutines.StopAll(mb);
                if (mb.m_awoken) Call(mb, "OnDestroy");
                s_behaviours.Remove(mb);
            }
            c.m_destroyed = true;
            if ((object)c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.ComponentsRaw.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.m_destroyed) Sleep(mb);
                }
            foreach (GameObject g in tree)
                foreach (Component c in g.ComponentsRaw.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || mb.m_destroyed) continue;
                    Coroutines.StopAll(mb);
                    if (mb.m_awoken) Call(mb, "OnDestroy");
                }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.ComponentsRaw.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null) { Coroutines.StopAll(mb); s_behaviours.Remove(mb); }
                    c.m_destroyed = true;
                }
                g.m_destroyed = true;
                s_gameObjects.Remove(g);
            }
            go.transform.DetachAll();
        }

        /// <summary>Loading a scene: every root object outside DontDestroyOnLoad is destroyed (with OnDestroy).</summary>
        internal static void DestroySceneObjects()
        {
            foreach (GameObject root in RootObjects())
            {
                if (root.m_destroyed) continue;
                if (root.scene == SceneManagement.SceneManager.DontDestroyOnLoadScene) continue;
                DestroyNow(root);
            }
            s_destroyQueue.RemoveAll(p => !p.obj.IsAlive);
        }

        /// <summary>Forgets every object (for tests that start afresh).</summary>
        internal static void ResetAll()
        {
            foreach (GameObject root in RootObjects()) DestroyNow(root);
            s_gameObjects.Clear();
            s_behaviours.Clear();
            s_destroyQueue.Clear();
            Coroutines.Clear();
        }
    }
}

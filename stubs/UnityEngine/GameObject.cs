// Stands in for the Unity engine (UnityEngine): GameObject, Component, Transform and Behaviour —
// hierarchy, names, tags, active state, AddComponent (Awake then OnEnable at once when active),
// GetComponent by class, base class or interface, Find by name or path.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Tags and layers are never checked against the tag manager or the 0 to 31 layer range, as
    /// Unity checks them; on a placeholder object, a component it lacks may be supplied by
    /// Placeholders; everything else mirrors Unity's hierarchy and lookup rules in plain lists.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_activeSelf = true;
        [NonSerialized] private Transform m_transform;
        [NonSerialized] private string m_tag = "Untagged";
        [NonSerialized] internal SceneManagement.Scene m_scene;
        /// <summary>A blank stand-in the engine made for missing art or scene wiring.</summary>
        [NonSerialized] internal bool m_placeholder;
        /// <summary>A blank prefab (Resources / asset bundle) or a copy of one: asked for any component it lacks, it gets one.</summary>
        [NonSerialized] internal bool m_prefabPlaceholder;
        [NonSerialized] internal int m_placeholderDepth;
        [NonSerialized] internal bool m_registered;
        /// <summary>A prefab or bundle asset: never in a scene, never active, never updated.</summary>
        [NonSerialized] internal bool m_isAsset;
        /// <summary>
        /// A plain field that keeps any int, whereas Unity's layer property only accepts layers 0
        /// to 31.
        /// </summary>
        [NonSerialized] public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            Engine.RegisterGameObject(this);
        }

        /// <summary>Creates the object without registering it (for the copy Instantiate makes).</summary>
        internal GameObject(string name, bool unregistered)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.AttachTo(this);
            m_scene = SceneManagement.SceneManager.ActiveSceneInternal;
        }

        internal List<Component> ComponentsRaw { get { return m_components; } }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public SceneManagement.Scene scene { get { return m_scene; } }

        public string tag
        {
            get { return m_tag; }
            // Any non-empty string is taken as the tag, while Unity rejects a tag that is not
            // defined in its tag manager; null or empty becomes "Untagged" here.
            set { m_tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag) { return m_tag == tag; }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || m_isAsset) return false;
                if (!m_activeSelf) return false;
                Transform p = m_transform.parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_destroyed) return;
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        internal void SetSceneRecursive(SceneManagement.Scene s)
        {
            m_scene = s;
            for (int i = 0; i < m_transform.childCount; i++) m_transform.GetChild(i).gameObject.SetSceneRecursive(s);
        }

        // ---- components ----------------------------------------------------------------------

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (componentType == null) return null;
            if (componentType == typeof(Transform)) return m_transform;
            if (!typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            return Engine.AddComponentTo(this, componentType, m_placeholder ? m_placeholderDepth + 1 : 0);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            foreach (Component c in m_components)
                if (c.IsAlive && type.IsInstanceOfType(c)) return c;
            // On a placeholder object, a missing component is taken from Placeholders rather than
            // giving null, whereas Unity's GetComponent gives null when no component of that type
            // is attached.
            if (m_placeholder && IsAlive) return Placeholders.ComponentFor(this, type);
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components) if (c.IsAlive && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        // ---- find ----------------------------------------------------------------------------

        /// <summary>An active GameObject by name, or by path ("a/b/c", "/root/child").</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            if (parts.Length == 0) return null;
            string last = parts[parts.Length - 1];
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (go.name != last || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.parent;
                    if ((object)t == null || t.gameObject.name != parts[i]) { ok = false; break; }
                }
                if (ok && rooted && (object)t.parent != null) ok = false;
                if (ok) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        internal void AttachTo(GameObject go)
        {
            m_gameObject = go;
            go.m_components.Add(this);
        }

        internal override bool IsAlive { get { return !m_destroyed && (object)m_gameObject != null && !m_gameObject.m_destroyed; } }

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return (object)m_gameObject == null ? null : m_gameObject.transform; } }

        public override string name
        {
            get { return (object)m_gameObject == null ? base.name : m_gameObject.name; }
            set { if ((object)m_gameObject == null) base.name = value; else m_gameObject.name = value; }
        }

        private GameObject Go
        {
            get
            {
                if ((object)m_gameObject == null)
                    throw new NullReferenceException("The component " + GetType().Name + " has no GameObject.");
                return m_gameObject;
            }
        }

        public T GetComponent<T>() { return Go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return Go.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        /// <summary>Enabled behaviours are updated; enabling/disabling an active one calls OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if ((object)mb != null) Engine.EnabledChanged(mb, value);
            }
        }

        internal bool EnabledRaw { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] private Transform m_parent;
        [NonSerialized] private readonly List<Transform> m_children = new List<Transform>();
        [NonSerialized] private Vector3 m_localPosition = Vector3.zero;
        [NonSerialized] private Quaternion m_localRotation = Quaternion.identity;
        [NonSerialized] private Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        // ---- hierarchy -----------------------------------------------------------------------

        /// <summary>Setting parent keeps the world position, rotation and scale (like SetParent(p, true)).</summary>
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return m_children.Count; } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p != null && !p.IsAlive) p = null;
            if (ReferenceEquals(p, m_parent)) return;
            for (Transform t = p; (object)t != null; t = t.m_parent)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make a transform a child of itself or of one of its children.");
                    return;
                }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            SetParentRaw(p, false);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
            }
            if ((object)p != null) gameObject.SetSceneRecursive(p.gameObject.scene);
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Engine.ActiveChanged(gameObject, nowActive);
        }

        /// <summary>Links without keeping world values or sending activation messages.</summary>
        internal void SetParentRaw(Transform p, bool keepWorld = false)
        {
            Vector3 wp = position;
            if ((object)m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if ((object)p != null) p.m_children.Add(this);
            if (keepWorld) position = wp;
        }

        internal void DetachAll()
        {
            if ((object)m_parent != null) m_parent.m_children.Remove(this);
            m_parent = null;
        }

        internal List<Transform> ChildrenRaw { get { return m_children; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }

        /// <summary>A child (active or not) by name, or a path of names ("a/b").</summary>
        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in t.m_children)
                    if (c.gameObject.IsAlive && c.gameObject.name == part) { found = c; break; }
                if ((object)found == null) return null;
                t = found;
            }
            return t;
        }

        [Obsolete("FindChild has been deprecated. Use Transform.Find instead")]
        public Transform FindChild(string n) { return Find(n); }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        // ---- position, rotation, scale -------------------------------------------------------

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 position
        {
            get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
            return (object)m_parent == null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (object)m_parent == null ? p : m_parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
            return new Vector3(m_localScale.x != 0 ? v.x / m_localScale.x : 0f, m_localScale.y != 0 ? v.y / m_localScale.y : 0f, m_localScale.z != 0 ? v.z / m_localScale.z : 0f);
        }
    }
}

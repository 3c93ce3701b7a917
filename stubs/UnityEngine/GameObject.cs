// Stands in for the Unity engine (UnityEngine): GameObject, Component, Transform and Behaviour —
// hierarchy, names, tags, active state, AddComponent (Awake then OnEnable at once when active),
// GetComponent by class, base class or interface, Find by name or path.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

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
        [NonSerialized] public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            Engine.RegisterGameObject(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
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

        [Obsolete("use activeSelf / activeInHierarchy / SetActive")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool isStatic { get; set; }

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
            if (m_placeholder && IsAlive) return Placeholders.ComponentFor(this, type);
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
                if (c.IsAlive && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components) if (c.IsAlive && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_components) if (c.IsAlive && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                Component c = GetComponent(type);
                if (c != null) return c;
            }
            for (int i = 0; i < m_transform.childCount; i++)
            {
                Component c = m_transform.GetChild(i).gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(typeof(T), includeInactive, list);
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        private void CollectInChildren<T>(Type type, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_components) if (c.IsAlive && type.IsInstanceOfType(c)) list.Add((T)(object)c);
            for (int i = 0; i < m_transform.childCount; i++)
                m_transform.GetChild(i).gameObject.CollectInChildren(type, includeInactive, list);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            Transform t = m_transform;
            while ((object)t != null)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
                t = t.parent;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Transform t = m_transform;
            while ((object)t != null)
            {
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
                t = t.parent;
            }
            return list.ToArray();
        }

        // ---- messages ------------------------------------------------------------------------

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (Component c in m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || !mb.IsAlive) continue;
                if (Engine.SendMessageTo(mb, methodName, value)) any = true;
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Transform t = m_transform;
            while ((object)t != null) { t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver); t = t.parent; }
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            for (int i = 0; i < m_transform.childCount; i++)
                m_transform.GetChild(i).gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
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

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.AllGameObjects())
                if (go.m_tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.AllGameObjects())
                if (go.m_tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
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

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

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
        public Component GetComponent(Type type) { return Go.GetComponent(type); }
        public Component GetComponent(string type) { return Go.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return Go.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return Go.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { Go.GetComponents(results); }
        public Component[] GetComponents(Type type) { return Go.GetComponents(type); }
        public T GetComponentInChildren<T>() { return Go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return Go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type t) { return Go.GetComponentInChildren(t); }
        public Component GetComponentInChildren(Type t, bool includeInactive) { return Go.GetComponentInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return Go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t) { return Go.GetComponentsInChildren(t); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return Go.GetComponentsInChildren(t, includeInactive); }
        public T GetComponentInParent<T>() { return Go.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type t) { return Go.GetComponentInParent(t); }
        public T[] GetComponentsInParent<T>() { return Go.GetComponentsInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return Go.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { Go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { Go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Go.BroadcastMessage(methodName, parameter, options); }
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

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && IsAlive && gameObject.activeInHierarchy; }
        }
    }

    public enum Space { World, Self }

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

        public Transform root
        {
            get { Transform t = this; while ((object)t.m_parent != null) t = t.m_parent; return t; }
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

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; (object)t != null; t = t.m_parent) if (ReferenceEquals(t, parent)) return true;
            return false;
        }

        public void DetachChildren()
        {
            foreach (Transform c in m_children.ToArray()) c.SetParent(null);
        }

        public int GetSiblingIndex() { return (object)m_parent == null ? Engine.RootIndex(gameObject) : m_parent.m_children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if ((object)m_parent == null) return;
            m_parent.m_children.Remove(this);
            index = Mathf.Clamp(index, 0, m_parent.m_children.Count);
            m_parent.m_children.Insert(index, this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { if ((object)m_parent != null) SetSiblingIndex(m_parent.m_children.Count); }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        // ---- position, rotation, scale -------------------------------------------------------

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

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

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
            return (object)m_parent == null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (object)m_parent == null ? p : m_parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
            return new Vector3(m_localScale.x != 0 ? v.x / m_localScale.x : 0f, m_localScale.y != 0 ? v.y / m_localScale.y : 0f, m_localScale.z != 0 ? v.z / m_localScale.z : 0f);
        }

        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Vector3 TransformVector(Vector3 v) { return TransformPoint(v) - TransformPoint(Vector3.zero); }
        public Vector3 InverseTransformVector(Vector3 v) { return InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero); }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World) position += translation;
            else position += TransformDirection(translation);
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation, Transform relativeTo) { position += (object)relativeTo == null ? translation : relativeTo.TransformDirection(translation); }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) m_localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }
        public void LookAt(Transform target) { }
        public void LookAt(Vector3 worldPosition) { }
    }

    public class RectTransform : Transform
    {
        [NonSerialized] public Vector2 anchoredPosition;
        [NonSerialized] public Vector2 sizeDelta;
        [NonSerialized] public Vector2 anchorMin;
        [NonSerialized] public Vector2 anchorMax;
        [NonSerialized] public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
    }
}

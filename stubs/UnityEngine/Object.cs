// Stands in for the Unity engine (UnityEngine): the object model — Object (names, Unity's
// "destroyed == null" semantics, Instantiate as a deep copy of a hierarchy with references into
// the copy remapped, FindObjectsOfType, Destroy at the end of the frame, DontDestroyOnLoad), the
// serialization attributes, and the exception types.
#pragma warning disable SYSLIB0050 // FieldAttributes.NotSerialized: how [NonSerialized] shows, as Unity's serializer reads it
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] private static int s_nextInstanceId = 1;
        [NonSerialized] private readonly int m_instanceId;
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] private string m_name;

        public Object()
        {
            m_instanceId = s_nextInstanceId++;
        }

        /// <summary>The object's name. A component shares its GameObject's name.</summary>
        public virtual string name
        {
            get { return m_name ?? ""; }
            set { m_name = value; }
        }

        /// <summary>False once the object was destroyed (Unity's "fake null").</summary>
        internal virtual bool IsAlive { get { return !m_destroyed; } }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return CompareBaseObjects(this, o);
        }

        public override int GetHashCode() { return m_instanceId; }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lnull = (object)lhs == null;
            bool rnull = (object)rhs == null;
            if (lnull && rnull) return true;
            if (rnull) return !lhs.IsAlive;
            if (lnull) return !rhs.IsAlive;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

        // ---- Instantiate ---------------------------------------------------------------------

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, true, position, rotation);
        }

        /// <summary>The live objects of type T on active GameObjects (GameObject gives the active GameObjects).</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindObjects(typeof(T), false)) list.Add((T)o);
            return list.ToArray();
        }

        // ---- Destroy -------------------------------------------------------------------------

        /// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if ((object)obj == null) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            // The allowDestroyingAssets flag is ignored and anything is destroyed here; Unity
            // refuses to destroy an asset with DestroyImmediate unless this flag is true.
            Engine.DestroyNow(obj);
        }

        /// <summary>Keeps the object (a root GameObject, or the GameObject of a component on a root) across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if ((object)target == null || !target.IsAlive) return;
            GameObject go = target as GameObject;
            if ((object)go == null)
            {
                Component c = target as Component;
                if ((object)c != null) go = c.gameObject;
            }
            if ((object)go == null) return; // assets survive scene loads anyway
            if ((object)go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.SetSceneRecursive(SceneManagement.SceneManager.DontDestroyOnLoadScene);
        }
    }

    /// <summary>Marks a non-public field as serialized (Unity saves it with the scene or prefab).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        /// <summary>
        /// Only the one-type constructor is given, so m_Type1 and m_Type2 always stay null here;
        /// Unity also offers constructors taking two and three types that fill them.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }

    public class UnityException : Exception
    {
        /// <summary>
        /// Only a message constructor is given here, while Unity's UnityException also has a
        /// parameterless constructor and one taking an inner exception.
        /// </summary>
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    /// <summary>
    /// The copy behind Instantiate: the GameObject with its children and components; serialized
    /// fields are copied as Unity's serializer would, references into the copied hierarchy point
    /// at the copies, and non-serialized fields keep what the constructor gave them.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || !original.IsAlive)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if ((object)srcGo == null && (object)srcComp != null) srcGo = srcComp.gameObject;

            if ((object)srcGo == null)
                return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> created = new List<GameObject>();
            GameObject root = CloneTree(srcGo, map, created);
            root.name = srcGo.name + "(Clone)";
            // A blank that the code instantiates stood for a prefab: its copy gets what it is asked for.
            if (srcGo.m_placeholder) root.m_prefabPlaceholder = true;

            // Serialized state, with references remapped into the copy.
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                Component sc = kv.Key as Component;
                if ((object)sc == null) continue;
                CopySerializedFields(sc, (Component)kv.Value, map);
            }

            Transform rt = root.transform;
            Transform st = srcGo.transform;
            if ((object)parent != null)
            {
                if (position.HasValue)
                {
                    rt.SetParentRaw(parent);
                    rt.position = position.Value;
                    rt.rotation = rotation ?? Quaternion.identity;
                }
                else if (worldSpace)
                {
                    rt.SetParentRaw(parent);
                    rt.position = st.position;
                    rt.rotation = st.rotation;
                }
                else
                {
                    rt.SetParentRaw(parent);
                }
            }
            else
            {
                if (position.HasValue)
                {
                    rt.localPosition = position.Value;
                    rt.localRotation = rotation ?? Quaternion.identity;
                }
                else
                {
                    rt.localPosition = st.position;
                    rt.localRotation = st.rotation;
                }
                rt.localScale = st.lossyScale;
            }

            // Scene: the parent's, else the active scene.
            root.SetSceneRecursive((object)parent != null ? parent.gameObject.scene : SceneManagement.SceneManager.ActiveSceneInternal);

            foreach (GameObject g in created) Engine.RegisterGameObject(g);
            foreach (GameObject g in created)
                foreach (Component c in g.ComponentsRaw)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null) Engine.RegisterBehaviour(mb);
                }

            // Awake then OnEnable on every behaviour of the copy that is active.
            Engine.ActivateTree(root);

            if ((object)srcComp != null) return map[srcComp];
            return root;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> created)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_activeSelf = src.activeSelf;
            dst.m_placeholder = src.m_placeholder;
            dst.m_prefabPlaceholder = src.m_prefabPlaceholder;
            dst.m_placeholderDepth = src.m_placeholderDepth;
            created.Add(dst);
            map[src] = dst;

            Transform stf = src.transform;
            Transform dtf = dst.transform;
            dtf.localPosition = stf.localPosition;
            dtf.localRotation = stf.localRotation;
            dtf.localScale = stf.localScale;
            map[stf] = dtf;

            foreach (Component sc in src.ComponentsRaw)
            {
                if (sc is Transform) continue;
                if (!sc.IsAlive) continue;
                Component dc = Engine.CreateComponentInstance(sc.GetType());
                dc.AttachTo(dst);
                map[sc] = dc;
            }

            for (int i = 0; i < stf.childCount; i++)
            {
                Transform child = stf.GetChild(i);
                if (!child.gameObject.IsAlive) continue;
                GameObject dchild = CloneTree(child.gameObject, map, created);
                dchild.transform.SetParentRaw(dtf, false);
            }
            return dst;
        }

        private static Object CloneAsset(Object original)
        {
            Object copy;
            try
            {
                copy = (Object)Activator.CreateInstance(original.GetType(), true);
            }
            catch (Exception)
            {
                // When no instance of the type can be created, the original object itself comes
                // back, so the caller holds the same object and not a copy; Unity's Instantiate
                // always gives a new object.
                return original;
            }
            Type t = original.GetType();
            while (t != null && t != typeof(Object))
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field that is neither [NonSerialized] nor readonly is copied,
                    // private ones without [SerializeField] included, and reference values are
                    // shared with the original. Unity's serializer copies only serialized fields
                    // and gives [Serializable] class values their own copy.
                    if (((f.Attributes & FieldAttributes.NotSerialized) != 0) || f.IsInitOnly) continue;
                    f.SetValue(copy, f.GetValue(original));
                }
                t = t.BaseType;
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal static bool IsEngineType(Type declaring)
        {
            return declaring.Assembly == typeof(Object).Assembly;
        }

        /// <summary>Whether Unity's serializer keeps this field.</summary>
        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || ((f.Attributes & FieldAttributes.NotSerialized) != 0)) return false;
            if (IsEngineType(f.DeclaringType)) return true; // engine state (sprite, text, enabled, ...)
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            if (f.Name.Contains("<")) return false; // auto-property backing field
            return IsSerializableType(f.FieldType, 0);
        }

        internal static bool IsSerializableType(Type t, int depth)
        {
            if (depth > 2) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType(), depth + 1) && !IsListType(t.GetElementType());
            if (IsListType(t))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !IsListType(e) && IsSerializableType(e, depth + 1);
            }
            if (t.IsValueType && IsEngineType(t)) return true; // Vector3, Color, Rect, ...
            if (t.IsGenericType) return false;
            if (t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(object).Assembly) return false; // Hashtable, Dictionary, ...
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static bool IsListType(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static IEnumerable<FieldInfo> AllInstanceFields(Type t, Type stopAt)
        {
            while (t != null && t != stopAt && t != typeof(object))
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
                t = t.BaseType;
            }
        }

        private static void CopySerializedFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in AllInstanceFields(src.GetType(), typeof(Object)))
            {
                if (!IsSerializedField(f)) continue;
                object v = f.GetValue(src);
                f.SetValue(dst, CopyValue(v, f.FieldType, map, 0));
            }
        }

        private static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object uo = v as Object;
            if ((object)uo != null)
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped)) return mapped;
                return uo;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array c = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return c;
            }
            if (IsListType(t))
            {
                IList l = (IList)v;
                IList c = (IList)Activator.CreateInstance(t);
                Type e = t.GetGenericArguments()[0];
                foreach (object item in l) c.Add(CopyValue(item, e, map, depth + 1));
                return c;
            }
            if (t.IsValueType && IsEngineType(t)) return v;
            if (depth > 6) return v;
            if (!IsSerializableType(t, 0)) return v;
            // A [Serializable] class or struct: copied by value, like Unity's serializer.
            object copy;
            try { copy = Activator.CreateInstance(t, true); }
            catch (Exception) { return v; }
            foreach (FieldInfo f in AllInstanceFields(t, null))
            {
                if (f.IsStatic || f.IsInitOnly || ((f.Attributes & FieldAttributes.NotSerialized) != 0)) continue;
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                {
                    continue;
                }
                f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
            }
            return copy;
        }
    }
}

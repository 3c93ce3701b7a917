// Stands in for the Unity engine (UnityEngine): blank placeholders for what only scene files and
// art would hold.
// - A component added gets, before its Awake, a blank for each null serialized field the game's
//   code declares: "" for a string; a blank child named after the field for a GameObject or
//   component field (filled likewise, MaxDepth levels down); a blank asset for an asset field;
//   AssetArrayLength blank assets or CollectionLength blank children ("field_0"...) for an array
//   or List of those; an empty array or List otherwise; a new instance of a [Serializable] class.
// - Configure<T>(beforeAwake) says what every T holds (run after the blanks, before Awake).
// - GetComponent on a blank GameObject lacking a renderer, collider, text mesh, AudioSource or
//   Animator adds one; on a blank prefab (Resources.Load, AssetBundle.LoadAsset) or a copy of a
//   blank, any concrete component. Objects a scene builder or the code made never get one so.
#pragma warning disable SYSLIB0050 // FieldAttributes.NotSerialized: how [NonSerialized] shows, as Unity's serializer reads it
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Placeholders
    {
        /// <summary>How deep blank components are nested inside blank components.</summary>
        public static int MaxDepth = 3;

        /// <summary>How many blanks an asset array/list field (Sprite[], List&lt;Sprite&gt;...) gets.</summary>
        public static int AssetArrayLength = 16;

        /// <summary>How many blank children an array/list field of GameObjects or components gets.</summary>
        public static int CollectionLength = 8;

        private static readonly List<KeyValuePair<Type, Action<Component>>> s_configure = new List<KeyValuePair<Type, Action<Component>>>();

        /// <summary>
        /// What every T holds, as its prefab or scene file would: beforeAwake runs on each T
        /// added from now on (blank or not), after its blank placeholders are made and before
        /// its Awake. Later registrations run after earlier ones.
        /// </summary>
        public static void Configure<T>(Action<T> beforeAwake) where T : Component
        {
            if (beforeAwake == null) return;
            s_configure.Add(new KeyValuePair<Type, Action<Component>>(typeof(T), c => beforeAwake((T)c)));
        }

        internal static void ApplyConfigurations(Component comp)
        {
            if (s_configure.Count == 0) return;
            Type t = comp.GetType();
            foreach (KeyValuePair<Type, Action<Component>> kv in s_configure.ToArray())
            {
                if (!kv.Key.IsAssignableFrom(t)) continue;
                try { kv.Value(comp); }
                catch (Exception ex) { Debug.LogException(ex, comp); }
            }
        }

        /// <summary>count blank children of owner named baseName_0, baseName_1..., each carrying a T.</summary>
        public static List<T> BlankChildren<T>(Component owner, string baseName, int count) where T : Component
        {
            List<T> list = new List<T>();
            Type ct = Engine.ConcreteType(typeof(T));
            if (ct == null) return list;
            for (int i = 0; i < count; i++)
            {
                GameObject child = NewChild(owner, baseName + "_" + i, owner.gameObject.m_placeholderDepth);
                list.Add((T)(child.GetComponent(ct) ?? Engine.AddComponentTo(child, ct, child.m_placeholderDepth)));
            }
            return list;
        }

        /// <summary>count blank child GameObjects of owner named baseName_0, baseName_1...</summary>
        public static List<GameObject> BlankChildren(Component owner, string baseName, int count)
        {
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < count; i++) list.Add(NewChild(owner, baseName + "_" + i, owner.gameObject.m_placeholderDepth));
            return list;
        }

        /// <summary>Whether the object is a blank the engine made (for a field, or a blank prefab / copy of one).</summary>
        public static bool IsPlaceholder(GameObject go)
        {
            return (object)go != null && (go.m_placeholder || go.m_prefabPlaceholder);
        }

        /// <summary>A blank prefab asset named name: not in any scene; Instantiate it to use it.</summary>
        public static GameObject BlankPrefab(string name)
        {
            GameObject go = new GameObject(name, true);
            go.m_isAsset = true;
            go.m_placeholder = true;
            go.m_prefabPlaceholder = true;
            go.m_scene = default(SceneManagement.Scene);
            return go;
        }

        /// <summary>A blank asset of the type asked for (a blank prefab for GameObject / Object).</summary>
        public static Object BlankAsset(Type type, string name)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject))
                return BlankPrefab(name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = BlankPrefab(name);
                Type ct = Engine.ConcreteType(type);
                if (ct == null) return prefab;
                return prefab.GetComponent(ct) ?? Engine.AddComponentTo(prefab, ct, 0);
            }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                try
                {
                    Object o = (Object)Activator.CreateInstance(type, true);
                    o.name = name;
                    return o;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            if (type == typeof(Texture)) { Texture2D t = new Texture2D(4, 4); t.name = name; return t; }
            return null;
        }

        internal static bool IsAssetType(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)
                && (!t.IsAbstract || t == typeof(Texture));
        }

        private static bool IsEngineKind(Type t)
        {
            return typeof(Renderer).IsAssignableFrom(t) || typeof(Collider).IsAssignableFrom(t) || typeof(Collider2D).IsAssignableFrom(t)
                || typeof(tk2dTextMesh).IsAssignableFrom(t) || typeof(TextMesh).IsAssignableFrom(t)
                || typeof(AudioSource).IsAssignableFrom(t) || typeof(Animator).IsAssignableFrom(t);
        }

        /// <summary>GetComponent on a blank GameObject that lacks the component.</summary>
        internal static Component ComponentFor(GameObject go, Type type)
        {
            if (type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
            Type ct = Engine.ConcreteType(type);
            if (ct == null) return null;
            if (!go.m_prefabPlaceholder && !IsEngineKind(ct)) return null;
            return Engine.AddComponentTo(go, ct, go.m_placeholderDepth);
        }

        internal static void FillFields(Component comp, int depth)
        {
            Type type = comp.GetType();
            if (Cloner.IsEngineType(type)) return;
            foreach (FieldInfo f in Cloner.AllInstanceFields(type, typeof(MonoBehaviour)))
            {
                if (Cloner.IsEngineType(f.DeclaringType)) continue;
                if (!Cloner.IsSerializedField(f)) continue;
                object current;
                try { current = f.GetValue(comp); } catch (Exception) { continue; }
                if (current != null) continue;
                try
                {
                    object v = Make(f.FieldType, f.Name, comp, depth, 0);
                    if (v != null) f.SetValue(comp, v);
                }
                catch (Exception ex)
                {
                    Debug.LogWarning("Placeholder for " + type.Name + "." + f.Name + " failed: " + ex.Message);
                }
            }
        }

        private static GameObject NewChild(Component owner, string name, int depth)
        {
            GameObject parent = owner.gameObject;
            bool detached = parent.m_isAsset || !parent.m_registered || !IsRegisteredTree(parent);
            GameObject go = new GameObject(name, true);
            go.m_placeholder = true;
            go.m_placeholderDepth = depth + 1;
            go.transform.SetParentRaw(parent.transform);
            go.m_scene = parent.scene;
            if (!detached) Engine.RegisterGameObject(go);
            return go;
        }

        private static bool IsRegisteredTree(GameObject go)
        {
            for (Transform t = go.transform; (object)t != null; t = t.parent)
                if (t.gameObject.m_isAsset) return false;
            return true;
        }

        private static object Make(Type ft, string name, Component owner, int depth, int nest)
        {
            if (ft == typeof(string)) return "";
            if (ft == typeof(GameObject)) return NewChild(owner, name, depth);
            if (ft == typeof(Transform)) return NewChild(owner, name, depth).transform;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (depth >= MaxDepth) return null;
                Type ct = Engine.ConcreteType(ft);
                if (ct == null) return null;
                GameObject child = NewChild(owner, name, depth);
                return Engine.AddComponentTo(child, ct, depth + 1);
            }
            if (IsAssetType(ft)) return BlankAsset(ft, name);
            if (ft.IsArray || Cloner.IsListType(ft))
            {
                Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                List<object> items = new List<object>();
                if (IsAssetType(et))
                {
                    for (int i = 0; i < AssetArrayLength; i++) items.Add(BlankAsset(et, name + "_" + i));
                }
                else if (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et))
                {
                    bool isComp = et != typeof(GameObject);
                    Type ct = isComp ? Engine.ConcreteType(et) : null;
                    if (!isComp || (ct != null && depth < MaxDepth))
                        for (int i = 0; i < CollectionLength; i++)
                        {
                            GameObject child = NewChild(owner, name + "_" + i, depth);
                            if (!isComp) items.Add(child);
                            else if (ct == typeof(Transform)) items.Add(child.transform);
                            else items.Add(Engine.AddComponentTo(child, ct, depth + 1));
                        }
                }
                if (ft.IsArray)
                {
                    Array a = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                IList l = (IList)Activator.CreateInstance(ft);
                foreach (object o in items) l.Add(o);
                return l;
            }
            if (nest < 2 && ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && Cloner.IsSerializableType(ft, 0))
            {
                ConstructorInfo ctor = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor == null) return null;
                object o = ctor.Invoke(null);
                foreach (FieldInfo f in Cloner.AllInstanceFields(ft, null))
                {
                    if (f.IsStatic || f.IsInitOnly || ((f.Attributes & FieldAttributes.NotSerialized) != 0)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (f.GetValue(o) != null) continue;
                    if (f.FieldType.IsValueType) continue;
                    object v = Make(f.FieldType, f.Name, owner, depth, nest + 1);
                    if (v != null) f.SetValue(o, v);
                }
                return o;
            }
            return null;
        }
    }
}

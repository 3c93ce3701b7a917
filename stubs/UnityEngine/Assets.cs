// Stands in for the Unity engine (UnityEngine): assets and loading — Sprite, Texture2D, Material,
// AudioClip and friends as blank objects; Resources.Load / LoadAll, AssetBundle and WWW giving
// blank placeholders named after the path or asset (see Placeholders.cs). The web is not reached.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            return o;
        }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Shader m_Shader;
        [SerializeField] private Texture m_MainTexture;

        public Material() { }
        public Material(Shader shader) { m_Shader = shader; }
        public Material(Material source) { if ((object)source != null) { m_Color = source.m_Color; m_Shader = source.m_Shader; m_MainTexture = source.m_MainTexture; name = source.name; } }

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public abstract class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.name = (object)texture != null ? texture.name : "";
            return s;
        }
    }

    public sealed class AudioClip : Object
    {
        [SerializeField] private float m_Length = 1f;
        public float length { get { return m_Length; } }
    }

    // ---- Resources ---------------------------------------------------------------------------

    /// <summary>
    /// Resources.Load gives a blank object named after the path's last segment: a blank prefab
    /// GameObject for Object/GameObject, a blank Sprite / AudioClip / Texture2D / ... for those
    /// types. The same path and type give the same object each time. LoadAll gives a known sheet's
    /// sprite names (the card sheet), else AssetArrayLength blanks "name_0"... A known sheet or folder
    /// (the tutorial's pages) holds only its names: Load gives null for any other, as for a missing asset.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, string[]> s_sheets = new Dictionary<string, string[]>();

        static Resources()
        {
            // The card sheet's sprites are named "<suit>_<number>"; the game's code searches them by that name.
            List<string> cards = new List<string>();
            foreach (string suit in new[] { "club", "diamond", "heart", "spade" })
                for (int n = 1; n <= 13; n++) cards.Add(suit + "_" + n);
            s_sheets["SpriteCollectionData/Table_Card"] = cards.ToArray();
            // The tutorial's pages (blank, as the art is missing), "tutorial_<chapter>_p0<page>": chapters 1 to 6 have this many.
            int[] pages = { 9, 8, 5, 7, 4, 6 };
            List<string> tutorial = new List<string>();
            for (int c = 1; c <= pages.Length; c++)
                for (int p = 1; p <= pages[c - 1]; p++) tutorial.Add("tutorial_" + c + "_p0" + p);
            s_sheets["Textures/tutorial"] = tutorial.ToArray();
        }

        private static string Normalize(string path) { return (path ?? "").Trim('/'); }

        internal static string LastSegment(string path)
        {
            string p = Normalize(path);
            int i = p.LastIndexOf('/');
            return i >= 0 ? p.Substring(i + 1) : p;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string normalized = Normalize(path);
            string[] names;
            int slash = normalized.LastIndexOf('/');
            if (slash >= 0 && s_sheets.TryGetValue(normalized.Substring(0, slash), out names) && Array.IndexOf(names, LastSegment(path)) < 0) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string key = normalized + "|" + type.FullName;
            Object o;
            if (s_cache.TryGetValue(key, out o) && o != null) return o;
            o = Placeholders.BlankAsset(type, LastSegment(path));
            if ((object)o != null) s_cache[key] = o;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string[] names;
            if (!s_sheets.TryGetValue(Normalize(path), out names))
            {
                names = new string[Placeholders.AssetArrayLength];
                string last = LastSegment(path);
                for (int i = 0; i < names.Length; i++) names[i] = last + "_" + i;
            }
            List<Object> list = new List<Object>();
            foreach (string n in names)
            {
                Object o = Load(Normalize(path) + "/" + n, type);
                if ((object)o != null) list.Add(o);
            }
            return list.ToArray();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool m_done;
        public bool isDone { get { return m_done; } internal set { m_done = value; } }
    }

    /// <summary>
    /// A stand-in bundle named after its url's last segment: LoadAsset gives a blank placeholder
    /// named after the asset (a blank prefab for Object/GameObject). Which names a bundle holds is
    /// the game's own knowledge (the master server's list), not the stand-in's.
    /// </summary>
    public sealed class AssetBundle : Object
    {
        private static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();
        private readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();
        private bool m_unloaded;

        internal AssetBundle(string bundleName)
        {
            name = bundleName;
            s_loaded.Add(this);
        }

        internal static AssetBundle FromUrl(string url)
        {
            string n = url ?? "";
            int q = n.IndexOf('?');
            if (q >= 0) n = n.Substring(0, q);
            n = Resources.LastSegment(n);
            return new AssetBundle(n);
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public Object LoadAsset(string name, Type type)
        {
            if (m_unloaded)
            {
                Debug.LogError("AssetBundle " + this.name + " was unloaded; cannot load " + name);
                return null;
            }
            if (name == null) throw new NullReferenceException("The input asset name cannot be null.");
            if (name.Length == 0) throw new ArgumentException("The input asset name cannot be empty.");
            type = type ?? typeof(Object);
            string key = name + "|" + type.FullName;
            Object o;
            if (m_assets.TryGetValue(key, out o) && o != null) return o;
            o = Placeholders.BlankAsset(type, Resources.LastSegment(name));
            if ((object)o != null) m_assets[key] = o;
            return o;
        }
    }

    /// <summary>
    /// WWW.LoadFromCacheOrDownload gives a request done at once whose assetBundle is a stand-in
    /// bundle named after the url. new WWW(url) does not reach the web: it prints the url and is
    /// done at once with empty text and a null texture.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string m_url;
        private AssetBundle m_bundle;
        private readonly bool m_isBundle;

        public WWW(string url) { m_url = url; Debug.Log("[Web] GET (not reached): " + url); }

        private WWW(string url, bool bundle) { m_url = url; m_isBundle = bundle; }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }

        public bool isDone { get { return true; } }
        public string text { get { return ""; } }
        public Texture2D texture { get { return null; } }

        public AssetBundle assetBundle
        {
            get
            {
                if (!m_isBundle) return null;
                if ((object)m_bundle == null) m_bundle = AssetBundle.FromUrl(m_url);
                return m_bundle;
            }
        }

        public override bool keepWaiting { get { return false; } }

        public void Dispose() { }
    }
}

// Stands in for the Unity engine (UnityEngine): assets and loading — Sprite, Texture2D, Material,
// AudioClip and friends as blank objects; Resources.Load / LoadAll, AssetBundle and WWW giving
// blank placeholders named after the path or asset (see Placeholders.cs). The web is not reached.
using System;
using System.Collections;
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

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className);
                if (t != null && typeof(ScriptableObject).IsAssignableFrom(t)) return CreateInstance(t);
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        private readonly string m_text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_text = text ?? ""; }
        public string text { get { return m_text; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_text); } }
        public override string ToString() { return m_text; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    public class Material : Object
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Shader m_Shader;
        [SerializeField] private Texture m_MainTexture;
        [NonSerialized] private readonly Dictionary<string, object> m_props = new Dictionary<string, object>();

        public Material() { }
        public Material(Shader shader) { m_Shader = shader; }
        public Material(Material source) { if ((object)source != null) { m_Color = source.m_Color; m_Shader = source.m_Shader; m_MainTexture = source.m_MainTexture; name = source.name; } }

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
        public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
        public int renderQueue { get; set; }

        public void SetColor(string name, Color value) { if (name == "_Color") m_Color = value; else m_props[name] = value; }
        public Color GetColor(string name) { object v; return name == "_Color" ? m_Color : (m_props.TryGetValue(name, out v) && v is Color ? (Color)v : Color.clear); }
        public void SetFloat(string name, float value) { m_props[name] = value; }
        public float GetFloat(string name) { object v; return m_props.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetInt(string name, int value) { m_props[name] = value; }
        public int GetInt(string name) { object v; return m_props.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetTexture(string name, Texture value) { if (name == "_MainTex") m_MainTexture = value; else m_props[name] = value; }
        public Texture GetTexture(string name) { object v; return name == "_MainTex" ? m_MainTexture : (m_props.TryGetValue(name, out v) ? v as Texture : null); }
        public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || m_props.ContainsKey(name); }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public abstract class Texture : Object
    {
        [SerializeField] protected int m_Width;
        [SerializeField] protected int m_Height;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        [NonSerialized] private Color[] m_pixels;

        public Texture2D() : this(4, 4) { }
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }
        public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }

        private Color[] Pixels { get { if (m_pixels == null || m_pixels.Length != m_Width * m_Height) m_pixels = new Color[Math.Max(0, m_Width * m_Height)]; return m_pixels; } }

        public Color GetPixel(int x, int y) { if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return Color.clear; return Pixels[y * m_Width + x]; }
        public void SetPixel(int x, int y, Color color) { if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return; Pixels[y * m_Width + x] = color; }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        public void SetPixels(Color[] colors) { if (colors != null) Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length)); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public bool Resize(int width, int height) { m_Width = width; m_Height = height; m_pixels = null; return true; }
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public byte[] EncodeToPNG() { return new byte[0]; }
        public byte[] EncodeToJPG() { return new byte[0]; }
    }

    public sealed class Sprite : Object
    {
        [SerializeField] private Texture2D m_Texture;
        [SerializeField] private Rect m_Rect;
        [SerializeField] private Vector2 m_Pivot;
        [SerializeField] private float m_PixelsPerUnit = 100f;

        /// <summary>Unity has no public constructor; the game's code calls one, so the stand-in has it.</summary>
        public Sprite() { m_Rect = new Rect(0, 0, 4, 4); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = pivot;
            s.m_PixelsPerUnit = pixelsPerUnit;
            s.name = (object)texture != null ? texture.name : "";
            return s;
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public Rect textureRect { get { return m_Rect; } }
        public Vector2 pivot { get { return m_Pivot; } }
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0f)); } }
    }

    public sealed class AudioClip : Object
    {
        [SerializeField] private float m_Length = 1f;
        public float length { get { return m_Length; } }
        public int samples { get { return (int)(m_Length * frequency); } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
        public bool LoadAudioData() { return true; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return c;
        }
    }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class PhysicsMaterial2D : Object { }

    // ---- Resources ---------------------------------------------------------------------------

    /// <summary>
    /// Resources.Load gives a blank object named after the path's last segment: a blank prefab
    /// GameObject for Object/GameObject, a blank Sprite / AudioClip / Texture2D / ... for those
    /// types. The same path and type give the same object each time. LoadAll gives the names
    /// registered with RegisterAll for that path, else AssetArrayLength blanks "name_0"...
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
        }

        /// <summary>Tells LoadAll which asset names the folder or sprite sheet at path holds.</summary>
        public static void RegisterAll(string path, params string[] names)
        {
            s_sheets[Normalize(path)] = names ?? new string[0];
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
            Type type = systemTypeInstance ?? typeof(Object);
            string key = Normalize(path) + "|" + type.FullName;
            Object o;
            if (s_cache.TryGetValue(key, out o) && o != null) return o;
            o = Placeholders.BlankAsset(type, LastSegment(path));
            if ((object)o != null) s_cache[key] = o;
            return o;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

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

        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
        public static T GetBuiltinResource<T>(string path) where T : Object { return Load<T>(path); }
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool m_done;
        public AsyncOperation() { }
        internal AsyncOperation(bool done) { m_done = done; }
        public bool isDone { get { return m_done; } internal set { m_done = value; } }
        public float progress { get { return m_done ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object m_asset;
        internal ResourceRequest(Object asset) : base(true) { m_asset = asset; }
        public Object asset { get { return m_asset; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        private readonly Object m_asset;
        internal AssetBundleRequest(Object asset) : base(true) { m_asset = asset; }
        public Object asset { get { return m_asset; } }
        public Object[] allAssets { get { return (object)m_asset == null ? new Object[0] : new[] { m_asset }; } }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly AssetBundle m_bundle;
        internal AssetBundleCreateRequest(AssetBundle b) : base(true) { m_bundle = b; }
        public AssetBundle assetBundle { get { return m_bundle; } }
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

        public bool isStreamedSceneAssetBundle { get { return false; } }

        public bool Contains(string name) { return !m_unloaded && !string.IsNullOrEmpty(name); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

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

        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(LoadAsset(name)); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return new AssetBundleRequest(LoadAsset<T>(name)); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }

        [Obsolete("Method Load has been deprecated. Use LoadAsset instead")]
        public Object Load(string name) { return LoadAsset(name); }
        [Obsolete("Method Load has been deprecated. Use LoadAsset instead")]
        public Object Load(string name, Type type) { return LoadAsset(name, type); }

        public Object[] LoadAllAssets() { return new List<Object>(m_assets.Values).ToArray(); }
        public T[] LoadAllAssets<T>() where T : Object { List<T> l = new List<T>(); foreach (Object o in m_assets.Values) if (o is T) l.Add((T)o); return l.ToArray(); }
        public Object[] LoadAllAssets(Type type) { List<Object> l = new List<Object>(); foreach (Object o in m_assets.Values) if (type.IsInstanceOfType(o)) l.Add(o); return l.ToArray(); }
        public string[] GetAllAssetNames() { List<string> l = new List<string>(); foreach (string k in m_assets.Keys) l.Add(k.Substring(0, k.IndexOf('|'))); return l.ToArray(); }

        /// <summary>Unloads the bundle; with true, the assets loaded from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_unloaded = true;
            s_loaded.Remove(this);
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_assets.Values) Engine.DestroyNow(o);
                m_assets.Clear();
            }
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in s_loaded.ToArray()) b.Unload(unloadAllObjects);
        }

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() { return s_loaded.ToArray(); }

        public static AssetBundle LoadFromFile(string path) { return FromUrl(path); }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(FromUrl(path)); }
        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle("memory"); }
    }

    /// <summary>
    /// WWW.LoadFromCacheOrDownload gives a request done at once whose assetBundle is a stand-in
    /// bundle named after the url. new WWW(url) does not reach the web: it is done at once with
    /// empty text and bytes, a null texture and no error.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string m_url;
        private AssetBundle m_bundle;
        private readonly bool m_isBundle;

        public WWW(string url) { m_url = url; }
        public WWW(string url, byte[] postData) { m_url = url; }
        public WWW(string url, WWWForm form) { m_url = url; }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { m_url = url; }

        private WWW(string url, bool bundle) { m_url = url; m_isBundle = bundle; }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url, true); }
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url, true); }
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc) { return new WWW(url, true); }

        public string url { get { return m_url; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public float uploadProgress { get { return 1f; } }
        public int bytesDownloaded { get { return 0; } }
        public string error { get { return null; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public Texture2D texture { get { return null; } }
        public Texture2D textureNonReadable { get { return null; } }
        public AudioClip audioClip { get { return null; } }
        public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }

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

        public void LoadImageIntoTexture(Texture2D tex) { }
        public AudioClip GetAudioClip() { return null; }
        public AudioClip GetAudioClip(bool threeD) { return null; }
        public void Dispose() { }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
    }

    public sealed class WWWForm
    {
        private readonly Dictionary<string, string> m_fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { m_fields[fieldName] = value; }
        public void AddField(string fieldName, int i) { m_fields[fieldName] = i.ToString(); }
        public void AddBinaryData(string fieldName, byte[] contents) { }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { }
        public byte[] data { get { return new byte[0]; } }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }
    }

    public struct Hash128
    {
        public uint u0, u1, u2, u3;
        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3) { u0 = u32_0; u1 = u32_1; u2 = u32_2; u3 = u32_3; }
        public static Hash128 Parse(string hashString) { return new Hash128((uint)(hashString ?? "").GetHashCode(), 0, 0, 0); }
        public bool isValid { get { return u0 != 0 || u1 != 0 || u2 != 0 || u3 != 0; } }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
        public static bool ClearCache() { return true; }
        public static bool IsVersionCached(string url, int version) { return false; }
        public static bool CleanCache() { return true; }
    }
}

// Stands in for the Unity engine (UnityEngine): the engine's built-in components the game uses —
// renderers (SpriteRenderer, MeshRenderer), colliders (BoxCollider2D, BoxCollider), Camera,
// AudioSource, Animator, TextMesh — and Physics2D.OverlapPointAll. Nothing is drawn or simulated:
// the components keep their state, colliders give world-space bounds from their transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        [SerializeField] private string m_SortingLayerName = "Default";
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private Material m_Material;
        [NonSerialized] private bool m_materialOwned;

        public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value ?? "Default"; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }

        /// <summary>The renderer's own material: on first use a copy of the shared one (or a blank), like Unity's instance.</summary>
        public Material material
        {
            get
            {
                if (!m_materialOwned || (object)m_Material == null)
                {
                    Material src = m_Material;
                    m_Material = (object)src == null ? new Material((Shader)null) : new Material(src);
                    m_Material.name = ((object)src == null ? "Default-Material" : src.name) + " (Instance)";
                    m_materialOwned = true;
                }
                return m_Material;
            }
            set { m_Material = value; m_materialOwned = true; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class MeshRenderer : Renderer { }

    // ---- colliders ---------------------------------------------------------------------------

    public abstract class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                return new Bounds(t.TransformPoint(m_Center), Vector3.Scale(m_Size, Abs(t.lossyScale)));
            }
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private Vector2 m_Offset;

        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
        public abstract Bounds bounds { get; }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = Vector2.one;

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 c = t.TransformPoint(new Vector3(offset.x, offset.y, 0f));
                Vector3 s = BoxCollider.Abs(t.lossyScale);
                return new Bounds(c, new Vector3(m_Size.x * s.x, m_Size.y * s.y, 0f));
            }
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The enabled 2D colliders on active objects at the point. During a PlayerLoop.Click the
        /// click's point hits only the clicked object's and its ancestors' colliders (blanks all
        /// stand at the origin, so bounds say nothing); any other point is tested against bounds.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = new List<Collider2D>();
            GameObject target = Input.ClickTarget;
            if ((object)target != null && target.IsAlive && Input.IsAtClickPoint(point))
            {
                for (Transform t = target.transform; (object)t != null; t = t.parent)
                    foreach (Collider2D c in t.gameObject.GetComponents<Collider2D>())
                        if (c.enabled && !hits.Contains(c)) hits.Add(c);
                return hits.ToArray();
            }
            foreach (Object o in Engine.FindObjects(typeof(Collider2D), false))
            {
                Collider2D c = (Collider2D)o;
                if (c.enabled && c.OverlapPoint(point)) hits.Add(c);
            }
            return hits.ToArray();
        }
    }

    // ---- camera ------------------------------------------------------------------------------

    /// <summary>
    /// An orthographic camera: world = camera position + (screen - screen centre) * 2 * orthographicSize / Screen.height.
    /// Camera.main is the first enabled Camera on an active GameObject tagged "MainCamera" (null if none).
    /// </summary>
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindObjects(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        private float UnitsPerPixel { get { return 2f * m_OrthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float u = UnitsPerPixel;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * u, p.y + (position.y - Screen.height / 2f) * u, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float u = UnitsPerPixel;
            return new Vector3((position.x - p.x) / u + Screen.width / 2f, (position.y - p.y) / u + Screen.height / 2f, position.z - p.z);
        }
    }

    // ---- audio -------------------------------------------------------------------------------

    public enum AudioRolloffMode { Logarithmic, Linear }

    /// <summary>An audio source that plays nothing; isPlaying is true from Play until Stop or the clip's length passes.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_Mute;
        [SerializeField] private AudioRolloffMode m_RolloffMode;
        [NonSerialized] private bool m_playing;
        [NonSerialized] private float m_startedAt;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public AudioRolloffMode rolloffMode { get { return m_RolloffMode; } set { m_RolloffMode = value; } }

        public bool isPlaying
        {
            get
            {
                if (!m_playing) return false;
                if (m_Loop || (object)m_Clip == null) return m_playing && (object)m_Clip != null;
                if (Time.time - m_startedAt >= m_Clip.length) m_playing = false;
                return m_playing;
            }
        }

        public void Play() { m_playing = true; m_startedAt = Time.time; }
        public void Stop() { m_playing = false; }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    // ---- animation ---------------------------------------------------------------------------

    public struct AnimatorStateInfo
    {
        public float length { get { return 0f; } }
    }

    /// <summary>An animator with no animations: states finish at once.</summary>
    public sealed class Animator : Behaviour
    {
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    // ---- text --------------------------------------------------------------------------------

    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
    }
}

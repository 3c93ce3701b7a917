// Stands in for 2D Toolkit (tk2d): tk2dTextMesh, the text mesh the game's labels use. It keeps
// its text and colour (nothing is drawn); like the real one it needs a MeshRenderer beside it, so
// GetComponent<Renderer>() on a text mesh's GameObject finds one (sortingLayerName, sortingOrder).
using System;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string _text = "";
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private Color _color2 = Color.white;
    [SerializeField] private bool _useGradient;
    [SerializeField] private int _maxChars = 16;
    [SerializeField] private Vector3 _scale = Vector3.one;
    [SerializeField] private bool _inlineStyling;
    [SerializeField] private TextAnchor _anchor = TextAnchor.LowerLeft;

    /// <summary>The text shown (tk2d markup such as "^c…" kept as given).</summary>
    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Color color2
    {
        get { return _color2; }
        set { _color2 = value; }
    }

    public bool useGradient { get { return _useGradient; } set { _useGradient = value; } }
    public int maxChars { get { return _maxChars; } set { _maxChars = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public bool inlineStyling { get { return _inlineStyling; } set { _inlineStyling = value; } }
    public TextAnchor anchor { get { return _anchor; } set { _anchor = value; } }
    public int wordWrapWidth { get; set; }
    public bool formatting { get; set; }
    public float spacing { get; set; }
    public float lineSpacing { get; set; }
    public int SortingOrder { get { Renderer r = GetComponent<Renderer>(); return r != null ? r.sortingOrder : 0; } set { Renderer r = GetComponent<Renderer>(); if (r != null) r.sortingOrder = value; } }

    /// <summary>The text without tk2d's inline colour markup ("^cRGBA" / "^CRRGGBBAA" codes and "^^" for '^').</summary>
    public string FormattedText
    {
        get
        {
            string s = _text ?? "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '^' && i + 1 < s.Length)
                {
                    char c = s[i + 1];
                    if (c == '^') { sb.Append('^'); i++; continue; }
                    if (c == 'c' && i + 5 < s.Length) { i += 5; continue; }
                    if (c == 'C' && i + 9 < s.Length) { i += 9; continue; }
                    if (c == 'g' && i + 9 < s.Length) { i += 9; continue; }
                    if (c == 'G' && i + 17 < s.Length) { i += 17; continue; }
                }
                sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }

    public void Commit() { }
    public void ForceBuild() { }
    public void Init() { }
    public void Init(bool force) { }
    public Bounds GetMeshDimensionsForString(string str) { return new Bounds(Vector3.zero, new Vector3((str ?? "").Length * 0.5f, 1f, 0f)); }
    public Bounds GetEstimatedMeshBoundsForString(string str) { return GetMeshDimensionsForString(str); }
}

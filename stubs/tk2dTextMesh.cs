// Stands in for 2D Toolkit (tk2d): tk2dTextMesh, the text mesh the game's labels use. It keeps
// its text and colour (nothing is drawn); like the real one it needs a MeshRenderer beside it, so
// GetComponent<Renderer>() on a text mesh's GameObject finds one (sortingLayerName, sortingOrder).
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string _text = "";
    [SerializeField] private Color _color = Color.white;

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
}

/// <summary>
/// What a click on a news page opens: nothing, a web page or a scene.
/// </summary>
public enum NewsType
{
	NONE,
	OPENONWEB,
	OPENONSCENE
}

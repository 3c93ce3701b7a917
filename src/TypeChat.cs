/// <summary>
/// Kind of a chat line. A player's line arrives as Chat while the table's chat prints Me and the
/// chat dialog prints User, so the three are one value.
/// </summary>
public enum TypeChat
{
	Chat,
	User = Chat,
	Me = Chat,
	System,
	God
}

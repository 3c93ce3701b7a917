namespace GameUtility
{
	/// <summary>
	/// Which stage of servers Game's address getters point at.
	/// </summary>
	public enum ServerType
	{
		RaltenixCloud,
		Beta,
		Release
	}
}

namespace fenrarix.dummy.util
{
	/// <summary>
	/// Whether the game server answered the last reachability check.
	/// </summary>
	public enum ReachabilityStatusTypeID
	{
		OK,
		NOT_REACHABLE
	}
}

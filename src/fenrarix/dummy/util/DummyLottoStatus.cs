namespace fenrarix.dummy.util
{
	/// <summary>
	/// Whether the lotto server takes bets.
	/// </summary>
	public enum DummyLottoStatus
	{
		LOTTO_SERVER_OPEN,
		LOTTO_SERVER_CLOSE
	}
}

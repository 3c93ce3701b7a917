namespace fenrarix.dummy
{
	/// <summary>
	/// Table animations; the server's ani_id ints are cast to it, so the order is the server's.
	/// </summary>
	public enum DummyAnimationTypeID
	{
		TING_PEE,
		TING_PEE_HUA,
		TING_PEE_SPETO,
		TING_DUMMY,
		TING_TEM,
		TING_NGO,
		KNOCK,
		KNOCK_COLOR,
		DARK_KNOCK,
		DARK_KNOCK_COLOR,
		PID_CARD,
		OUT_OF_CARD,
		NEW_ROUND,
		WAS_FAAKED_SPETO
	}
}

namespace fenrarix.dummy.shop
{
	/// <summary>
	/// Currency a sale item is priced in; it crosses the wire as an int.
	/// </summary>
	public enum PriceUnitID
	{
		GOLD,
		CHIP
	}
}

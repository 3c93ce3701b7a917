namespace fenrarix.dummy.shop
{
	/// <summary>
	/// Kind of a shop or inventory item; it crosses the wire as an int.
	/// </summary>
	public enum ItemTypeID
	{
		CHIP,
		MONTHLY_CHIP,
		STICKER
	}
}

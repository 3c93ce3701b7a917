namespace fenrarix.dummy.shop
{
	/// <summary>
	/// An item a player can own, such as a sticker pack, with how many units of it.
	/// </summary>
	public class DummyInventoryItem : DummyShopObject
	{
		private ItemTypeID m_itemTypeId;
		private int m_unitValue;

		public DummyInventoryItem(int id, ItemTypeID itemTypeId, string item_name, string price, string prefab_name, int unitValue)
			: base(id, item_name, price, prefab_name)
		{
			m_itemTypeId = itemTypeId;
			m_unitValue = unitValue;
		}

		public ItemTypeID itemTypeId
		{
			get { return m_itemTypeId; }
		}

		public int unitValue
		{
			get { return m_unitValue; }
			set { m_unitValue = value; }
		}
	}
}

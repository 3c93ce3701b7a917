namespace fenrarix.dummy.shop
{
	/// <summary>
	/// A gold pack sold through the store; DummyPurchaseKey is its store product id.
	/// </summary>
	public class DummyGold : DummyShopObject
	{
		private string m_purchaseKey;
		private bool m_hasBonus;

		public DummyGold(int id, string item_name, string price, string prefab_name, string purchaseKey, bool hasBonus)
			: base(id, item_name, price, prefab_name)
		{
			m_purchaseKey = purchaseKey;
			m_hasBonus = hasBonus;
		}

		public string DummyPurchaseKey
		{
			get { return m_purchaseKey; }
		}

		/// <summary>
		/// True while the pack still gives the first-purchase bonus.
		/// </summary>
		public bool hasBonus
		{
			get { return m_hasBonus; }
			set { m_hasBonus = value; }
		}
	}
}

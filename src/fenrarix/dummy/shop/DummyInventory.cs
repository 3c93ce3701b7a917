using System.Collections.Generic;

namespace fenrarix.dummy.shop
{
	/// <summary>
	/// The player's items, one entry per item id.
	/// </summary>
	public class DummyInventory
	{
		private Dictionary<int, DummyInventoryItem> m_items = new Dictionary<int, DummyInventoryItem>();

		/// <summary>
		/// An item already owned gets the new units added to it.
		/// </summary>
		public void add(DummyInventoryItem item)
		{
			if (m_items.ContainsKey(item.itemId))
			{
				m_items[item.itemId].unitValue += item.unitValue;
			}
			else
			{
				m_items.Add(item.itemId, item);
			}
		}

		public bool hasItem(int itemId)
		{
			return m_items.ContainsKey(itemId);
		}

		/// <summary>
		/// Returns null for an item not owned.
		/// </summary>
		public DummyInventoryItem getItemById(int itemId)
		{
			DummyInventoryItem item;
			m_items.TryGetValue(itemId, out item);
			return item;
		}
	}
}

using System.Collections.Generic;
using ZalsaVia.Patterns;

namespace fenrarix.dummy.shop
{
	/// <summary>
	/// The shop catalogue recvItemShop fills: sale items, gold packs and the inventory item
	/// templates. Observers are told when it changes.
	/// </summary>
	public class DummyItemShop : IDGTSubject
	{
		private static readonly DummyItemShop _Instance = new DummyItemShop();

		private List<DummySaleItem> m_saleItems = new List<DummySaleItem>();
		private List<DummyGold> m_saleGolds = new List<DummyGold>();
		private List<DummyInventoryItem> m_inventoryItems = new List<DummyInventoryItem>();
		private List<IDGTObserver> m_observers = new List<IDGTObserver>();

		public static DummyItemShop GetInstance()
		{
			return _Instance;
		}

		public void setSaleItems(List<DummySaleItem> saleItems)
		{
			m_saleItems = saleItems;
			notifyObservers();
		}

		public void setSaleGolds(List<DummyGold> golds)
		{
			m_saleGolds = golds;
			notifyObservers();
		}

		public void setInventoryItems(List<DummyInventoryItem> inventoryItems)
		{
			m_inventoryItems = inventoryItems;
			notifyObservers();
		}

		/// <summary>
		/// A new list in catalogue order, so callers may add to it.
		/// </summary>
		public List<DummySaleItem> getAllSaleItemByItemTypeId(ItemTypeID itemTypeId)
		{
			return m_saleItems.FindAll(item => item.itemTypeId == itemTypeId);
		}

		public List<DummyGold> getAllSaleGolds()
		{
			return new List<DummyGold>(m_saleGolds);
		}

		public List<DummyInventoryItem> getInventoryItemsByItemTypeID(ItemTypeID itemTypeId)
		{
			return m_inventoryItems.FindAll(item => item.itemTypeId == itemTypeId);
		}

		/// <summary>
		/// The tab badge for one item type, in the slot badge's order: a sale anywhere in the tab
		/// wins over a bonus, and a bonus over a new item.
		/// </summary>
		public BadgeTypeID getBadgeTypeIDByItemTypeID(ItemTypeID itemTypeId)
		{
			List<DummySaleItem> items = getAllSaleItemByItemTypeId(itemTypeId);
			if (items.Exists(item => item.isDiscount))
			{
				return BadgeTypeID.SALE_BADGE;
			}
			if (items.Exists(item => item.bonusPrice > 0))
			{
				return BadgeTypeID.BONUS_BADGE;
			}
			if (items.Exists(item => item.isNew))
			{
				return BadgeTypeID.NEW_BADGE;
			}
			return BadgeTypeID.NO_BADGE;
		}

		/// <summary>
		/// The gold tab shows the bonus badge while any pack still gives the first-purchase bonus.
		/// </summary>
		public BadgeTypeID getGoldBadgeTypeID()
		{
			if (m_saleGolds.Exists(gold => gold.hasBonus))
			{
				return BadgeTypeID.BONUS_BADGE;
			}
			return BadgeTypeID.NO_BADGE;
		}

		/// <summary>
		/// A new copy of the catalogue's sale item, or null for an unknown id.
		/// </summary>
		public DummySaleItem createSaleItemByItemId(int itemId)
		{
			DummySaleItem item = m_saleItems.Find(i => i.itemId == itemId);
			if (item == null)
			{
				return null;
			}
			return new DummySaleItem(item.itemId, item.itemTypeId, item.itemName, item.price
			                         , item.priceUnitId, item.prefabName
			                         , item.isNew, item.isHot, item.oldPrice
			                         , item.isAvailable, item.isLimited
			                         , item.bonusPrice, item.endEventTime, item.dynamicText
			                         , item.vMapping);
		}

		/// <summary>
		/// A new copy of the inventory item template, or null for an unknown id; the caller sets
		/// its unitValue.
		/// </summary>
		public DummyInventoryItem createInventoryItemByItemId(int itemId)
		{
			DummyInventoryItem item = m_inventoryItems.Find(i => i.itemId == itemId);
			if (item == null)
			{
				return null;
			}
			return new DummyInventoryItem(item.itemId, item.itemTypeId, item.itemName, item.price, item.prefabName, item.unitValue);
		}

		/// <summary>
		/// The pack just bought has used up its first-purchase bonus.
		/// </summary>
		public void updateUserBonusGold(DummyGold gold)
		{
			updateUserBonusGoldByGoldID(gold.itemId);
		}

		public void updateUserBonusGoldByGoldID(int goldID)
		{
			DummyGold gold = m_saleGolds.Find(g => g.itemId == goldID);
			if (gold != null)
			{
				gold.hasBonus = false;
			}
			notifyObservers();
		}

		public void addObserver(IDGTObserver o)
		{
			m_observers.Add(o);
		}

		public void removeObserver(IDGTObserver o)
		{
			m_observers.Remove(o);
		}

		public void notifyObservers()
		{
			foreach (IDGTObserver o in m_observers)
			{
				o.notify(this);
			}
		}
	}
}

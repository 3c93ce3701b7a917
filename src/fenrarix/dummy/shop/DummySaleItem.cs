/*
 * Sale entry for the shop, set by its constructor and read through getters. It adds item type,
 * price unit, display flags, old and bonus prices, event end time, free text and inventory
 * mappings to the base shop object. isDiscount is derived rather than passed: it becomes true only
 * when old_price is above zero. DummySaleItemInventoryItemMapping pairs an inventory item id with
 * a unit value.
 */
using System.Collections.Generic;
using fenrarix.dummy.shop;

namespace fenrarix.dummy.shop
{
	public class DummySaleItem : DummyShopObject
	{
		private ItemTypeID m_itemTypeId;
		private PriceUnitID m_priceUnitId;
		
		private bool m_isNew = false;
		private bool m_isHot = false;
		/// <summary>
		/// The constructor overwrites every one of these fields. Badge code treats old or bonus
		/// prices of 0 or less as absent, and compares end time and dynamic text against the empty
		/// string.
		/// </summary>
		private int m_oldPrice = -1;
		private bool m_isDiscount = false;
		private bool m_isAvailable = true;
		private bool m_isLimited = false;
		private int m_bonusPrice = -1;
		private string m_endEventTime = string.Empty;
		private string m_dynamicText = string.Empty;
		
		private List<DummySaleItemInventoryItemMapping> m_vMapping;
		
		public DummySaleItem(int itemId, ItemTypeID itemTypeId
		                       , string itemName, string price
		                       , PriceUnitID princeUnitId, string prefab_name
		                       , bool is_new, bool is_hot, int old_price
		                       , bool is_available, bool is_limited
		                       , int bonus_price, string end_event_time, string dynamic_text
		                       , List<DummySaleItemInventoryItemMapping> vMapping)
			: base(itemId, itemName, price, prefab_name)
		{
			this.m_itemTypeId = itemTypeId;
			this.m_priceUnitId = princeUnitId;
			this.m_isNew = is_new;
			this.m_isHot = is_hot;
			this.m_oldPrice = old_price;
			// Example: old_price 120 sets isDiscount; 0 or -1 leaves it false.
			if (m_oldPrice > 0)
				this.m_isDiscount = true;
			
			this.m_isAvailable = is_available;
			this.m_isLimited = is_limited;
			this.m_bonusPrice = bonus_price;
			this.m_endEventTime = end_event_time;
			this.m_dynamicText = dynamic_text;
			// The list is kept by reference, so later changes by the caller show through vMapping.
			this.m_vMapping = vMapping;
		}
		
		public ItemTypeID itemTypeId 
		{
			get { return this.m_itemTypeId; }
		}
		
		public PriceUnitID priceUnitId
		{
			get { return this.m_priceUnitId; }
		}
		
		/// <summary>
		/// GOLD gets the first unit label and every other unit gets the second; DummyShopSlotBadge
		/// makes the same choice inline.
		/// </summary>
		public string priceUnitString
		{
			get { 
				if(m_priceUnitId == PriceUnitID.GOLD){
					return "โกลด์";
				} else {
					return "ชิป";
				}
			}
		}
		
		public bool isHot
		{
			get { return m_isHot; }
		}
		
		public bool isNew
		{
			get { return m_isNew; }
		}
		
		public int oldPrice
		{
			get { return m_oldPrice; }
		}
		
		public bool isDiscount
		{
			get { return m_isDiscount; }
		}
		
		public bool isAvailable
		{
			get { return m_isAvailable; }
		}
		
		public bool isLimited
		{
			get { return m_isLimited; }
		}
		
		public int bonusPrice
		{
			get { return m_bonusPrice; }
		}
		
		public string endEventTime
		{
			get { return m_endEventTime; }
		}
		
		public string dynamicText
		{
			get { return m_dynamicText; }
		}
		
		/// <summary>
		/// Badge code reads element 0, so sticker items need a non-empty list here.
		/// </summary>
		public List<DummySaleItemInventoryItemMapping> vMapping
		{
			get { return m_vMapping; }
		}
	}

	/// <summary>
	/// Links a sale item to one inventory item together with a unit value.
	/// </summary>
	public class DummySaleItemInventoryItemMapping
	{
		private int m_inventoryItemId;
		private int m_unitValue;
		
		public DummySaleItemInventoryItemMapping (int inventoryItemId, int unitValue)
		{
			this.m_inventoryItemId = inventoryItemId;
			this.m_unitValue = unitValue;
		}
		
		public int inventoryItemId
		{
			get { return this.m_inventoryItemId; } 
		}
		
		public int unitValue
		{
			get { return this.m_unitValue; } 
		}
	}
}

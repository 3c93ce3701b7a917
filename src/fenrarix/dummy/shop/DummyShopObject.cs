/*
 * Base shop entry holding an id, a name, price text and a prefab name. It also acts as an observer
 * subject: observers are kept in a list, and each receives notify(this) when notifyObservers is
 * called.
 */
using System.Collections.Generic;
using ZalsaVia.Patterns;

namespace fenrarix.dummy.shop
{
	public class DummyShopObject : IDGTSubject
	{
		private int m_itemId;
		private string m_itemName;
		private string m_price;
		private string m_prefabName;
		private List<IDGTObserver> m_observers = new List<IDGTObserver>();

		public DummyShopObject(int id, string item_name, string price, string prefab_name)
		{
			m_itemId = id;
			m_itemName = item_name;
			m_price = price;
			m_prefabName = prefab_name;
		}
		
		public int itemId {
			get {
				return m_itemId;
			}
		}
		
		public string itemName {
			get {
				return m_itemName;
			}
		}
		
		/// <summary>
		/// price is the only settable field; setting it does not notify observers by itself.
		/// </summary>
		public string price {
			get {
				return m_price;
			}
			set {
				this.m_price = value;
			}
		}
		
		public string prefabName {
			get {
				return m_prefabName;
			}
		}
		
		public void addObserver (IDGTObserver o)
		{
			// Duplicates are not checked, so an observer added twice is notified twice.
			this.m_observers.Add(o);
		}
		
		public void removeObserver (IDGTObserver o)
		{
			this.m_observers.Remove(o);
		}
		
		public void notifyObservers ()
		{
			// The live list is enumerated, so adding or removing an observer from inside notify
			// throws.
			foreach (IDGTObserver o in m_observers) {
				o.notify(this);
			}
		}
	}
}

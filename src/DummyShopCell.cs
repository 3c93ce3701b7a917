/*
 * Displays one shop item in a shop grid. Assigning shopObject destroys any icon and badge spawned
 * earlier, loads the item's prefab from the shop asset bundle and parents it at the cell's origin.
 * If the m_shopDefault object is active, the cell also fills title and price and spawns a badge
 * prefab whose DummyShopSlotBadge is exposed through badge. Otherwise the prefab is treated as a
 * monthly-chip cell and given the price and the user's days left. A click hands the current
 * shopObject to the selector from setShopCellCallBack, so that must be set before the first click.
 */
using UnityEngine;
using ZalsaVia.Button;
using fenrarix.dummy.shop;

public class DummyShopCell : MonoBehaviour
{
	public FENRARIXButton	m_shopButton;
	public tk2dTextMesh m_itemTitle;
	public tk2dTextMesh m_itemPrice;
	public SpriteRenderer		m_iconBought;
	public GameObject	m_shopDefault;
	private DummyShopObject	m_shopObject;
	private bool		m_hasItem = false;
	private FENRARIXSelector m_selector;
	private GameObject 	prefabIcon;

	private DummyShopSlotBadge	m_shopBadge;
	private GameObject 	prefabBadge;
	
	public void Awake()
	{
		// The handler is named by a string, so onClickShopCell must keep exactly this name.
		m_shopButton.AddEventListener(this, "onClickShopCell");
	}
	
	public DummyShopObject shopObject
	{
		get{
			return m_shopObject;
		}
		
		set{

			m_shopObject = value;
			// Destroying earlier instances lets a reused cell take a new shopObject without
			// stacking prefabs.
			if(prefabIcon != null)
				Destroy(prefabIcon);
			if(prefabBadge != null)
				Destroy(prefabBadge);

			// The active state of m_shopDefault is set outside this class and selects the layout;
			// only this branch assigns m_shopBadge.
			if(m_shopDefault.activeSelf){
				Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BUNDLE.AssetBundleName, m_shopObject.prefabName);
				this.prefabIcon = Object.Instantiate(prefab) as GameObject;
				this.prefabIcon.transform.parent = this.gameObject.transform;
				this.prefabIcon.transform.localPosition = new Vector3(0, 0, 0);
				m_iconBought.gameObject.SetActive(false);
				m_itemPrice.gameObject.SetActive(true);
				this.m_itemTitle.text = this.m_shopObject.itemName;
				this.m_itemPrice.text = ""+ this.m_shopObject.price;
				
				Object badgePrefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BADGE_BUNDLE.AssetBundleName, "badge");
				this.prefabBadge = Object.Instantiate(badgePrefab) as GameObject;
				this.prefabBadge.transform.parent = this.gameObject.transform;
				this.prefabBadge.transform.localPosition = new Vector3(0, 0, 0);
				this.m_shopBadge = prefabBadge.GetComponent<DummyShopSlotBadge>();
			} else {
				Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BUNDLE.AssetBundleName, m_shopObject.prefabName);
				this.prefabIcon = Object.Instantiate(prefab) as GameObject;
				this.prefabIcon.transform.parent = this.gameObject.transform;
				this.prefabIcon.transform.localPosition = new Vector3(0, 0, 0);

				DummyShopMonthlyChipCell cell = prefabIcon.GetComponent<DummyShopMonthlyChipCell>();
				// Days left are read from the user state once here; the chip cell then tracks
				// later changes itself in its own Update.
				cell.setDataForCell(m_shopObject.price, GameState.GetInstance().dummyUser.monthlyDaysLeft.ToString());
			}
			
		}
	}

	public DummyShopSlotBadge badge {
		get {
			return m_shopBadge;
		}
		// The empty private setter keeps badge read-only from outside the class.
		private set {}
	}
	
	/// <summary>
	/// Swaps the price label for the bought icon; assigning shopObject again in the default layout
	/// switches them back.
	/// </summary>
	public void showIconHasItem()
	{
		m_itemPrice.gameObject.SetActive(false);
		m_iconBought.gameObject.SetActive(true);
	}
	
	public void setShopCellCallBack(FENRARIXSelector selector)
	{
		this.m_selector = selector;
	}
	
	private void onClickShopCell(FENRARIXButton sender)
	{
		// The whole shop object is passed, so the receiver decides what was chosen.
		m_selector.performSelector(this.m_shopObject);
	}
}

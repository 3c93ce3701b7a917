/*
 * Runs the shop screen: it loads gold, chip and sticker offers into lists, shows the active tab's
 * list in a two-column table view, and starts purchases when a cell is tapped. Awake builds empty
 * lists and hands the table its data callbacks, and Start fills the lists and picks the first tab.
 * changeTabShop records the tab in onTab, which every table callback reads, so a reload always
 * draws whichever tab is current. Gold is bought through the store, while chips and stickers are
 * ordered through GameState after a confirm popup. The item shop notifies this object as an
 * observer, and each notification reloads the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalsaVia.View;
using ZalsaVia.Button;
using fenrarix.dummy.shop;
using fenrarix.dummy.util;
using ZalsaVia.Patterns;

public class DummyShopScene : MonoBehaviour, IDGTObserver 
{
	/// <summary>
	/// Holds the gold pack whose store purchase was started last. Because it is static,
	/// updateGoldWhenBuyed can reach it without a scene instance.
	/// </summary>
	public static DummyGold GoldObject = null;
	
	public FENRARIXButtonActive m_buttonBuyGold;
	public FENRARIXButtonActive m_buttonBuyChip;
	public FENRARIXButtonActive m_buttonBuySticker;

	public DummyShopTabBadge m_tabGoldBadge;
	public DummyShopTabBadge m_tabChipBadge;
	public DummyShopTabBadge m_tabStickerBadge;
	
	public DummyPayThenRemoveAds m_payThenRemoveAds;

	public FENRARIXButton m_buttonClose;
     public FENRARIXTableView m_tableView;
	public GameObject m_kShopCell;

	public enum TabSelected
	{
		none = 0,
		tabGold,
		tabChip,
		tabSticker
	}
	
	/// <summary>
	/// Read by every table callback, so it must be set before the table reloads.
	/// </summary>
	private TabSelected onTab;
	private List<DummySaleItem> m_chipList = null;
	private List<DummyGold> m_goldList = null;
	private List<DummySaleItem> m_stickerList = null;
	/// <summary>
	/// Tab to open on the next visit when the scene controller gives no index; onClickClose resets
	/// it to none.
	/// </summary>
	public static TabSelected defaultTabSelected = TabSelected.none;

	/// <summary>
	/// The chip or sticker awaiting confirmation; onBuyItemConfirmDialogOK orders whatever this
	/// holds when the dialog returns.
	/// </summary>
	public DummySaleItem m_buyItem;

	public void Awake()
	{
		// The theme background is instantiated before anything else so it is in place when the
		// shop UI builds.
		changeTheme();
	
		m_chipList = new List<DummySaleItem>();
        m_goldList = new List<DummyGold>();
        m_stickerList = new List<DummySaleItem>();

		// The table pulls all of its layout and content through these callbacks, and each one
		// reads the current onTab.
		m_tableView.Init(  0f
                            , GetHeightForRowAtIndexPath
                            , GetNumberOfSections
                            , GetNumberOfRowsForSection
                            , GetCellForIndexPath
                            , GetPositionXForRowAtIndexPath
                            , DidSelectRowAtIndexPath
                        );
    }

	#region destroy when change scene

    /// <summary>
    /// Reports the finished gold purchase, credits the bonus, and clears GoldObject, so a second
    /// call does nothing until another gold purchase starts.
    /// </summary>
    public static void updateGoldWhenBuyed() {
		if(GoldObject != null) {
			SeldeRioAnalytic.ShopBuyGoldFinish(GoldObject.itemName);
			DummyItemShop.GetInstance().updateUserBonusGold(GoldObject);
			GoldObject = null;
        }
    }

    /// <summary>
    /// Unregisters the observer added in initGoldSlots. The remove-ads object is created on its own
    /// rather than as a child of this one, so it is destroyed here explicitly.
    /// </summary>
    private void OnDestroy() {
        DummyItemShop.GetInstance().removeObserver(this);
        if (m_payThenRemoveAds != null) {
            Destroy(m_payThenRemoveAds.gameObject);
        }
    }

    #endregion

    public void Start()
	{
        DummyAnalytic.OpenShopOnMobile();
        // Sticker slots append to m_stickerList, so Awake must have created that list before this
        // runs.
        initChipSlots();
		initGoldSlots();
		initStickerSlots();

		if(defaultTabSelected != TabSelected.none)
		{
			onTab = defaultTabSelected;
		}
		else
		{
			onTab = TabSelected.tabGold;
		}

		// Tab badges are set once per visit, independent of the selected tab.
		initBadgeOnTab();

		m_buttonBuyGold.AddEventListener(this, "onClickTabShop");
		m_buttonBuyChip.AddEventListener(this, "onClickTabShop");
		m_buttonBuySticker.AddEventListener(this, "onClickTabShop");

		m_buttonClose.AddEventListener(this, "onClickClose");

		// A positive index from the scene controller overrides both the static default and gold,
		// for this visit only. It is cast straight to TabSelected, so 1 = gold, 2 = chip and 3 = sticker.
		int tabIndex = FENRARIXSceneController.Instance.moveToTabAtIndex;
		if (tabIndex > 0)
		{
			onTab = (TabSelected)tabIndex;
			// Resetting the index to 0 makes the override apply to a single visit only.
			FENRARIXSceneController.Instance.moveToTabAtIndex = 0;
		}
		changeTabShop(onTab);

    }

	#region shop badge
	private void initBadgeOnTab()
	{
		hideBadgeAllTab();

		// Every tab is cleared first, so a tab whose lookup returns no badge ends up showing none.
		m_tabGoldBadge.onSetBadge(DummyItemShop.GetInstance().getGoldBadgeTypeID());
		m_tabChipBadge.onSetBadge(DummyItemShop.GetInstance().getBadgeTypeIDByItemTypeID(ItemTypeID.CHIP));
		m_tabStickerBadge.onSetBadge(DummyItemShop.GetInstance().getBadgeTypeIDByItemTypeID(ItemTypeID.STICKER));
	}

	private void hideBadgeAllTab()
	{
		m_tabGoldBadge.onSetBadge(BadgeTypeID.NO_BADGE);
		m_tabChipBadge.onSetBadge(BadgeTypeID.NO_BADGE);
		m_tabStickerBadge.onSetBadge(BadgeTypeID.NO_BADGE);
	}
	#endregion
	private void initChipSlots()
	{
		m_chipList = DummyItemShop.GetInstance().getAllSaleItemByItemTypeId(ItemTypeID.CHIP);
        // Monthly chip offers are appended after the regular chips, so they fill the last cells of
        // the chip tab.
        m_chipList.AddRange(DummyItemShop.GetInstance().getAllSaleItemByItemTypeId(ItemTypeID.MONTHLY_CHIP));
    }

	private void initGoldSlots()
	{
		m_goldList = DummyItemShop.GetInstance().getAllSaleGolds();
        // Registered here and removed in OnDestroy; notify reloads the table whenever the shop
        // changes.
        DummyItemShop.GetInstance().addObserver(this);
		for (int i = 0; i < m_goldList.Count; i++)
		{
			Debug.Log("DummyShopScene.initGoldSlots m_goldList[i].DummyPurchaseKey = "+m_goldList[i].DummyPurchaseKey);
			// Each pack's displayed price is overwritten with the store's price for its purchase
			// key.
			pritaza.ProductDetails details = pritaza.RemoteIap_v2.instance.GetProductDetails(m_goldList[i].DummyPurchaseKey);
			m_goldList[i].price = details.price.ToString();
		}
	}

	private void initStickerSlots()
	{
		// Keeps only available stickers, and only the first offer for each inventory item id. The
		// id is taken from vMapping[0], so every sticker must have at least one mapping. Example:
		// offers A (id 7), B (id 7) and C (id 9) keep A and C.
		List<DummySaleItem> tempList = new List<DummySaleItem>(DummyItemShop.GetInstance().getAllSaleItemByItemTypeId(ItemTypeID.STICKER));

		List<int> checkDupeList = new List<int>();

		foreach(DummySaleItem item in tempList)
		{
			int tempInventoryItemId = item.vMapping[0].inventoryItemId;
			if (item.isAvailable && !checkDupeList.Contains(tempInventoryItemId))
			{
				checkDupeList.Add(tempInventoryItemId);
				m_stickerList.Add(item);
			}
		}
	}

	#region about tableview

     /// <summary>
     /// Every row starts at x 0 and is 180 units tall in a single section.
     /// </summary>
     private float GetPositionXForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {
        return 0f;
    }

    private float GetHeightForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {
        return 180f;
    }

    private int GetNumberOfSections()
    {
        return 1;
    }

    private int GetNumberOfRowsForSection(int section)
    {
		if (onTab == TabSelected.tabGold) {
			// Two items share each row, so an odd count rounds up. Example: 5 items give 3 rows,
			// and the last row holds one item.
			return Mathf.CeilToInt(m_goldList.Count / 2.0f); // ceil (4 items / 2 item per row)
		} else if (onTab == TabSelected.tabChip) {
			return Mathf.CeilToInt(m_chipList.Count / 2.0f);
        } else if (onTab == TabSelected.tabSticker) {
			return Mathf.CeilToInt(m_stickerList.Count / 2.0f);
        } else {
			return 0;
        }

    }

	private GameObject GetCellForIndexPath(FENRARIXTableIndexPath indexPath)
    {
        // Cells are reused by name; CreateNewCell gives new cells the same name so they can be
        // dequeued later.
        GameObject o = m_tableView.DequeueReusableCellWithName("RoomCellTemplate");

        if (o == null)
        {
            o = CreateNewCell();
        }
		
		try {
			// Both children are reactivated first, because a reused cell may have had its second
			// child hidden for a shorter last row.
			for (int i = 0; i < 2; i++) {
				DummyShopCell cell = o.transform.GetChild(i).gameObject.GetComponent<DummyShopCell>();
                cell.gameObject.SetActive(true);
				cell.m_shopDefault.SetActive(true);
				cell.setShopCellCallBack(new FENRARIXSelector(this, "onClickItemToBuy"));
				if (onTab == TabSelected.tabGold) {
					// Item index is row*2+i. Example: row 1, i 1 maps to list index 3.
					cell.shopObject = m_goldList[indexPath.row*2+i];
					DummyGold goldItem = m_goldList[indexPath.row*2+i];
					cell.badge.initGoldItem(goldItem);
                }
				else if (onTab == TabSelected.tabChip) {
					DummySaleItem itemForSell = m_chipList[indexPath.row*2+i];
					// Monthly chip cells hide the default shop display and get no badge.
					if (itemForSell.itemTypeId == ItemTypeID.MONTHLY_CHIP) {
						cell.m_shopDefault.SetActive(false);
						cell.shopObject = itemForSell;
					} else {
						cell.shopObject = itemForSell;
						cell.badge.initItem(itemForSell);
					}
				}
                else if (onTab == TabSelected.tabSticker) {
					cell.shopObject = m_stickerList[indexPath.row*2+i];
					// Sticker cells show a fixed label instead of a price.
					cell.m_itemPrice.text = "ดูรายละเอียด";
					DummySaleItem itemForSell = m_stickerList[indexPath.row*2+i];
					int inventoryItemId = itemForSell.vMapping[0].inventoryItemId;
					bool userHasItem = GameState.GetInstance().hasItem(inventoryItemId);
					
					// An owned sticker shows the owned icon instead of its badge.
					if (userHasItem) {
						cell.showIconHasItem();
					} else {
						cell.badge.initItem(itemForSell);
                    }
                }
            }
		} catch {
			// With an odd item count, indexing the second child of the last row is out of range.
			// That exception lands here and hides the second child. Example: 5 items, row 2, i 1
			// asks for index 5.
			DummyShopCell cell = o.transform.GetChild(1).gameObject.GetComponent<DummyShopCell>();
			cell.gameObject.SetActive(false);
		}
        return o;
    }

    private void DidSelectRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {

    }

    private GameObject CreateNewCell()
    {
        GameObject cell = Instantiate<GameObject>(
                            m_kShopCell, 
                            new Vector3(0, 0, 0), Quaternion.identity);
        cell.name = "RoomCellTemplate";
        return cell;
    }
	#endregion
	private void onClickTabShop(ZalsaVia.Button.FENRARIXButton sender)
	{
		if (sender == m_buttonBuyChip)
		{
			changeTabShop(TabSelected.tabChip);
        }
		else if (sender == m_buttonBuyGold)
		{
			changeTabShop(TabSelected.tabGold);
        }
		else if (sender == m_buttonBuySticker)
		{
			changeTabShop(TabSelected.tabSticker);
		}
	}

	public void shopChip()
	{
		changeTabShop(TabSelected.tabChip);
	}
	
	public void shopGold()
	{
		changeTabShop(TabSelected.tabGold);
	}

	public void shopSticker()
	{
		changeTabShop(TabSelected.tabSticker);
	}
	/// <summary>
	/// All tab buttons and the remove-ads panel are reset first, then only the chosen tab's pieces
	/// are turned back on. A tab of none leaves onTab unchanged, shows no active button, and still
	/// reloads.
	/// </summary>
	private void changeTabShop(TabSelected tab) {

		m_buttonBuyGold.SetIsActive(false);
		m_buttonBuyChip.SetIsActive(false);
		m_buttonBuySticker.SetIsActive(false);

		if (m_payThenRemoveAds != null) {
			m_payThenRemoveAds.gameObject.SetActive(false);
		}

		if (tab == TabSelected.tabChip) {
			onTab = TabSelected.tabChip;
			m_buttonBuyChip.SetIsActive(true);

		}
		else if (tab == TabSelected.tabGold) {
			onTab = TabSelected.tabGold;
			m_buttonBuyGold.SetIsActive(true);

            // The remove-ads panel is built lazily on the first visit to the gold tab. If the
            // bundle lacks it, the panel stays null and is skipped.
            if (m_payThenRemoveAds == null) {
				createRemoveAds();
			}
			if (m_payThenRemoveAds != null) {
				m_payThenRemoveAds.gameObject.SetActive(true);
			}

        }
		else if (tab == TabSelected.tabSticker) {
			onTab = TabSelected.tabSticker;
			m_buttonBuySticker.SetIsActive(true);
		}

		m_tableView.ReloadData();

	}

		private void onClickClose(ZalsaVia.Button.FENRARIXButton sender)
		{
			// Clearing the default means the next visit opens on gold unless a caller sets it
			// again.
			defaultTabSelected = TabSelected.none;
			StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
		}

		private void onClickItemToBuy(DummyShopObject shopObject)
		{
			if (onTab == TabSelected.tabGold)
			{
				Debug.Log("onClickItemToBuy Gold");
				DummyGold dummyGold = shopObject as DummyGold;
				// Stored statically so updateGoldWhenBuyed can credit this pack once the store
				// reports completion.
				GoldObject = dummyGold;
				SeldeRioAnalytic.ShopBuyGold(dummyGold.itemName);
				// Input is blocked for every object while the store purchase runs. Raycasts are
				// turned back on by avoidDuplicatePurchase once no popup is open.
				FENRARIXRaycastController.DisableRaycastAllObjectExcept(null);
				pritaza.RemoteIap_v2.instance.Purchase(dummyGold.DummyPurchaseKey);
				StartCoroutine(avoidDuplicatePurchase());
			}
			else if (onTab == TabSelected.tabChip)
			{
				DummySaleItem item = shopObject as DummySaleItem;
				m_buyItem = item;

				if (item.itemTypeId == ItemTypeID.MONTHLY_CHIP) {
					Debug.Log("onClickItemToBuy Chip" + GameState.GetInstance().dummyUser.isAlreadyBuyMonthlyChipItem);
					// If the monthly chip is already bought, an alert is shown and the method
					// returns before any purchase popup opens.
					if (GameState.GetInstance().dummyUser.isAlreadyBuyMonthlyChipItem) {
						string popupName = "ชิปรายวัน";
						string popupText = "นายท่านยังไม่สามารถซื้อ\nได้ในตอนนี้\n(สามารถซื้อเพิ่มได้\nเมื่อโปรนี้ครบจำนวนวันแล้ว)";
						DummySimplePopUpAlert popUp = new DummySimplePopUpAlert(popupName, popupText, null);
						FENRARIXPopUpController.GetInstance().add(popUp.getFENRARIXPopUp());
						return;
					}
					// The monthly offer uses its own dialog from the shop bundle, and that dialog
					// calls back the same confirm handler as regular chips.
					var prefabReference = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BUNDLE.AssetBundleName, "dialog_shopDailyChip");
					GameObject popupObject = (GameObject)Instantiate (prefabReference, new Vector3(0, 0, 0), Quaternion.identity);
					DummyShopMonthlyBuyPopup pop = popupObject.GetComponent<DummyShopMonthlyBuyPopup>();
					pop.setCallBack(new FENRARIXSelector(this, "onBuyItemConfirmDialogOK"));
					FENRARIXPopUpController.GetInstance().add(pop);
				}
				else {
					string dialogTitleConfirm = "ยืนยัน";
					string dialogMassageConfirm = "เจ้าต้องการซื้อ " + item.itemName + " ราคา " + DummyHelper.getTextMoney(item.price) + " " + item.priceUnitString;
					
					// The bonus line is added only when the item carries a positive bonus.
					if (item.bonusPrice > 0) {
						dialogMassageConfirm += "\nพิเศษ! รับโบนัสเพิ่ม\n" + DummyHelper.getTextMoney(item.bonusPrice) + " ชิป";
					}
				
					DummySimplePopUpConfirm popup = new DummySimplePopUpConfirm(dialogTitleConfirm, dialogMassageConfirm, new FENRARIXSelector(this, "onBuyItemConfirmDialogOK"));
					FENRARIXPopUpController.GetInstance().add(popup.getFENRARIXPopUp());
				}
            }
            else if (onTab == TabSelected.tabSticker)
			{
				Debug.Log("onClickItemToBuy Sticker");
				DummySaleItem item = shopObject as DummySaleItem;
				m_buyItem = item;
				int inventoryItemId = item.vMapping[0].inventoryItemId;
				bool userHasItem = GameState.GetInstance().hasItem(inventoryItemId);
				// Owned stickers are ignored, which matches the owned icon drawn in their cell.
				if (userHasItem)	{
					return;
				}
				Vector3 v = new Vector3(0, 0, 0);
				GameObject popupObject = (GameObject)Instantiate ( FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/shop/dialog_sticker"), v, Quaternion.identity);
				DummyDialogBuySticker pop = popupObject.GetComponent<DummyDialogBuySticker>();
				pop.init(this, new FENRARIXSelector(this, "onBuyItemConfirmDialogOK"));
				FENRARIXPopUpController.GetInstance().add(pop);
			}
		} // onClickItemToBuy end

	private void onBuyItemConfirmDialogOK() {
		// If order returns false, the item's price unit picks which not-enough popup to show. Any
		// other unit shows nothing.
		if (GameState.GetInstance().order(m_buyItem, new FENRARIXSelector(this, "onOrderCallback"))) {
			SeldeRioAnalytic.ShopBuyChip(m_buyItem.itemName);
		} else if (m_buyItem.priceUnitId == PriceUnitID.GOLD) {
			// The popup's callback switches to the gold tab so the player can buy more of the
			// missing currency.
			DummySimplePopupNotEnough popup = new DummySimplePopupNotEnough(DummySimplePopupNotEnough.NotEnoughType.Gold, new FENRARIXSelector(this, "onNotEnoughGoldCallback"));
			FENRARIXPopUpController.GetInstance().add(popup.getFENRARIXPopUp());
		} else if (m_buyItem.priceUnitId == PriceUnitID.CHIP) { 
			DummySimplePopupNotEnough popup = new DummySimplePopupNotEnough(DummySimplePopupNotEnough.NotEnoughType.Chip, new FENRARIXSelector(this, "onNotEnoughChipCallback"));
			FENRARIXPopUpController.GetInstance().add(popup.getFENRARIXPopUp());
		}
    }	
	
    private void onNotEnoughChipCallback() {
		shopChip();
    }

	private void onNotEnoughGoldCallback() {
		shopGold();
    }

	/// <summary>
	/// The title and message depend on the order result, and closing the alert reloads the table so
	/// owned icons and badges refresh.
	/// </summary>
	private void onOrderCallback(bool bResult)
	{
		string headTitle = string.Empty;
		string message = string.Empty;

		if (bResult) {
			headTitle = "สำเร็จ";
			message = "เจ้าได้ซื้อไอเท็มนี้เรียบร้อยแล้ว";
		} else {
			headTitle = "ล้มเหลว";
			message = "ขออภัยเจ้าไม่สามารถซื้อไอเท็มนี้ได้";
		}

		DummySimplePopUpAlert popUp = new DummySimplePopUpAlert(headTitle, message, new FENRARIXSelector(this, "popupBuySuccessCallback"));
		FENRARIXPopUpController.GetInstance().add(popUp.getFENRARIXPopUp());
	}	

	private void popupBuySuccessCallback() {
        m_tableView.ReloadData();
	}
			

	internal static IEnumerator avoidDuplicatePurchase()
	{
	
		// Waits five seconds in one-second steps after a gold purchase starts.
		for (int i = 0; i < 5; i++)
		{
			yield return new WaitForSeconds(1);
		}
		// If a popup is still open after the wait, this coroutine leaves raycasts disabled.
		if (!FENRARIXPopUpController.GetInstance().isPopupOpened) {
			FENRARIXRaycastController.EnableRaycastAllObject();
		}

	}
	private void changeTheme()
	{
		if (FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_bg")) {
			var background = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_bg");
			Instantiate(background);
		}
	}

	private void createRemoveAds() {
		// Only instantiated when the shop bundle contains the prefab; otherwise m_payThenRemoveAds
		// stays null.
		if (FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.SHOP_BUNDLE.AssetBundleName, "shop_PayThenRemoveAds")) {
			Vector3 v = new Vector3(0, 0, 0);
            var prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BUNDLE.AssetBundleName, "shop_PayThenRemoveAds");
            GameObject removeAdsObject = (GameObject)Instantiate(prefab, v, Quaternion.identity);
            m_payThenRemoveAds = removeAdsObject.GetComponent<DummyPayThenRemoveAds>();
		}
	}

    public void notify(IDGTSubject o) {
        m_tableView.ReloadData();
    }

}

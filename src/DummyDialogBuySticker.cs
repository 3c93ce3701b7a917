/*
 * Shows a purchase popup for a sticker pack. init takes the shop scene and a buy callback, hides
 * both buy buttons, fills the sticker slots from the sticker asset bundle, then shows a gold
 * and/or chip button for each matching available sale. m_itemDic links each shown button to its
 * sale, and onClickBuy reads it to set the scene's m_buyItem and open a confirm popup that carries
 * the callback. shopScene.m_buyItem must be set before init, since updateDisplay and setPrice both
 * read its first mapping. Button listeners are attached in Start.
 */
using UnityEngine;
using fenrarix.dummy;
using fenrarix.dummy.shop;
using fenrarix.dummy.util;
using System.Collections.Generic;

public class DummyDialogBuySticker : ZalsaVia.PopUp.FENRARIXPopUp{
    /// <summary>
    /// Close Button.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton m_buttonClose;
    /// <summary>
    /// Buy button.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton m_buttonGold;
    /// <summary>
    /// Buy button.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton m_buttonChip;

    public tk2dTextMesh m_textPriceGold;
    public tk2dTextMesh m_textPriceChip;
    /// <summary>
    /// Sticker list
    /// </summary>
    public GameObject[] m_stickerList;

    DummyShopScene shopScene;
    /// <summary>
    /// Filled only by setPrice, with one entry per button it made visible; looking up a button with
    /// no entry throws KeyNotFoundException in onClickBuy.
    /// </summary>
    private Dictionary<ZalsaVia.Button.FENRARIXButton, DummySaleItem> m_itemDic;
    private FENRARIXSelector m_callbackBuyItem;

    public override void Awake() {	
		base.Awake();
	}

    public override void Start() {
        base.Start();
        initButtonEvent();
        this.autoHide = false;
    }

    public void init(DummyShopScene scene, FENRARIXSelector callback)
    {
        shopScene = scene;
        m_callbackBuyItem = callback;
        // Both buttons start hidden so that setPrice reveals only those with a matching sale, and
        // a unit with no sale stays hidden.
        hideButtonBuy();
        updateDisplay();
        setPrice();
    }

    private void initButtonEvent() {
        this.m_buttonClose.AddEventListener(this, "onClickButtonClose");
        this.m_buttonGold.AddEventListener(this, "onClickBuy");
        this.m_buttonChip.AddEventListener(this, "onClickBuy");
    }
    
    private void hideButtonBuy() {
        this.m_buttonGold.gameObject.SetActive(false); this.m_buttonChip.gameObject.SetActive(false);
    }
    private void updateDisplay() {
        // Asset names join the first mapping's inventory id with a 1-based slot index, for example
        // id 500 and the third slot give "sticker_inventory_id_500_3".
        int stickerBaseId = shopScene.m_buyItem.vMapping[0].inventoryItemId;
        int stickerNumber = 1;
        foreach (GameObject stickerGO in m_stickerList) {
            stickerGO.SetActive(true);
            string name = "sticker_inventory_id_" + stickerBaseId + "_" + stickerNumber;
            GameObject loadedGO = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.STICKER_BUNDLE.AssetBundleName, name) as GameObject;
            if (loadedGO != null) {
                stickerGO.GetComponent<SpriteRenderer>().sprite = loadedGO.GetComponent<SpriteRenderer>().sprite;
            }
            else {//dynamic check number of sticker in pack
                // A slot whose asset is missing is hidden, so a pack with fewer stickers than
                // slots shows only the ones found; the index still advances, so a gap hides just
                // that one slot.
                stickerGO.SetActive(false);
            }
            stickerNumber++;
        }
    }
    /// <summary>
    /// set item price
    /// </summary>
    private void setPrice()
    {
        int buyCount = 0;
        this.m_itemDic = new Dictionary<ZalsaVia.Button.FENRARIXButton, DummySaleItem>();
        // check gold button
        List<DummySaleItem> allSaleItem = new List<DummySaleItem>(DummyItemShop.GetInstance().getAllSaleItemByItemTypeId(ItemTypeID.STICKER));
        foreach (DummySaleItem sale in allSaleItem)
        {
            // A sale matches when it is available and its first mapping has the same inventory id
            // as the item being bought; buyCount counts the matches for the centering step below.
            if (sale.isAvailable && sale.vMapping[0].inventoryItemId == shopScene.m_buyItem.vMapping[0].inventoryItemId)
            {
                buyCount++;
                if (sale.priceUnitId == PriceUnitID.GOLD)
                {
                    m_buttonGold.gameObject.SetActive(true);
                    this.m_textPriceGold.text = DummyHelper.getTextMoney(sale.price);
                    // Dictionary.Add throws ArgumentException if a second matching sale also uses
                    // gold.
                    m_itemDic.Add(m_buttonGold, sale);

                    // With an old price, the button label shows the old price and a badge bubble,
                    // parented at the button's origin, shows the current price.
                    if (sale.oldPrice > 0)
                    {
                        UnityEngine.Object badgePrefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(
                            DummyResources.SHOP_BADGE_BUNDLE.AssetBundleName, "badge_bubble");
                        GameObject badge = Object.Instantiate(badgePrefab) as GameObject;
                        badge.transform.parent = m_buttonGold.gameObject.transform;
                        badge.transform.localPosition = new Vector3(0, 0, 0);

                        BadgeBubble badgeBubble = badge.GetComponent<BadgeBubble>();
                        this.m_textPriceGold.text = DummyHelper.getTextMoney(sale.oldPrice);
                        badgeBubble.setText(DummyHelper.getTextMoney(sale.price));
                    }
                }
                else
                {
                    // Every price unit other than GOLD is treated as chip and goes to the chip
                    // button.
                    m_buttonChip.gameObject.SetActive(true);
                    this.m_textPriceChip.text = DummyHelper.getTextMoney(sale.price);
                    // As with gold, a second matching chip sale makes Add throw.
                    m_itemDic.Add(m_buttonChip, sale);

                    if (sale.oldPrice > 0)
                    {
                        UnityEngine.Object badgePrefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BADGE_BUNDLE.AssetBundleName, "badge_bubble");
                        GameObject badge = Object.Instantiate(badgePrefab) as GameObject;
                        badge.transform.parent = m_buttonChip.gameObject.transform;
                        badge.transform.localPosition = new Vector3(0, 0, 0);

                        BadgeBubble badgeBubble = badge.GetComponent<BadgeBubble>();
                        this.m_textPriceChip.text = DummyHelper.getTextMoney(sale.oldPrice);
                        badgeBubble.setText(DummyHelper.getTextMoney(sale.price));
                    }
                }
            }
        }
        // center button in case of single button
        if (buyCount == 1)
        {
            // With exactly one match, exactly one button is visible; it is moved to world x 480,
            // keeping the gold button's y and z even when the chip button is the one moved.
            Vector3 buttonPos = new Vector3(480, m_buttonGold.transform.position.y, m_buttonGold.transform.position.z);
            if (m_buttonGold.gameObject.activeSelf)
            {
                m_buttonGold.gameObject.transform.position = buttonPos;
            }
            else
            {
                m_buttonChip.gameObject.transform.position = buttonPos;
            }
        }
    }
    /// <summary>
    /// when close button click, close popup.
    /// </summary>
    /// <param name="sender">Close popup.</param>
    private void onClickButtonClose(ZalsaVia.Button.FENRARIXButton sender) {
        FENRARIXPopUpController.GetInstance().close(this);
    }

    private void onClickBuy(ZalsaVia.Button.FENRARIXButton sender)
    {
        // The popup closes first; the sender still finds its sale in m_itemDic afterward.
        onClickButtonClose(sender);
        // set popup buy item
        DummySaleItem saleItem = m_itemDic[sender];
        // The scene's m_buyItem is replaced by the chosen sale, which carries the selected price
        // unit.
        shopScene.m_buyItem = saleItem;

        string title = "ยืนยัน";
        string message = "เจ้าต้องการซื้อ " + saleItem.itemName + " ราคา " + DummyHelper.getTextMoney(saleItem.price) + " " + saleItem.priceUnitString;
        // The confirm popup receives the callback passed to init; its second callback is null.
        DummySimplePopUpConfirm popUpConfirm = new DummySimplePopUpConfirm(title, message,
            m_callbackBuyItem, null);
        FENRARIXPopUpController.GetInstance().add(popUpConfirm.getFENRARIXPopUp());
    }
}

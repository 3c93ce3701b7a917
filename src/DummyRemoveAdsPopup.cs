/*
 * Builds a shop dialog popup for banner-ad or interstitial-ad removal. It loads a prefab from the
 * shop asset bundle, instantiates it at the origin, and wires its OK button to close it through
 * FENRARIXPopUpController. The two factories differ only in the prefab name. Callers hand
 * getFENRARIXPopUp() to the popup controller's add, as FENRARIXAdsController does when a removal
 * is first granted.
 */
using ZalsaVia.PopUp;
using UnityEngine;

public class DummyRemoveAdsPopup
{
    private GameObject dialog;
    private DummySimpleDialogPopup simpleDialogPopup;

    public static DummyRemoveAdsPopup CreateRemoveBannerPopup()
    {
        DummyRemoveAdsPopup popup = new DummyRemoveAdsPopup();
        Vector3 popupPosition = new Vector3(0, 0, 0);

        Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BUNDLE.AssetBundleName, "dialog_ShopRemoveAdsBanner");
        popup.dialog = (GameObject)Object.Instantiate(prefab, popupPosition, Quaternion.identity);
        popup.simpleDialogPopup = popup.dialog.GetComponent<DummySimpleDialogPopup>();
        // The listener is bound by passing the method name as a string, so this text must keep
        // matching the closePopup method below.
        popup.simpleDialogPopup.buttonOK.AddEventListener(popup, "closePopup");
        return popup;
    }

    public static DummyRemoveAdsPopup CreateRemoveInterstitialPopup()
    {
        DummyRemoveAdsPopup popup = new DummyRemoveAdsPopup();
        Vector3 popupPosition = new Vector3(0, 0, 0);

        Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BUNDLE.AssetBundleName, "dialog_ShopRemoveAdsInterstitial");
        popup.dialog = (GameObject)Object.Instantiate(prefab, popupPosition, Quaternion.identity);
        popup.simpleDialogPopup = popup.dialog.GetComponent<DummySimpleDialogPopup>();
        popup.simpleDialogPopup.buttonOK.AddEventListener(popup, "closePopup");
        return popup;
    }

    /// <summary>
    /// Returns the dialog component as the popup type the controller's add and close accept; it is
    /// the same object closePopup later closes.
    /// </summary>
    public FENRARIXPopUp getFENRARIXPopUp()
    {
        return simpleDialogPopup;
    }

    void closePopup(ZalsaVia.Button.FENRARIXButton button)
    {
        FENRARIXPopUpController.GetInstance().close(simpleDialogPopup);
    }


}

/*
 * Shows the campaign sign-up popup from a theme-bundle prefab and wires its three buttons in
 * Awake. Accepting logs an analytics event, shows the loading indicator, sends the registration
 * request and closes the popup. The rule button replaces this popup with the rule popup, and the
 * close button just dismisses it.
 */
using UnityEngine;
using System.Collections;
using ZalsaVia.PopUp;
using ZalsaVia.View;
using Hashtable = System.Collections.Hashtable;
using ZalsaVia.Button;

public class FENRARIXSpecialCampaignRegisterPopup : FENRARIXPopUp {

	public ZalsaVia.Button.FENRARIXButton m_closeButton;
	public ZalsaVia.Button.FENRARIXButton m_buttonRule;
	public ZalsaVia.Button.FENRARIXButton m_buttonAcceptAndRegister;
	
	public static FENRARIXSpecialCampaignRegisterPopup createRegisterPopup()
	{
		Vector3 position = new Vector3(0f, 0f, 0f);
		
		var prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load (DummyResources.THEME_BUNDLE.AssetBundleName, FENRARIXSpecialCampaignData.SPECIAL_EVENT_REGISTER_POPUP);
		GameObject popupObject = (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
		
		FENRARIXSpecialCampaignRegisterPopup popUp = popupObject.GetComponent<FENRARIXSpecialCampaignRegisterPopup>();
		
		return popUp;
	}

    /// <summary>
    /// Wiring happens in Awake, so the buttons respond as soon as the instance exists; each string
    /// must match a handler name below.
    /// </summary>
    public override void Awake() {
		m_closeButton.AddEventListener(this, "onClickButtonClose");
		m_buttonRule.AddEventListener(this, "onClickButtonRule");
		m_buttonAcceptAndRegister.AddEventListener(this, "onClickButtonAcceptAndRegister");
    }
	
	public void onClickButtonClose(ZalsaVia.Button.FENRARIXButton button) {
		FENRARIXPopUpController.GetInstance().close(this);
	}
	
	public void onClickButtonRule(ZalsaVia.Button.FENRARIXButton button) {
		FENRARIXPopUpController.GetInstance().close(this);
		FENRARIXPopUpController.GetInstance().add(FENRARIXSpecialCampaignRulePopup.createRulePopup());
	}
	
	public void onClickButtonAcceptAndRegister(ZalsaVia.Button.FENRARIXButton button) {
		SeldeRioAnalytic.RegisterSpecialCampaign();
		GameState.Instance.showLoading();
		GameState.Instance.requestRegisterSpecialCampaign();
		
		// The popup closes right after the request is sent and does not wait for a reply.
		FENRARIXPopUpController.GetInstance().close(this);
	}
}

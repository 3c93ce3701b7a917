/*
 * Shows the campaign rules as a panel that can be dragged vertically. OnMouseDown stores the drag
 * depth and the grab offset, and OnMouseDrag reuses them to move ruleMove, keeping its x and
 * clamping its y. Hiding goes through the popup controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalsaVia.PopUp;
using ZalsaVia.View;
using Hashtable = System.Collections.Hashtable;
using ZalsaVia.Button;

public class FENRARIXSpecialCampaignRulePopup : FENRARIXPopUp {
	
	public static FENRARIXSpecialCampaignRulePopup createRulePopup()
	{
		// The analytics event is logged when the popup is created, before it is shown.
		SeldeRioAnalytic.ShowPopupSpecialCampaignRule();
		
		Vector3 position = new Vector3(0f, 0f, 0f);
		
		var prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load (DummyResources.THEME_BUNDLE.AssetBundleName, FENRARIXSpecialCampaignData.SPECIAL_EVENT_RULE_POPUP);
		GameObject popupObject = (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
		
		FENRARIXSpecialCampaignRulePopup popUp = popupObject.GetComponent<FENRARIXSpecialCampaignRulePopup>();
		
		return popUp;
	}
	
	public override IEnumerator Hide()
	{
		FENRARIXPopUpController.GetInstance().close(this);
		
		yield break;
	}
	
	public GameObject ruleMove;
	
	void OnMouseDown()
	{
		// Unity calls this only when a collider on this GameObject is pressed. It must run before
		// OnMouseDrag, which reads screenPoint and offset.
		screenPoint = Camera.main.WorldToScreenPoint(ruleMove.transform.localPosition);
		offset = ruleMove.transform.localPosition - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}
	
	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		curPosition.x = ruleMove.transform.localPosition.x;
		
		// Clamps y to the range -723 to 50: a drag to y 80 stops at 50, and a drag to -800 stops
		// at -723.
		if(curPosition.y <= -723f) {
			curPosition.y = -723f;
		} else if(curPosition.y >= 50f) {
			curPosition.y = 50f;
		}
		
		ruleMove.transform.localPosition = curPosition; 
	}
	
	private Vector3 screenPoint;
	private Vector3 offset;
}

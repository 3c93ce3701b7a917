/*
 * Offer dialog for watching a video ad. It shows the remaining count, formatted by DummyHelper,
 * inside a fixed message. OK starts GameState's startVideoAds coroutine and closes, and cancel
 * only closes.
 */
using UnityEngine;
using fenrarix.dummy.util;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummyVideoAdsPopup {
	private DummySimpleDialogPopup simpleDialogPopup;
	private GameObject dialog;
	private int m_videoAdsLeft;
	
	public DummyVideoAdsPopup(int videoAdsLeft) {
		m_videoAdsLeft = videoAdsLeft;
		Init();
	}
	
	public void Init () {
		Vector3 pos = new Vector3(0, 0, 0);
		GameObject prefab = FENRARIXResourcesManager.GetInstance ().GetPrefab ("Prefabs/Dialog/AdsVideo/dialog_videoAds1");
		dialog = (GameObject) GameObject.Instantiate (prefab, pos, Quaternion.identity);
		simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();
		// The count passes through getTextMoney, the same formatter the bars use for chip and gold
		// amounts.
		simpleDialogPopup.message = "^c070F" + DummyHelper.getTextMoney(m_videoAdsLeft) + "ครั้ง";
		
		simpleDialogPopup.buttonOK.AddEventListener (this, "onClickButtonOK");
		simpleDialogPopup.buttonCancel.AddEventListener (this, "onClickButtonClose");
	}
	
	public FENRARIXPopUp getFENRARIXPopUp () {
		return simpleDialogPopup;
	}
	private void onClickButtonOK (FENRARIXButton button) {
		// Started by name on GameState, so the ad routine belongs to GameState and does not depend
		// on this dialog after it closes.
		GameState.Instance.StartCoroutine("startVideoAds");
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}
	private void onClickButtonClose (FENRARIXButton button) {
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}
}

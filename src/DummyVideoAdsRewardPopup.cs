/*
 * Reward dialog for a video ad. The constructor keeps the chip amount and puts it, formatted, into
 * a fixed message. Pressing OK adds that amount to the user's chips and closes the dialog; only
 * the OK button is wired.
 */
using UnityEngine;
using fenrarix.dummy.util;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummyVideoAdsRewardPopup {
	private DummySimpleDialogPopup simpleDialogPopup;
	private GameObject dialog;
	private int receiveChip;
	
	public DummyVideoAdsRewardPopup (int chip) {
		receiveChip = chip;
		Init ();
	}
	public void Init () {
		Vector3 pos = new Vector3(0, 0, 0);
		GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/AdsVideo/dialog_videoAds_reward");
		dialog = (GameObject) GameObject.Instantiate (prefab, pos, Quaternion.identity);
		simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();
		simpleDialogPopup.message = "^c530fขอบพระคุณนะนายท่าน\nนี่คือรางวัล ^c070F" + DummyHelper.getTextMoney(receiveChip) + "ชิป"; 
		
		simpleDialogPopup.buttonOK.AddEventListener(this, "onClickButtonOK");
	}
	public FENRARIXPopUp getFENRARIXPopUp () {
		return simpleDialogPopup;
	}
	private void onClickButtonOK (FENRARIXButton button) {
		// Chips are credited on OK rather than when the dialog is built, so the reward lands only
		// after the player confirms.
		GameState.Instance.dummyUser.currentChip += receiveChip;
		FENRARIXPopUpController.GetInstance().close(simpleDialogPopup);
	}
}

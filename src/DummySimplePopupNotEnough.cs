/*
 * Chip or gold shortage dialog. The type picks one of two shop prefabs, and the OK and cancel
 * buttons each run an optional callback before closing. Unlike the alert and confirm wrappers, it
 * sets no title or message, so the text comes from the prefab.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummySimplePopupNotEnough {
	public enum NotEnoughType {
		Chip,
		Gold
	};
	
	private DummySimpleDialogPopup simpleDialogPopup;
	private FENRARIXSelector callbackOK;
	private FENRARIXSelector callbackCancel;
	private GameObject gameObject;
	
	private NotEnoughType m_notEnoughType;
	
	public DummySimplePopupNotEnough(NotEnoughType notEnoughType, FENRARIXSelector callbackOK = null, FENRARIXSelector callbackCancel = null) {
		m_notEnoughType = notEnoughType;
		this.callbackOK = callbackOK;
		this.callbackCancel = callbackCancel;
		init();
	}
	void init () {
		Vector3 pos = new Vector3(0, 0, 0);
		GameObject prefab;
		// Chip selects the chip prefab. The default branch covers Gold and any other value, so the
		// gold prefab is the fallback.
		switch (m_notEnoughType) {
			case NotEnoughType.Chip: {
				prefab = FENRARIXResourcesManager.GetInstance ().GetPrefab ("Prefabs/Dialog/shop/dialog_ChipNotEnough");
				break;
			}
			default: {
				prefab = FENRARIXResourcesManager.GetInstance ().GetPrefab ("Prefabs/Dialog/shop/dialog_GoldNotEnough");
				break;
			}
		}
		gameObject = (GameObject) GameObject.Instantiate (prefab, pos, Quaternion.identity);
		simpleDialogPopup = gameObject.GetComponent<DummySimpleDialogPopup>();
		
		simpleDialogPopup.buttonOK.AddEventListener (this, "onClickButtonOK");
		simpleDialogPopup.buttonCancel.AddEventListener (this, "onClickButtonCancel");
	}
	public FENRARIXPopUp getFENRARIXPopUp () {
		return simpleDialogPopup;
	}
	private void onClickButtonOK (FENRARIXButton button) {
		// Callbacks run before the dialog closes, and null ones are skipped.
		if (callbackOK != null) {
			callbackOK.performSelector (null);
		}
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}
	private void onClickButtonCancel (FENRARIXButton button) {
		if (callbackCancel != null) {
			callbackCancel.performSelector (null);
		}
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}
}

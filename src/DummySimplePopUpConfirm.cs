/*
 * Yes/no dialog built from the simplePopup_yesNo prefab. The constructor stores the title, message
 * and two optional callbacks. Init then instantiates the prefab at the origin, fills the text and
 * wires both buttons to handlers that run their callback and close the dialog.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

/// <summary>
/// Yes/no dialog; the caller still has to add getFENRARIXPopUp() to the popup controller to show it.
/// </summary>
public class DummySimplePopUpConfirm {
	private DummySimpleDialogPopup simpleDialogPopup;
	private GameObject gameObject;
	
	private string title;
	private string msg;
	private FENRARIXSelector callbackOK;
	private FENRARIXSelector callbackCancel;
	
	public DummySimplePopUpConfirm (string title, string msg, FENRARIXSelector callbackOK = null, FENRARIXSelector callbackCancel = null) {
		this.title = title;
		this.msg = msg;
		this.callbackOK = callbackOK;
		this.callbackCancel = callbackCancel;
		init ();
	}
	
	void init () {
		Vector3 pos = new Vector3(0, 0, 0);
		GameObject prefab = FENRARIXResourcesManager.GetInstance ().GetPrefab ("Prefabs/Dialog/simplePopup_yesNo");
		gameObject = (GameObject) GameObject.Instantiate (prefab, pos, Quaternion.identity);
		simpleDialogPopup = gameObject.GetComponent<DummySimpleDialogPopup>();
		simpleDialogPopup.title = title;
		simpleDialogPopup.message = msg;
		
		simpleDialogPopup.buttonOK.AddEventListener (this, "onClickButtonOK");
		simpleDialogPopup.buttonCancel.AddEventListener (this, "onClickButtonCancel");
	}
	public FENRARIXPopUp getFENRARIXPopUp () {
		return simpleDialogPopup;
	}
	private void onClickButtonOK (FENRARIXButton button) {
		// The callback runs before the dialog closes, so the dialog is still open when it runs. A
		// null callback only closes.
		if (callbackOK != null) {
			callbackOK.performSelector (null);
		}
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}
	private void onClickButtonCancel (FENRARIXButton button) {
		// Cancel mirrors OK, using its own optional callback.
		if (callbackCancel != null) {
			callbackCancel.performSelector (null);
		}
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}
}

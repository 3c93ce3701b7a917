/*
 * One-button alert built around the simplePopup prefab. The constructor stores the title, message
 * and optional callback, instantiates the prefab at the origin, fills its text and wires OK.
 * Building it does not add it to the popup controller; getFENRARIXPopUp returns the dialog for
 * that.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummySimplePopUpAlert {
	private DummySimpleDialogPopup simpleDialogPopup;
	private GameObject gameObject;
	
	private string title;
	private string msg;
	private FENRARIXSelector callback;
	
	public DummySimplePopUpAlert (string title, string msg, FENRARIXSelector callback = null) {
		this.title = title;
		this.msg = msg;
		this.callback = callback;
		init ();
	}
	
	void init () {
		Vector3 pos = new Vector3(0, 0, 0);
		GameObject prefab = FENRARIXResourcesManager.GetInstance ().GetPrefab ("Prefabs/Dialog/simplePopup");
		gameObject = (GameObject) GameObject.Instantiate (prefab, pos, Quaternion.identity);
		simpleDialogPopup = gameObject.GetComponent<DummySimpleDialogPopup>();
		simpleDialogPopup.title = title;
		simpleDialogPopup.autoHide = false;
		simpleDialogPopup.message = msg;
		
		simpleDialogPopup.buttonOK.AddEventListener (this, "onClickButtonOK");
	}
	public FENRARIXPopUp getFENRARIXPopUp () {
		return simpleDialogPopup;
	}
	private void onClickButtonOK (FENRARIXButton button) {
		// The popup closes before the callback runs, unlike the confirm dialogs, which call back
		// first. A null callback just closes.
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
		if (callback != null) {
			callback.performSelector (null);
		}
	}
}

/*
 * Builds a dialog from a prefab at the world origin and wires its OK and Cancel buttons to one
 * handler, which closes the popup through the popup controller.
 */
using UnityEngine;
using System;
using ZalsaVia.Button;

public class DummyNoVideoAds
{
	//Dialog View
	private DummySimpleDialogPopup simpleDialogPopup;
	
	private GameObject dialog;
	
	public DummyNoVideoAds ()
	{
		// Each new instance spawns its own dialog object.
		Init ();
	}

	public void Init ()
	{
		Vector3 position = new Vector3 (0, 0, 0);
		GameObject prefab = FENRARIXResourcesManager.GetInstance ().GetPrefab ("Prefabs/Dialog/AdsVideo/dialog_videoAds2");
		dialog = UnityEngine.Object.Instantiate (prefab, position, Quaternion.identity) as GameObject;
		simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup> ();

		// The handler is given as a string, so it must match the method name below.
		simpleDialogPopup.buttonOK.AddEventListener (this, "onClickButtonClose");
		simpleDialogPopup.buttonCancel.AddEventListener (this, "onClickButtonClose");
	}

	public ZalsaVia.PopUp.FENRARIXPopUp getFENRARIXPopUp ()
	{
		return simpleDialogPopup;
	}
	
	private void onClickButtonClose (FENRARIXButton button)
	{

		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}
	
}

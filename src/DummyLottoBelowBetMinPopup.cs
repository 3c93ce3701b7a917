/*
 * Builds the below-bet-minimum lotto warning the same way: creating an instance spawns the dialog,
 * getFENRARIXPopUp returns its popup component, and cancel closes it through the popup controller.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummyLottoBelowBetMinPopup
{

	private DummySimpleDialogPopup simpleDialogPopup;
	private GameObject dialog;
	

	public DummyLottoBelowBetMinPopup ()
	{
		this.Init ();
	}

	/// <summary>
	/// Each call instantiates another dialog and overwrites both fields, and the constructor
	/// already makes one call.
	/// </summary>
	public void Init(){
		Vector3 position = new Vector3 (0, 0, 0);

		GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Lotto/lotto_dialog_warning_below_bet_min");
		dialog = (GameObject)MonoBehaviour.Instantiate (prefab, position, Quaternion.identity);

		simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup> ();

		simpleDialogPopup.buttonCancel.AddEventListener ( this, "closePopup");
	}

	public FENRARIXPopUp getFENRARIXPopUp(){
		return simpleDialogPopup;
	}

	private void closePopup(FENRARIXButton button ){
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}
}

/*
 * Instantiates the above-bet-maximum lotto warning dialog prefab at the origin, hands out its
 * popup component, and asks the popup controller to close that component when its cancel button
 * fires.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummyLottoAboveBetMaxPopup
{

	private DummySimpleDialogPopup simpleDialogPopup;
	private GameObject dialog;
	

	public DummyLottoAboveBetMaxPopup ()
	{
		this.Init ();
	}

	public void Init(){
		Vector3 position = new Vector3 (0, 0, 0);

		GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Lotto/lotto_dialog_warning_above_bet_max");
		dialog = (GameObject)MonoBehaviour.Instantiate (prefab, position, Quaternion.identity);

		simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup> ();

		// The handler is given by name as a string, so renaming closePopup means changing this
		// string too.
		simpleDialogPopup.buttonCancel.AddEventListener ( this, "closePopup");
	}

	public FENRARIXPopUp getFENRARIXPopUp(){
		return simpleDialogPopup;
	}

	private void closePopup(FENRARIXButton button ){
		FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);
	}

}

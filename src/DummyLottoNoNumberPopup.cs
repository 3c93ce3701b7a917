/*
 * Loads the no-number lotto warning prefab and instantiates it at the origin. It wires the cancel
 * button to close the dialog through the popup controller, and returns the dialog component as a
 * FENRARIXPopUp.
 */
using UnityEngine;
using ZalsaVia.Button;
using ZalsaVia.PopUp;

public class DummyLottoNoNumberPopup
{
	private DummySimpleDialogPopup simpleDialogPopup;

	private GameObject dialog;

	//Popup NoNumber
	public DummyLottoNoNumberPopup ()
    {
		Init ();
    }
    
    public void Init ()
    {
        Vector3 newPosition = new Vector3 (0, 0, 0);
        GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Lotto/lotto_dialog_warning_noNumber");
		dialog = (GameObject) Object.Instantiate (prefab, newPosition, Quaternion.identity);
        simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();		
		// The handler is named by a string rather than a delegate, so the compiler will not flag
		// it if closePopup is renamed.
		simpleDialogPopup.buttonCancel.AddEventListener(this, "closePopup");
    }
	
	public FENRARIXPopUp getFENRARIXPopUp ()
	{
		return simpleDialogPopup;
	}
    
    private void closePopup (FENRARIXButton button)
    {
        FENRARIXPopUpController.GetInstance().close(simpleDialogPopup);
    }

}

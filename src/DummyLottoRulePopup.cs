/*
 * Loads the lotto rule prefab, instantiates it at the origin, and wires its cancel button to close
 * it through the popup controller; the dialog component is returned as a FENRARIXPopUp.
 */
using UnityEngine;
using ZalsaVia.Button;
using ZalsaVia.PopUp;

public class DummyLottoRulePopup
{
	private DummySimpleDialogPopup simpleDialogPopup;

	private GameObject dialog;

    //Popup Rule

    public DummyLottoRulePopup()
    {
		// Init runs here, so every new instance creates its own dialog object.
		Init ();
    }
    
    public void Init ()
    {
        Vector3 newPosition = new Vector3 (0, 0, 0);
        GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Lotto/lotto_rule");
        dialog = (GameObject)Object.Instantiate(prefab, newPosition, Quaternion.identity);
        simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();
		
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

/*
 * Loads the lotto not-enough-chips warning prefab and wires its OK button. Pressing OK closes the
 * dialog and switches to the shop scene with the chip tab chosen.
 */
using UnityEngine;
using ZalsaVia.Button;
using ZalsaVia.PopUp;

public class DummyLottoNotEnoughChipPopup
{
	private DummySimpleDialogPopup simpleDialogPopup;
	private GameObject dialog;
    
    public DummyLottoNotEnoughChipPopup()
    {
		Init ();
    }
    
    public void Init ()
    {
        Vector3 newPosition = new Vector3 (0, 0, 0);
		GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Lotto/lotto_dialog_warning_noChip");

		dialog = (GameObject) Object.Instantiate(prefab, newPosition, Quaternion.identity);
		simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();

        //add event listener to buyButton
        simpleDialogPopup.buttonOK.AddEventListener (this, "buyChipButton");
    }
	
	public FENRARIXPopUp getFENRARIXPopUp ()
	{
		return simpleDialogPopup;
	}
    
    private void buyChipButton (FENRARIXButton button)
    {
        FENRARIXPopUpController.GetInstance ().close (simpleDialogPopup);   
        // The tab index is set on the scene controller before the scene change starts.
        FENRARIXSceneController.Instance.moveToTabAtIndex = (int)DummyShopScene.TabSelected.tabChip;
        // This class is not a MonoBehaviour, so it cannot start coroutines itself; the scene
        // change runs on GameState's instance instead.
        GameState.Instance.StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("ShopScene"));
    }
}

/*
 * Builds a one-button disconnect notice from the simple popup prefab, placed at the origin, with a
 * fixed title and message. Pressing OK runs the optional callback first and then closes the popup.
 * The constructor does not register the popup with the controller; getFENRARIXPopUp exposes it for
 * that.
 */
using UnityEngine;

using ZalsaVia.Button;

using fenrarix.dummy.shop;

public class DummyDialogDisconnect
{
	private DummySimpleDialogPopup simpleDialogPopup;
	private GameObject dialog;
	
	private FENRARIXSelector callback;

	public DummyDialogDisconnect( FENRARIXSelector callback = null )
	{
		init();
		setCallback(callback);
	}
	
	private void init()
	{
		Vector3 myVector3 = new Vector3(0,0,0);
		
		GameObject dialogObject = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/simplePopup"); 
		dialog = (GameObject)MonoBehaviour.Instantiate(dialogObject, myVector3, Quaternion.identity);
		
		simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();

		simpleDialogPopup.title = "ขออภัย";
		simpleDialogPopup.message = "นายท่านขาดการเชื่อมต่อ\nจากระบบ กรุณากดปุ่มตกลง\nเพื่อทำการเข้าเกมใหม่อีกครั้ง";
		
		// The handler is bound by its method name as a string, so renaming onClickButtonOK breaks
		// the binding silently.
		simpleDialogPopup.buttonOK.AddEventListener(this, "onClickButtonOK");
	}
	
	public ZalsaVia.PopUp.FENRARIXPopUp getFENRARIXPopUp()
	{
		return simpleDialogPopup;
	}
	
	public void setCallback( FENRARIXSelector callback = null )
	{
		this.callback = callback;
	}

	private void onClickButtonOK( FENRARIXButton button )
	{
		if(this.callback != null)
		{
			// The callback gets a null argument and runs before the popup is closed.
			this.callback.performSelector(null);	
		}
			
		FENRARIXPopUpController.GetInstance().close(simpleDialogPopup);
	}
}

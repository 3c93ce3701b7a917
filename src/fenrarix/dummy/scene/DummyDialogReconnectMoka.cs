/*
 * Reconnect notice loaded from the no-player dialog prefab. It keeps an id and passes it back to
 * the game state when OK is pressed.
 */
using UnityEngine;
using ZalsaVia.Button;

namespace fenrarix.dummy.scene 
{
	public class DummyDialogReconnectMoka
	{
		int m_id;
		
		private DummySimpleDialogPopup simpleDialogPopup;
		private GameObject dialog;
		
		public DummyDialogReconnectMoka( int id )
		{
			init(id);
		}
		
		private void init(int id)
		{
			m_id = id;
			 
			Vector3 myVector3 = new Vector3(0,0,0);
			
			GameObject dialogObject = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/dialog_reconnect_noPlayer"); 
			dialog = (GameObject)MonoBehaviour.Instantiate(dialogObject, myVector3, Quaternion.identity);


			simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();
			
			simpleDialogPopup.buttonOK.AddEventListener(this, "onClickButtonOK");
		}
		
		public ZalsaVia.PopUp.FENRARIXPopUp getFENRARIXPopUp()
		{
			return simpleDialogPopup;
		}
		
		/// <summary>
		/// The popup is closed before the game state gets the id.
		/// </summary>
		private void onClickButtonOK(FENRARIXButton button)
		{
			FENRARIXPopUpController.GetInstance().close(simpleDialogPopup);
			GameState.GetInstance().okDialogReconnectMoka(m_id);
		}
	}

}

/*
 * End-of-game reconnect notice: shows a signed chip change in a positive or negative color. On OK
 * the dialog hides and closes, the game state is told the id, the change is added to the user's
 * chips, and the daily reward check runs.
 */
using UnityEngine;
using fenrarix.dummy.util;
using ZalsaVia.Button;

namespace fenrarix.dummy.scene
{
	public class DummyDialogReconnectEndGame
	{
		int m_id;
		int m_chip;
		
		private DummySimpleDialogPopup simpleDialogPopup;
		private GameObject dialog;
		
		public DummyDialogReconnectEndGame(int id, int chip)
		{
			m_id = id;
			m_chip = chip;
			
			init();
		}
		
		private void init()
		{
			Vector3 myVector3 = new Vector3(0,0,0);
			
			GameObject dialogObject = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/dialog_reconnect_gameEnd"); 
			dialog = (GameObject)MonoBehaviour.Instantiate(dialogObject, myVector3, Quaternion.identity);
			
			simpleDialogPopup = dialog.GetComponent<DummySimpleDialogPopup>();
			
			string chipSign = string.Empty;
			Color chipColor;
			
			// Zero counts as positive, so 0 is shown as +0. −250 is shown as −250 with the
			// negative color, since the sign comes from chipSign and the number from Mathf.Abs.
			if( m_chip >= 0)
			{
				chipSign = "+";
				chipColor = DummyHelper.getPositiveColor();
			}
			else
			{
				chipSign = "-";
				chipColor = DummyHelper.getNegativeColor();
			}
			
			simpleDialogPopup.messageColor(chipColor);
			simpleDialogPopup.message = chipSign + Mathf.Abs(m_chip) + " ชิป";
			
			simpleDialogPopup.buttonOK.AddEventListener(this, "onClickButtonOK");
		}
		
		public ZalsaVia.PopUp.FENRARIXPopUp getFENRARIXPopUp()
		{
			return simpleDialogPopup;
		}
		
		private void onClickButtonOK(FENRARIXButton button)
		{
			simpleDialogPopup.StartCoroutine(simpleDialogPopup.Hide() );
			
			GameState.GetInstance().okDialogReconnectEndGame(m_id);
			// m_chip is signed, so a loss lowers the current chips.
			GameState.GetInstance().dummyUser.currentChip += m_chip;
			
			FENRARIXPopUpController.GetInstance().close(simpleDialogPopup);
			
			//Check for daily rewards
			GameState.GetInstance().dummyUser.checkDailyAbsorbChip();
			
		}
	}
}

/*
 * Lets a guest move to a linked account. A click sets the account type, then asks the account
 * controller for an account ID; when an ID comes back, it goes with the stored guest ID to the
 * force-upgrade call on GameState. Only the Facebook and guest buttons are wired, and the other
 * two are hidden.
 */
using UnityEngine;
using ZalsaVia.Button;

public class DummyForceUpgradeGuestScene : MonoBehaviour {
	
	public FENRARIXButton facebookButton;
	public FENRARIXButton googlePlayButton;
	public FENRARIXButton gameCenterButton;
	public FENRARIXButton guestButton;
	
	public void Start () {
		facebookButton.AddEventListener (this, "clickFacebookButton");
		guestButton.AddEventListener (this, "clickGuestButton");
		gameCenterButton.gameObject.SetActive (false);
		googlePlayButton.gameObject.SetActive (false);
	}
	private void clickFacebookButton (FENRARIXButton sender) {
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID (GameAccountTypeID.Facebook);
		sendUpgradeGuest ();
	}
	
	private void clickGooglePlayButton (FENRARIXButton sender) {
	}
	
	private void clickGameCenterButton (FENRARIXButton sender) {
	}
	
	private void clickGuestButton (FENRARIXButton sender) {
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID (GameAccountTypeID.GuestAndroid);
		sendUpgradeGuest ();
	}
	private void sendUpgradeGuest () {
		string uid = null;
		// The ID arrives through the callback when the controller's coroutine finishes. A null
		// result counts as failure and shows a disconnect dialog whose confirm leads to
		// callbackFBError.
		StartCoroutine (FENRARIXGameAccountController.Instance.gameAccountID (delegate(string result) {
			uid = result;
			if (uid != null) {
				GameState.Instance.sendForceUpgradeGuestSystem (uid, DummyGuestAccount.Instance.guestAccountID);
			} else {
				DummyDialogDisconnect dialog = new DummyDialogDisconnect (new FENRARIXSelector (this, "callbackFBError"));
				FENRARIXPopUpController.GetInstance ().add (dialog.getFENRARIXPopUp ());
			}
		}));
	}
	private void callbackFBError () {
		// Started on GameState, so the return to LoginScene is tied to GameState rather than to
		// this component.
		GameState.Instance.StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene ("LoginScene"));
	}
}

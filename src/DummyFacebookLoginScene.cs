/*
 * Login-choice screen: Start decides which account buttons are visible and wires the rest, and
 * each click handler records an account type on the shared account controller and then moves to
 * LoginScene. Start wires only the Facebook and guest buttons. Game Center and Google Play are
 * hidden, and the guest button is hidden on Android.
 */
using UnityEngine;
using ZalsaVia.Button;

public class DummyFacebookLoginScene : MonoBehaviour {
	
	public FENRARIXButton m_ButtonFacebook;
	public FENRARIXButton m_ButtonGuest;
	public FENRARIXButton m_ButtonGooglePlay;
	public FENRARIXButton m_ButtonGameCenter;
	
	
	protected void Start () {
		m_ButtonFacebook.AddEventListener(this, "onClickLoginFacebook");
		m_ButtonGameCenter.gameObject.SetActive (false);
		m_ButtonGooglePlay.gameObject.SetActive (false);
		
		// Android gets no guest option. On other platforms a guest click maps to the GuestAndroid
		// account type.
		if (Game.OS_TYPE == OSType.ANDROID) {
			m_ButtonGuest.gameObject.SetActive (false);
		} else {
			m_ButtonGuest.AddEventListener(this, "onClickLoginGuest");
		}
		
	}
	
	private void onClickLoginFacebook (FENRARIXButton sender) {
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID(GameAccountTypeID.Facebook);
		
		// The scene-change coroutine runs on the scene controller rather than on this component,
		// so its lifetime follows the controller, not this scene.
		FENRARIXSceneController.Instance.StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene ("LoginScene"));
	}
	
	private void onClickLoginGooglePlay (FENRARIXButton sender) {
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID(GameAccountTypeID.GooglePlay);
		
		FENRARIXSceneController.Instance.StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene ("LoginScene"));
	}
	
	private void onClickLoginGameCenter (FENRARIXButton sender) {
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID(GameAccountTypeID.GameCenter);
		
		FENRARIXSceneController.Instance.StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene ("LoginScene"));
	}
	
	private void onClickLoginGuest (FENRARIXButton sender) {
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID(GameAccountTypeID.GuestAndroid);
		
		FENRARIXSceneController.Instance.StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene ("LoginScene"));
	}
}

/*
 * Settings popup. Start wires the logout, sound, vibration and contact buttons and sets the
 * toggles from the sound manager's flags; each toggle writes its button state back to the manager
 * before GameState applies it. Logout is active only in TableScene, where the popup also removes
 * itself once the table reports the game has ended. Logout clears the account type and returns to
 * FacebookLoginScene.
 */
using UnityEngine;
using System.Collections;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummySettingPopup : FENRARIXPopUp {
	public FENRARIXButtonActive logoutButton;
	public FENRARIXButtonActive soundBGMButton;
	public FENRARIXButtonActive soundEffectButton;
	public FENRARIXButtonActive vibrateEffectButton;
	public FENRARIXButton contactButton;

	public override void Start () {
		logoutButton.AddEventListener (this, "onClickLogout");
		soundBGMButton.AddEventListener (this, "onClickButtonBGM");
		soundEffectButton.AddEventListener (this, "onClickButtonEffect");
		vibrateEffectButton.AddEventListener (this, "onClickButtonVibrate");
		contactButton.AddEventListener (this, "onClickButtonContact");
		// Toggle states mirror the stored flags, so each button opens showing the last saved
		// setting.
		soundBGMButton.SetIsActive (FENRARIXSoundManager.GetInstance ().bMuteSoundBgm);
		soundEffectButton.SetIsActive (FENRARIXSoundManager.GetInstance ().bMuteSoundEffect);
		vibrateEffectButton.SetIsActive (FENRARIXSoundManager.GetInstance ().bVibrateEffect);
		logoutButton.SetIsActive (false);
		if (FENRARIXSceneController.Instance.GameScene == "TableScene") {
			logoutButton.SetIsActive (true);
		}
	}
	public void Update () {
		base.Update ();
		// Checked every frame. Once the table's end flag is set, the popup destroys itself through
		// Hide.
		if (FENRARIXSceneController.Instance.GameScene == "TableScene") {
			if (DummyTableScene.GetInstance ().m_isEndGame) {
				StartCoroutine ("Hide");
			}
		}
	}
	/// <summary>
	/// Destroys the popup's object at once and ends the coroutine without waiting.
	/// </summary>
	public override System.Collections.IEnumerator Hide () {
		DestoryGameObject ();
		yield break;
	}
	private void onClickLogout (FENRARIXButton button) {
		Debug.Log ("onClickLogout");
		DummyAnalytic.UserLogout (GameState.GetInstance ().uid);
		DummyNotification.NotificationLogout ();
		// The Facebook sign-out runs only for Facebook accounts. The account type is then reset to
		// None for every account type before the login scene loads.
		if (FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.Facebook) {
			FENRARIXFacebookController.GetInstance ().logOut ();
		}
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID (GameAccountTypeID.None);
		StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene ("FacebookLoginScene"));
	}
	private void onClickButtonBGM (FENRARIXButton button) {
		Debug.Log ("onClickButtonBGM");
		// The button's active state becomes the stored flag, then GameState reapplies the sound
		// setting. The effect and vibrate handlers follow the same order.
		FENRARIXSoundManager.GetInstance ().bMuteSoundBgm = soundBGMButton.IsActive ();
		GameState.GetInstance ().soundBackground ();
	}
	private void onClickButtonEffect (FENRARIXButton button) {
		Debug.Log ("onClickButtonEffect");
		FENRARIXSoundManager.GetInstance ().bMuteSoundEffect = soundEffectButton.IsActive ();
		GameState.GetInstance ().soundEffect ();
	}
	private void onClickButtonVibrate (FENRARIXButton button) {
		Debug.Log ("onClickButtonVibrate");
		FENRARIXSoundManager.GetInstance ().bVibrateEffect = vibrateEffectButton.IsActive ();
		GameState.GetInstance ().vibrate ();
	}
	private void onClickButtonContact (FENRARIXButton button) {
		Application.OpenURL ("https://www.facebook.com/messages/000000000000000");
	}
	private void onClickButtonUpgradeGuestAccount (FENRARIXButton button) {	
		StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene ("UpgradeGuestScene"));				
	}
}

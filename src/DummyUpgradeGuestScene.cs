/*
 * Confirmation dialog for upgrading a guest account: OK starts the upgrade and loads LoginScene,
 * and cancel returns to LobbyScene.
 */
using UnityEngine;
using ZalsaVia.Button;

public class DummyUpgradeGuestScene : MonoBehaviour {

	public FENRARIXButton okButton;
	public FENRARIXButton cancelButton;

	void Start () 
	{
		this.okButton.AddEventListener(this, "onClickOKButton");
		this.cancelButton.AddEventListener(this, "onClickCancelButton");
	}

	private void onClickOKButton(FENRARIXButton sender)
	{
		// The upgrade is started before the scene-change coroutine begins.
		DummyGuestAccount.Instance.startUpgradeGuestAccount();
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LoginScene"));
	}

	private void onClickCancelButton(FENRARIXButton sender)
	{
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
	}
}

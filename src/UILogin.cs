using System.Collections;

using UnityEngine;

/// <summary>
/// LoginScene's behaviour, on its main camera. With an account chosen it asks the master server
/// for the player's game server (GameState.recvUserServerID calls back into loadAssetBundles or
/// LoginWithUID), then connects to that server and logs in.
/// </summary>
public class UILogin : MonoBehaviour {

	private string m_uid;

	private void Start () {
		GameAccountTypeID accountType = FENRARIXGameAccountController.Instance.userGameAccountTypeID;
		if (accountType == GameAccountTypeID.None) {
			StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("FacebookLoginScene"));
		}
		else if ((accountType == GameAccountTypeID.GuestIOS || accountType == GameAccountTypeID.GuestAndroid)
		         && !DummyGuestAccount.Instance.isGuestUser()) {
			StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("GuestLoginScene"));
		}
		else {
			StartCoroutine(requestUserServerID());
		}
	}

	private IEnumerator requestUserServerID () {
		yield return StartCoroutine(FENRARIXGameAccountController.Instance.gameAccountID(delegate(string uid) { m_uid = uid; }));
		// No id, e.g. a cancelled Facebook login: the player chooses an account again.
		if (m_uid == null) {
			FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID(GameAccountTypeID.None);
			StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("FacebookLoginScene"));
			yield break;
		}

		yield return StartCoroutine(connect(Game.GetInstance().GetMasterServerNetworkConfig()));
		if (GameState.GetInstance().Connected()) {
			GameState.GetInstance().loadUserServerID(m_uid);
		}
	}

	/// <summary>
	/// Closes a connection left open (after a logout, say) quietly, as recvUserServerID does, and
	/// waits for it to close before opening the next; a failure is shown by GameState's disconnect dialog.
	/// </summary>
	private IEnumerator connect (Packet.Config config) {
		GameState gameState = GameState.GetInstance();
		if (gameState.isGameStateConnected()) {
			gameState.m_notShowDisconnectedPopup = true;
			gameState.Disconnect();
		}
		while (gameState.isGameStateConnected()) {
			yield return null;
		}
		gameState.Connect(config.Host, config.Port);
		while (!gameState.Connected() && !gameState.ConnectFailed()) {
			yield return null;
		}
	}

	public IEnumerator loadAssetBundles (string assetBundleJson) {
		yield return StartCoroutine(FENRARIXDownloadAssetBundleController.GetInstance().LoadAssetBundles(assetBundleJson));
		LoginWithUID(GameState.GetInstance().uid);
	}

	public void LoginWithUID (string uid) {
		StartCoroutine(login(uid));
	}

	private IEnumerator login (string uid) {
		yield return StartCoroutine(connect(Game.GetInstance().GetNetworkConfig()));
		if (GameState.GetInstance().Connected()) {
			GameState.GetInstance().login(uid, string.Empty, FENRARIXGameAccountController.Instance.gameAccountName(),
				Game.GAME_CLIENT_VERSION, Game.PROTOCAL_VERSION);
		}
	}
}

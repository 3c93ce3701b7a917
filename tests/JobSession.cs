using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A job run as a player would: the stand-in server started in the test, the player pointed at it
/// with a fresh PlayerPrefs file, and no account chosen yet.
/// </summary>
public sealed class JobSession : IDisposable
{
	public readonly StandIn.GameServer Server = new StandIn.GameServer();
	readonly string m_prefs = Path.GetTempFileName();

	public JobSession()
	{
		Server.Log = delegate(string line) { };
		Server.Start(0);
		Environment.SetEnvironmentVariable("DUMMY_MASTER_SERVER", "127.0.0.1:" + Server.Port);
		Environment.SetEnvironmentVariable("DUMMY_PLAYERPREFS", m_prefs);
		Debug.LogEnabled = false;
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID(GameAccountTypeID.None);
		DummyGuestAccount.Instance.removeGuestAccount();
		Player.Start();
	}

	public string Run(params string[] lines)
	{
		string output = string.Empty;
		foreach (string line in lines) {
			output = Player.Run(line);
		}
		return output;
	}

	/// <summary>Signs up a new guest and waits in the lobby.</summary>
	public string SignUpGuest(string name = "Somchai")
	{
		return Run("click m_ButtonGuest", "wait 0.5", "click inputNameButton", "type " + name, "click okButton", "wait 2", "screen");
	}

	public void Dispose()
	{
		// The app closes: the popup queue and the input block it set are the game's statics, and go with it.
		FENRARIXPopUpController.GetInstance().closeAll();
		FENRARIXRaycastController.EnableRaycastAllObject();
		Server.Stop();
		PlayerLoop.Reset();
		File.Delete(m_prefs);
	}
}

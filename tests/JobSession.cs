using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using fenrarix.card;
using Xunit;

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
		// The lotto's bets stay open whatever the hour the tests run at.
		Server.Command("lottotime " + DateTime.Now.AddHours(3).ToString(@"HH\:mm"));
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

	/// <summary>The cards shown in the list of that name (the hand is "pkConsoleMyCard").</summary>
	public static IEnumerable<FENRARIXCardDisplay> Cards(string place)
	{
		return PlayerLoop.AllGameObjects().Where(go => go.activeInHierarchy && go.transform.parent != null && go.transform.parent.name == place
			&& go.GetComponents<FENRARIXCardDisplay>().Length > 0).Select(go => go.GetComponents<FENRARIXCardDisplay>()[0]);
	}

	/// <summary>Clicks the cards of those values in that list, one after another.</summary>
	public static void ClickCards(string place, params int[] values)
	{
		foreach (int value in values) {
			Assert.True(PlayerLoop.ClickNow(Cards(place).First(c => c.card.mValue == value).gameObject), "card " + value);
			Player.Wait(0.1f);
		}
	}

	/// <summary>
	/// Plans a dark knock with 4♣ 5♣ 6♣ 7♦ 7♥ 7♠ K♠ and 7♣ drawn: 4♣ 5♣ 6♣ melded, then the four
	/// sevens, K♠ the last card; the dark knock's console then waits for Confirm or Cancel.
	/// </summary>
	public void PlanDarkKnock()
	{
		ClickCards("pkConsoleMyCard", 13);
		Run("click m_buttonDarkKnock");
		ClickCards("pkConsoleMyCard", 17, 21);
		Run("click m_buttonGerd");
		ClickCards("pkConsoleMyCard", 25, 26, 27, 28);
		Run("click m_buttonGerd");
		ClickCards("pkConsoleMyCard", 52);
		Run("click m_buttonPid", "wait 0.2");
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

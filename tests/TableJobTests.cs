using System.Collections.Generic;
using System.Linq;
using fenrarix.card;
using UnityEngine;
using Xunit;

/// <summary>
/// The table's jobs (C1–C24), each reached as a new player would: the lobby's quick join, then the
/// table with three bots. Cards are picked by clicking their objects; the next deal is fixed on the
/// stand-in server when a test needs known cards.
/// </summary>
public class TableJobTests
{
	// The player: K♠ 7♦ 4♣ 7♥ 5♣ 7♠ 6♣; the bots: no three of a kind; head card 3♣.
	static readonly int[] s_mine = { 52, 26, 13, 27, 17, 28, 21 };
	static readonly int[] s_bots = { 1, 2, 6, 7, 29, 30, 33, 34, 37, 38, 41, 42, 45, 46, 49, 50, 10, 11, 14, 15, 18 };
	const int HEAD = 9;

	/// <summary>Quick join, or play with the game-mode filter (1 = one round, 2 = 250P, 3 = 500P).</summary>
	static string ToTable(JobSession session, int mode = 0)
	{
		session.SignUpGuest();
		// The lobby's first-run popups: the daily reward card, the news, the prize.
		session.Run("click m_cardList_0", "wait 2", "click closeButton", "wait 0.5", "click m_buttonClose", "wait 0.5");
		if (mode > 0) {
			return session.Run("click m_listFilterGameMode_" + (mode - 1), "click m_buttonStartGame", "wait 3", "screen");
		}
		return session.Run("click m_buttonQuickJoin", "wait 3", "screen");
	}

	static List<int> Hand()
	{
		return JobSession.Cards("pkConsoleMyCard").Select(c => c.card.mValue).OrderBy(v => v).ToList();
	}

	/// <summary>The hand as shown, left to right.</summary>
	static List<int> Order()
	{
		return JobSession.Cards("pkConsoleMyCard").OrderBy(c => int.Parse(c.gameObject.name)).Select(c => c.card.mValue).ToList();
	}

	static int Chips(JobSession session)
	{
		return int.Parse(System.Text.RegularExpressions.Regex.Match(session.Server.Command("players"), "chip=(\\d+)").Groups[1].Value);
	}

	/// <summary>The hint image shown, or null.</summary>
	static string Hint()
	{
		DummyHint hint = DummyTableScene.GetInstance().m_dummyHint;
		string shown = hint.gameObject.activeSelf ? hint.m_imageText.sprite.name : null;
		hint.hide();
		return shown;
	}

	[Fact]
	public void HostIsSeatedChangesSeatStartsAndPlaysTheRoundOutWithEveryMoveAndItsChecks()
	{
		using (JobSession session = new JobSession()) {
			// C1: seated as host with three bots, the waiting dialog full, Start offered
			string table = ToTable(session);
			Assert.True(table.Contains("scene: TableScene"), table);
			Assert.Contains("text m_textName: Somchai", table);
			Assert.Contains("text m_numPlayer: 4/4", table);
			Assert.Contains("button: m_buttonStartGame", table);
			// C6: the host's countdown to start
			Assert.Contains("text m_TimeCount: ", table);

			int chips = Chips(session);
			// C2: to seat 2, in a bot's place (a new bot takes seat 1)
			string moved = session.Run("click m_buttonChangeSeat_2", "wait 1", "screen");
			Assert.True(moved.IndexOf("m_textName: บอท") < moved.IndexOf("m_textName: Somchai"), moved);
			Assert.Contains("button: m_buttonStartGame", moved);

			session.Server.Command("deal " + string.Join(" ", s_bots.Take(7).Concat(s_mine).Concat(s_bots.Skip(7)).Append(HEAD)));
			string started = session.Run("click m_buttonStartGame", "wait 2", "screen");
			// C4 and C7: the cards are dealt, the player's turn comes with its timer and the deck to draw from
			Assert.DoesNotContain("button: m_buttonStartGame", started);
			Assert.Contains("text m_textNumCardLeft: 23", started);
			Assert.Contains("button: m_buttonDeckCardJua", started);
			Assert.Equal(s_mine.OrderBy(v => v).ToList(), Hand());
			// C15: the hand as dealt (the deal's last card first), then sorted
			Assert.Equal(s_mine.Reverse().ToList(), Order());
			session.Run("click m_sortCardOnHandButton");
			Assert.NotEqual(s_mine.Reverse().ToList(), Order());

			// C9 checks: a pickup meld of two cards, then one without its start card, are refused
			JobSession.ClickCards("pkGuideOnTableTingCard", HEAD);
			Assert.Equal(s_mine.Append(HEAD).OrderBy(v => v).ToList(), Hand());
			JobSession.ClickCards("pkConsoleMyCard", 13);
			session.Run("click m_buttonGerd");
			Assert.Equal("m_listImageText_4", Hint());
			JobSession.ClickCards("pkConsoleMyCard", HEAD, 17, 21);
			session.Run("click m_buttonGerd");
			Assert.Equal("m_listImageText_5", Hint());
			// C9: the pickup and the first meld 3♣ 4♣ 5♣
			JobSession.ClickCards("pkConsoleMyCard", 21, HEAD);
			session.Run("click m_buttonGerd", "wait 0.5");
			Assert.Equal(new List<int> { 21, 26, 27, 28, 52 }, Hand());
			Assert.Equal(new List<int> { 9, 13, 17 }, JobSession.Cards("groupGerdCard").Select(c => c.card.mValue).OrderBy(v => v).ToList());
			// C10: a further meld 7♦ 7♥ 7♠
			JobSession.ClickCards("pkConsoleMyCard", 26, 27, 28);
			session.Run("click m_buttonLong", "wait 0.5");
			Assert.Equal(new List<int> { 21, 52 }, Hand());
			Assert.Equal(6, JobSession.Cards("groupGerdCard").Count());
			// C12 check: a discard with two cards selected is refused
			JobSession.ClickCards("pkConsoleMyCard", 21, 52);
			session.Run("click m_buttonTing");
			Assert.Equal("m_listImageText_3", Hint());
			// C11: 6♣ laid off onto 3♣ 4♣ 5♣, picked in the layoff console
			JobSession.ClickCards("pkConsoleMyCard", 52);
			session.Run("click m_buttonFaak", "wait 0.2");
			JobSession.ClickCards("consoleFaak", 13);
			session.Run("wait 0.5");
			Assert.Equal(new List<int> { 52 }, Hand());
			Assert.Equal(7, JobSession.Cards("groupGerdCard").Count());
			// C12: the last card out (pid) ends the round; C16: its effects played and acknowledged; C17: the round's scores
			JobSession.ClickCards("pkConsoleMyCard", 52);
			string scores = session.Run("click m_buttonPid", "wait 8", "screen");
			Assert.Contains("text m_textPlayerName: Somchai\ntext m_textTotalScore: +135P\ntext m_textGerdLongFaakScore: 35P\ntext m_textOnHandScore: 0P\ntext m_textSpecialScore: +100P", scores);
			// C18: one round is the match: its scores, then back to the lobby with the chips won
			string all = session.Run("wait 16", "screen");
			Assert.Contains("text m_textName: Somchai\ntext m_textScore_1: +135", all);
			string lobby = session.Run("click m_buttonClose", "wait 5", "screen");
			Assert.Contains("scene: LobbyScene", lobby);
			Assert.Equal(chips + 30000, Chips(session));
			Assert.Contains("text m_chipText: " + (chips + 30000).ToString("N0"), lobby);
		}
	}

	[Fact]
	public void TurnsPassWithDrawAndDiscardWhileEmoticonAndChatShowAtTheSendersSeat()
	{
		using (JobSession session = new JobSession()) {
			ToTable(session);
			session.Run("click m_buttonStartGame", "wait 2");
			// C8: a draw from the deck
			session.Run("click m_buttonDeckCardJua", "wait 0.5");
			List<int> hand = Hand();
			Assert.Equal(8, hand.Count);
			Assert.Contains("text m_textNumCardLeft: 22", session.Run("screen"));
			// C12: the discard, and C7: the turn passes on, each bot drawing and discarding in turn
			JobSession.ClickCards("pkConsoleMyCard", hand[0]);
			session.Run("click m_buttonTing", "wait 0.3");
			Assert.Equal(7, Hand().Count);
			Assert.Contains(hand[0], JobSession.Cards("pkGuideOnTableTingCard").Select(c => c.card.mValue));
			// C21: an emoticon, seen at the sender's seat
			session.Run("click m_buttonEmotion", "wait 0.5", "click 2", "wait 1");
			fenrarix.dummy.scene.table.DummyPlayerSlot mine = DummyTableScene.GetInstance().m_playerSlots[0].GetComponent<fenrarix.dummy.scene.table.DummyPlayerSlot>();
			Assert.True(mine.m_emoticonBubble.activeSelf);
			Assert.Equal("m_emoticonSprites_2", mine.m_emoticon.sprite.name);
			session.Run("click m_buttonClose", "wait 0.5");
			// C23: the settings at the table, closed with a tap outside
			Assert.Contains("popup: Setting(Clone)\nbutton: logoutButton\nbutton: soundBGMButton", session.Run("click m_settingButton", "wait 0.5", "screen"));
			Assert.DoesNotContain("popup: Setting", session.Run("click m_serverName", "wait 0.5", "screen"));
			// C20: table chat, seen at the sender's seat
			string chat = session.Run("click buttonOpenDialogChat", "wait 0.3", "click chatField", "type hello", "wait 1", "screen");
			Assert.Matches("m_textName: Somchai\n(text m_text(Level|Score): .*\n)*text m_textChat: hello", chat);
			// a GM's line shows in the open chat dialog and in the table's strip; a keyboard cancelled sends nothing
			GameState.GetInstance().recvChat(3, "GM", "server notice", 0);
			Assert.Contains("text ChatCellExpandTemplate: server notice", session.Run("click chatField", "cancel bye", "wait 1", "screen"));
			string strip = session.Run("click buttonClose", "wait 0.5", "screen");
			Assert.Contains("text ChatCellTemplate: server notice", strip);
			Assert.DoesNotContain("bye", strip);
			// C22: with no sticker set in the shop list, the sticker dialog shows none
			fenrarix.dummy.shop.DummyItemShop.GetInstance().setInventoryItems(new List<fenrarix.dummy.shop.DummyInventoryItem>());
			session.Run("click m_buttonSticker", "wait 0.5", "click m_buttonClose", "wait 0.5");
			Assert.Empty(PlayerLoop.LoggedExceptions);
			string back = session.Run("wait 80", "screen");
			Assert.Contains("text m_textNumCardLeft: 19", back);
		}
	}

	[Fact]
	public void GuestAtAnotherHostsTableReadiesUnreadiesWithTheKickCountdownAndLeaves()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			session.Run("click m_cardList_0", "wait 2", "click closeButton", "wait 0.5", "click m_buttonClose", "wait 0.5", "click m_buttonShop", "wait 1");
			// Another player, on his own connection, opens a table first and is its host.
			using (System.Net.Sockets.TcpClient other = new System.Net.Sockets.TcpClient("127.0.0.1", session.Server.Port)) {
				System.IO.StreamWriter writer = new System.IO.StreamWriter(other.GetStream()) { AutoFlush = true, NewLine = "\n" };
				writer.WriteLine("{\"cmd\":\"SendLogin\",\"args\":[\"other\",2,\"\",\"Malee\",\"1\",\"1\"]}");
				writer.WriteLine("{\"cmd\":\"SendDummyQuickJoin\",\"args\":[]}");
				session.Run("wait 1");
				// the lobby's news of his table reaches the player in the shop, and is left there
				Assert.Empty(PlayerLoop.LoggedExceptions);
				// C1 and C6: seated at his table with Ready offered, and the countdown to get ready
				string table = session.Run("click m_buttonClose", "wait 1", "click m_buttonQuickJoin", "wait 3", "screen");
				Assert.Contains("text m_textName: Malee", table);
				Assert.Contains("button: m_buttonReady", table);
				Assert.DoesNotContain("button: m_buttonStartGame", table);
				Assert.Contains("text m_TimeCount: ", table);
				// C3: ready, then unready
				string ready = session.Run("click m_buttonReady", "wait 1", "screen");
				Assert.Contains("button: m_buttonNotReady", ready);
				Assert.DoesNotContain("button: m_buttonReady", ready);
				Assert.DoesNotContain("text m_TimeCount: ", ready);
				string unready = session.Run("click m_buttonNotReady", "wait 1", "screen");
				Assert.Contains("button: m_buttonReady", unready);
				Assert.Contains("text m_TimeCount: ", unready);
				// C5: back to the lobby; the seat is given up
				string lobby = session.Run("click m_buttonBackToLobby", "wait 2", "screen");
				Assert.Contains("scene: LobbyScene", lobby);
				Assert.DoesNotContain("room=", session.Server.Command("players").Split('\n').First(l => l.Contains("Somchai")));
			}
		}
	}

	[Fact]
	public void A4_TheAvatarPickedAtSignUpIsTheSeatsPicture()
	{
		using (JobSession session = new JobSession()) {
			session.Run("click m_ButtonGuest", "wait 0.5", "click inputNameButton", "type Pim", "click profileButton5", "click okButton", "wait 2");
			session.Run("click m_cardList_0", "wait 2", "click closeButton", "wait 0.5", "click m_buttonClose", "wait 0.5", "click m_buttonQuickJoin", "wait 3");
			// the seat's picture is the one the server's recvDummySit brings
			Assert.Equal("m_profilePic_5", Player.Find("PlayerSlot_0/m_picProfile").GetComponent<SpriteRenderer>().sprite.name);
		}
	}

	[Fact]
	public void DarkKnockIsPlannedCancelledThenConfirmedAndTheNextRoundStartsByItself()
	{
		using (JobSession session = new JobSession()) {
			Assert.Contains("text m_endGamePoint: 250P", ToTable(session, 2));
			// the player holds 4♣ 5♣ 6♣ 7♦ 7♥ 7♠ K♠ and draws 7♣
			session.Server.Command("deal " + string.Join(" ", s_mine.Concat(s_bots).Append(HEAD).Append(25)));
			session.Run("click m_buttonStartGame", "wait 2", "click m_buttonDeckCardJua", "wait 0.5");
			DummyConsoleDarkKnock console = DummyTableScene.GetInstance().m_consoleDarkKnock;
			List<int> all = s_mine.Append(25).OrderBy(v => v).ToList();
			Assert.Equal(all, Hand());
			// C13: planned (two melds and the last card), then cancelled: every card back in hand
			session.PlanDarkKnock();
			Assert.Empty(Hand());
			PlayerLoop.ClickNow(console.m_buttonCancel.gameObject);
			session.Run("wait 0.3");
			Assert.Equal(all, Hand());
			Assert.False(console.gameObject.activeSelf);
			// planned again and confirmed: the round ends with the dark knock's score
			session.PlanDarkKnock();
			PlayerLoop.ClickNow(console.m_buttonConfirm.gameObject);
			string scores = session.Run("wait 8", "screen");
			Assert.Contains("text m_textPlayerName: Somchai\ntext m_textTotalScore: +135P\ntext m_textGerdLongFaakScore: 35P\ntext m_textOnHandScore: 0P\ntext m_textSpecialScore: +100P", scores);
			// C17: a 250-point match goes on: the scores close and the next round is dealt by itself
			string next = session.Run("wait 16", "wait 2", "screen");
			Assert.Contains("text m_textNumCardLeft: 23", next);
			Assert.Contains("text m_textName: Somchai\ntext m_textLevel: 1\ntext m_textScore: 135", next);
			Assert.Equal(7, Hand().Count);
		}
	}

	[Fact]
	public void HostWhoDoesNotStartInTimeIsStoodUpToTheLobby()
	{
		using (JobSession session = new JobSession()) {
			// C6's end: the countdown to start (here 2 s) runs out and the server stands the host up
			session.Server.Command("kicktime 2");
			Assert.Contains("text m_TimeCount: ", ToTable(session));
			Assert.Contains("scene: LobbyScene", Until(session, "scene: LobbyScene"));
			Assert.DoesNotContain("room=", session.Server.Command("players"));
			// the countdown's stop arriving after the table is gone
			GameState.GetInstance().recvStopWaitReadyTimeout();
		}
	}

	[Fact]
	public void TurnTimeRunsOutLockingTheDeckAndTheServerPlaysTheMove()
	{
		using (JobSession session = new JobSession()) {
			// C7: a 2 s turn; the timer runs out on the player's turn and the deck no longer answers
			session.Server.Command("turntime 2");
			ToTable(session);
			session.Server.Command("deal " + string.Join(" ", s_mine.Concat(s_bots).Append(HEAD).Append(25)));
			Assert.Contains("text m_TimeCount: 0", session.Run("click m_buttonStartGame", "wait 3", "click m_buttonDeckCardJua", "wait 0.5", "screen"));
			Assert.Equal(7, Hand().Count);
			// the server draws 7♣ for him and discards it
			for (int t = 0; t < 150 && !JobSession.Cards("pkGuideOnTableTingCard").Any(c => c.card.mValue == 25); t++) {
				session.Run("wait 0.5");
			}
			Assert.Equal(s_mine.OrderBy(v => v).ToList(), Hand());
			Assert.Contains(25, JobSession.Cards("pkGuideOnTableTingCard").Select(c => c.card.mValue));
		}
	}

	[Fact]
	public void LastTurnIsEndedAndTheRoundsXpLevelsThePlayerUpWithRewardChips()
	{
		using (JobSession session = new JobSession()) {
			// a Facebook account (C24's Share is its own), then the lobby's first-run popups and quick join
			System.Environment.SetEnvironmentVariable("DUMMY_FACEBOOK_USER", "fb24");
			try {
				session.Run("click m_ButtonFacebook", "wait 2");
			} finally {
				System.Environment.SetEnvironmentVariable("DUMMY_FACEBOOK_USER", null);
			}
			session.Run("click m_cardList_0", "wait 2", "click closeButton", "wait 0.5", "click m_buttonClose", "wait 0.5", "click m_buttonQuickJoin", "wait 3");
			session.Server.Command("xp " + session.Server.Command("players").Split(' ')[0] + " 90");
			session.Server.Command("deck 4");
			session.Run("click m_buttonStartGame", "wait 2", "click m_buttonDeckCardJua", "wait 0.5");
			JobSession.ClickCards("pkConsoleMyCard", Hand()[0]);
			// C14: the bots draw the last three cards; the player's last turn offers End, which ends the round
			session.Run("click m_buttonTing");
			string last = Until(session, "button: m_buttonEnd");
			Assert.Contains("button: m_buttonEnd", last);
			Assert.DoesNotContain("m_textTotalScore", last);
			session.Run("click m_buttonEnd");
			string scores = Until(session, "text m_textRewardChip: ");
			Assert.Contains("text m_textPlayerName: fb24\ntext m_textTotalScore: ", scores);
			// C24: the round's XP (10 or 20) passes 100: level 2, shown with its 1,000 reward chips
			Assert.Contains("text m_textRewardChip: 1000\ntext m_textLevel: 2", scores);
			Assert.Contains(" level=2 ", session.Server.Command("players"));
			// and Shared from the banner while the round's scores are up: the link, then the share's tracking
			List<string> log = new List<string>();
			System.Action<string, LogType> record = delegate(string text, LogType type) { log.Add(text); };
			Debug.MessageLogged += record;
			session.Run("click m_levelUpPrefab(Clone)/m_buttonShare");
			Debug.MessageLogged -= record;
			Assert.Contains(log, line => line.StartsWith("[Facebook] share"));
			Assert.Contains(log, line => line.Contains("php/shareaction.php?ShareGenerateKey="));
		}
	}

	/// <summary>The screen once it shows text (the server keeps real time, the player's frames run ahead).</summary>
	static string Until(JobSession session, string text)
	{
		string screen = session.Run("screen");
		for (int t = 0; t < 150 && !screen.Contains(text); t++) {
			screen = session.Run("wait 0.5", "screen");
		}
		return screen;
	}
}

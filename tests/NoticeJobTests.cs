/*
 * Drives a full client session against a local test server and checks what the player sees when
 * the server sends notices, refuses or redirects a login, or the connection drops. Each test opens
 * a JobSession, signs up a guest, and sends text commands to the server through
 * session.Server.Command. It then steps the client with session.Run scripts ("click", "wait",
 * "screen") and asserts on the returned screen dump. Chip reads the chip balance from such a dump,
 * and CloseStartPopups clears the popups shown after a fresh login. Tests that disconnect call
 * GameState's Disconnect and log back in through the lost-connection dialog's OK button.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using fenrarix.card;
using UnityEngine;
using Xunit;

/// <summary>Server notices, the scenes a login can end in, and losing and getting back the connection.</summary>
public class NoticeJobTests
{
	/// <summary>The day's reward, the news (once a run) and the reward's result, as the player closes them.</summary>
	static void CloseStartPopups(JobSession session)
	{
		// Each click is followed by a one-second wait so the next popup has appeared before it is
		// clicked; the three popups must be closed in this order.
		session.Run("click m_cardList_0", "wait 1", "click closeButton", "wait 1", "click m_buttonClose", "wait 1");
	}

	static int Chip(string screen)
	{
		// The comma is stripped before parsing, so "50,000" gives 50000; a dump without m_chipText
		// leaves an empty group and int.Parse throws.
		return int.Parse(Regex.Match(screen, "text m_chipText: ([0-9,]+)").Groups[1].Value.Replace(",", ""));
	}

	[Fact]
	public void GmAnnouncementShowsForItsTimeAndGmGiftAddsChipsWithItsPopup()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			CloseStartPopups(session);
			session.Server.Command("announce ปิดปรับปรุงคืนนี้");
			Assert.Contains("text m_messageText: ปิดปรับปรุงคืนนี้", session.Run("wait 0.5", "screen"));
			// The balance is read after six seconds, by which time the announcement is gone, so
			// the gift below is measured against a screen without it.
			int chip = Chip(session.Run("wait 6", "screen"));
			Assert.DoesNotContain("m_messageText", session.Run("screen"));

			session.Server.Command("gift " + GameState.GetInstance().uid + " 1000");
			string gift = session.Run("wait 0.5", "screen");
			Assert.Contains("text m_message: จีเอ็มใจดีแจกชิปให้คุณ 1000 ชิป", gift);
			Assert.Equal(chip + 1000, Chip(gift));
			// Closing the gift popup must leave no popup at all.
			Assert.DoesNotContain("popup:", session.Run("click m_buttonOK", "screen"));
		}
	}

	[Fact]
	public void AlertHintAndBatchItemsPopUpAndAKickFromTheTableStaysUpInTheLobby()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			CloseStartPopups(session);
			string uid = GameState.GetInstance().uid;
			int chip = Chip(session.Run("screen"));
			session.Server.Command("alert " + uid + " ประกาศ อัปเดตใหม่");
			session.Server.Command("hint " + uid + " ลองกดปุ่มเร็ว");
			// The three notices queue up and show one at a time in the order sent; each m_buttonOK
			// click reveals the next.
			session.Server.Command("batch " + uid + " 500 7 ของขวัญ");
			string alert = session.Run("wait 0.5", "screen");
			Assert.Contains("text m_title: ประกาศ\ntext m_message: อัปเดตใหม่", alert);
			Assert.Contains("text m_title: แจ้งเตือน\ntext m_message: ลองกดปุ่มเร็ว", session.Run("click m_buttonOK", "screen"));
			string batch = session.Run("click m_buttonOK", "screen");
			Assert.Contains("text m_title: ได้รับไอเทม\ntext m_message: ของขวัญ", batch);
			Assert.Equal(chip + 500, Chip(batch));
			// A new guest starts with 30 gold (see the players line in
			// ForcedGuestUpgradeLogsInWithTheNewAccount), and the batch's 7 brings it to 37.
			Assert.Contains("text m_goldText: 37", batch);

			// The first click closes the batch popup, then quick join seats the player so the kick
			// has a table to remove him from.
			session.Run("click m_buttonOK", "click m_buttonQuickJoin", "wait 1");
			session.Server.Command("kick " + uid);
			string kicked = session.Run("wait 1", "screen");
			Assert.Contains("scene: LobbyScene", kicked);
			Assert.Contains("text m_title: ถูกเตะออก", kicked);
		}
	}

	[Fact]
	public void MaintenanceSceneGoesBackToLoginWhenItsTimeIsUp()
	{
		using (JobSession session = new JobSession()) {
			session.Server.Command("maintenance on");
			Assert.Contains("scene: MaintenanceScene", session.SignUpGuest());
			session.Server.Command("maintenance off");
			// Switching maintenance off does not end the scene at once: it is still shown after 25
			// seconds and gives way to the lobby within six more.
			Assert.Contains("scene: MaintenanceScene", session.Run("wait 25", "screen"));
			Assert.Contains("scene: LobbyScene", session.Run("wait 6", "screen"));
		}
	}

	[Fact]
	public void ServerBusyAndLoggedInElsewhereGoBackToLoginOnOk()
	{
		using (JobSession session = new JobSession()) {
			session.Server.Command("busy on");
			Assert.Contains("scene: LoginServerBusyScene", session.SignUpGuest());
			session.Server.Command("busy off");
			// the same player logs in on another device
			using (TcpClient other = new TcpClient("127.0.0.1", session.Server.Port)) {
				// A second TCP client sends one raw JSON line with the same uid. AutoFlush makes
				// the line go out before the client waits.
				new StreamWriter(other.GetStream()) { AutoFlush = true }.WriteLine(
					"{\"cmd\":\"SendLogin\",\"args\":[\"" + GameState.GetInstance().uid + "\",3,\"\",\"Other\",\"1\",\"1\"]}");
				session.Run("wait 0.5");
				// OK on the busy scene retries the login, which now meets the other device's
				// session.
				Assert.Contains("scene: MultipleLoginScene", session.Run("click buttonOk", "wait 1", "screen"));
			}
			// This runs after the second client has been disposed, so OK on the multiple-login
			// scene can log in again and reach the lobby.
			Assert.Contains("scene: LobbyScene", session.Run("wait 0.5", "click buttonOk", "wait 1", "screen"));
		}
	}

	[Fact]
	public void ForcedGuestUpgradeLogsInWithTheNewAccount()
	{
		using (JobSession session = new JobSession()) {
			session.Server.Command("upgrade on");
			Assert.Contains("scene: ForceUpgradeGuestScene", session.SignUpGuest());
			// The variable chooses the account the Facebook login returns. The finally block
			// clears it so later tests do not inherit it.
			Environment.SetEnvironmentVariable("DUMMY_FACEBOOK_USER", "fb1001");
			try {
				Assert.Contains("scene: LobbyScene", session.Run("click facebookButton", "wait 2", "screen"));
			} finally {
				Environment.SetEnvironmentVariable("DUMMY_FACEBOOK_USER", null);
			}
			Assert.StartsWith("fb1001 fb1001 chip=50000 gold=30 level=1 online", session.Server.Command("players"));
		}
	}

	[Fact]
	public void LostConnectionShowsTheDialogAndItsOkLogsInAgain()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			int port = session.Server.Port;
			// The port is kept so the restarted server listens where the client reconnects.
			session.Server.Stop();
			Assert.Contains("text m_title: ขออภัย", session.Run("wait 0.5", "screen"));
			session.Server.Start(port);
			string lobby = session.Run("click m_buttonOK", "wait 2", "screen");
			Assert.Contains("scene: LobbyScene", lobby);
			Assert.DoesNotContain("text m_title: ขออภัย", lobby);
			Assert.Contains("online", session.Server.Command("players"));
		}
	}

	[Fact]
	public void PlayerWhoLosesTheConnectionIsTakenBackToHisMatchThenToldHowItEnded()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			CloseStartPopups(session);
			// the player is dealt 4♣ 5♣ 7♣ 7♦ 7♥ 7♠ K♠, the head card is 3♣
			int[] mine = { 13, 17, 25, 26, 27, 28, 52 };
			// The deal list is the player's seven cards, then the first 21 other values in
			// ascending order, skipping 9 (1–8, 10–12, 14–16, 18–24), with 9 last as the head
			// card: 29 values in all.
			session.Server.Command("deal " + string.Join(" ", mine.Concat(Enumerable.Range(1, 52).Except(mine).Where(c => c != 9).Take(21)).Append(9)));
			session.Run("click m_buttonQuickJoin", "wait 1", "click m_buttonStartGame", "wait 2");
			GameState.GetInstance().Disconnect();
			session.Run("wait 0.5");
			// While the client is away the server lists him with no room.
			Assert.DoesNotContain("room=", session.Server.Command("players"));
			string back = session.Run("click m_buttonOK", "wait 2", "screen");
			Assert.Contains("scene: TableScene", back);
			Assert.Contains("text m_textName: Somchai\ntext m_textLevel: 1\ntext m_textScore: 0", back);
			Assert.Contains("text m_textNumCardLeft: 23", back);

			// 3♣ 4♣ 5♣ and the four sevens melded; away again, the bot in his seat goes out with K♠
			JobSession.ClickCards("pkGuideOnTableTingCard", 9);
			JobSession.ClickCards("pkConsoleMyCard", 13, 17);
			session.Run("click m_buttonGerd", "wait 0.5");
			JobSession.ClickCards("pkConsoleMyCard", 25, 26, 27, 28);
			session.Run("click m_buttonLong", "wait 0.5");
			GameState.GetInstance().Disconnect();
			session.Run("wait 0.5");
			// A real-time pause, on top of the session wait, gives the server time to let the bot
			// finish the match before OK reconnects.
			Thread.Sleep(2000);
			string notice = session.Run("click m_buttonOK", "wait 2", "screen");
			Assert.Contains("popup: dialog_reconnect_gameEnd(Clone)\ntext m_message: +30000 ชิป", notice);
			// The notice screen still shows the old balance; closing it must add exactly 30000,
			// and the server's record agrees.
			Assert.Equal(Chip(notice) + 30000, Chip(session.Run("click m_buttonOK", "wait 0.5", "screen")));
			Assert.Contains("chip=" + (Chip(notice) + 30000), session.Server.Command("players"));
		}
	}

	[Fact]
	public void PlayerAwayWhenNoPlayerIsLeftForTheNextRoundIsToldTheMatchEndedWithoutHim()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			CloseStartPopups(session);
			// a 250-point match would go on to a next round; the deck of one card ends the first one soon
			session.Server.Command("deck 1");
			// Mode 1 is chosen before the first start; the second start click begins play at the
			// table.
			session.Run("click m_listFilterGameMode_1", "click m_buttonStartGame", "wait 3", "click m_buttonStartGame", "wait 2");
			GameState.GetInstance().Disconnect();
			session.Run("wait 0.5");
			// The player stays away long enough for the one-card round to end and the match to
			// find no one for the next round.
			Thread.Sleep(6000);
			string notice = session.Run("click m_buttonOK", "wait 2", "screen");
			Assert.Contains("scene: LobbyScene", notice);
			Assert.Contains("popup: dialog_reconnect_noPlayer(Clone)", notice);
			Assert.DoesNotContain("popup:", session.Run("click m_buttonOK", "wait 0.5", "screen"));
		}
	}

	[Fact]
	public void GmChatCommandReachesTheServer()
	{
		using (JobSession session = new JobSession()) {
			session.SignUpGuest();
			CloseStartPopups(session);
			session.Server.Command("gm " + GameState.GetInstance().uid + " on");
			// the GM flag comes with the next login
			GameState.GetInstance().Disconnect();
			// Logging in again picks up the GM flag; quick join opens the table chat used next.
			session.Run("wait 0.5", "click m_buttonOK", "wait 2", "click m_buttonQuickJoin", "wait 1");
			// The announcement coming back on screen shows that the typed command went to the
			// server and not just into chat.
			session.Run("click buttonOpenDialogChat", "click chatField", "type /announce แจกชิป", "wait 0.5");
			Assert.Contains("text m_messageText: แจกชิป", session.Run("screen"));
		}
	}
}

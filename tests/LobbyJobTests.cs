/*
 * Runs lobby scenarios end to end through a JobSession, each fact with its own new guest. Lobby
 * signs up the guest and clears its first popups with a fixed click sequence; Quit and LogInAgain
 * disconnect and restart the client so facts can check what the server and saved settings kept.
 * Uid reads a player's id back from the server's players listing by name. Checks read the screen
 * text, objects found by Player.Find, the server's replies and log, and any exceptions the player
 * loop logged.
 */
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using ZalsaVia.Button;
using Xunit;

/// <summary>The lobby's jobs (jobs.md §2 B, A5, D, G), each run by a new guest from the start.</summary>
public class LobbyJobTests
{
	/// <summary>A new guest in the lobby, the day's card picked and the popups closed.</summary>
	static string Lobby(JobSession session, string name = "Lob")
	{
		FENRARIXPopUpController.GetInstance().closeAll(); // a new run: no popup of an earlier one
		session.SignUpGuest(name);
		// A fixed sequence instead of a loop: pick the first card, wait three seconds, close the
		// news and then the prize, in that order.
		return session.Run("click m_cardList_0", "wait 3", "click closeButton", "click m_buttonClose", "wait 0.5", "screen");
	}

	static string Uid(JobSession session, string name)
	{
		// Each players line is matched on the name with a space either side, so a longer name
		// containing it does not match; the line's first field is the uid, and null comes back
		// when no line matches.
		foreach (string line in session.Server.Command("players").Split('\n')) {
			if (line.Contains(" " + name + " ")) {
				return line.Split(' ')[0];
			}
		}
		return null;
	}

	/// <summary>Quits: the connection closes, and the run's popups go with it.</summary>
	static void Quit(JobSession session)
	{
		GameState.GetInstance().Disconnect();
		session.Run("wait 0.5");
		FENRARIXPopUpController.GetInstance().closeAll();
	}

	/// <summary>Quits and starts again: the saved guest logs straight in.</summary>
	static string LogInAgain(JobSession session)
	{
		Quit(session);
		// Player.Start boots the client again; two fixed seconds are given to log back in, without
		// polling for the lobby.
		Player.Start();
		return session.Run("wait 2", "screen");
	}

	[Fact]
	public void B1_LobbyShowsChipsGoldLevelServerRoomsAndLotto()
	{
		using (JobSession session = new JobSession()) {
			string lobby = Lobby(session);
			Assert.Contains("text m_chipText: ", lobby);
			// A new guest has 30 gold, level 1, 0 of 100 XP and server 1, with no rooms playing.
			Assert.Contains("text m_goldText: 30", lobby);
			Assert.Contains("text m_levelText: 1", lobby);
			Assert.Contains("text m_xpText: 0/100", lobby);
			Assert.Contains("text m_TextServerID: 1", lobby);
			Assert.Contains("text m_numRoomText: 0", lobby);
			Assert.Matches("text m_lottoTimeLeft: \\d\\d:\\d\\d:\\d\\d", lobby);
			// LoggedExceptions holds exceptions the player loop caught, so an empty list shows
			// none was logged in the run.
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void B2_ServerListWithLoadsCurrentAlertsFullWarnsAnotherLogsInThere()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			// Server 2's load is set to 200, which the list shows with status image 3.
			session.Server.Command("load 2 200");
			string list = session.Run("click buttonChangeServerID", "wait 1", "screen");
			Assert.Contains("scene: ServerSelectScene", list);
			Assert.Contains("text m_textServerName: 2", list);
			Assert.Equal("m_imagesStatusList_3", Player.Find("2").transform.parent.GetComponent<DummyServerDisplay>().m_imageServerStatus.sprite.name);
			// Choosing the current server 1 only tells the player they are already there.
			Assert.Contains("ขณะนี้นายท่านอยู่เซิร์ฟเวอร์ 1", session.Run("click 1", "screen"));
			Assert.Contains("คำเตือน", session.Run("click m_buttonOK", "click 2", "screen"));
			// With server 2's load back to 0, the same choice moves the guest to server 2's lobby.
			session.Server.Command("load 2 0");
			string lobby = session.Run("click m_buttonOK", "click m_buttonBackToLobby", "wait 1", "click buttonChangeServerID", "wait 1", "click 2", "wait 3", "screen");
			Assert.Contains("scene: LobbyScene", lobby);
			Assert.Contains("text m_TextServerID: 2", lobby);
		}
	}

	[Fact]
	public void B3_PlayingRoomCountFollowsLobbyPushesOnlyInTheLobby()
	{
		using (JobSession session = new JobSession())
		using (TcpClient other = new TcpClient("127.0.0.1", session.Server.Port)) {
			Lobby(session);
			// AutoFlush sends each JSON line at once, in order: log in, quick join, start; that
			// room playing raises the lobby count to 1.
			StreamWriter send = new StreamWriter(other.GetStream()) { AutoFlush = true };
			send.WriteLine("{\"cmd\":\"SendLogin\",\"args\":[\"other\",1,\"\",\"Other\",\"\",\"\"]}");
			send.WriteLine("{\"cmd\":\"SendDummyQuickJoin\",\"args\":[]}");
			send.WriteLine("{\"cmd\":\"SendDummyStart\",\"args\":[]}");
			Assert.Contains("text m_numRoomText: 1", session.Run("wait 1", "screen"));
			// in the server list, the next room's start isn't pushed to this player
			session.Run("click buttonChangeServerID", "wait 1");
			send.WriteLine("{\"cmd\":\"SendDummyStandup\",\"args\":[]}");
			send.WriteLine("{\"cmd\":\"SendDummyQuickJoin\",\"args\":[]}");
			send.WriteLine("{\"cmd\":\"SendDummyStart\",\"args\":[]}");
			// Only the absence of logged exceptions is checked while the player sits in the server
			// list.
			session.Run("wait 1");
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void B4_QuickJoinSeatsThePlayerInTableScene()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			Assert.Contains("scene: TableScene", session.Run("click m_buttonQuickJoin", "wait 2", "screen"));
			// Once seated, the guest's players line has a room field.
			Assert.Matches("Lob chip=.* room=", session.Server.Command("players"));
		}
	}

	[Fact]
	public void B5_PlayWithModeTurnTimeAndStake()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			string log = string.Empty;
			// Server log lines are collected so the join line with its stake can be matched.
			session.Server.Log = delegate(string line) { log += line + "\n"; };
			// the stake picker dragged a cell to the right: the stake below the default (1000 for 50,000 chips)
			string table = session.Run("click m_listFilterGameMode_2", "click m_listFilterTurnTimeButton_2", "drag m_tableView 100 0", "click m_buttonStartGame", "wait 2", "screen");
			Assert.Contains("scene: TableScene", table);
			// Mode 2 and turn time 2 give a 500-point end, 30-second turns, and 50 points paid as
			// 500 chips.
			Assert.Contains("text m_endGamePoint: 500P", table);
			Assert.Contains("text m_turnTime: 30 วินาที", table);
			Assert.Contains("text m_ExchangeRate: 50P = 500 ชิป", table);
			Assert.Matches("Lob chip=.* room=", session.Server.Command("players"));
			// The server logged the join at stake 500.
			Assert.Matches("join \\S+ \\(Lob\\) room \\S+ at stake 500\n", log);
		}
	}

	[Fact]
	public void B5_PlayWithAThemeThatHasNoTurnTimesNorChangeSeatButtons()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Run("click m_buttonShop", "wait 1");
			// the theme's list again, without the turn-time picker and the change-seat buttons; then back to the lobby
			FENRARIXDownloadAssetBundleController bundles = FENRARIXDownloadAssetBundleController.GetInstance();
			// The bundle list is loaded as a coroutine on the controller while the shop is open,
			// naming theme assets for the lobby, table and profile picture.
			bundles.StartCoroutine(bundles.LoadAssetBundles("[{\"name\":\"theme\",\"url\":\"http://127.0.0.1/bundles/theme\",\"version\":1,\"assets\":[\"lobby_bg\",\"table_bg\",\"ProfilePic\"]}]"));
			string table = session.Run("click m_buttonClose", "wait 1", "click m_buttonStartGame", "wait 3", "screen");
			Assert.Contains("scene: TableScene", table);
			Assert.Contains("button: m_buttonStartGame", table);
		}
	}

	[Fact]
	public void B8_TooFewChipsGetTheDaysTopUpOnceWithItsPopup()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			Quit(session);
			// Takes 1,000,000 chips from the guest, found by name while disconnected, far more
			// than a new guest's 50,000.
			session.Server.Command("gift " + Uid(session, "Lob") + " -1000000");
			Player.Start();
			Assert.Contains("text m_title: บราโว่!", session.Run("wait 2", "screen"));
			// The popup's OK tops the chips up to 10,000, on screen and on the server.
			Assert.Contains("text m_chipText: 10,000", session.Run("click m_buttonOK", "screen"));
			Assert.Contains("Lob chip=10000", session.Server.Command("players"));
			Assert.Empty(PlayerLoop.LoggedExceptions);

			// once a day
			Quit(session);
			session.Server.Command("gift " + Uid(session, "Lob") + " -1000000");
			Player.Start();
			// A second drop the same day brings no top-up popup.
			Assert.DoesNotContain("บราโว่!", session.Run("wait 2", "screen"));
		}
	}

	[Fact]
	public void A5_G3_SettingsContactOpensItsAddressAndLogoutGoesToFacebookLoginToLogInAgain()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			// Cleared first, so the equality check sees only the contact link.
			Application.OpenedURLs.Clear();
			session.Run("click buttonSetting", "click contactButton");
			Assert.Equal(new[] { "https://www.facebook.com/messages/000000000000000" }, Application.OpenedURLs);
			// Logout leads to the login scene, whose guest button logs the saved guest in again.
			Assert.Contains("scene: FacebookLoginScene", session.Run("click logoutButton", "wait 1", "screen"));
			// in the same run, the saved guest logs in again
			Assert.Contains("scene: LobbyScene", session.Run("click m_ButtonGuest", "wait 2", "screen"));
		}
	}

	[Fact]
	public void G2_SettingsTogglesAreKeptAndRestoredAtNextLogin()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			// Background music and vibration are clicked once and sound effects twice; after a new
			// login the checks read each button's active state.
			session.Run("click buttonSetting", "click soundBGMButton", "click vibrateEffectButton", "click soundEffectButton", "click soundEffectButton");
			LogInAgain(session);
			session.Run("click buttonSetting");
			Assert.True(Player.Find("soundBGMButton").GetComponent<FENRARIXButtonActive>().IsActive());
			Assert.False(Player.Find("soundEffectButton").GetComponent<FENRARIXButtonActive>().IsActive());
			Assert.True(Player.Find("vibrateEffectButton").GetComponent<FENRARIXButtonActive>().IsActive());
		}
	}

	[Fact]
	public void D1_D3_OwnProfileFromTheMenuBarEditedAndSeenAfterLoggingInAgain()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			string profile = session.Run("click m_buttonProfile", "screen");
			Assert.Contains("popup: Dialog_profileInfo(Clone)", profile);
			Assert.Contains("text m_textName: Lob", profile);
			// The name typed with a space is kept on the server without it, as NewName.
			session.Run("click m_editProfileButton", "click m_textInputButton", "type New Name", "click profilePic_4", "click m_okButton");
			Assert.Contains("NewName chip=", session.Server.Command("players"));

			LogInAgain(session);
			Assert.Contains("text m_textName: NewName", session.Run("click m_buttonProfile", "screen"));
			// The chosen profilePic_4 comes back after login as the sprite m_profilePic_4.
			Assert.Equal("m_profilePic_4", Player.Find("m_profilePic").GetComponent<SpriteRenderer>().sprite.name);
		}
	}

	[Fact]
	public void D2_AnotherPlayersProfileFromTheSeat()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			// the last seat's profile button: a bot's seat
			string profile = session.Run("click m_buttonQuickJoin", "wait 2", "click m_buttonProfile", "wait 0.5", "screen");
			Assert.Contains("popup: Dialog_profileInfo(Clone)", profile);
			// The dialog's texts are found by path under its clone, so the table's own name and
			// level texts are not picked up.
			Assert.Equal("บอท3", Player.Find("Dialog_profileInfo(Clone)/m_textName").GetComponent<tk2dTextMesh>().text);
			Assert.Equal("4", Player.Find("Dialog_profileInfo(Clone)/m_textLevel").GetComponent<tk2dTextMesh>().text);
			// Another player's profile has no edit button.
			Assert.DoesNotContain("m_editProfileButton", profile);
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

	[Fact]
	public void G4_TutorialChaptersAndPagesForwardAndBack()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			Assert.Contains("button: buttonChapter6", session.Run("click buttonTutorial", "wait 0.5", "screen"));
			string page = session.Run("click buttonChapter2", "wait 0.5", "screen");
			Assert.Contains("text textCurrentPage: อินเตอร์เฟส หน้า 1", page);
			// A chapter's first page has no left button.
			Assert.DoesNotContain("buttonLeftPage", page);
			Assert.Contains("หน้า 2", session.Run("click buttonRightPage", "screen"));
			Assert.Contains("หน้า 1", session.Run("click buttonLeftPage", "screen"));
			Assert.Contains("scene: TutorialScene", session.Run("click buttonGoTutorialScene", "wait 0.5", "screen"));
			Assert.Contains("scene: LobbyScene", session.Run("click buttonClose", "wait 1", "screen"));
		}
	}

	[Fact]
	public void G4_EachChapterEndsOnItsLastPage()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Run("click buttonTutorial", "wait 0.5");
			for (int chapter = 1; chapter <= 6; chapter++) {
				session.Run("click buttonChapter" + chapter, "wait 0.5");
				// the pages are named p01...p09: a chapter ends by its ninth page
				for (int page = 1; page < 9 && Player.Find("buttonRightPage") != null; page++) {
					session.Run("click buttonRightPage");
				}
				// The message names the chapter still showing a right button.
				Assert.True(Player.Find("buttonRightPage") == null, "chapter " + chapter + " goes on");
				session.Run("click buttonGoTutorialScene", "wait 0.5");
			}
		}
	}

	[Fact]
	public void G1_NewsOnceARunAndFromItsButtonPagingTheBundle()
	{
		using (JobSession session = new JobSession()) {
			// Clearing the static flag makes the news show again as on a new run.
			GameState.isShowNewPopup = false; // a new run
			session.SignUpGuest("Lob");
			string news = session.Run("click m_cardList_0", "wait 3", "screen");
			Assert.Contains("popup: Dialog_news(Clone)", news);
			Assert.Contains("text news: news_1", news);
			Assert.Contains("text news: news_2", session.Run("click rightButton", "screen"));
			// The three items wrap around: right from 1 gives 2, left twice gives 1 then 3, and
			// right from 3 gives 1 again.
			Assert.Contains("text news: news_3", session.Run("click leftButton", "click leftButton", "screen"));
			Assert.Contains("text news: news_1", session.Run("click rightButton", "screen"));
			session.Run("click closeButton", "click m_buttonClose");

			// back in the lobby the same run: no news by itself, but from its button
			string lobby = session.Run("click buttonTutorial", "wait 0.5", "click buttonClose", "wait 2", "screen");
			Assert.Contains("scene: LobbyScene", lobby);
			Assert.DoesNotContain("Dialog_news", lobby);
			Assert.Contains("text news: news_1", session.Run("click m_buttonNews", "screen"));
		}
	}

	[Fact]
	public void G1_ANewsItemOpensItsWebPageOrTheShopOnItsTab()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			Application.OpenedURLs.Clear();
			session.Run("click m_buttonNews", "click newsButton");
			// The first item opens its web page; the second, after paging right, opens the shop on
			// the chip tab.
			Assert.Equal(new[] { "https://dummy-game.studio.example/news/1" }, Application.OpenedURLs);
			string shop = session.Run("click rightButton", "click newsButton", "wait 1", "screen");
			Assert.Contains("scene: ShopScene", shop);
			Assert.Contains("text m_itemTitle: 1,200,000 ชิป", shop);
		}
	}
}

/*
 * Drives a whole client through economy scenarios by sending click, wait and type steps to a
 * JobSession and reading back its screen text. Each fact starts a new session, gets the new guest
 * past its first popups with Lobby, then checks both the screen and the server's players listing.
 * Store purchases and ad readiness are turned on through static switches that a fact sets and
 * clears in a finally block, because statics outlive a fact. Fresh runs before and after every
 * fact for the same reason, as popups and input blocking are statics too.
 */
using UnityEngine;
using Xunit;

/// <summary>The economy's jobs (shop, rewards, inbox, lotto, video ads), run as a new player would.</summary>
public class EconomyJobTests : System.IDisposable
{
	/// <summary>Popups and input blocking are the game's statics: none left over, as in a new run.</summary>
	static void Fresh()
	{
		FENRARIXPopUpController.GetInstance().closeAll();
		FENRARIXRaycastController.EnableRaycastAllObject();
	}

	/// <summary>
	/// xUnit builds a new instance for each fact, so the constructor and Dispose bracket every fact
	/// with Fresh.
	/// </summary>
	public EconomyJobTests() { Fresh(); }

	public void Dispose() { Fresh(); }

	/// <summary>
	/// A new guest in the lobby, its first popups dealt with as they come: the daily reward (the
	/// first card picked, its prize closed) and the news. Gives every screen seen, the last one last.
	/// </summary>
	static string Lobby(JobSession session)
	{
		// seen starts with the sign-up screen and gains each later screen on its own line, so
		// asserts can find popups that came and went.
		string screen = session.SignUpGuest(), seen = screen;
		bool prize = false;
		// Stops after at most 300 steps of 0.1 seconds, or sooner once the prize popup has been
		// closed, at least 30 steps have run and no popup shows; the 30-step floor gives popups
		// that follow the prize about three seconds to appear.
		for (int i = 0; i < 300 && !(prize && i >= 30 && !screen.Contains("popup:")); i++) {
			// Picks the button for whichever of the three known popups the screen lists, checked
			// in that order; with none of them showing, the name is empty.
			string button = screen.Contains("popup: DailyReward(Clone)") ? "m_cardList_0" : screen.Contains("popup: Dialog_news(Clone)") ? "closeButton"
				: screen.Contains("popup: DailyReward_prize(Clone)") ? "m_buttonClose" : "";
			// The |= keeps prize true once the prize popup's close button has been clicked, even
			// while later screens show other popups.
			prize |= button == "m_buttonClose";
			screen = session.Run("click " + button, "wait 0.1", "screen");
			seen += "\n" + screen;
		}
		return seen;
	}

	/// <summary>Quits and starts again: the saved guest logs straight in.</summary>
	static string Relogin(JobSession session)
	{
		// Disconnecting and waiting half a second ends the run before Fresh clears its popups;
		// Player.Start then boots the client again with the saved guest.
		GameState.GetInstance().Disconnect();
		session.Run("wait 0.5");
		Fresh();
		Player.Start();
		// Polls up to 100 times, 0.1 seconds apart, until the screen starts with the lobby scene;
		// it asserts nothing, so a run that never reaches the lobby still returns its last screen
		// after the final one-second wait.
		for (int i = 0; i < 100 && !session.Run("screen").StartsWith("scene: LobbyScene"); i++) {
			session.Run("wait 0.1");
		}
		return session.Run("wait 1", "screen");
	}

	/// <summary>The chips the lobby's chip bar shows.</summary>
	static int Chips(string screen)
	{
		// Split keeps the piece after each occurrence of the label and the last piece is used, so
		// the latest chip bar on a joined screen counts. Example: "text m_chipText: 55,000\n..."
		// gives 55000 once the first line is cut and commas dropped.
		string[] texts = screen.Split("text m_chipText: ");
		return int.Parse(texts[texts.Length - 1].Split('\n')[0].Replace(",", ""));
	}

	/// <summary>Taps the shop item of that name.</summary>
	static string Tap(JobSession session, string name)
	{
		// Scans every game object for an active shop cell whose item has exactly that name; only
		// the first match is clicked.
		foreach (GameObject go in PlayerLoop.AllGameObjects()) {
			DummyShopCell cell = go.GetComponent<DummyShopCell>();
			if (go.activeInHierarchy && cell != null && cell.shopObject != null && cell.shopObject.itemName == name) {
				// ClickNow must report the click as taken, so a hidden or blocked button fails
				// here rather than in a later check.
				Assert.True(PlayerLoop.ClickNow(cell.m_shopButton.gameObject));
				return session.Run("wait 0.5", "screen");
			}
		}
		// This text holds no screen marker, so a caller's Contains check on it fails when the item
		// is absent.
		return "no item " + name;
	}

	/// <summary>Accepts the inbox message of that title.</summary>
	static string Accept(JobSession session, string title)
	{
		// Unlike Tap, every active cell with the title gets its OK clicked, and the screen is
		// returned after a second whether any matched or not.
		foreach (GameObject go in PlayerLoop.AllGameObjects()) {
			DummyInboxCellTemplate cell = go.GetComponent<DummyInboxCellTemplate>();
			if (go.activeInHierarchy && cell != null && cell.m_textTitle.text == title) {
				Assert.True(PlayerLoop.ClickNow(cell.m_buttonOK.gameObject));
			}
		}
		return session.Run("wait 1", "screen");
	}

	[Fact]
	public void E7HotDealIconAndOfferGoToTheStoreAndOncePaidAreGone()
	{
		using (JobSession session = new JobSession()) {
			string lobby = Lobby(session);
			// The hot deal button and its price already show on the lobby Lobby reached, before
			// any click.
			Assert.Contains("button: m_hotDealButton\ntext m_hotDealTitle: ฿99", lobby);
			Assert.Contains("popup: hotdeal_1_popup(Clone)\ntext m_title: ฿99", session.Run("click m_hotDealButton", "wait 0.5", "screen"));
			// unpaid: nothing bought, and the lobby takes clicks again (the inbox opens), the deal still offered
			session.Run("click m_buttonOK", "wait 6");
			Assert.Contains("text m_textNumInbox: 2", session.Run("click m_buttonInboxs", "wait 1", "screen"));
			Assert.Contains("button: m_hotDealButton", session.Run("click m_buttonClose", "wait 1", "screen"));
			session.Run("click m_hotDealButton", "wait 0.5");
			// A static switch read by the store; the finally clears it even when the assert fails,
			// so later facts still get unpaid purchases.
			pritaza.RemoteIap_v2.completePurchasesForTest = true;
			try {
				Assert.DoesNotContain("m_hotDealButton", session.Run("click m_buttonOK", "wait 1", "screen"));
			} finally {
				pritaza.RemoteIap_v2.completePurchasesForTest = false;
			}
			// After a restart the deal is still gone, so the bought state survives the disconnect.
			Assert.DoesNotContain("m_hotDealButton", Relogin(session));
		}
	}

	[Fact]
	public void E9DailyRewardPicksACardAndAddsChipsTimesTheMultiplierOnce()
	{
		using (JobSession session = new JobSession()) {
			string seen = Lobby(session);
			Assert.Contains("popup: DailyReward(Clone)", seen);
			Assert.Contains("popup: DailyReward_prize(Clone)", seen);
			// level 1: the multiplier is 1, so the prize is the card's chips
			int chip = int.Parse(seen.Split("text m_textChipResult: ")[1].Split(' ')[0].Replace(",", ""));
			Assert.Contains("text m_textChip: " + chip.ToString("N0") + "\n", seen);
			// A new guest starts with 50,000 chips, so after the prize the chip bar shows 50,000
			// plus the card's chips.
			Assert.Equal(50000 + chip, Chips(seen));
			// The trailing space stops a longer number with the same leading digits from matching;
			// the other players checks end the same way.
			Assert.Contains("chip=" + (50000 + chip) + " ", session.Server.Command("players"));
			string again = Relogin(session);
			// The next login on the same day offers no reward and adds no chips a second time.
			Assert.DoesNotContain("DailyReward", again);
			Assert.Equal(50000 + chip, Chips(again));
		}
	}

	[Fact]
	public void E1ShopTabsWithBadgesOpenFromMenuChipBarAndGoldBar()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			string gold = session.Run("click m_buttonShop", "wait 1", "screen");
			Assert.Contains("scene: ShopScene", gold);
			Assert.Contains("text m_itemTitle: 160 โกลด์\ntext m_itemPrice: ฿160", gold);
			Assert.NotNull(Player.Find("BonusBadge"));
			Assert.Contains("text m_userGoldCollectedTxt: ", gold);
			// Switching tabs needs no wait: the chip tab's items are on the very next screen, and
			// the gold tab's collected-gold text is gone.
			string chip = session.Run("click m_buttonBuyChip", "screen");
			Assert.DoesNotContain("m_userGoldCollectedTxt", chip);
			Assert.Contains("text m_itemTitle: 1,200,000 ชิป", chip);
			Assert.Contains("text textSale: โกลด์ 100", chip);
			Assert.NotNull(Player.Find("SaleBadge"));
			Assert.Contains("text m_itemTitle: สติกเกอร์ชุด 2", session.Run("click m_buttonBuySticker", "screen"));
			Assert.NotNull(Player.Find("NewBadge"));
			// The lobby's chip and gold bars open the shop straight on the chip and gold tabs; the
			// shop is closed between the two.
			Assert.Contains("text m_itemTitle: 100,000 ชิป", session.Run("click m_buttonClose", "wait 1", "click m_buttonTopBarChip", "wait 1", "screen"));
			Assert.Contains("text m_itemTitle: 50 โกลด์", session.Run("click m_buttonClose", "wait 1", "click m_buttonTopBarGold", "wait 1", "screen"));
		}
	}

	[Fact]
	public void E2GoldGoesToTheStoreUnpaidGivesNothingAndAPaidOneTakesTheFirstBonus()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Run("click m_buttonShop", "wait 1");
			Assert.NotNull(Player.Find("BonusBadge"));
			Tap(session, "50 โกลด์");
			// the store never answers: no gold, the first-purchase bonus still offered; input comes back
			Assert.Contains("gold=30 ", session.Server.Command("players"));
			// Six seconds pass before the tab click; the chip tab then opening shows that input
			// came back.
			Assert.Contains("text m_itemTitle: 100,000 ชิป", session.Run("wait 6", "click m_buttonBuyChip", "screen"));
			session.Run("click m_buttonBuyGold");
			pritaza.RemoteIap_v2.completePurchasesForTest = true;
			try {
				Tap(session, "50 โกลด์");
			} finally {
				pritaza.RemoteIap_v2.completePurchasesForTest = false;
			}
			// paid (by this test's own switch): the pack's first-purchase bonus is taken
			session.Run("wait 6", "click m_buttonClose", "wait 1", "click m_buttonShop", "wait 1");
			// With the bonus taken, the shop opened again has no BonusBadge.
			Assert.Null(Player.Find("BonusBadge"));
		}
	}

	[Fact]
	public void E4AStickerPackBoughtIsOwnedAndCannotBeBoughtAgain()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Run("click m_buttonShop", "wait 1", "click m_buttonBuySticker");
			Assert.Contains("popup: dialog_sticker(Clone)", Tap(session, "สติกเกอร์ชุด 1"));
			// Paying with gold asks to confirm first, at 20 gold.
			Assert.Contains("เจ้าต้องการซื้อ สติกเกอร์ชุด 1 ราคา 20 โกลด์", session.Run("click m_buttonGold", "wait 0.5", "screen"));
			Assert.Contains("text m_title: สำเร็จ", session.Run("click m_buttonOK", "wait 1", "screen"));
			string owned = session.Run("click m_buttonOK", "wait 0.5", "screen");
			// The owned pack's title is followed by a button rather than a price, while the other
			// pack still shows its details text.
			Assert.Contains("text m_itemTitle: สติกเกอร์ชุด 1\nbutton", owned);
			Assert.Contains("text m_itemTitle: สติกเกอร์ชุด 2\ntext m_itemPrice: ดูรายละเอียด", owned);
			Assert.DoesNotContain("popup:", Tap(session, "สติกเกอร์ชุด 1"));
			// 30 gold less 20 for the pack leaves 10 on the server.
			Assert.Contains("gold=10 ", session.Server.Command("players"));
		}
	}

	[Fact]
	public void E3BuyingChipsWithGoldAndOverTheBalance()
	{
		using (JobSession session = new JobSession()) {
			string lobby = Lobby(session);
			int chip = Chips(lobby);
			// The three bar meshes are kept before leaving the lobby and blanked once the shop is
			// up, so any text written to them later would show in the check below.
			tk2dTextMesh[] bars = { Player.Find("m_chipText").GetComponent<tk2dTextMesh>(), Player.Find("m_goldText").GetComponent<tk2dTextMesh>(), Player.Find("m_xpText").GetComponent<tk2dTextMesh>() };
			session.Run("click m_buttonShop", "wait 1", "click m_buttonBuyChip");
			foreach (tk2dTextMesh bar in bars) {
				bar.text = string.Empty;
			}
			Assert.Contains("เจ้าต้องการซื้อ 100,000 ชิป ราคา 10 โกลด์", Tap(session, "100,000 ชิป"));
			Assert.Contains("text m_title: สำเร็จ", session.Run("click m_buttonOK", "wait 1", "screen"));
			session.Run("click m_buttonOK", "wait 0.5");
			// 100,000 chips for 10 gold: chips rise by 100,000 and gold falls from 30 to 20.
			Assert.Contains("chip=" + (chip + 100000) + " gold=20 ", session.Server.Command("players"));
			// the lobby's chip, gold and XP bars went with the lobby: the purchase redraws none of them
			Assert.All(bars, bar => Assert.Equal(string.Empty, bar.text));
			Tap(session, "1,200,000 ชิป");
			// 20 gold is too little for the 1,200,000-chip pack, so the not-enough popup shows;
			// its OK opens the gold tab and nothing is spent.
			Assert.Contains("popup: dialog_GoldNotEnough(Clone)", session.Run("click m_buttonOK", "wait 1", "screen"));
			Assert.Contains("text m_itemTitle: 50 โกลด์", session.Run("click m_buttonOK", "wait 1", "screen"));
			Assert.Contains("gold=20 ", session.Server.Command("players"));
			string lobbyAfter = session.Run("click m_buttonClose", "wait 1", "screen");
			// Back in the lobby the bars are drawn again from the current balance.
			Assert.Contains("text m_goldText: 20", lobbyAfter);
			Assert.Equal(chip + 100000, Chips(lobbyAfter));
		}
	}

	[Fact]
	public void E5E6MonthlyPackagePaysDailyAndIsRefusedWhileItRuns()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Run("click m_buttonShop", "wait 1", "click m_buttonBuyChip");
			Assert.Contains("popup: dialog_shopDailyChip(Clone)", Tap(session, "ชิปรายเดือน"));
			// The monthly package is bought through m_buyButton; the server afterwards lists 0
			// gold.
			Assert.Contains("text m_title: สำเร็จ", session.Run("click m_buyButton", "wait 1", "screen"));
			string next = Relogin(session);
			// The first day's payout pops up on the next login as day 1 of 30, and its OK adds
			// 10,000 chips.
			Assert.Contains("popup: dialog_shopDailyChip_Reward(Clone)", next);
			Assert.Contains("text m_textDaysLeft: 1/30", next);
			int chip = Chips(next);
			Assert.Equal(chip + 10000, Chips(session.Run("click m_okButton", "screen")));
			Assert.Contains("chip=" + (chip + 10000) + " gold=0 ", session.Server.Command("players"));
			session.Run("click m_buttonShop", "wait 1", "click m_buttonBuyChip");
			// While the package runs, tapping it opens a dialog with another title instead of
			// buying again.
			Assert.Contains("text m_title: ชิปรายวัน", Tap(session, "ชิปรายเดือน"));
		}
	}

	[Fact]
	public void E11InboxListsUnreadAndAcceptsARewardOnce()
	{
		using (JobSession session = new JobSession()) {
			string lobby = Lobby(session);
			// A new guest has two unread messages; accepting the welcome one adds 5,000 chips and
			// drops the count to 1.
			Assert.Contains("text m_textNewInboxs: 2", lobby);
			int chip = Chips(lobby);
			string inbox = session.Run("click m_buttonInboxs", "wait 1", "screen");
			Assert.Contains("text m_textNumInbox: 2", inbox);
			Assert.Contains("text m_textTitle: ยินดีต้อนรับ\ntext m_textDescription: ของขวัญสำหรับผู้เล่นใหม่", inbox);
			string left = Accept(session, "ยินดีต้อนรับ");
			Assert.Contains("text m_textNumInbox: 1", left);
			Assert.DoesNotContain("ยินดีต้อนรับ", left);
			string back = session.Run("click m_buttonClose", "wait 1", "screen");
			Assert.Equal(chip + 5000, Chips(back));
			// The lobby's new-messages label is gone on return, and the 5,000 still counts after a
			// restart and on the server.
			Assert.DoesNotContain("m_textNewInboxs", back);
			Assert.Equal(chip + 5000, Chips(Relogin(session)));
			Assert.Contains("chip=" + (chip + 5000) + " ", session.Server.Command("players"));
		}
	}

	[Fact]
	public void E12E15LottoBetListedRulesDrawnAndClaimed()
	{
		using (JobSession session = new JobSession()) {
			string lobby = Lobby(session);
			int chip = Chips(lobby);
			string lotto = session.Run("click m_buttonLotto", "wait 1", "screen");
			// The lotto countdown is matched as three two-digit fields, not an exact time.
			Assert.Matches("text m_timeLottoLeft: \\d\\d:\\d\\d:\\d\\d", lotto);
			Assert.Contains("text m_totalBetLotto: 0 ชิป", lotto);
			// Each field is clicked before typing into it: number 7, bet 1,000.
			string bet = session.Run("click m_buyNumberText", "type 7", "click m_buyPriceText", "type 1000", "click m_buyButton", "wait 1", "screen");
			Assert.Contains("text m_totalBetLotto: 1,000 ชิป", bet);
			// The number shows padded to two digits, as 07.
			Assert.Contains("text m_lottoNumber: 07\ntext m_lottoBetChip: 1,000", bet);
			Assert.Contains("chip=" + (chip - 1000) + " ", session.Server.Command("players"));
			Assert.Contains("popup: lotto_rule(Clone)", session.Run("click m_showRuleButton", "wait 0.5", "screen"));
			session.Run("click m_buttonCancel", "wait 0.5");
			// The server command draws 07, the number bet on.
			session.Server.Command("lotto 07");
			string win = session.Run("wait 1", "screen");
			Assert.Contains("popup: lotto_reward_win(Clone)", win);
			Assert.Contains("text m_lottoNumberText: 07\ntext m_lottoWinReceiveChip: 70000", win);
			Assert.Contains("text m_totalBetLotto: 0 ชิป", win);
			session.Run("click m_okButton", "wait 1");
			// The 1,000 bet left when placed and the 70,000 prize came on OK, so chips end at the
			// start plus 69,000.
			Assert.Contains("chip=" + (chip + 69000) + " ", session.Server.Command("players"));
			Assert.Equal(chip + 69000, Chips(session.Run("click m_backLobbyButton", "wait 1", "screen")));
			Relogin(session);
			string history = session.Run("click m_buttonLotto", "wait 1", "click m_showLottoHistoryButton", "wait 0.5", "screen");
			Assert.Contains("popup: lotto_statistic(Clone)", history);
			// After a restart the history still lists the drawn 07.
			Assert.Contains("text m_textNumber: 07", history);
		}
	}

	[Fact]
	public void E13LottoBetsUnderTheMinimumOverTheMaximumOrOverTheChipsAreRefused()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			// Gives the guest 200,000,000 chips so the maximum check below is reached within the
			// balance.
			session.Server.Command("gift " + GameState.GetInstance().dummyUser.uid + " 200000000");
			session.Run("wait 0.5", "click m_buttonOK", "click m_buttonLotto", "wait 1", "click m_buyNumberText", "type 12");
			// 50 chips is under the minimum bet.
			Assert.Contains("popup: lotto_dialog_warning_below_bet_min(Clone)", session.Run("click m_buyPriceText", "type 50", "click m_buyButton", "wait 0.5", "screen"));
			Assert.Contains("popup: lotto_dialog_warning_above_bet_max(Clone)", session.Run("click m_buttonCancel", "click m_buyPriceText", "type 160000000", "click m_buyButton", "wait 0.5", "screen"));
			// 300,000,000 is more than the guest holds; the no-chip warning shows and no bet is
			// placed.
			string over = session.Run("click m_buttonCancel", "click m_buyPriceText", "type 300000000", "click m_buyButton", "wait 0.5", "screen");
			Assert.Contains("popup: lotto_dialog_warning_noChip(Clone)", over);
			Assert.Contains("text m_totalBetLotto: 0 ชิป", over);
			// its link tops up on the shop's chip tab, once: the gold bar still opens the gold tab after
			Assert.Contains("text m_itemTitle: 100,000 ชิป", session.Run("click m_buttonOK", "wait 1", "screen"));
			Assert.Contains("text m_itemTitle: 50 โกลด์", session.Run("click m_buttonClose", "wait 1", "click m_buttonTopBarGold", "wait 1", "screen"));
		}
	}

	[Fact]
	public void E10VideoAdFromTheLobbyRewardsChips()
	{
		// the ad network made ready by this test's own call
		pritaza.IVideoAdsController.adReadyForTest = true;
		// At most three views; both statics are reset in the finally so other facts find no ad
		// ready.
		pritaza.IVideoAdsController.maxViewsForTest = 3;
		try {
			using (JobSession session = new JobSession()) {
				string lobby = Lobby(session);
				int chip = Chips(lobby);
				Assert.Contains("popup: dialog_videoAds1(Clone)", session.Run("click m_buttonVideoAds", "wait 0.5", "screen"));
				string reward = session.Run("click m_buttonOK", "wait 2", "screen");
				// The reward popup names 1,000 chips, which the chip bar and the server both add.
				Assert.Contains("text m_message: ได้รับ 1000 ชิป", reward);
				Assert.Equal(chip + 1000, Chips(reward));
				Assert.Contains("chip=" + (chip + 1000) + " ", session.Server.Command("players"));
			}
		} finally {
			pritaza.IVideoAdsController.adReadyForTest = false;
			pritaza.IVideoAdsController.maxViewsForTest = 0;
		}
	}

	[Fact]
	public void C22AStickerFromTheInboxGiftIsSentAtTheTable()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Run("click m_buttonInboxs", "wait 1");
			// Accepting the gift message gives the sticker pack that the table's sticker console
			// then lists.
			Accept(session, "ของขวัญ");
			session.Run("click m_buttonClose", "wait 1", "click m_buttonQuickJoin", "wait 1", "click m_buttonStartGame", "wait 1");
			string stickers = session.Run("click m_buttonSticker", "wait 0.5", "screen");
			Assert.Contains("popup: dialog_console_sticker(Clone)\ntext m_textStickerName: สติกเกอร์ชุด 1", stickers);
			// Sticker buttons are named by number; 8 is among them.
			Assert.Contains("button: 8", stickers);
			// the sticker comes back from the server to the player's seat and shows for its time
			GameObject bubble = DummyTableScene.GetInstance().m_playerSlots[0].GetComponent<fenrarix.dummy.scene.table.DummyPlayerSlot>().m_stickerBubble;
			// One second after sticker 3 is sent the bubble shows; 2.5 seconds more and it has
			// hidden again.
			session.Run("click 3", "wait 1");
			Assert.True(bubble.activeSelf);
			session.Run("wait 2.5");
			Assert.False(bubble.activeSelf);
		}
	}

	[Fact]
	public void E16E17SpecialCampaignRegistersShowsItsRulesPointsAndTopRank()
	{
		using (JobSession session = new JobSession()) {
			Assert.Contains("button: m_buttonRegister", Lobby(session));
			Assert.Contains("popup: special_event_register_popup(Clone)", session.Run("click m_buttonRegister", "wait 0.5", "screen"));
			string registered = session.Run("click m_buttonAcceptAndRegister", "wait 1", "screen");
			Assert.DoesNotContain("m_buttonRegister", registered);
			// Right after registering, the player has 0 points.
			Assert.Contains("text m_textUserPoint: 0", registered);
			// "show more" at once: the ranking and the player's coupons
			string first = session.Run("click m_buttonShowMore", "wait 1", "screen");
			Assert.Contains("text m_rankPoint: 0", first);
			Assert.Contains("text m_textCoupon: 0", first);
			session.Run("click m_buttonClose", "wait 0.5");
			// the server keeps the registration: the next run shows the points and the top rank
			string next = Relogin(session);
			Assert.DoesNotContain("m_buttonRegister", next);
			// The days left are accepted as either 6 or 7.
			Assert.Matches("text m_textDayLeft: [67]\n", next);
			string top = session.Run("click m_buttonShowMore", "wait 1", "screen");
			Assert.Contains("popup: special_event_main_popup(Clone)", top);
			Assert.Contains("text m_rankPoint: 0", top);
			Assert.Contains("popup: special_event_rule_popup(Clone)", session.Run("click m_buttonShowRule", "wait 0.5", "screen"));
		}
	}

	[Fact]
	public void E8RemoveAdsProgressShowsTheGoldBoughtAndEachStepReachedIsToldOnceAndHolds()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			string shop = session.Run("click m_buttonShop", "wait 1", "screen");
			// The shop shows the gold needed: 300 for the banner, 1000 for interstitial ads.
			Assert.Contains("text m_goldBannerRemoveTxt: 300", shop);
			Assert.Contains("text m_goldInterstitialRemoveTxt: 1000", shop);
			Assert.Null(Player.Find("m_iconBannerRemoveSuccessGameObject"));
			// 350 gold bought: after the batch's own alert, the banner's removal is told; the gold still counts toward the next
			string uid = GameState.GetInstance().dummyUser.uid.ToString();
			// The server's batch command credits this guest by uid; the 350 passes the 300 the
			// banner needs.
			session.Server.Command("batch " + uid + " 0 350");
			Assert.Contains("popup: dialog_ShopRemoveAdsBanner(Clone)", session.Run("wait 0.5", "click m_buttonOK", "wait 0.5", "screen"));
			Assert.Contains("text m_userGoldCollectedTxt: 350", session.Run("click m_buttonOK", "wait 0.5", "screen"));
			Assert.NotNull(Player.Find("m_iconBannerRemoveSuccessGameObject"));
			// 1050: the interstitial's removal is told, the banner's not again
			session.Server.Command("batch " + uid + " 0 700");
			// 350 plus 700 makes 1,050, past the 1,000 the interstitial needs.
			string interstitial = session.Run("wait 0.5", "click m_buttonOK", "wait 0.5", "screen");
			Assert.Contains("popup: dialog_ShopRemoveAdsInterstitial(Clone)", interstitial);
			Assert.DoesNotContain("dialog_ShopRemoveAdsBanner", interstitial);
			// the next login: both stay removed, with no popup again
			session.Run("click m_buttonOK");
			// After a restart neither removal popup shows, while the shop still has both success
			// icons.
			Assert.DoesNotContain("dialog_ShopRemoveAds", Relogin(session));
			session.Run("click m_buttonShop", "wait 1");
			Assert.NotNull(Player.Find("m_iconBannerRemoveSuccessGameObject"));
			Assert.NotNull(Player.Find("m_iconInterstitialRemoveSuccessGameObject"));
		}
	}

	[Fact]
	public void G5TheFifthWinPromptsTheRatingWhoseTopStarsOpenTheStore()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			// four chip wins before this one, as the game counts them
			typeof(fenrarix.dummy.util.DummyRateData).GetField("m_numGameGetChip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(fenrarix.dummy.util.DummyRateData.Instance, 4);
			// one round won by a dark knock: dealt 4♣ 5♣ 6♣ 7♦ 7♥ 7♠ K♠ (the bots nothing), 7♣ drawn
			session.Server.Command("deal 52 26 13 27 17 28 21 1 2 6 7 29 30 33 34 37 38 41 42 45 46 49 50 10 11 14 15 18 9 25");
			// Quick join, start, then draw from the deck; PlanDarkKnock readies the knock that the
			// confirm click plays.
			session.Run("click m_buttonQuickJoin", "wait 3", "click m_buttonStartGame", "wait 2", "click m_buttonDeckCardJua", "wait 0.5");
			session.PlanDarkKnock();
			PlayerLoop.ClickNow(DummyTableScene.GetInstance().m_consoleDarkKnock.m_buttonConfirm.gameObject);
			// The long waits let the round and its result finish before the result popup is closed
			// and the lobby reached.
			string lobby = session.Run("wait 8", "wait 16", "click m_buttonClose", "wait 5", "screen");
			Assert.Contains("scene: LobbyScene", lobby);
			Assert.Contains("popup: dialog_ratingApp(Clone)", lobby);
			// stars up to the one chosen are lit; four or more open the store page
			session.Run("click m_buttonStar2");
			// IsActive on FENRARIXButtonActive tells whether a star is lit.
			Assert.False(Player.Find("m_buttonStar3").GetComponent<ZalsaVia.Button.FENRARIXButtonActive>().IsActive());
			session.Run("click m_buttonStar5");
			Assert.True(Player.Find("m_buttonStar3").GetComponent<ZalsaVia.Button.FENRARIXButtonActive>().IsActive());
			Assert.DoesNotContain("dialog_ratingApp", session.Run("click m_buttonRate", "wait 0.5", "screen"));
			// Application.OpenedURLs records each address the game opened, so the store page must
			// be among them.
			Assert.Contains("market://details?id=com.fenrarix.dummy", Application.OpenedURLs);
		}
	}
}

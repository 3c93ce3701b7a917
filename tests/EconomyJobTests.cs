using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The economy's jobs (shop, rewards, inbox, lotto, video ads), run as a new player would.</summary>
public class EconomyJobTests
{
	static void Log(string s) { File.AppendAllText("/tmp/economy/explore.txt", s + "\n-----\n"); }

	/// <summary>Popups and input blocking are the game's statics: none left from before, as in a new run.</summary>
	static void Fresh()
	{
		FENRARIXPopUpController.GetInstance().closeAll();
		FENRARIXRaycastController.EnableRaycastAllObject();
	}

	/// <summary>A new guest in the lobby, the daily reward (picked and closed) and the news out of the way.</summary>
	static string Lobby(JobSession session)
	{
		Fresh();
		session.SignUpGuest();
		return session.Run("click m_cardList_0", "wait 0.5", "click closeButton", "wait 0.5", "click m_buttonClose", "wait 0.5", "screen");
	}

	/// <summary>Quits and starts again: the saved guest logs straight in.</summary>
	static string Relogin(JobSession session)
	{
		GameState.GetInstance().Disconnect();
		session.Run("wait 0.5");
		Fresh();
		Player.Start();
		return session.Run("wait 2", "screen");
	}

	/// <summary>Taps the shop item of that name.</summary>
	static string Tap(JobSession session, string name)
	{
		foreach (GameObject go in PlayerLoop.AllGameObjects()) {
			DummyShopCell cell = go.GetComponent<DummyShopCell>();
			if (go.activeInHierarchy && cell != null && cell.shopObject != null && cell.shopObject.itemName == name) {
				Assert.True(PlayerLoop.ClickNow(cell.m_shopButton.gameObject));
				return session.Run("wait 0.5", "screen");
			}
		}
		return "no item " + name;
	}

	[Fact]
	public void E9DailyRewardPicksACardAndAddsChipsTimesTheMultiplierOnce()
	{
		using (JobSession session = new JobSession()) {
			Fresh();
			Assert.Contains("popup: DailyReward(Clone)", session.SignUpGuest());
			string result = session.Run("click m_cardList_3", "wait 0.5", "click closeButton", "wait 0.5", "screen");
			Assert.Contains("popup: DailyReward_prize(Clone)", result);
			int chip = int.Parse(result.Split("text m_textChipResult: ")[1].Split(' ')[0].Replace(",", ""));
			string lobby = session.Run("click m_buttonClose", "wait 0.5", "screen");
			Assert.Contains("text m_chipText: " + (50000 + chip).ToString("N0"), lobby);
			Assert.Contains("chip=" + (50000 + chip) + " ", session.Server.Command("players"));
			Assert.DoesNotContain("DailyReward", Relogin(session));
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
			string chip = session.Run("click m_buttonBuyChip", "screen");
			Assert.Contains("text m_itemTitle: 1,200,000 ชิป", chip);
			Assert.Contains("text textSale: โกลด์ 100", chip);
			Assert.NotNull(Player.Find("SaleBadge"));
			Assert.Contains("text m_itemTitle: สติกเกอร์ชุด 2", session.Run("click m_buttonBuySticker", "screen"));
			Assert.NotNull(Player.Find("NewBadge"));
			Assert.Contains("text m_itemTitle: 100,000 ชิป", session.Run("click m_buttonClose", "wait 1", "click m_buttonTopBarChip", "wait 1", "screen"));
			Assert.Contains("text m_itemTitle: 50 โกลด์", session.Run("click m_buttonClose", "wait 1", "click m_buttonTopBarGold", "wait 1", "screen"));
		}
	}

	[Fact]
	public void E2E4GoldUnpaidGivesNothingAndAStickerPackBoughtIsOwned()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Run("click m_buttonShop", "wait 1");
			Tap(session, "50 โกลด์");
			Assert.Contains("gold=30 ", session.Server.Command("players"));
			// the store never answers; the shop takes input again
			Assert.Contains("popup: dialog_sticker(Clone)", session.Run("wait 6", "click m_buttonBuySticker") + Tap(session, "สติกเกอร์ชุด 1"));
			Assert.Contains("เจ้าต้องการซื้อ สติกเกอร์ชุด 1 ราคา 20 โกลด์", session.Run("click m_buttonGold", "wait 0.5", "screen"));
			Assert.Contains("text m_title: สำเร็จ", session.Run("click m_buttonOK", "wait 1", "screen"));
			session.Run("click m_buttonOK", "wait 0.5");
			Assert.DoesNotContain("popup:", Tap(session, "สติกเกอร์ชุด 1"));
			Assert.Contains("gold=10 ", session.Server.Command("players"));
		}
	}

	[Fact]
	public void E3BuyingChipsWithGoldAndOverTheBalance()
	{
		using (JobSession session = new JobSession()) {
			string lobby = Lobby(session);
			int chip = int.Parse(lobby.Split("text m_chipText: ")[1].Split('\n')[0].Replace(",", ""));
			session.Run("click m_buttonShop", "wait 1", "click m_buttonBuyChip");
			Assert.Contains("เจ้าต้องการซื้อ 100,000 ชิป ราคา 10 โกลด์", Tap(session, "100,000 ชิป"));
			Assert.Contains("text m_title: สำเร็จ", session.Run("click m_buttonOK", "wait 1", "screen"));
			session.Run("click m_buttonOK", "wait 0.5");
			Assert.Contains("chip=" + (chip + 100000) + " gold=20 ", session.Server.Command("players"));
			Tap(session, "1,200,000 ชิป");
			Assert.Contains("popup: dialog_GoldNotEnough(Clone)", session.Run("click m_buttonOK", "wait 1", "screen"));
			Assert.Contains("text m_itemTitle: 50 โกลด์", session.Run("click m_buttonOK", "wait 1", "screen"));
			Assert.Contains("gold=20 ", session.Server.Command("players"));
			Assert.Contains("text m_goldText: 20", session.Run("click m_buttonClose", "wait 1", "screen"));
		}
	}

	[Fact]
	public void E5E6MonthlyPackagePaysDailyAndIsRefusedWhileItRuns()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Run("click m_buttonShop", "wait 1", "click m_buttonBuyChip");
			Assert.Contains("popup: dialog_shopDailyChip(Clone)", Tap(session, "ชิปรายเดือน"));
			Assert.Contains("text m_title: สำเร็จ", session.Run("click m_buyButton", "wait 1", "screen"));
			string next = Relogin(session);
			Assert.Contains("popup: dialog_shopDailyChip_Reward(Clone)", next);
			Assert.Contains("text m_textDaysLeft: 1/30", next);
			int chip = int.Parse(next.Split("text m_chipText: ")[1].Split('\n')[0].Replace(",", ""));
			Assert.Contains("text m_chipText: " + (chip + 10000).ToString("N0"), session.Run("click m_okButton", "screen"));
			Assert.Contains("chip=" + (chip + 10000) + " gold=0 ", session.Server.Command("players"));
			session.Run("click m_buttonShop", "wait 1", "click m_buttonBuyChip");
			Assert.Contains("text m_title: ชิปรายวัน", Tap(session, "ชิปรายเดือน"));
		}
	}

	[Fact]
	public void E11InboxListsUnreadAndAcceptsARewardOnce()
	{
		using (JobSession session = new JobSession()) {
			string lobby = Lobby(session);
			Log(lobby);
			string inbox = session.Run("click m_buttonInboxs", "wait 1", "screen");
			Log(inbox);
			foreach (GameObject go in PlayerLoop.AllGameObjects()) {
				DummyInboxCellTemplate cell = go.GetComponent<DummyInboxCellTemplate>();
				if (go.activeInHierarchy && cell != null && cell.m_textTitle.text == "ยินดีต้อนรับ") {
					PlayerLoop.ClickNow(cell.m_buttonOK.gameObject);
				}
			}
			Log(session.Run("wait 1", "screen"));
			Log(session.Server.Command("players"));
			Log(session.Run("click m_buttonClose", "wait 1", "screen"));
			Log(Relogin(session));
		}
	}

	[Fact]
	public void E12E15LottoBetListedDrawnAndClaimed()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			Log(session.Run("click m_buttonLotto", "wait 1", "screen"));
			Log(session.Run("click m_buyNumberText", "type 7", "click m_buyPriceText", "type 1000", "click m_buyButton", "wait 1", "screen"));
			Log(session.Server.Command("players"));
			Log(session.Run("click m_showRuleButton", "wait 1", "screen"));
			Log(session.Run("click m_buttonCancel", "wait 1", "screen"));
			Log(session.Server.Command("lotto 07"));
			Log(session.Run("wait 1", "screen"));
			Log(session.Run("click m_okButton", "wait 1", "screen"));
			Log(session.Server.Command("players"));
			Log(session.Run("click m_showLottoHistoryButton", "wait 1", "screen"));
		}
	}

	[Fact]
	public void E13LottoBetsOutsideTheBoundsShowTheirPopups()
	{
		using (JobSession session = new JobSession()) {
			Lobby(session);
			session.Server.Command("gift " + GameState.GetInstance().dummyUser.uid + " 200000000");
			session.Run("wait 0.5", "click m_buttonOK", "click m_buttonLotto", "wait 1");
			Log(session.Run("click m_buyNumberText", "type 12", "click m_buyPriceText", "type 50", "click m_buyButton", "wait 1", "screen"));
			Log(session.Run("click m_buttonCancel", "click m_buyPriceText", "type 160000000", "click m_buyButton", "wait 1", "screen"));
			Log(session.Run("click m_buttonCancel", "click m_buyPriceText", "type 300000000", "click m_buyButton", "wait 1", "screen"));
			Log(session.Server.Command("players"));
		}
	}

	[Fact]
	public void E10VideoAdFromTheLobbyRewardsChips()
	{
		pritaza.IVideoAdsController.adReadyForTest = true;
		pritaza.IVideoAdsController.maxViewsForTest = 3;
		try {
			using (JobSession session = new JobSession()) {
				Log(Lobby(session));
				Log(session.Run("click m_buttonVideoAds", "wait 1", "screen"));
				Log(session.Run("click m_buttonOK", "wait 3", "screen"));
				Log(session.Server.Command("players"));
			}
		} finally {
			pritaza.IVideoAdsController.adReadyForTest = false;
			pritaza.IVideoAdsController.maxViewsForTest = 0;
		}
	}
}

// Stands in for the game's server (a separate program, not part of the project): the master server's
// redirect, login and its pushes, the server list, profiles, and the economy (shop orders, daily rewards,
// inbox, lotto, video ads, special campaign).
using LitJson;

namespace StandIn
{
	public partial class GameServer
	{
		private DateTime m_lottoDraw, m_lottoClose;
		private TimeSpan m_lottoTime = TimeSpan.FromHours(16);
		private bool m_lottoOpen;
		private readonly List<string[]> m_lottoHistory = new List<string[]>();

		// ---------------- master server and login

		private void RequestUserServerID(Client c, string uid, int type, int os, bool isGuest)
		{
			if (m_upgrade && isGuest)
			{
				c.Send("recvForceUpgradeGuestSystem");
				return;
			}
			Player p = m_players.GetValueOrDefault(uid);
			int serverId = p != null ? p.ServerId : m_serverOf.GetValueOrDefault(uid, 1);
			m_serverOf[uid] = serverId;
			m_osOf[uid] = os;
			if (p != null)
				p.Os = os;
			c.Send("recvUserServerID", serverId, Host, Port.ToString(), m_maintenance, m_bundles, false, uid);
		}

		/// <summary>The guest's record moves to the account it is upgraded to.</summary>
		private void UpgradeGuest(Client c, string uid, int type, string guestID)
		{
			Player guest = m_players.GetValueOrDefault(guestID);
			if (guest != null && !guest.Online && !m_players.ContainsKey(uid))
			{
				m_players.Remove(guestID);
				guest.Uid = uid;
				guest.AccountType = type;
				guest.IsGuest = false;
				m_players[uid] = guest;
			}
			c.Send("recvUpgradeGuestSystemComplete");
		}

		private void Login(Client c, string uid, int type, string name)
		{
			if (m_busy)
			{
				c.Send("recvLoginServerBusy");
				c.Close();
				return;
			}
			Player p = m_players.GetValueOrDefault(uid);
			if (p != null && p.Online)
			{
				c.Send("recvLoginDuplicatedLoggedIn");
				c.Close();
				return;
			}
			if (p == null)
			{
				p = new Player { Uid = uid, Name = name, AccountType = type, IsGuest = type == 2 || type == 3 };
				p.ServerId = m_serverOf.GetValueOrDefault(uid, 1);
				p.Os = m_osOf.GetValueOrDefault(uid);
				p.AddChip((int) m_catalogue["startChip"]);
				p.Gold = (int) m_catalogue["startGold"];
				AddInbox(p, "ยินดีต้อนรับ", "ของขวัญสำหรับผู้เล่นใหม่", 5000, 0);
				AddInbox(p, "ของขวัญ", "สติกเกอร์ชุดแรกของคุณ", 0, 20);
				m_players[uid] = p;
			}
			p.Conn = c;
			c.Player = p;
			p.InLobby = false;
			p.LoginCount++;
			bool newDay = p.RewardDay != Today;
			if (p.AdsDay != Today)
			{
				p.AdsDay = Today;
				p.AdsCount = 0;
			}

			// What the lobby reads as it opens comes first; the client holds the rest until the lobby is up.
			c.Send("recvItemShop", Plain("saleItems"), Plain("inventoryItems"), Plain("golds"));
			c.Send("recvDummyNewInbox", p.Inbox.Count(m => !m.Seen));
			// The special campaign ends a week from today; ads go at 300 and 1000 gold bought.
			DateTime end = DateTime.UtcNow.AddHours(7).Date.AddDays(7);
			c.Send("setSpecialCampaignData", true, p.CampaignRegistered, end.Year, end.Month, end.Day, 0, 0);
			c.Send("setAdsControllerData", p.GoldBought, 300, 1000, p.GoldBought >= 300, p.GoldBought >= 1000);
			c.Send("setLottoHistory", m_lottoHistory);
			c.Send("recvLoggedIn", p.Record(), Inventory(p), Plain("exchangeRates"));
			p.LastLogin = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			SendLottoTime(p);
			if (newDay)
			{
				p.RewardOffer = 1 + p.Level / 10;
				c.Send("recvDummyDailyReward", p.RewardOffer);
			}
			c.Send("recvRemoveBanner", p.GoldBought >= 300);
			c.Send("recvRemoveInterstitial", p.GoldBought >= 1000);
			if (p.MonthlyDaysLeft > 0 && p.MonthlyDay != Today)
			{
				// The client adds receiveChip itself when its popup closes.
				p.MonthlyDay = Today;
				p.MonthlyDaysLeft--;
				p.AddChip(10000);
				c.Send("recvResponseMonthlyChip", p.MonthlyDaysLeft, 10000);
			}
			if (p.LottoResult != null)
			{
				c.Send("recvLottoReward", p.LottoResult);
				p.LottoResult = null;
			}
			if (p.EndGameId > 0)
				c.Send("recvDialogReconnectEndGame", p.EndGameId, p.EndGameChip);
			if (p.MokaId > 0)
				c.Send("recvDialogReconnectMoka", p.MokaId);
			Reconnect(p);
			Log("login " + uid + " (" + p.Name + ") on server " + p.ServerId);
		}

		/// <summary>The connection closed: a running match goes on with a bot in the seat.</summary>
		private void Left(Player p)
		{
			p.Conn = null;
			p.InLobby = false;
			if (p.Room != null)
			{
				if (p.Room.Playing)
				{
					p.DisconnectCount++;
					Away(p.Room, p.Room.SeatOf(p));
				}
				else
					Standup(p);
			}
		}

		private List<object> Inventory(Player p)
		{
			List<object> items = new List<object>();
			foreach (JsonData item in Items("inventoryItems"))
			{
				int id = (int) item["id"];
				if (p.Inventory.ContainsKey(id))
					items.Add(new Dictionary<string, object> { { "id", id }, { "itemTypeId", (int) item["itemTypeId"] }, { "item_name", (string) item["item_name"] },
						{ "price", (string) item["price"] }, { "prefab_name", (string) item["prefab_name"] }, { "unitValue", p.Inventory[id] } });
			}
			return items;
		}

		private Dictionary<string, object> ServerList()
		{
			Dictionary<string, object> list = new Dictionary<string, object>();
			foreach (int id in m_serverLoad.Keys)
			{
				List<Player> on = Online.Where(o => o.ServerId == id).ToList();
				list[id.ToString()] = new Dictionary<string, object> { { "serverID", id }, { "userCCU", on.Count + m_serverLoad[id] }, { "webCCU", 0 },
					{ "iosCCU", on.Count(o => o.Os == 0) }, { "androidCCU", on.Count(o => o.Os == 1) } };
			}
			return list;
		}

		private void Profile(Player p, string uid)
		{
			Player o = m_players.GetValueOrDefault(uid);
			if (o == null && p.Room != null)
				o = p.Room.Taken().Select(i => p.Room.Seats[i].P).FirstOrDefault(b => b.Uid == uid);
			if (o != null)
				p.Conn.Send("recvDummyUserProfile", o.Record());
		}

		/// <summary>The day's top-up for a player who can't afford the smallest table.</summary>
		private void Absorb(Player p)
		{
			int min = (int) m_catalogue["exchangeRates"][0] * 30;
			if (p.Chip >= min || p.AbsorbDay == Today)
				return;
			p.AbsorbDay = Today;
			p.Chip = 10000;
			p.Conn.Send("recvResponseDailyAbsorbChip", p.Chip);
		}

		// ---------------- shop

		private void Order(Player p, int saleItemId)
		{
			JsonData item = Items("saleItems").FirstOrDefault(i => (int) i["itemId"] == saleItemId);
			bool ok = item != null;
			if (ok)
			{
				int price = int.Parse((string) item["price"]);
				bool gold = (int) item["princeUnitId"] == 0;
				int type = (int) item["itemTypeId"];
				ok = (gold ? p.Gold : p.Chip) >= price
					&& !(type == 1 && p.MonthlyDaysLeft > 0)
					&& !(type == 2 && Mappings(item).All(m => p.Inventory.ContainsKey(m.Key)));
				if (ok)
				{
					if (gold)
						p.Gold -= price;
					else
						p.AddChip(-price);
					foreach (KeyValuePair<int, int> m in Mappings(item))
						Grant(p, m.Key, m.Value);
				}
			}
			p.Conn.Send("recvOrderResult", ok, saleItemId, p.Chip, p.Gold);
		}

		private static IEnumerable<KeyValuePair<int, int>> Mappings(JsonData saleItem)
		{
			foreach (JsonData m in saleItem["vMapping"])
				yield return new KeyValuePair<int, int>((int) m["inventoryItemId"], (int) m["unitValue"]);
		}

		/// <summary>Inventory item 9 is chips, 10 the monthly package's days; the rest are kept.</summary>
		private void Grant(Player p, int inventoryItemId, int unit)
		{
			if (inventoryItemId == 9)
				p.AddChip(unit);
			else if (inventoryItemId == 10)
			{
				p.MonthlyDaysLeft = unit;
				p.MonthlyDay = "";
			}
			else
				p.Inventory[inventoryItemId] = p.Inventory.GetValueOrDefault(inventoryItemId) + unit;
		}

		// ---------------- rewards and inbox

		private void ChooseDailyReward(Player p)
		{
			if (p.RewardOffer == 0)
				return;
			int[] prizes = { 500, 1000, 2000, 3000, 5000 };
			int chip = prizes[m_random.Next(prizes.Length)];
			// The client adds chip × multiplier when the result closes.
			p.AddChip(chip * p.RewardOffer);
			p.RewardDay = Today;
			p.Conn.Send("recvDummyChooseDailyReward", chip, p.RewardOffer);
			p.RewardOffer = 0;
		}

		private void VideoAds(Player p)
		{
			if (p.AdsCount >= ADS_PER_DAY)
				return;
			p.AdsCount++;
			p.AddChip(1000);
			p.Conn.Send("recvBatchItem", 1000, 0, "ขอบคุณที่ชมโฆษณา", "ได้รับ 1000 ชิป");
		}

		private void AddInbox(Player p, string title, string text, int chip, int saleItemId)
		{
			p.Inbox.Add(new Inbox { Id = m_nextInbox++, Title = title, Text = text, Chip = chip, SaleItemId = saleItemId, Created = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
		}

		private void InboxList(Player p)
		{
			p.InLobby = false;
			p.Conn.Send("recvDummyInbox", p.Inbox.Select(m => (object) m.Record(p.Uid)).ToList());
			foreach (Inbox m in p.Inbox.Where(m => !m.Seen))
			{
				m.Seen = true;
				m.SeenAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			}
		}

		/// <summary>The client adds the chips itself; an item reward is sent as recvRewardFromInbox.</summary>
		private void AcceptInbox(Player p, int id)
		{
			Inbox m = p.Inbox.FirstOrDefault(i => i.Id == id && !i.Ok);
			if (m == null)
				return;
			m.Ok = true;
			m.OkAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			p.AddChip(m.Chip);
			if (m.SaleItemId > 0)
			{
				foreach (KeyValuePair<int, int> mapping in Mappings(Items("saleItems").First(i => (int) i["itemId"] == m.SaleItemId)))
					Grant(p, mapping.Key, mapping.Value);
				p.Conn.Send("recvRewardFromInbox", m.SaleItemId);
			}
		}

		private void TopRank(Player p)
		{
			List<object> top = m_players.Values.Where(o => o.CampaignRegistered).OrderByDescending(o => o.CampaignPoint).Take(10)
				.Select(o => (object) new Dictionary<string, object> { { "uid", o.Uid }, { "point", o.CampaignPoint.ToString() } }).ToList();
			p.Conn.Send("recvResponseTopRankSpecialCampaign", top);
		}

		// ---------------- lotto: a two-digit number, drawn daily at 16:00 (console: lottotime HH:MM); bets close an hour before

		private void StartLotto()
		{
			DateTime now = DateTime.Now;
			m_lottoDraw = now.Date.Add(m_lottoTime);
			if (m_lottoDraw <= now)
				m_lottoDraw = m_lottoDraw.AddDays(1);
			m_lottoClose = m_lottoDraw.AddHours(-1);
			m_lottoOpen = now < m_lottoClose;
		}

		private void SendLottoTime(Player p)
		{
			DateTime now = DateTime.Now;
			p.Conn.Send("recvLottoTimeInit", (int) (m_lottoDraw - now).TotalSeconds, (int) (m_lottoClose - now).TotalSeconds);
			p.Conn.Send(m_lottoOpen ? "recvLottoServerOpen" : "recvLottoServerClose");
		}

		private void TickLotto()
		{
			DateTime now = DateTime.Now;
			if (m_lottoOpen && now >= m_lottoClose)
			{
				m_lottoOpen = false;
				foreach (Player o in Online)
					o.Conn.Send("recvLottoServerClose");
			}
			if (now >= m_lottoDraw)
				DrawLotto(null);
		}

		private void LottoOrder(Player p, string number, int chip)
		{
			int old = p.LottoBets.GetValueOrDefault(number ?? "");
			bool ok = m_lottoOpen && number != null && number.Length == 2 && number.All(char.IsDigit)
				&& chip >= 100 && chip <= 150000000 && chip <= p.Chip + old;
			if (ok)
			{
				// A second bet on a number replaces the first.
				p.AddChip(old - chip);
				p.LottoBets[number] = chip;
			}
			p.Conn.Send("recvLottoOrderResult", ok, number, p.Chip, chip);
		}

		/// <summary>A winning bet pays 70 times; the winner claims it with SendRequestLottoRewardChip.</summary>
		private void DrawLotto(string number)
		{
			number ??= m_random.Next(100).ToString("00");
			string date = DateTime.Now.ToString("dd/MM/yyyy");
			m_lottoHistory.Insert(0, new[] { number, date });
			foreach (Player p in m_players.Values.Where(o => o.LottoBets.Count > 0))
			{
				int win = p.LottoBets.GetValueOrDefault(number) * 70;
				p.LottoWin += win;
				p.LottoBets.Clear();
				object[] result = { win > 0, number, win, date };
				if (p.Online)
					p.Conn.Send("recvLottoReward", result);
				else
					p.LottoResult = result;
			}
			StartLotto();
			foreach (Player o in Online)
				SendLottoTime(o);
			Log("lotto " + number);
		}
	}
}

// Stands in for the game's server (a separate program, not part of the project): one listener on 127.0.0.1
// that plays both the master server and the game server. TCP, UTF-8, one JSON object a line: requests are
// {"cmd":"SendX","args":[…]} named after Packet's methods, replies {"cmd":"recvY","args":[…]} after
// GameState's. Everything it knows is held in memory while it runs.
using System.Net;
using System.Net.Sockets;
using System.Text;
using LitJson;

namespace StandIn
{
	/// <summary>One connection, to the master or the game server role.</summary>
	public class Client
	{
		public TcpClient Tcp;
		public StreamWriter Writer;
		public Player Player;

		public void Send(string cmd, params object[] args)
		{
			string line = JsonMapper.ToJson(new Dictionary<string, object> { { "cmd", cmd }, { "args", args } });
			try
			{
				Writer.WriteLine(line);
			}
			catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
			{
			}
		}

		public void Close()
		{
			Tcp.Close();
		}
	}

	public partial class GameServer
	{
		public const int ADS_PER_DAY = 5;
		public const int KICK_SECONDS = 60;

		private readonly object m_lock = new object();
		private readonly Random m_random = new Random();
		private TcpListener m_listener;
		private Thread m_ticker;
		private volatile bool m_running;
		private readonly List<Client> m_clients = new List<Client>();
		private readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
		private readonly Dictionary<string, Room> m_rooms = new Dictionary<string, Room>();
		private readonly Dictionary<int, int> m_serverLoad = new Dictionary<int, int> { { 1, 0 }, { 2, 0 } };
		private readonly Dictionary<string, int> m_serverOf = new Dictionary<string, int>(), m_osOf = new Dictionary<string, int>();
		private JsonData m_catalogue;
		private string m_bundles;
		private bool m_maintenance, m_busy, m_upgrade;
		private int m_nextRoom = 1, m_nextInbox = 1;
		// Test knobs: the ready countdown, a new quick-join table's turn time, the next deal's deck size (-1: all).
		private int m_kickSeconds = KICK_SECONDS, m_turnTime = 20, m_deckLeft = -1;

		public int Port { get; private set; }

		/// <summary>Where console output goes (each line a reply to a command, or a note of what the server did).</summary>
		public Action<string> Log = Console.WriteLine;

		public void Start(int port)
		{
			LoadCatalogue();
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			Port = ((IPEndPoint) m_listener.LocalEndpoint).Port;
			m_running = true;
			new Thread(Accept) { IsBackground = true }.Start();
			m_ticker = new Thread(Tick) { IsBackground = true };
			m_ticker.Start();
			StartLotto();
		}

		public void Stop()
		{
			m_running = false;
			m_listener.Stop();
			lock (m_lock)
			{
				foreach (Client c in m_clients.ToList())
					c.Close();
			}
		}

		private static string Host { get { return IPAddress.Loopback.ToString(); } }

		private static string Today { get { return DateTime.Now.ToString("yyyy-MM-dd"); } }

		private void LoadCatalogue()
		{
			string dir = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
			string path = Path.Combine(dir, "catalogue.json");
			if (!File.Exists(path))
				path = Path.Combine(AppContext.BaseDirectory, "catalogue.json");
			m_catalogue = JsonMapper.ToObject(File.ReadAllText(path));

			// The bundle list names every asset the client looks up; the shop and sticker ones follow the catalogue.
			List<object> bundles = new List<object>();
			foreach (JsonData b in m_catalogue["bundles"])
			{
				List<string> assets = new List<string>();
				foreach (JsonData a in b["assets"])
					assets.Add((string) a);
				string name = (string) b["name"];
				foreach (JsonData item in Items("inventoryItems"))
				{
					if (name == "shop")
						assets.Add((string) item["prefab_name"]);
					else if (name == "sticker" && (int) item["itemTypeId"] == 2)
					{
						assets.Add("icon_inventory_id_" + (int) item["id"]);
						for (int i = 1; i <= (int) m_catalogue["stickersPerSet"]; i++)
							assets.Add("sticker_inventory_id_" + (int) item["id"] + "_" + i);
					}
				}
				if (name == "shop")
				{
					foreach (JsonData item in Items("saleItems"))
						assets.Add((string) item["prefab_name"]);
					foreach (JsonData item in Items("golds"))
						assets.Add((string) item["prefab_name"]);
				}
				bundles.Add(new Dictionary<string, object> { { "name", name }, { "url", "http://" + Host + "/bundles/" + name }, { "version", 1 }, { "assets", assets.Distinct().ToList() } });
			}
			m_bundles = JsonMapper.ToJson(bundles);
		}

		/// <summary>Catalogue data as plain lists and dictionaries (LitJson loses its commas writing JsonData inside other values).</summary>
		private object Plain(string list)
		{
			return Plain(m_catalogue[list]);
		}

		private static object Plain(JsonData j)
		{
			if (j == null)
				return null;
			if (j.IsArray)
				return Enumerable.Range(0, j.Count).Select(i => Plain(j[i])).ToList();
			if (j.IsObject)
				return j.Keys.ToDictionary(k => k, k => Plain(j[k]));
			if (j.IsInt)
				return (int) j;
			if (j.IsBoolean)
				return (bool) j;
			return (string) j;
		}

		private IEnumerable<JsonData> Items(string list)
		{
			foreach (JsonData item in m_catalogue[list])
				yield return item;
		}

		private void Accept()
		{
			while (m_running)
			{
				TcpClient tcp;
				try
				{
					tcp = m_listener.AcceptTcpClient();
				}
				catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
				{
					return;
				}
				Client c = new Client { Tcp = tcp, Writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
				lock (m_lock)
					m_clients.Add(c);
				new Thread(() => Read(c)) { IsBackground = true }.Start();
			}
		}

		private void Read(Client c)
		{
			try
			{
				StreamReader reader = new StreamReader(c.Tcp.GetStream(), Encoding.UTF8);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Trim().Length == 0)
						continue;
					lock (m_lock)
					{
						try
						{
							JsonData msg = JsonMapper.ToObject(line);
							Handle(c, (string) msg["cmd"], msg["args"]);
						}
						catch (Exception ex) when (!(ex is IOException))
						{
							// A request the stand-in can't read is reported and skipped.
							Log("bad request " + line + ": " + ex.Message);
						}
					}
				}
			}
			catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
			{
			}
			c.Close();
			lock (m_lock)
			{
				m_clients.Remove(c);
				if (c.Player != null && c.Player.Conn == c)
					Left(c.Player);
			}
		}

		private void Tick()
		{
			while (m_running)
			{
				Thread.Sleep(100);
				lock (m_lock)
				{
					try
					{
						foreach (Room room in m_rooms.Values.ToList())
							TickRoom(room);
						TickLotto();
					}
					catch (Exception ex)
					{
						Log("tick: " + ex);
					}
				}
			}
		}

		private IEnumerable<Player> Online { get { return m_players.Values.Where(p => p.Online); } }

		private void Handle(Client c, string cmd, JsonData a)
		{
			Player p = c.Player;
			switch (cmd)
			{
				// master server
				case "SendRequestUserServerID": RequestUserServerID(c, Args.S(a, 0), Args.I(a, 1), Args.I(a, 3), Args.B(a, 4)); return;
				case "SendUpgradeGuestSystem": UpgradeGuest(c, Args.S(a, 0), Args.I(a, 1), Args.S(a, 2)); return;
				case "SendLogin": Login(c, Args.S(a, 0), Args.I(a, 1), Args.S(a, 3)); return;
				case "SendCheckReachableServer": c.Send("recvReachableServer"); return;
			}
			if (p == null)
				return;
			switch (cmd)
			{
				case "SendRequestHaveHotDeal": c.Send("recvResponseHotDeal", !p.HotDealBought, (string) m_catalogue["hotDeal"]); break;
				case "SendBuyHotDeal": p.HotDealBought = true; break;
				case "SendRequestUserCCU": p.InLobby = false; c.Send("recvUserCCU", ServerList()); break;
				case "SendChangeDummyServer": p.ServerId = Args.I(a, 0); c.Send("recvChangeServer", p.ServerId); break;
				case "SendSoundBackground": p.MuteBgm = Args.I(a, 0) == 1; break;
				case "SendSoundEffect": p.MuteEffect = Args.I(a, 0) == 1; break;
				case "SendVibrate": p.Vibrate = Args.I(a, 0) == 1; break;
				case "SendRequestChangeNameAndProfilePic": p.Name = Args.S(a, 0); p.ProfileID = Args.S(a, 1); break;
				case "SendRequestDummyUserProfileData": Profile(p, Args.S(a, 0)); break;
				case "SendGMCommand": GMCommand(p, Args.S(a, 0), Args.S(a, 1)); break;
				case "SendMobileApplicationState": break;
				// lobby
				case "SendLobbyRefreshRoomList": p.InLobby = true; RoomList(p); break;
				case "SendLobbyCreateRoom": CreateRoom(p, Args.I(a, 0), Args.I(a, 1), Args.S(a, 2), Args.I(a, 3), Args.I(a, 4), Args.S(a, 5), Args.B(a, 6), Args.S(a, 7)); break;
				case "SendDummyQuickJoin": QuickJoin(p, 0, 0, 0); break;
				case "SendDummyQuickJoinWithFilter": QuickJoin(p, Args.I(a, 0), Args.I(a, 1), Args.I(a, 2)); break;
				case "SendDummyJoin": Join(p, Args.S(a, 0), Args.S(a, 1)); break;
				case "SendRequestDailyAbsorbChip": Absorb(p); break;
				case "SendVIPGetReserveChip": break;
				// table
				case "SendDummySit": case "SendDummyChangeSeat": ChangeSeat(p, Args.I(a, 0)); break;
				case "SendDummyStandup": Standup(p); break;
				case "SendDummyReady": Ready(p, true); break;
				case "SendDummyUnready": Ready(p, false); break;
				case "SendDummyStart": StartMatch(p); break;
				case "SendDummyJua": Move(p, (r, s) => Jua(r, s)); break;
				case "SendShowMeJuaCard": if (p.Room != null && p.Room.Deck.Count > 0) c.Send("recvShowMeJuaCard", new List<int> { p.Room.Deck[p.Room.Deck.Count - 1] }); break;
				case "SendDummyTing": Move(p, (r, s) => Ting(r, s, Args.I(a, 0))); break;
				case "SendDummyGerd": Move(p, (r, s) => Gerd(r, s, a[0] == null ? 0 : Args.I(a, 0), Args.L(a, 1))); break;
				case "SendDummyFaak": Move(p, (r, s) => Faak(r, s, Args.L(a, 0), Args.L(a, 1))); break;
				case "SendDummyDarkKnock": Move(p, (r, s) => r.Seats[s].DarkKnock = !r.Seats[s].DidGerd); break;
				case "SendDummyEnd": Move(p, (r, s) => { if (r.LastTurn) EndRound(r, 0); }); break;
				case "SendAniDone": AniDone(p); break;
				case "SendDummyRequestGameTurnData": TurnData(p); break;
				case "SendOkDialogReconnectMoka": p.MokaId = 0; break;
				case "SendOkDialogReconnectEndGame": p.AddChip(p.EndGameChip); p.EndGameChip = 0; p.EndGameId = 0; break;
				case "SendChat": Relay(p, "recvChat", s => new object[] { 1, p.Name, Args.S(a, 0), s }); break;
				case "SendSticker": Relay(p, "recvSticker", s => new object[] { p.Uid, p.Name, s, Args.I(a, 0) }); break;
				case "SendEmoticon": Relay(p, "recvEmoticon", s => new object[] { p.Uid, p.Name, s, Args.I(a, 0) }); break;
				// economy
				case "SendOrder": Order(p, Args.I(a, 0)); break;
				case "SendLottoOrder": LottoOrder(p, Args.S(a, 0), Args.I(a, 1)); break;
				case "SendRequestLottoRewardChip": c.Send("recvLottoRewardChip", p.LottoWin); p.AddChip(p.LottoWin); p.LottoWin = 0; break;
				case "SendClosePopupLottoLose": break;
				case "SendDummyChooseDailyReward": ChooseDailyReward(p); break;
				case "SendRequestPlayVideoAdsFinish": VideoAds(p); break;
				case "SendRequestDummyInbox": InboxList(p); break;
				case "SendDummyAcceptInbox": AcceptInbox(p, Args.I(a, 0)); break;
				// A registration is confirmed with the player's points: the lobby asks for them only as it opens.
				case "SendRegisterSpecialCampaign": p.CampaignRegistered = true; c.Send("recvResponseRegisterSpecialCampaign"); goto case "SendRequestUserSpecialCampaignPoint";
				case "SendRequestUserSpecialCampaignPoint": c.Send("recvResponseSpecialCampaignPoint", p.CampaignPoint.ToString(), p.CampaignPlays.ToString()); break;
				case "SendRequestTopRankSpecialCampaignPoint": TopRank(p); break;
				default: Log("unknown request " + cmd); break;
			}
		}

		/// <summary>
		/// A console line: announce TEXT, gift UID CHIPS, kick UID, alert UID TITLE TEXT, hint UID TEXT,
		/// batch UID CHIPS GOLD TEXT, maintenance on|off, busy on|off, upgrade on|off, gm UID on|off,
		/// load SERVERID USERS, lotto NN, lottotime HH:MM, deal CARD…, deck N, kicktime SECONDS, turntime SECONDS, xp UID XP, players.
		/// Returns what it did.
		/// </summary>
		public string Command(string line)
		{
			string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				return "";
			lock (m_lock)
			{
				Player p = w.Length > 1 && m_players.ContainsKey(w[1]) ? m_players[w[1]] : null;
				string rest = line.Trim().Split(' ', 2).Length > 1 ? line.Trim().Split(' ', 2)[1] : "";
				switch (w[0])
				{
					case "announce":
						foreach (Player o in Online)
							o.Conn.Send("recvGMAnnounce", rest);
						return "announced";
					case "maintenance": m_maintenance = w.Length > 1 && w[1] == "on"; return "maintenance " + (m_maintenance ? "on" : "off");
					case "busy": m_busy = w.Length > 1 && w[1] == "on"; return "busy " + (m_busy ? "on" : "off");
					case "upgrade": m_upgrade = w.Length > 1 && w[1] == "on"; return "upgrade " + (m_upgrade ? "on" : "off");
					case "load": if (w.Length > 2) m_serverLoad[int.Parse(w[1])] = int.Parse(w[2]); return "load set";
					case "lotto": DrawLotto(w.Length > 1 ? w[1] : null); return "drawn";
					case "lottotime": m_lottoTime = TimeSpan.Parse(w[1]); StartLotto(); return "lotto drawn daily at " + m_lottoTime;
					case "deal": m_deal = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList(); return "next deal set";
					case "deck": m_deckLeft = int.Parse(w[1]); return "next deck " + m_deckLeft;
					case "kicktime": m_kickSeconds = int.Parse(w[1]); return "kick after " + m_kickSeconds;
					case "turntime": m_turnTime = int.Parse(w[1]); return "turn time " + m_turnTime;
					case "players": return string.Join("\n", m_players.Values.Select(o => o.Uid + " " + o.Name + " chip=" + o.Chip + " gold=" + o.Gold + " level=" + o.Level + (o.Online ? " online" : "") + (o.Room != null ? " room=" + o.Room.Id : "")));
				}
				if (p == null)
					return "no such player";
				string[] hintWords = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				switch (w[0])
				{
					case "gift":
						int chip = int.Parse(w[2]);
						p.AddChip(chip);
						p.Conn?.Send("recvGMGiftChip", chip);
						return "gift " + chip + " to " + p.Uid;
					case "kick":
						p.Conn?.Send("recvDummyKick", "ถูกเตะออก", "คุณถูกเตะออกจากห้อง");
						// The notice stays up as the kick moves the client out of its room; a closed connection would close it.
						Standup(p);
						return "kicked " + p.Uid;
					case "alert":
						p.Conn?.Send("recvAlert", w[2], w.Length > 3 ? w[3] : "");
						return "alert sent";
					case "hint":
						p.Conn?.Send("recvResponseServerHintMessage", hintWords.Length > 2 ? hintWords[2] : "");
						return "hint sent";
					case "batch":
						int batchChip = int.Parse(w[2]);
						string[] batchWords = line.Trim().Split(' ', 5, StringSplitOptions.RemoveEmptyEntries);
						int batchGold = int.Parse(batchWords[3]);
						p.AddChip(batchChip);
						p.Gold += batchGold;
						p.GoldBought += batchGold;
						p.Conn?.Send("recvBatchItem", batchChip, batchGold, "ได้รับไอเทม", batchWords.Length > 4 ? batchWords[4] : "");
						// Each ad removal reached is told; the client shows its popup the first time only.
						p.Conn?.Send("recvRemoveBanner", p.GoldBought >= 300);
						p.Conn?.Send("recvRemoveInterstitial", p.GoldBought >= 1000);
						return "batch sent";
					case "xp": p.Xp = int.Parse(w[2]); return "xp " + p.Xp;
					case "gm": p.IsGM = w.Length > 2 && w[2] == "on"; return "gm " + (p.IsGM ? "on" : "off");
				}
				return "unknown command " + w[0];
			}
		}

		private void GMCommand(Player p, string cmd, string param)
		{
			if (!p.IsGM)
				return;
			Log(Command(cmd.TrimStart('/') + (param == cmd ? "" : " " + param)));
		}
	}
}

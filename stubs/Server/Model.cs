// Stands in for the game's server (a separate program, not part of the project): what it holds in memory
// for players, rooms and seats, and the records it sends, keyed as the client's C# constructors and
// properties name them.
using LitJson;

namespace StandIn
{
	public class Player
	{
		public string Uid, Name, ProfileID = "0";
		public int AccountType, Os, ServerId = 1;
		public bool IsGuest, IsGM, IsBot;
		public int Chip, HighestChip, Gold, Level = 1, Xp, LoginCount, PlayCount, DisconnectCount;
		public int Knock, DarkKnock, GebHua;
		public string LastLogin = "";
		public bool MuteBgm, MuteEffect, Vibrate;
		public Dictionary<int, int> Inventory = new Dictionary<int, int>();
		public int MonthlyDaysLeft;
		public string MonthlyDay = "", RewardDay = "", AbsorbDay = "", AdsDay = "";
		public int RewardOffer, AdsCount;
		public List<Inbox> Inbox = new List<Inbox>();
		public Dictionary<string, int> LottoBets = new Dictionary<string, int>();
		public object[] LottoResult;
		public int LottoWin;
		public bool CampaignRegistered, HotDealBought;
		public int CampaignPoint, CampaignPlays;
		public int GoldBought;
		public int EndGameId, EndGameChip, MokaId;

		public Client Conn;
		public Room Room;
		public bool InLobby;

		public bool Online { get { return Conn != null; } }

		public static int RequireXp(int level) { return level * 100; }

		public void AddChip(int chip)
		{
			Chip = Math.Max(0, Chip + chip);
			HighestChip = Math.Max(HighestChip, Chip);
		}

		/// <summary>The DummyUser record.</summary>
		public Dictionary<string, object> Record()
		{
			return new Dictionary<string, object> {
				{ "uid", Uid }, { "name", Name }, { "serverID", ServerId }, { "currentChip", Chip }, { "highestChip", HighestChip },
				{ "level", Level }, { "currentXP", Xp }, { "requireXP", RequireXp(Level) }, { "loginCount", LoginCount },
				{ "latestLoginDateTime", LastLogin }, { "isOnline", Online }, { "playCount", PlayCount }, { "disconnectCount", DisconnectCount },
				{ "knock", Knock }, { "knockColor", 0 }, { "darkKnock", DarkKnock }, { "darkKnockColor", 0 }, { "peeHua", 0 }, { "peeSpeto", 0 },
				{ "tingTem", 0 }, { "tingDummy", 0 }, { "tingNgo", 0 }, { "daiNgo", 0 }, { "wasFaakedSpeto", 0 }, { "gebHua", GebHua },
				{ "gerdFaakSpeto", 0 }, { "gold", Gold }, { "isVIP", false }, { "isGM", IsGM }, { "isPlayedAlphaTest", false },
				{ "isVideoAdsAvailable", AdsCount < GameServer.ADS_PER_DAY }, { "monthlyDaysLeft", MonthlyDaysLeft },
				{ "isMuteSoundBackground", MuteBgm }, { "isMuteSoundEffect", MuteEffect }, { "isVibrate", Vibrate },
				{ "profileID", ProfileID }, { "accountTypeID", AccountType }
			};
		}
	}

	public class Inbox
	{
		public int Id, Chip, SaleItemId;
		public string Title, Text, Created;
		public bool Seen, Ok;
		public string SeenAt = "", OkAt = "";

		/// <summary>The (global) DummyInbox record.</summary>
		public Dictionary<string, object> Record(string uid)
		{
			return new Dictionary<string, object> {
				{ "id", Id }, { "uid", uid }, { "profile_pic_uid", "" }, { "title", Title }, { "description", Text }, { "bg_type", 1 },
				{ "chip", Chip }, { "created_datetime", Created }, { "is_see", Seen }, { "see_datetime", SeenAt }, { "is_ok", Ok }, { "ok_datetime", OkAt }
			};
		}
	}

	public class Seat
	{
		public Player P;
		public bool Ready, Away, KickAsHost;
		public List<int> Hand = new List<int>();
		public bool Drawn, DidGerd, DarkKnock, IsGebHua, Speto2, SpetoQ;
		public int Total;
		public List<int> RoundScores = new List<int>();
		public DateTime KickAt = DateTime.MaxValue;

		/// <summary>A bot plays this seat: a seated bot, or a player who left the running match.</summary>
		public bool Bot { get { return P.IsBot || Away; } }
		public bool Human { get { return !P.IsBot && !Away && P.Online; } }
	}

	public class Meld
	{
		public int Seat;
		public List<int> Cards;
	}

	public class Room
	{
		public string Id, Name, Difficulty, Password;
		public int ServerId, Mode, Rate, Max, TurnTime;
		public bool NoLeaver;
		public Seat[] Seats;
		public int Host, Round, Head, Active, NextFirst;
		public bool Playing, LastTurn, BetweenRounds;
		public List<int> Deck = new List<int>(), Pile = new List<int>();
		public List<Meld> Melds = new List<Meld>();
		public Dictionary<int, int> Owner = new Dictionary<int, int>();
		public DateTime TurnEnd = DateTime.MaxValue, BotAt = DateTime.MaxValue, AniEnd = DateTime.MaxValue, NextRoundAt = DateTime.MaxValue;
		public HashSet<Player> AniWait = new HashSet<Player>();
		public Action AfterAni;

		public IEnumerable<int> Taken()
		{
			for (int i = 1; i <= Max; i++)
				if (Seats[i] != null)
					yield return i;
		}

		public IEnumerable<Player> Humans()
		{
			foreach (int i in Taken())
				if (Seats[i].Human)
					yield return Seats[i].P;
		}

		public int SeatOf(Player p)
		{
			foreach (int i in Taken())
				if (Seats[i].P == p)
					return i;
			return 0;
		}

		public int Count { get { return Taken().Count(); } }

		/// <summary>Everyone but the host is ready, and the host has someone to play with.</summary>
		public bool AllReady { get { return Count >= 2 && Taken().All(i => i == Host || Seats[i].Ready); } }

		public bool Private { get { return !string.IsNullOrEmpty(Password); } }

		/// <summary>The DummyRoom record.</summary>
		public Dictionary<string, object> Record()
		{
			return new Dictionary<string, object> {
				{ "roomID", Id }, { "roomName", Name }, { "gameMode", Mode }, { "gameDifficalty", Difficulty }, { "exchangeRate", Rate },
				{ "maxNumPlayer", Max }, { "turnTime", TurnTime }, { "id", Id }, { "currentNumPlayer", Count }, { "isPlaying", Playing },
				{ "isNoLeaver", NoLeaver }, { "roomPrivacy", Private ? 2 : 1 }
			};
		}
	}

	/// <summary>Cards as the client numbers them: value = (num-1)*4 + suit, num 1..13 (1 = Ace), suit 1..4.</summary>
	public static class Cards
	{
		public const int SPETO_2_CLUB = 5, SPETO_Q_SPADE = 48;

		public static int Num(int v) { return (v + 3) / 4; }

		public static int Points(int v)
		{
			if (v == SPETO_2_CLUB || v == SPETO_Q_SPADE)
				return 50;
			int n = Num(v);
			return n == 1 ? 15 : n >= 10 ? 10 : 5;
		}

		public static List<int> Shuffled(Random random)
		{
			List<int> deck = Enumerable.Range(1, 52).ToList();
			for (int i = deck.Count - 1; i > 0; i--)
			{
				int j = random.Next(i + 1);
				(deck[i], deck[j]) = (deck[j], deck[i]);
			}
			return deck;
		}
	}

	/// <summary>Reads the args of a request.</summary>
	public static class Args
	{
		public static int I(JsonData a, int i) { return (int) a[i]; }
		public static string S(JsonData a, int i) { return a[i] == null ? null : (string) a[i]; }
		public static bool B(JsonData a, int i) { return (bool) a[i]; }

		public static List<int> L(JsonData a, int i)
		{
			List<int> list = new List<int>();
			for (int k = 0; a[i] != null && k < a[i].Count; k++)
				list.Add((int) a[i][k]);
			return list;
		}
	}
}

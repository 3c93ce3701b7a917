// Stands in for the game's server (a separate program, not part of the project): the lobby's rooms and the
// table, played plainly: seats and host, bots in empty seats that draw and discard, a shuffled deck, each
// move relayed to every seat, animations held until aniDone, the server's turn timer, plain scores.
namespace StandIn
{
	public partial class GameServer
	{
		// DummyAnimationTypeID, in the client's order
		private const int ANI_KNOCK = 6, ANI_DARK_KNOCK = 8, ANI_PID_CARD = 10, ANI_OUT_OF_CARD = 11, ANI_NEW_ROUND = 12;

		private int m_nextBot = 1, m_nextEndGame = 1;

		/// <summary>The next round's cards in the order dealt (seat by seat, then the head card, then the draws); the rest follow shuffled.</summary>
		private List<int> m_deal;

		// ---------------- sending

		private void Broadcast(Room room, string cmd, params object[] args)
		{
			foreach (Player p in room.Humans())
				p.Conn.Send(cmd, args);
		}

		/// <summary>Lobby pushes go only to players known to be in the lobby: its handlers look the lobby up.</summary>
		private void ToLobby(Room room, string cmd, params object[] args)
		{
			foreach (Player p in Online.Where(o => o.InLobby && o.Room == null && o.ServerId == room.ServerId))
				p.Conn.Send(cmd, args);
		}

		private void PushPlaying(Room room)
		{
			if (m_rooms.ContainsKey(room.Id))
				ToLobby(room, "recvLobbyRoomUpdateStatus", room.Id, room.Playing);
			List<Room> playing = m_rooms.Values.Where(r => r.ServerId == room.ServerId && r.Playing).ToList();
			ToLobby(room, "recvLobbyUpdateNumPlayingRoom", playing.Count(r => !r.Private), playing.Count(r => r.Private));
		}

		private void Relay(Player p, string cmd, Func<int, object[]> args)
		{
			if (p.Room != null)
				Broadcast(p.Room, cmd, args(p.Room.SeatOf(p)));
		}

		private object[] SitArgs(Room room, int i)
		{
			Seat s = room.Seats[i];
			return new object[] { s.P.Uid, s.P.AccountType, s.P.Name, i, s.P.Level, s.P.PlayCount, s.P.DisconnectCount, i == room.Host, s.Ready, false, false, s.P.ProfileID };
		}

		// ---------------- lobby

		private void RoomList(Player p)
		{
			p.InLobby = p.Room == null;
			List<Room> rooms = m_rooms.Values.Where(r => r.ServerId == p.ServerId).ToList();
			p.Conn.Send("recvLobbyRoomListRefresh", rooms.Select(r => (object) r.Record()).ToList(),
				rooms.Count(r => r.Playing && !r.Private), rooms.Count(r => r.Playing && r.Private));
		}

		private Room NewRoom(Player p, int max, int mode, string difficulty, int turnTime, int rate, string name, bool noLeaver, string password)
		{
			string id = (m_nextRoom++).ToString();
			Room room = new Room { Id = id, ServerId = p.ServerId, Name = string.IsNullOrEmpty(name) ? "ห้อง " + id : name, Mode = mode, Difficulty = difficulty ?? "easy",
				TurnTime = turnTime, Rate = rate, Max = Math.Clamp(max, 2, 4), NoLeaver = noLeaver, Password = password ?? "" };
			room.Seats = new Seat[room.Max + 1];
			m_rooms[id] = room;
			p.InLobby = false;
			ToLobby(room, "recvLobbyRoomAdd", room.Record(), p.Uid);
			return room;
		}

		private void CreateRoom(Player p, int max, int mode, string difficulty, int turnTime, int rate, string name, bool noLeaver, string password)
		{
			if (p.Room != null)
				return;
			if (p.Chip < rate * 30)
			{
				p.Conn.Send("recvAlert", "ชิปไม่พอ", "เจ้าต้องมีชิปขั้นต่ำ " + rate * 30 + " ถึงจะเข้าเล่นได้");
				return;
			}
			Room room = NewRoom(p, max, mode, difficulty, turnTime, rate, name, noLeaver, password);
			p.Conn.Send("recvLobbyRoomAdd", room.Record(), p.Uid);
			Enter(p, room);
		}

		private bool HasPlace(Room r)
		{
			return !r.Playing && (r.Count < r.Max || r.Taken().Any(i => r.Seats[i].P.IsBot));
		}

		/// <summary>Any room that fits the filter (0 = any) and the player's chips, or a new one.</summary>
		private void QuickJoin(Player p, int mode, int turnTime, int rate)
		{
			if (p.Room != null)
				return;
			Room room = m_rooms.Values.FirstOrDefault(r => r.ServerId == p.ServerId && HasPlace(r) && !r.Private && (mode == 0 || r.Mode == mode)
				&& (turnTime == 0 || r.TurnTime == turnTime) && (rate == 0 || r.Rate == rate) && p.Chip >= r.Rate * 30);
			if (room == null)
			{
				if (rate == 0)
					rate = Items("exchangeRates").Select(j => (int) j).Where(x => x * 30 <= p.Chip).DefaultIfEmpty(0).Max();
				if (rate == 0 || p.Chip < rate * 30)
				{
					p.Conn.Send("recvAlert", "ชิปไม่พอ", "เจ้าต้องมีชิปขั้นต่ำ " + Math.Max(rate, 100) * 30 + " ถึงจะเข้าเล่นได้");
					return;
				}
				room = NewRoom(p, 4, mode == 0 ? 1 : mode, "easy", turnTime == 0 ? m_turnTime : turnTime, rate, null, false, "");
			}
			Enter(p, room);
		}

		private void Join(Player p, string roomId, string password)
		{
			Room room = m_rooms.GetValueOrDefault(roomId ?? "");
			string fault = room == null ? "ไม่พบห้องนี้" : !HasPlace(room) ? "ห้องเต็มแล้ว" : room.Private && room.Password != password ? "รหัสผ่านไม่ถูกต้อง"
				: p.Chip < room.Rate * 30 ? "เจ้าต้องมีชิปขั้นต่ำ " + room.Rate * 30 + " ถึงจะเข้าเล่นได้" : null;
			if (p.Room != null)
				return;
			if (fault != null)
				p.Conn.Send("recvAlert", "เข้าห้องไม่ได้", fault);
			else
				Enter(p, room);
		}

		/// <summary>
		/// Seats the player in an empty seat, or in a bot's, which stands up for him. He gets the room and every
		/// occupant; the others get him; empty seats are filled with bots.
		/// </summary>
		private void Enter(Player p, Room room)
		{
			int i = Enumerable.Range(1, room.Max).FirstOrDefault(k => room.Seats[k] == null);
			if (i == 0)
			{
				i = room.Taken().First(k => room.Seats[k].P.IsBot);
				RemoveSeat(room, i);
			}
			room.Seats[i] = new Seat { P = p };
			if (room.Host == 0 || room.Seats[room.Host] == null || room.Seats[room.Host].Bot)
				room.Host = i;
			p.Room = room;
			p.InLobby = false;
			Log("join " + p.Uid + " (" + p.Name + ") room " + room.Id + " at stake " + room.Rate);
			p.Conn.Send("recvDummyJoin", room.Record());
			p.Conn.Send("recvDummySit", SitArgs(room, i));
			foreach (int k in room.Taken().Where(k => k != i))
			{
				p.Conn.Send("recvDummySit", SitArgs(room, k));
				if (room.Seats[k].Bot)
					p.Conn.Send("recvDummyAITakePlace", room.Seats[k].P.Uid, room.Seats[k].P.Name, k);
			}
			foreach (Player o in room.Humans().Where(o => o != p))
				o.Conn.Send("recvDummySit", SitArgs(room, i));
			for (int k = 1; k <= room.Max; k++)
				if (room.Seats[k] == null)
					AddBot(room, k);
			UpdateKickTimers(room);
			ToLobby(room, "recvLobbyRoomUpdateNumPlayer", room.Id, room.Count, room.Max);
		}

		private void AddBot(Room room, int i)
		{
			int n = m_nextBot++;
			Player bot = new Player { Uid = "bot" + n, Name = "บอท" + n, IsBot = true, Level = 1 + n % 10, AccountType = 3 };
			room.Seats[i] = new Seat { P = bot, Ready = true };
			Broadcast(room, "recvDummySit", SitArgs(room, i));
			Broadcast(room, "recvDummyAITakePlace", bot.Uid, bot.Name, i);
			Broadcast(room, "recvDummyReady", bot.Uid, bot.Name, i, room.AllReady);
		}

		/// <summary>The seat is emptied and everyone at the table told, the one leaving included.</summary>
		private void RemoveSeat(Room room, int i)
		{
			Seat seat = room.Seats[i];
			List<Player> told = room.Humans().ToList();
			room.Seats[i] = null;
			if (room.Host == i)
				room.Host = room.Taken().FirstOrDefault(k => room.Seats[k].Human);
			foreach (Player o in told)
				o.Conn.Send("recvDummyStandup", seat.P.Uid, seat.P.Name, i, room.Host == 0 ? i : room.Host, room.AllReady);
		}

		private void Standup(Player p)
		{
			Room room = p.Room;
			if (room == null)
				return;
			int i = room.SeatOf(p);
			if (room.Playing)
			{
				p.Conn?.Send("recvDummyStandup", p.Uid, p.Name, i, room.Host, false);
				Away(room, i);
				return;
			}
			RemoveSeat(room, i);
			p.Room = null;
			if (!room.Taken().Any(k => !room.Seats[k].P.IsBot))
			{
				m_rooms.Remove(room.Id);
				ToLobby(room, "recvLobbyRoomDelete", room.Id);
				return;
			}
			AddBot(room, i);
			UpdateKickTimers(room);
		}

		private void ChangeSeat(Player p, int target)
		{
			Room room = p.Room;
			if (room == null || room.Playing || target < 1 || target > room.Max)
				return;
			int s = room.SeatOf(p);
			if (target == s || room.Seats[target] != null && !room.Seats[target].P.IsBot)
				return;
			if (room.Seats[target] != null)
				RemoveSeat(room, target);
			room.Seats[target] = room.Seats[s];
			room.Seats[s] = null;
			if (room.Host == s)
				room.Host = target;
			Broadcast(room, "recvDummyChangeSeat", p.Uid, p.AccountType, p.Name, target, s, p.ProfileID);
			AddBot(room, s);
		}

		/// <summary>Before a match a player who isn't ready, and a host whose table is all ready, have a minute.</summary>
		private void UpdateKickTimers(Room room)
		{
			foreach (int i in room.Taken())
			{
				Seat s = room.Seats[i];
				bool due = !room.Playing && s.Human && (i == room.Host ? room.AllReady : !s.Ready);
				// A countdown started for the other role (ready, or start as host) starts again.
				if (s.KickAt != DateTime.MaxValue && (!due || s.KickAsHost != (i == room.Host)))
				{
					s.KickAt = DateTime.MaxValue;
					if (s.Human)
						s.P.Conn.Send("recvStopWaitReadyTimeout");
				}
				if (due && s.KickAt == DateTime.MaxValue)
				{
					s.KickAt = DateTime.Now.AddSeconds(m_kickSeconds);
					s.KickAsHost = i == room.Host;
					s.P.Conn.Send("recvStartWaitReadyTimeout", m_kickSeconds);
				}
			}
		}

		private void Ready(Player p, bool ready)
		{
			Room room = p.Room;
			if (room == null)
				return;
			int i = room.SeatOf(p);
			room.Seats[i].Ready = ready;
			if (room.Playing)
			{
				// The ready each client sends by itself between rounds.
				if (room.BetweenRounds && room.Taken().All(k => room.Seats[k].Ready || !room.Seats[k].Human))
					StartRound(room);
				return;
			}
			if (ready)
				Broadcast(room, "recvDummyReady", p.Uid, p.Name, i, room.AllReady);
			else
				Broadcast(room, "recvDummyUnready", p.Uid, p.Name, i);
			UpdateKickTimers(room);
		}

		// ---------------- the match

		private void StartMatch(Player p)
		{
			Room room = p.Room;
			if (room == null || room.Playing || room.SeatOf(p) != room.Host || !room.AllReady)
				return;
			room.Playing = true;
			room.Round = 0;
			room.NextFirst = room.Host;
			foreach (int i in room.Taken())
			{
				room.Seats[i].Total = 0;
				room.Seats[i].RoundScores.Clear();
			}
			UpdateKickTimers(room);
			PushPlaying(room);
			StartRound(room);
		}

		private void StartRound(Room room)
		{
			room.BetweenRounds = false;
			room.NextRoundAt = DateTime.MaxValue;
			room.Round++;
			room.Deck = Cards.Shuffled(m_random);
			if (m_deal != null)
			{
				room.Deck = room.Deck.Except(m_deal).Concat(Enumerable.Reverse(m_deal)).ToList();
				m_deal = null;
			}
			int n = room.Count;
			int numCard = n == 2 ? 11 : n == 3 ? 9 : 7;
			Dictionary<string, object> hands = new Dictionary<string, object>();
			foreach (int i in room.Taken())
			{
				Seat s = room.Seats[i];
				s.Hand = Take(room.Deck, numCard);
				s.Drawn = s.DidGerd = s.DarkKnock = s.IsGebHua = s.Speto2 = s.SpetoQ = false;
				hands[i.ToString()] = s.Hand.ToList();
			}
			room.Head = Take(room.Deck, 1)[0];
			if (m_deckLeft >= 0)
			{
				room.Deck.RemoveRange(0, Math.Max(0, room.Deck.Count - m_deckLeft));
				m_deckLeft = -1;
			}
			room.Pile = new List<int> { room.Head };
			room.Melds.Clear();
			room.Owner.Clear();
			Broadcast(room, "recvDummyStart", room.Head, room.Deck.Count, numCard, n, hands);
			int first = room.Seats[room.NextFirst] != null ? room.NextFirst : room.Taken().First();
			Ani(room, new List<object> { AniEntry(ANI_NEW_ROUND, room.Round.ToString(), 0) }, () => SetActive(room, first, false));
		}

		private static List<int> Take(List<int> deck, int n)
		{
			List<int> cards = deck.GetRange(deck.Count - n, n);
			deck.RemoveRange(deck.Count - n, n);
			return cards;
		}

		private static Dictionary<string, object> AniEntry(int id, string text, int sitIndex)
		{
			return new Dictionary<string, object> { { "ani_id", id }, { "ani_string", text }, { "ani_int", sitIndex } };
		}

		/// <summary>The next step waits until every player at the table has sent aniDone (or 15 seconds).</summary>
		private void Ani(Room room, List<object> anis, Action after)
		{
			room.AniWait = new HashSet<Player>(room.Humans());
			room.AfterAni = after;
			room.AniEnd = DateTime.Now.AddSeconds(15);
			Broadcast(room, "recvAni", anis);
			if (room.AniWait.Count == 0)
				AniOver(room);
		}

		private void AniOver(Room room)
		{
			Action after = room.AfterAni;
			room.AfterAni = null;
			room.AniWait.Clear();
			room.AniEnd = DateTime.MaxValue;
			after?.Invoke();
		}

		private void AniDone(Player p)
		{
			Room room = p.Room;
			if (room != null && room.AniWait.Remove(p) && room.AniWait.Count == 0)
				AniOver(room);
		}

		private void SetActive(Room room, int i, bool lastTurn)
		{
			room.Active = i;
			room.LastTurn = lastTurn;
			Seat s = room.Seats[i];
			s.Drawn = s.DarkKnock = false;
			room.TurnEnd = DateTime.Now.AddSeconds(room.TurnTime + 1);
			room.BotAt = s.Bot ? DateTime.Now.AddSeconds(1) : DateTime.MaxValue;
			Broadcast(room, "recvSetActivePlayer", i, lastTurn);
		}

		private int Next(Room room, int i)
		{
			List<int> taken = room.Taken().ToList();
			return taken[(taken.IndexOf(i) + 1) % taken.Count];
		}

		/// <summary>A move from the player whose turn it is; any other is ignored.</summary>
		private void Move(Player p, Action<Room, int> move)
		{
			Room room = p.Room;
			if (room == null || !room.Playing || room.Active == 0 || room.AniWait.Count > 0 || room.SeatOf(p) != room.Active)
				return;
			move(room, room.Active);
		}

		private void Jua(Room room, int i)
		{
			Seat s = room.Seats[i];
			if (s.Drawn || room.Deck.Count == 0)
				return;
			int card = Take(room.Deck, 1)[0];
			s.Hand.Add(card);
			s.Drawn = true;
			Broadcast(room, "recvDummyJua", s.P.Uid, s.P.Name, i, card);
		}

		/// <summary>Three or four of a kind, or a run of three or more in one suit.</summary>
		private static bool IsMeld(List<int> cards)
		{
			if (cards.Count < 3 || cards.Distinct().Count() != cards.Count)
				return false;
			if (cards.All(c => Cards.Num(c) == Cards.Num(cards[0])))
				return true;
			List<int> nums = cards.Select(Cards.Num).OrderBy(x => x).ToList();
			int suit = (cards[0] - 1) % 4;
			return cards.All(c => (c - 1) % 4 == suit) && nums.Last() - nums.First() == nums.Count - 1;
		}

		/// <summary>A meld, with the pickup from the discard pile first when a start card is given.</summary>
		private void Gerd(Room room, int i, int start, List<int> meld)
		{
			Seat s = room.Seats[i];
			int from = start == 0 ? -1 : room.Pile.IndexOf(start);
			List<int> taken = from < 0 ? new List<int>() : room.Pile.GetRange(from, room.Pile.Count - from);
			if (start != 0 && (s.Drawn || from < 0 || !meld.Contains(start)) || start == 0 && !s.Drawn || !IsMeld(meld)
				|| !meld.All(c => s.Hand.Contains(c) || taken.Contains(c)) || s.Hand.Count + taken.Count - meld.Count < 1)
				return;
			if (start != 0)
			{
				room.Pile.RemoveRange(from, taken.Count);
				s.Hand.AddRange(taken);
				s.Drawn = true;
				bool hua = start == room.Head;
				Broadcast(room, "recvDummyGeb", s.P.Uid, s.P.Name, i, start, hua);
				if (hua)
				{
					s.IsGebHua = true;
					s.P.GebHua++;
					Broadcast(room, "recvDummySpecialGebHua", s.P.Uid, s.P.Name, i);
				}
			}
			foreach (int c in meld)
			{
				s.Hand.Remove(c);
				room.Owner[c] = i;
			}
			room.Melds.Add(new Meld { Seat = i, Cards = meld.ToList() });
			s.DidGerd = true;
			Broadcast(room, "recvDummyGerd", s.P.Uid, s.P.Name, i, meld);
			if (meld.Contains(Cards.SPETO_2_CLUB))
			{
				s.Speto2 = true;
				Broadcast(room, "recvDummySpecialSpeto2Club", s.P.Uid, s.P.Name, i);
			}
			if (meld.Contains(Cards.SPETO_Q_SPADE))
			{
				s.SpetoQ = true;
				Broadcast(room, "recvDummySpecialSpetoQSpades", s.P.Uid, s.P.Name, i);
			}
		}

		/// <summary>Lays cards off onto a meld on the table.</summary>
		private void Faak(Room room, int i, List<int> target, List<int> added)
		{
			Seat s = room.Seats[i];
			Meld meld = room.Melds.FirstOrDefault(m => target.Count > 0 && m.Cards.Contains(target[0]));
			if (!s.Drawn || meld == null || added.Count == 0 || !added.All(s.Hand.Contains) || s.Hand.Count == added.Count
				|| !IsMeld(meld.Cards.Concat(added).ToList()))
				return;
			foreach (int c in added)
			{
				s.Hand.Remove(c);
				room.Owner[c] = i;
			}
			meld.Cards.AddRange(added);
			Broadcast(room, "recvDummyFaak", s.P.Uid, s.P.Name, i, target, added);
		}

		/// <summary>The discard ends the turn; the last card out ends the round, and so does the last turn.</summary>
		private void Ting(Room room, int i, int card)
		{
			Seat s = room.Seats[i];
			if (!s.Drawn || !s.Hand.Remove(card))
				return;
			room.Pile.Add(card);
			Broadcast(room, "recvDummyTing", s.P.Uid, s.P.Name, i, card);
			if (s.Hand.Count == 0)
				EndRound(room, i);
			else if (room.Deck.Count == 0 && room.LastTurn)
				EndRound(room, 0);
			else
				SetActive(room, Next(room, i), room.Deck.Count == 0);
		}

		/// <summary>A bot's turn, and the move the server plays when a player's time runs out.</summary>
		private void AutoMove(Room room, int i)
		{
			Seat s = room.Seats[i];
			if (room.LastTurn && !s.Drawn)
			{
				EndRound(room, 0);
				return;
			}
			Jua(room, i);
			if (!s.Drawn)
				EndRound(room, 0);
			else if (s.Bot)
			{
				foreach (List<int> set in s.Hand.GroupBy(Cards.Num).Where(g => g.Count() >= 3).Select(g => g.ToList()).ToList())
					if (s.Hand.Count > set.Count)
						Gerd(room, i, 0, set);
				Ting(room, i, s.Hand.OrderBy(c => c == Cards.SPETO_2_CLUB || c == Cards.SPETO_Q_SPADE ? 0 : Cards.Points(c)).Last());
			}
			else
				Ting(room, i, s.Hand.Last());
		}

		private void TickRoom(Room room)
		{
			DateTime now = DateTime.Now;
			if (!room.Playing)
			{
				foreach (int i in room.Taken().ToList())
					if (room.Seats[i] != null && room.Seats[i].Human && now >= room.Seats[i].KickAt)
						Standup(room.Seats[i].P);
				return;
			}
			if (room.AniWait.Count > 0 && now >= room.AniEnd)
				AniOver(room);
			else if (room.BetweenRounds && now >= room.NextRoundAt)
				StartRound(room);
			else if (room.Active > 0 && room.AniWait.Count == 0 && (now >= room.TurnEnd || room.Seats[room.Active].Bot && now >= room.BotAt))
				AutoMove(room, room.Active);
		}

		private void EndRound(Room room, int knocker)
		{
			room.Active = 0;
			room.TurnEnd = room.BotAt = DateTime.MaxValue;
			List<object> anis = new List<object>();
			if (knocker > 0)
			{
				Seat k = room.Seats[knocker];
				anis.Add(AniEntry(ANI_PID_CARD, k.P.Name, knocker));
				anis.Add(AniEntry(k.DarkKnock ? ANI_DARK_KNOCK : ANI_KNOCK, k.P.Name, knocker));
			}
			else
				anis.Add(AniEntry(ANI_OUT_OF_CARD, "", 0));
			Ani(room, anis, () => ScoreRound(room, knocker));
		}

		/// <summary>
		/// Each player scores the cards he put on the table, less those left in his hand, plus 50 for the head
		/// card or each speto melded, and 50 for going out (100 dark).
		/// </summary>
		private void ScoreRound(Room room, int knocker)
		{
			Dictionary<int, int> totals = new Dictionary<int, int>();
			List<Dictionary<string, object>> players = new List<Dictionary<string, object>>();
			foreach (int i in room.Taken())
			{
				Seat s = room.Seats[i];
				List<int> placed = room.Owner.Where(kv => kv.Value == i).Select(kv => kv.Key).ToList();
				int onTable = placed.Sum(Cards.Points), onHand = -s.Hand.Sum(Cards.Points);
				int special = (s.IsGebHua ? 50 : 0) + (s.Speto2 ? 50 : 0) + (s.SpetoQ ? 50 : 0) + (i == knocker ? (s.DarkKnock ? 100 : 50) : 0);
				totals[i] = onTable + onHand + special;
				players.Add(new Dictionary<string, object> {
					{ "uid", s.P.Uid }, { "accountTypeID", s.P.AccountType }, { "name", s.P.Name }, { "profileID", s.P.ProfileID }, { "sitIndex", i },
					{ "isWin", false }, { "isKnock", i == knocker && !s.DarkKnock }, { "isColorKnock", false }, { "isDarkKnock", i == knocker && s.DarkKnock },
					{ "isDarkColorKnock", false }, { "isPidTuaFaak", false }, { "isPidSpeto", false }, { "isGebHua", s.IsGebHua }, { "isDark", false },
					{ "isTingNgo", false }, { "numFaakedSpeto", 0 }, { "numTingPeeSpeto", 0 }, { "numTingTem", 0 }, { "numTingPeeHua", 0 },
					{ "numTingDummy", 0 }, { "scoreGerdLongFaak", onTable }, { "scoreOnHand", onHand }, { "scoreSpecial", special },
					{ "scoreMultiplier", 1 }, { "scoreTotal", totals[i] }, { "gerdCardList", placed }, { "handCardList", s.Hand.ToList() } });
				s.Total += totals[i];
				s.RoundScores.Add(totals[i]);
				if (i == knocker)
				{
					if (s.DarkKnock)
						s.P.DarkKnock++;
					else
						s.P.Knock++;
				}
			}
			int winner = knocker > 0 ? knocker : totals.OrderByDescending(kv => kv.Value).First().Key;
			players.First(d => (int) d["sitIndex"] == winner)["isWin"] = true;
			room.NextFirst = winner;
			int goal = room.Mode == 2 ? 250 : 500;
			bool over = room.Mode == 1 || room.Taken().Any(i => room.Seats[i].Total >= goal) || room.Round >= (room.Mode == 2 ? 5 : 10);
			Broadcast(room, "recvDummyRoundScore", room.Round, players, !over);

			foreach (int i in room.Taken().Where(k => !room.Seats[k].P.IsBot))
			{
				Seat s = room.Seats[i];
				Player p = s.P;
				if (p.CampaignRegistered)
				{
					p.CampaignPoint += Math.Max(0, totals[i]);
					p.CampaignPlays++;
				}
				int xp = i == winner ? 20 : 10;
				p.Xp += xp;
				if (s.Human)
					p.Conn.Send("recvGiveXP", p.Uid, p.Name, i, xp);
				while (p.Xp >= Player.RequireXp(p.Level))
				{
					p.Xp -= Player.RequireXp(p.Level);
					p.Level++;
					int reward = p.Level * 500;
					p.AddChip(reward);
					Broadcast(room, "recvLevelUp", p.Uid, p.Name, i, p.Level, p.Xp, Player.RequireXp(p.Level), reward);
				}
			}
			if (over)
				EndMatch(room);
			else if (!room.Humans().Any())
				EndWithNoPlayer(room);
			else
			{
				room.BetweenRounds = true;
				room.NextRoundAt = DateTime.Now.AddSeconds(30);
				foreach (int i in room.Taken())
					room.Seats[i].Ready = room.Seats[i].Bot;
			}
		}

		/// <summary>Each loser pays ten times the stake, the winner takes it all; then the table is cleared.</summary>
		private void EndMatch(Room room)
		{
			List<int> ranked = room.Taken().OrderByDescending(i => room.Seats[i].Total).ToList();
			Dictionary<int, int> gain = new Dictionary<int, int>();
			foreach (int i in ranked.Skip(1))
			{
				Player p = room.Seats[i].P;
				gain[i] = -(p.IsBot ? room.Rate * 10 : Math.Min(room.Rate * 10, p.Chip));
			}
			gain[ranked[0]] = -gain.Values.Sum();
			List<Dictionary<string, object>> players = ranked.Select(i => new Dictionary<string, object> {
				{ "uid", room.Seats[i].P.Uid }, { "name", room.Seats[i].P.Name }, { "accountTypeID", room.Seats[i].P.AccountType },
				{ "guestProfileID", room.Seats[i].P.ProfileID }, { "rank", ranked.IndexOf(i) + 1 }, { "total_score", room.Seats[i].Total },
				{ "round_scores", room.Seats[i].RoundScores.ToList() }, { "chip_gain", gain[i] } }).ToList();
			Dictionary<string, object> data = new Dictionary<string, object> { { "num_round", room.Round }, { "exchange_rate", room.Rate }, { "players", players } };
			Broadcast(room, "recvDummyAllScore", data);
			foreach (int i in ranked.Where(k => !room.Seats[k].P.IsBot))
			{
				Seat s = room.Seats[i];
				s.P.PlayCount++;
				if (s.Away)
				{
					// Told at the next login (or now, away from any table); the chips count when he says OK.
					s.P.EndGameId = m_nextEndGame++;
					s.P.EndGameChip = gain[i];
					if (s.P.Online && s.P.Room == null)
						s.P.Conn.Send("recvDialogReconnectEndGame", s.P.EndGameId, gain[i]);
				}
				else
				{
					s.P.AddChip(gain[i]);
					s.P.Room = null;
				}
			}
			room.Playing = false;
			m_rooms.Remove(room.Id);
			ToLobby(room, "recvLobbyRoomDelete", room.Id);
			PushPlaying(room);
		}

		/// <summary>
		/// No player is left at the table for the next round: the match ends with no result, and each
		/// who left it is told at his next login (or now, away from any table).
		/// </summary>
		private void EndWithNoPlayer(Room room)
		{
			foreach (int i in room.Taken().Where(k => room.Seats[k].Away))
			{
				Player p = room.Seats[i].P;
				p.MokaId = m_nextEndGame++;
				if (p.Online && p.Room == null)
					p.Conn.Send("recvDialogReconnectMoka", p.MokaId);
			}
			room.Playing = false;
			m_rooms.Remove(room.Id);
			ToLobby(room, "recvLobbyRoomDelete", room.Id);
			PushPlaying(room);
		}

		// ---------------- leaving and coming back

		/// <summary>A player who leaves a running match: a bot plays his seat until he comes back.</summary>
		private void Away(Room room, int i)
		{
			Seat s = room.Seats[i];
			s.Away = true;
			s.P.Room = null;
			Broadcast(room, "recvDummyAITakePlace", s.P.Uid, s.P.Name, i);
			if (room.Active == i)
				room.BotAt = DateTime.Now.AddSeconds(1);
			if (room.AniWait.Remove(s.P) && room.AniWait.Count == 0)
				AniOver(room);
		}

		/// <summary>At login, a player whose seat a bot keeps in a running turn is taken back to the table.</summary>
		private void Reconnect(Player p)
		{
			Room room = m_rooms.Values.FirstOrDefault(r => r.Playing && r.Active > 0 && r.Taken().Any(i => r.Seats[i].P == p && r.Seats[i].Away));
			if (room == null)
				return;
			int me = room.SeatOf(p);
			room.Seats[me].Away = false;
			p.Room = room;
			List<object> players = new List<object>();
			foreach (int i in room.Taken())
			{
				Seat s = room.Seats[i];
				players.Add(new Dictionary<string, object> {
					{ "uid", s.P.Uid }, { "name", s.P.Name }, { "sitIndex", i }, { "isHost", i == room.Host }, { "accountTypeID", s.P.AccountType },
					{ "level", s.P.Level }, { "playCount", s.P.PlayCount }, { "disconnectCount", s.P.DisconnectCount }, { "isVIP", false },
					{ "isPlayedAlphaTest", false }, { "guestProfileID", s.P.ProfileID }, { "cardOnHand", s.Hand.ToList() }, { "isGebHua", s.IsGebHua },
					{ "isGerd2Speto", s.Speto2 }, { "isGerdQSpeto", s.SpetoQ }, { "isBot", s.Bot }, { "scoreSumAllRound", s.Total } });
			}
			Dictionary<string, object> areas = new Dictionary<string, object>();
			foreach (IGrouping<int, Meld> g in room.Melds.GroupBy(m => m.Seat))
				areas[g.Key.ToString()] = g.Select(m => (object) m.Cards.ToList()).ToList();
			List<object> owners = room.Owner.Select(kv => (object) new object[] { kv.Key, room.Seats[kv.Value].P.Name }).ToList();
			Seat mine = room.Seats[me];
			int state = room.Active != me ? 2 : mine.Drawn ? 4 : 3;
			// The bot keeps playing a turn that is his until the table is his again.
			if (room.Active == me)
			{
				room.BotAt = DateTime.MaxValue;
				room.TurnEnd = DateTime.Now.AddSeconds(room.TurnTime + 1);
			}
			p.Conn.Send("recvReconnectRoomState", room.Record(), players, room.Pile.ToList(), room.Deck.Count, areas, owners,
				room.Active, TimeLeft(room), room.LastTurn, state, mine.DidGerd);
			foreach (Player o in room.Humans().Where(o => o != p))
				o.Conn.Send("recvAnotherUserReconnected", me);
		}

		private static int TimeLeft(Room room)
		{
			return Math.Max(0, (int) (room.TurnEnd - DateTime.Now).TotalSeconds);
		}

		private void TurnData(Player p)
		{
			Room room = p.Room;
			if (room != null && room.Active > 0)
				p.Conn.Send("recvDummyResponseGameTurnData", room.Active, TimeLeft(room), room.LastTurn);
		}
	}
}

/*
 * Holds one game room's settings and acts as an observable subject. Each assignment to isPlaying
 * notifies every registered observer synchronously, in registration order. status is computed from
 * isPlaying and the player counts rather than stored. The minimum chip amount scales with the
 * exchange rate.
 */
using System.Collections.Generic;
using ZalsaVia.Patterns;

namespace fenrarix.dummy {
	public class DummyRoom : IDGTSubject {
		/// <summary>
		/// The values the status getter returns.
		/// </summary>
		public const string STATUS_AVAILABLE = "available";
		public const string STATUS_FULL = "full";
		public const string STATUS_PLAYING = "playing";

		/// <summary>
		/// Stored through roomPrivacy; nothing here reads it.
		/// </summary>
		public const int ROOM_PRIVACY_PUBLIC = 1;
		public const int ROOM_PRIVACY_PRIVATE = 2;

		public const int GAME_MODE_ONE_ROUND = 1;
		public const int GAME_MODE_250P = 2;
		public const int GAME_MODE_500P = 3;

		/// <summary>
		/// Set only through id, so it stays null until assigned.
		/// </summary>
		private string m_id;
		private string m_roomID;
		private string m_roomName;

		private int m_gameMode;
		private string m_gameDifficalty;

		private int m_exchangeRate;
		private int m_maxNumPlayer;
		private int m_currentNumPlayer;
		private int m_turnTime;

		private bool m_isPlaying;
		private bool m_isNoLeaver;

		private int m_roomPrivacy;

		/// <summary>
		/// Starts with currentNumPlayer at 0, isPlaying and isNoLeaver false, and roomPrivacy 0,
		/// which matches neither privacy constant.
		/// </summary>
		public DummyRoom(string roomID = "", string roomName = "", int gameMode = GAME_MODE_ONE_ROUND,
		                 string gameDifficalty = "easy", int exchangeRate = 100,
		                 int maxNumPlayer = 4, int turnTime = 20) {
			m_roomID = roomID;
			m_roomName = roomName;

			m_gameMode = gameMode;
			m_gameDifficalty = gameDifficalty;

			m_exchangeRate = exchangeRate;
			m_maxNumPlayer = maxNumPlayer;
			m_currentNumPlayer = 0;
			m_turnTime = turnTime;
		}

		public string id { 
			get { return m_id; } 
			set { m_id = value; } 
		}

		public string roomID { 
			get { return m_roomID; } 
			set { m_roomID = value; } 
		}

		public string roomName { 
			get { return m_roomName; } 
			set { m_roomName = value; } 
		}

		public int gameMode { 
			get { return m_gameMode; } 
			set { m_gameMode = value; } 
		}

		public string gameDifficalty { 
			get { return m_gameDifficalty; } 
			set { m_gameDifficalty = value; } 
		}

		public int exchangeRate { 
			get { return m_exchangeRate; } 
			set { m_exchangeRate = value; } 
		}

		public int maxNumPlayer { 
			get { return m_maxNumPlayer; } 
			set { m_maxNumPlayer = value; } 
		}

		public int currentNumPlayer { 
			get { return m_currentNumPlayer; } 
			set { m_currentNumPlayer = value; } 
		}

		public int turnTime { 
			get { return m_turnTime; } 
			set { m_turnTime = value; } 
		}

		public bool isPlaying { 
			get { return m_isPlaying; } 
			// Notifies even when the new value equals the old one.
			set {
				m_isPlaying = value;
				// 상태가 변경될때마다 갱신해야하므로 여러 군데에서
				// isPlaying을 체크해야하는 번거로움을 피할 수 있다.
				notifyObservers();
			}
		}

		public string status {
			// Playing takes precedence over full. Full requires the current count to equal the
			// maximum exactly; with a maximum of 4, a count of 4 is full and any other count is
			// available.
			get {
				if (m_isPlaying) {
					return STATUS_PLAYING;
				} else if (m_currentNumPlayer == m_maxNumPlayer) {
					return STATUS_FULL;
				} else {
					return STATUS_AVAILABLE;
				}
			}
		}

		public bool isNoLeaver { 
			get { return m_isNoLeaver; } 
			set { m_isNoLeaver = value; } 
		}

		public int roomPrivacy { 
			get { return m_roomPrivacy; } 
			set { m_roomPrivacy = value; } 
		}

		/// <summary>
		/// Same defaults and arguments as the constructor.
		/// </summary>
		public static DummyRoom createDummyRoom(string roomID = "", string roomName = "", int gameMode = GAME_MODE_ONE_ROUND,
		                                        string gameDifficalty = "easy", int exchangeRate = 100,
		                                        int maxNumPlayer = 4, int turnTime = 20) {
			return new DummyRoom(roomID, roomName, gameMode, gameDifficalty, exchangeRate, maxNumPlayer, turnTime);
		}

		public int getMinChip() {
			// The minimum is exchangeRate times Game.MINIMUM_CHIP_MULTIPLIER, so the default rate
			// of 100 gives 100 times that multiplier.
			return m_exchangeRate * Game.MINIMUM_CHIP_MULTIPLIER;
		}

		public bool verifyMinChip(int chip) {
			// Inclusive: a chip count exactly equal to the minimum passes.
			return chip >= getMinChip();
		}

		/// <summary>
		/// Duplicates are allowed. An observer added twice is notified twice, and each
		/// removeObserver call drops only its first occurrence.
		/// </summary>
		private List<ZalsaVia.Patterns.IDGTObserver> m_vObserver = new List<ZalsaVia.Patterns.IDGTObserver>();

		public void addObserver(ZalsaVia.Patterns.IDGTObserver o) {
			m_vObserver.Add(o);
		}

		public void removeObserver(ZalsaVia.Patterns.IDGTObserver o) {
			m_vObserver.Remove(o);
		}

		public void notifyObservers() {
			// An observer that adds or removes observers inside notify changes this list during
			// enumeration, and List then throws InvalidOperationException.
			foreach (ZalsaVia.Patterns.IDGTObserver o in m_vObserver) {
				o.notify(this);
			}
		}
	}
}

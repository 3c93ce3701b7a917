/*
 * Plain data holder for one player: identity, seat, end-of-turn result flags, score counters and
 * the final gerd and hand card lists. Every member is an auto-property with no logic, so values
 * are whatever the caller assigns.
 */
using fenrarix.dummy.card;

namespace fenrarix.dummy {
	public class DummyPlayer {
		/// <summary>
		/// Leaves every property at its default: null strings and card lists, false flags, zero
		/// counts and the zero value of GameAccountTypeID.
		/// </summary>
		public DummyPlayer() {}

		public string uid { get; set; }
		public GameAccountTypeID accountTypeID { get; set; }

		public string name { get; set; }
		public string profileID { get; set; }

		public int sitIndex { get; set; }

		// 턴 결과 컨디션
		public bool isWin { get; set; }
		public bool isKnock { get; set; }
		public bool isColorKnock { get; set; }
		public bool isDarkKnock { get; set; }
		public bool isDarkColorKnock { get; set; }
		public bool isPidTuaFaak { get; set; }
		public bool isPidSpeto { get; set; }
		public bool isGebHua { get; set; }
		public bool isDark { get; set; }
		public bool isTingNgo { get; set; }

		// 스코어 계산
		public int numFaakedSpeto { get; set; }
		public int numTingPeeSpeto { get; set; }
		public int numTingTem { get; set; }
		public int numTingPeeHua { get; set; }
		public int numTingDummy { get; set; }

		public int scoreGerdLongFaak { get; set; }
		public int scoreOnHand { get; set; }
		public int scoreSpecial { get; set; }
		public int scoreMultiplier { get; set; }
		public int scoreTotal { get; set; }

		// Result Gerd
		public DummyCardList gerdCardList { get; set; }
		public DummyCardList handCardList { get; set; }
	}
}

namespace fenrarix.dummy.util
{
	/// <summary>
	/// Counts the games in which the player won chips; every fifth one asks for a store rating.
	/// </summary>
	public class DummyRateData
	{
		private const int NUM_GAME_GET_CHIP_TO_RATE = 5;

		private static readonly DummyRateData _Instance = new DummyRateData();

		private bool m_getChip = false;
		private int m_numGameGetChip = 0;

		public static DummyRateData Instance
		{
			get { return _Instance; }
		}

		/// <summary>
		/// Set when a game's score gave the player chips, until the lobby counts it.
		/// </summary>
		public bool getChip
		{
			get { return m_getChip; }
			set { m_getChip = value; }
		}

		/// <summary>
		/// Counts the chip win and clears getChip. FENRARIXRateController itself skips players who
		/// already rated this version.
		/// </summary>
		public void checkReceiveChipInFiveGame()
		{
			m_getChip = false;
			m_numGameGetChip++;
			if (m_numGameGetChip >= NUM_GAME_GET_CHIP_TO_RATE)
			{
				m_numGameGetChip = 0;
				FENRARIXRateController.Instance.promptRatePopup();
			}
		}
	}
}

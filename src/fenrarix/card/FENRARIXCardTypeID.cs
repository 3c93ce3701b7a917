namespace fenrarix.card {
	/// <summary>
	/// How a card display behaves: face down, face up, in the hand, on the table pile to pick up,
	/// in a meld, or offered to lay off.
	/// </summary>
	public enum FENRARIXCardTypeID {
		BACK_CARD,
		FRONT_CARD,
		HAND_CARD,
		GEB_CARD,
		GERD_CARD,
		FAAK_CARD
	}
}

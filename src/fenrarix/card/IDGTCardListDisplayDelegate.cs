using UnityEngine;

namespace fenrarix.card {
	/// <summary>
	/// Gives a card display its sprites.
	/// </summary>
	public interface IDGTCardListDisplayDelegate {
		Sprite getBackCardObject ();
		Sprite getCardObjectByValue (int cardValue);
	}
}

using UnityEngine;
using fenrarix.card;

namespace ZalsaVia.card {
	/// <summary>
	/// A click on a card in the player's hand raises or lowers it; the raised cards are the
	/// selection the table actions send, and a selection brings up the table's action console.
	/// </summary>
	public class FENRARIXCardOnHandEvent : MonoBehaviour {

		public void OnMouseUpAsButton () {
			if (FENRARIXRaycastController.IsRaycastEnable (gameObject)) {
				GetComponent<FENRARIXCardDisplay> ().clickCard ();
				DummyTableScene.GetInstance ().showDummyActionButtonAll ();
			}
		}
	}
}

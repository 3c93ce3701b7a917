using UnityEngine;

namespace ZalsaVia.card {
	/// <summary>
	/// A click on a card's collider calls the listener with this event, the way FENRARIXButton
	/// does.
	/// </summary>
	public class FENRARIXCardClickEvent : MonoBehaviour {

		private FENRARIXSelector m_listener;

		public void AddEventListener (object target, string methodName) {
			m_listener = new FENRARIXSelector (target, methodName);
		}

		public void OnMouseUpAsButton () {
			if (m_listener != null && FENRARIXRaycastController.IsRaycastEnable (gameObject)) {
				m_listener.performSelector (this);
			}
		}
	}
}

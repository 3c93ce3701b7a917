using UnityEngine;

namespace ZalsaVia.Button {
	/// <summary>
	/// Toggle or radio button. A click flips the state before the listener runs, so the handler
	/// reads the state after the click.
	/// </summary>
	public class FENRARIXButtonActive : FENRARIXButton {

		public Sprite ActiveButtonSprite;

		private bool m_isActive;

		public void SetIsActive (bool isActive) {
			m_isActive = isActive;
			ShowSprite ();
		}

		public bool IsActive () {
			return m_isActive;
		}

		protected override Sprite GetSprite () {
			return m_isActive ? ActiveButtonSprite : m_normalSprite;
		}

		protected override void OnClick () {
			SetIsActive (!m_isActive);
			base.OnClick ();
		}
	}
}

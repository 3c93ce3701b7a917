using UnityEngine;

namespace ZalsaVia.Button {
	/// <summary>
	/// Table action button with a normal, an active and a disabled look. While disabled it ignores
	/// clicks.
	/// </summary>
	public class FENRARIXButtonActiveDisable : FENRARIXButtonActive {

		public Sprite DisableButtonSprite;

		private bool m_isDisable;

		public void SetIsDisable (bool isDisable) {
			m_isDisable = isDisable;
			ShowSprite ();
		}

		protected override Sprite GetSprite () {
			return m_isDisable ? DisableButtonSprite : base.GetSprite ();
		}

		protected override void OnClick () {
			if (!m_isDisable) {
				base.OnClick ();
			}
		}
	}
}

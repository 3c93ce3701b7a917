using UnityEngine;

namespace ZalsaVia.Button {
	/// <summary>
	/// Sprite button. It shows the pressed sprite while held and, on a click that the raycast
	/// controller lets through, calls the listener with the button.
	/// </summary>
	public class FENRARIXButton : MonoBehaviour {

		public Sprite MouseDownButtonSpite;

		protected Sprite m_normalSprite;
		protected SpriteRenderer m_spriteRenderer;
		private FENRARIXSelector m_listener;

		public virtual void Awake () {
			m_spriteRenderer = GetComponent<SpriteRenderer> ();
			if (m_spriteRenderer != null) {
				m_normalSprite = m_spriteRenderer.sprite;
			}
		}

		/// <summary>
		/// The handler target.methodName takes the button, or nothing; it may be private. A later
		/// call replaces the listener.
		/// </summary>
		public void AddEventListener (object target, string methodName) {
			m_listener = new FENRARIXSelector (target, methodName);
		}

		public void SetNormalSprite (Sprite sprite) {
			m_normalSprite = sprite;
			ShowSprite ();
		}

		/// <summary>
		/// The sprite the button shows when not held.
		/// </summary>
		protected virtual Sprite GetSprite () {
			return m_normalSprite;
		}

		protected void ShowSprite () {
			if (m_spriteRenderer != null) {
				m_spriteRenderer.sprite = GetSprite ();
			}
		}

		public void OnMouseDown () {
			if (m_spriteRenderer != null && MouseDownButtonSpite != null && FENRARIXRaycastController.IsRaycastEnable (gameObject)) {
				m_spriteRenderer.sprite = MouseDownButtonSpite;
			}
		}

		public void OnMouseUp () {
			ShowSprite ();
		}

		/// <summary>
		/// Unity sends it when the press and the release were both on this collider.
		/// </summary>
		public void OnMouseUpAsButton () {
			if (FENRARIXRaycastController.IsRaycastEnable (gameObject)) {
				OnClick ();
			}
		}

		protected virtual void OnClick () {
			if (m_listener != null) {
				m_listener.performSelector (this);
			}
		}
	}
}

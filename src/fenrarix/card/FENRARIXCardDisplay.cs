/*
 * Shows one card as a sprite and moves it up or down for selection. init must run first: it stores
 * the delegate, card, selectability and type, sets CLICK_POSITION by type, then picks the sprite.
 * pinCard raises the object by CLICK_POSITION and the unpin methods lower it by the same amount.
 * m_bSelected keeps the unpin methods from lowering a card that is not raised.
 */
using UnityEngine;
using fenrarix;

namespace fenrarix.card
{
	public class FENRARIXCardDisplay : MonoBehaviour {
		/// <summary>
		/// Selection lift in world units; init sets 50 for hand cards and 20 for GEB cards and
		/// leaves the inspector value for other types.
		/// </summary>
		public float CLICK_POSITION;
		
		// display
		protected FENRARIXCard m_card;
		protected bool m_bSelectable;
		protected bool m_bSelected;
		protected FENRARIXCardTypeID m_cardTypeID;
		protected IDGTCardListDisplayDelegate m_delegate;
		
		public SpriteRenderer m_renderer;

		public FENRARIXCard card {
			get {
				return m_card;
			}
		}

		public bool bSelected {
			get {
				return m_bSelected;
			}
		}
		
		public void init(IDGTCardListDisplayDelegate m_delegate, FENRARIXCard card) {
			// Shorthand for a non-selectable front card.
			init(m_delegate, card, false, FENRARIXCardTypeID.FRONT_CARD);
		}
		
		public void init(IDGTCardListDisplayDelegate m_delegate, FENRARIXCard card, bool bSelectable, FENRARIXCardTypeID cardTypeID) {
			this.m_delegate = m_delegate;
			this.m_card = card;
			this.m_bSelectable = bSelectable;
			this.m_cardTypeID = cardTypeID;
			this.m_bSelected = false;

			if (m_cardTypeID == FENRARIXCardTypeID.HAND_CARD) {
				CLICK_POSITION = 50f;
			} else if (m_cardTypeID == FENRARIXCardTypeID.GEB_CARD) {
				CLICK_POSITION = 20f;
			}

			this.initDisplay();
			this.initEvent();
		}
		
		public void clickCard() {
			// Deselecting here uses the variant without the getMyCardListMockupForGeb check, so a
			// click can lower any selected card.
			if (this.m_bSelected) {
				this.unpinCardHangAtRollOverPosition();
			}
			else {
				this.pinCard();
			}
		}
		
		public void startAnimateGoDown() {
		}
		
		public void startAnimateGoUp() {
		}
		
		public void pinCard() {
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + CLICK_POSITION, this.transform.position.z);
			this.m_bSelected = true;
		}
		
		public void unpinCard() {
			if (this.m_bSelected == false) {
				return;
			}
			// The first card of the list from getMyCardListMockupForGeb stays raised; the check
			// compares card references.
			FENRARIXCardList cardListMockupForGeb = DummyTableScene.GetInstance().getMyCardListMockupForGeb();
			if (cardListMockupForGeb != null) {
				if (this.m_card == cardListMockupForGeb.getCardAt(0)) {
					return;
				}
			}
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - CLICK_POSITION, this.transform.position.z);
			this.m_bSelected = false;
		}

		public void unpinCardHangAtRollOverPosition() {
			if (this.m_bSelected == false) {
				return;
			}
			
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - CLICK_POSITION, this.transform.position.z);
			this.m_bSelected = false;
		}
		
		void Awake() {
			
		}
		
		void Start () {
			
		}
		
		void Update () {
			
		}
		
		private void initEvent() {
			if (m_bSelectable) {					
			}
		}
		
		protected void initDisplay() {
			if (m_cardTypeID == FENRARIXCardTypeID.BACK_CARD) {
			if (m_renderer != null) {
					m_renderer.sprite = m_delegate.getBackCardObject();
					m_renderer.sortingLayerName = "ui";
				}
			}
			else {
			if (m_renderer != null) {
					m_renderer.sprite = m_delegate.getCardObjectByValue(this.m_card.mValue);

					Color color = (this.card as dummy.card.DummyCard).getCardColor();
					// A fully transparent color means no tint, leaving the renderer's current
					// color.
					if (color.a != 0) {
						m_renderer.color = color;
					}
				}
			}
		}
	}
}

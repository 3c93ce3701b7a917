/*
 * Builds one Unity GameObject per card of a FENRARIXCardList under gameParent, lays them out, and
 * rebuilds them whenever that list notifies its observers. init must run first, since it stores
 * the layout settings and creates m_cardDisplays. displayForCardList then attaches a list and
 * registers this object as its observer. It starts updateDisplay, which instantiates a prefab per
 * card, sets up colliders and sorting for the card type, and ends with arrangeCardMCs. Spring mode
 * keeps one row and squeezes the spacing, while row mode wraps every m_numCardFix cards.
 * switchCardList and notify both rebuild by running clearDisplay and then updateDisplay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace fenrarix.card {
	public class FENRARIXCardListDisplay : MonoBehaviour, ZalsaVia.Patterns.IDGTObserver {
		/// <summary>
		/// Layout modes read by arrangeCardMCs. Spring keeps every card on one row and narrows the
		/// step once there are more than m_numCardFix cards. Row starts a new row every
		/// m_numCardFix cards.
		/// </summary>
		public const int MODE_SPRING = 1;
		public const int MODE_ROW = 2;

		/// <summary>
		/// The vertical modes are read only in row mode. Horizontal center shifts the layout left
		/// by half its width, and left mode starts at startCardX.
		/// </summary>
		public const int DISTRIBUTE_VERTICAL_MODE_CENTER = 1;
		public const int DISTRIBUTE_VERTICAL_MODE_TOP_LEFT = 2;
		public const int DISTRIBUTE_HORIZONTAL_MODE_CENTER = 1;
		public const int DISTRIBUTE_HORIZONTAL_MODE_LEFT = 2;

		protected FENRARIXCardList m_cardList;
		protected List<GameObject> m_cardDisplays;
		protected IDGTCardListDisplayDelegate m_delegate;
		protected int m_mode;
		/// <summary>
		/// Cards per row in row mode, and the count above which spring mode compresses the spacing.
		/// </summary>
		protected int m_numCardFix;
		/// <summary>
		/// Row count left by the last row-mode layout; arrangeCardMCs resets it to 1 before each
		/// layout.
		/// </summary>
		protected int m_numRow;
		protected float m_cardGapWidth;

		protected float m_cardSizeWidth;
		protected float m_cardSizeHeight;
		protected float m_cardGapHeight;

		protected int m_distributeVerticalMode;
		protected int m_distributeHorizontalMode;

		protected FENRARIXCardTypeID m_cardTypeID;
		/// <summary>
		/// Cached by arrangeCardMCs: the drawn card width, the width of a full m_numCardFix spread,
		/// and the left shift used for centering.
		/// </summary>
		protected float m_cardWidth;
		protected float m_maxWidth;
		protected float m_offsetStartX;

		public float startCardX { get; set; }
		public float startCardY { get; set; }
		public GameObject gameParent { get; set; }
		public FENRARIXCardList cardList { get { return m_cardList; } }
		public List<GameObject> cardDisplays { get { return m_cardDisplays; } }

		/// <summary>
		/// When arguments are not given, the defaults are 4 cards, gap 10, scale 21 by 30, spring
		/// mode, row gap 55, vertical center and horizontal left. Every overload forwards to the
		/// full one.
		/// </summary>
		public void init(IDGTCardListDisplayDelegate m_delegate) {
			init(m_delegate, 4, 10, 21, 30, MODE_SPRING, 55f);
		}

		public void init(IDGTCardListDisplayDelegate m_delegate, int numCardFix) {
			init(m_delegate, numCardFix, 10, 21, 30, MODE_SPRING, 55f);
		}

		public void init(IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth) {
			init(m_delegate, numCardFix, cardGapWidth, 21, 30, MODE_SPRING, 55f);
		}

		public void init(IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth, float cardSizeWidth) {
			init(m_delegate, numCardFix, cardGapWidth, cardSizeWidth, 30, MODE_SPRING, 55f);
		}

		public void init(IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth, float cardSizeWidth, float cardSizeHeight) {
			init(m_delegate, numCardFix, cardGapWidth, cardSizeWidth, cardSizeHeight, MODE_SPRING, 55f);
		}

		public void init(IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth, float cardSizeWidth, float cardSizeHeight, int mode) {
			init(m_delegate, numCardFix, cardGapWidth, cardSizeWidth, cardSizeHeight, mode, 55f);
		}

		public void init(IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth, float cardSizeWidth, float cardSizeHeight, int mode, float cardGapHeight) {
			init(m_delegate, numCardFix, cardGapWidth, cardSizeWidth, cardSizeHeight, mode, cardGapHeight, DISTRIBUTE_VERTICAL_MODE_CENTER);
		}

		public void init(IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth, float cardSizeWidth, float cardSizeHeight, int mode, float cardGapHeight, int distributeVerticalMode) {
			init(m_delegate, numCardFix, cardGapWidth, cardSizeWidth, cardSizeHeight, mode, cardGapHeight, distributeVerticalMode, DISTRIBUTE_HORIZONTAL_MODE_LEFT);
		}

		/// <summary>
		/// Must run before displayForCardList, because updateDisplay adds to m_cardDisplays, which
		/// is created here. The parameter shadows the field, which is why the assignment uses this.
		/// </summary>
		public void init(IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth, float cardSizeWidth, float cardSizeHeight, int mode, float cardGapHeight, int distributeVerticalMode, int distributeHorizontalMode) {
			this.m_delegate = m_delegate;
			m_cardDisplays = new List<GameObject>();

			m_mode = mode;
			m_numCardFix = numCardFix;
			m_numRow = 1;
			m_cardGapWidth = cardGapWidth;
			m_cardSizeWidth = cardSizeWidth;
			m_cardSizeHeight = cardSizeHeight;
			m_cardGapHeight = cardGapHeight;
			m_distributeVerticalMode = distributeVerticalMode;
			m_distributeHorizontalMode = distributeHorizontalMode;
		}

		/// <summary>
		/// Collects the cards whose display is selected, in display order. Returns null rather than
		/// an empty list when nothing is selected.
		/// </summary>
		public virtual FENRARIXCardList getSelectedCardList() {
			FENRARIXCardList selectedCardList = null;
			foreach (GameObject cardDisplay in m_cardDisplays) {
				FENRARIXCardDisplay cardDisplayScript = cardDisplay.GetComponent<FENRARIXCardDisplay>();

				if (cardDisplayScript.bSelected) {
					if (selectedCardList == null) {
						selectedCardList = new FENRARIXCardList();
					}

					selectedCardList.addCard(cardDisplayScript.card);
				}
			}

			return selectedCardList;
		}

		/// <summary>
		/// Passing the list already shown does nothing, not even updating the type ID; changes
		/// inside that list arrive through notify instead.
		/// </summary>
		public void displayForCardList(FENRARIXCardList cardList, FENRARIXCardTypeID cardTypeID) {
			if (cardList == null) {
				DummyAnalytic.UserError("FENRARIXCardListDisplay", "displayForCardList");
				throw new ArgumentException("cardList cannot be null.");
			}

			if (m_cardList != cardList) {
				// Runs while the old list is still set, so its card objects are destroyed and this
				// object stops observing it.
				clearCardList();

				m_cardList = cardList;
				m_cardList.addObserver(this);

				m_cardTypeID = cardTypeID;

				StartCoroutine(updateDisplay());
			}
		}

		/// <summary>
		/// Moves the card at startIndex to endIndex and shifts the cards between them. For example,
		/// [A,B,C,D] with 3 to 1 gives [A,D,B,C], and 0 to 2 gives [B,C,A,D]. Equal indices leave
		/// the list unchanged.
		/// </summary>
		public void switchCardList(int startIndex, int endIndex) {
			if (startIndex > endIndex) {
				FENRARIXCard movedCard = cardList.cards[startIndex];
				int i;
				for (i = startIndex - 1; i >= endIndex; i--) {
					cardList.cards[i + 1] = cardList.cards[i];
				}
				cardList.cards[i + 1] = movedCard;
			}
			else {
				FENRARIXCard movedCard = cardList.cards[startIndex];
				int i;
				for (i = startIndex + 1; i <= endIndex; i++) {
					cardList.cards[i - 1] = cardList.cards[i];
				}
				cardList.cards[i - 1] = movedCard;
			}

			// Neither coroutine yields before its end, so StartCoroutine runs each one to
			// completion at once, and the old objects are cleared before the new ones are built.
			StartCoroutine(clearDisplay());
			StartCoroutine(updateDisplay());
		}

		public void clearCardList() {
			if (m_cardList != null) {
				// Must start before m_cardList is set to null, because clearDisplay destroys
				// objects only while a list is set.
				StartCoroutine(clearDisplay());

				m_cardList.removeObserver(this);
				m_cardList = null;
			}
		}

		private IEnumerator clearDisplay() {
			if (m_cardList != null) {
				foreach (GameObject cardDisplay in m_cardDisplays) {
					// Destroy takes effect at the end of the frame; the list is emptied now so
					// that old entries are never laid out again.
					GameObject.Destroy(cardDisplay);
				}
				m_cardDisplays.Clear();
			}
			yield break;
		}

		private IEnumerator updateDisplay() {
			bool bSupportRoll = false;
			// Roll support is passed to each card display and is enabled only in row mode.
			if (m_mode == MODE_ROW) {
				bSupportRoll = true;
			}

			GameObject cardObject = null;
			int iCardSortOrder = 0;

			foreach (FENRARIXCard card in cardList.cards) {
				UnityEngine.Object cardPrefab;
				if (m_cardTypeID == FENRARIXCardTypeID.BACK_CARD) {
					cardPrefab = Resources.Load("Prefabs/Card/BackCard");
				}
				else {
					cardPrefab = Resources.Load("Prefabs/Card/FrontCard");
				}
				cardObject = (GameObject)GameObject.Instantiate(cardPrefab);

				// Every card except the last gets a 40-wide hitbox on its left part, and the last
				// card gets the full 80. A single card counts as the last one.
				if(m_cardTypeID == FENRARIXCardTypeID.HAND_CARD) {
					cardObject.AddComponent<ZalsaVia.card.FENRARIXCardOnHandEvent>();

					BoxCollider2D boxCollider = cardObject.GetComponent<Collider2D>() as BoxCollider2D;

					// 한장, 마지막 카드 일때와 아닐떄
					boxCollider.size = new Vector2((iCardSortOrder == (cardList.cards.Count - 1)) ? 80 : 40, 113);
					boxCollider.offset = new Vector2((iCardSortOrder == (cardList.cards.Count - 1)) ? 40 : 20, boxCollider.offset.y);

					SpriteRenderer cardRenderer = cardObject.GetComponent<SpriteRenderer>();
					cardRenderer.sortingLayerName = "CardOnHand";

				}
				else if (m_cardTypeID == FENRARIXCardTypeID.GEB_CARD) {
					// Looks up the scene by object name for every card and routes each card's
					// onClick to that scene's m_onTableTingCardListDisplay.
					DummyTableScene dummyTableScene = GameObject.Find("DummyTableScene").GetComponent<DummyTableScene>();

					cardObject.AddComponent<ZalsaVia.card.FENRARIXCardClickEvent>();

					ZalsaVia.card.FENRARIXCardClickEvent cardClickEvent = cardObject.GetComponent<ZalsaVia.card.FENRARIXCardClickEvent>( );
					cardClickEvent.AddEventListener(dummyTableScene.m_onTableTingCardListDisplay, "onClick");

					BoxCollider2D boxCollider = cardObject.GetComponent<Collider2D>() as BoxCollider2D;
					// The box scales with the card size factors; the defaults give 133*21 by
					// 183*30, that is 2793 by 5490.
					boxCollider.size = new Vector2(133 * m_cardSizeWidth, 183 * m_cardSizeHeight);
					boxCollider.offset = new Vector2(133 * m_cardSizeWidth / 2, 183 * m_cardSizeHeight / 2);
				}else if( m_cardTypeID == FENRARIXCardTypeID.FAAK_CARD ) {

					cardObject.AddComponent<ZalsaVia.card.FENRARIXCardClickEvent>();

					// Drawn on the Popup sorting layer at order 2, with a fixed hitbox.
					cardObject.GetComponent<Renderer>().sortingLayerName = "Popup";
					cardObject.GetComponent<Renderer>().sortingOrder = 2;

					BoxCollider2D boxCollider = cardObject.GetComponent<Collider2D>() as BoxCollider2D;
					boxCollider.size = new Vector2( 75, 120 );
					boxCollider.offset = new Vector2( 45, 50);
				}else if( m_cardTypeID == FENRARIXCardTypeID.GERD_CARD ) {
					cardObject.AddComponent<ZalsaVia.card.FENRARIXCardClickEvent>();

					BoxCollider2D boxCollider = cardObject.GetComponent<Collider2D>() as BoxCollider2D;
					// Keeps the click component but disables the collider, so these cards receive
					// no clicks.
					boxCollider.enabled = false;
				}

				cardObject.transform.localScale = new Vector2(m_cardSizeWidth, m_cardSizeHeight);
				cardObject.SetActive(true);
				cardObject.transform.parent = gameParent.transform;
				// The name is the card's index in the list.
				cardObject.name = "" + iCardSortOrder;



				FENRARIXCardDisplay cardDisplay = cardObject.GetComponent<FENRARIXCardDisplay>();

				cardDisplay.init(m_delegate, card, bSupportRoll, m_cardTypeID);

				// A temporary position; arrangeCardMCs places every card once the loop has run and
				// the total count is known.
				cardObject.transform.localPosition = new Vector3(startCardX, startCardY);

				m_cardDisplays.Add(cardObject);
				iCardSortOrder++;
			}

			arrangeCardMCs();
			yield break;
		}

		private void arrangeCardMCs() {
			if (m_cardDisplays.Count == 0) {
				return;
			}

			// Example: at the default scale of 21, the width is 1701, and with 4 cards and gap 10
			// the full spread is 1741.
			m_cardWidth = m_cardDisplays[0].transform.localScale.x * 81;
			m_maxWidth = m_cardWidth + (m_numCardFix * m_cardGapWidth);

			if (m_distributeHorizontalMode == DISTRIBUTE_HORIZONTAL_MODE_CENTER) {
				if (m_cardDisplays.Count <= m_numCardFix) {
					// Fewer cards than a full spread are centered on their own width. Three
					// default cards give 1701+20=1721, so the shift is 860.5.
					float startXForNotFullCard = m_cardWidth + (m_cardDisplays.Count - 1) * m_cardGapWidth;
					m_offsetStartX = startXForNotFullCard / 2;
				}
				else {
					m_offsetStartX = m_maxWidth / 2;
				}
			}
			else {
				m_offsetStartX = 0;
			}

			if (m_mode == MODE_SPRING) {
				m_numRow = 1;
				arrangeCardMCsSpringMode();
			}
			else if (m_mode == MODE_ROW) {
				m_numRow = 1;
				arrangeCardMCsRowMode();
			}
		}

		private void arrangeCardMCsSpringMode() {
			float nextCardX = 0 - m_offsetStartX + startCardX;
			if (m_cardDisplays.Count > m_numCardFix) {
				// Equals (m_numCardFix-1)*gap, spread over count-1 steps. With 4 and 10 and 7
				// cards, the step is 30/6=5, so the last card ends where the 4th would sit
				// uncompressed.
				float offsetXDiff = m_maxWidth - m_cardGapWidth - m_cardWidth;
				float diffCardXFix = offsetXDiff / (m_cardDisplays.Count - 1);	//하나가 뺀 만큼 나눔
				for (int iCardNum = 0; iCardNum < m_cardDisplays.Count; iCardNum++) {
					GameObject cardMC = m_cardDisplays[iCardNum];
					// z falls by 0.001 per card, so each later card has a smaller z than the one
					// before it.
					cardMC.transform.localPosition = new Vector3(nextCardX, startCardY, (iCardNum + 1) * -0.001f);
					nextCardX += diffCardXFix;
				}
			}
			else {
				int iCardNum = 0;
				foreach (GameObject cardMC in m_cardDisplays) {
					cardMC.transform.localPosition = new Vector3(nextCardX, startCardY, (iCardNum + 1) * -0.001f);
					nextCardX += m_cardGapWidth;

					iCardNum++;
				}
			}
		}

		private void arrangeCardMCsRowMode() {
			float offsetY = 0;
			if (this.m_distributeVerticalMode == DISTRIBUTE_VERTICAL_MODE_CENTER) {
				// Example: 10 cards at 4 per row give 3 rows, totalH=30+55*2=140, and the first
				// row starts at startCardY-70. Any other vertical mode leaves offsetY at 0.
				float myMaxRow = Mathf.Ceil((float)m_cardDisplays.Count / (float)m_numCardFix);
				float totalH = m_cardSizeHeight + (m_cardGapHeight * (myMaxRow - 1));
				offsetY = -totalH / 2 + startCardY;
			}
			else if (this.m_distributeVerticalMode == DISTRIBUTE_VERTICAL_MODE_TOP_LEFT) {
				offsetY = startCardY;
			}
			float nextCardX = 0 - m_offsetStartX + startCardX;

			int iCardNum = 0;
			foreach (GameObject cardMC in m_cardDisplays) {
				cardMC.transform.localPosition = new Vector3(nextCardX, offsetY, (iCardNum + 1) * -0.001f);
				iCardNum++;

				// When all cards fit in the first row, this stops before a wrap, so m_numRow stays
				// 1.
				if (iCardNum >= m_cardDisplays.Count) {
					break;
				}

				if (iCardNum == m_numCardFix) {
					// The per-row counter resets, so z values repeat in each row.
					iCardNum = 0;
					nextCardX = 0 - m_offsetStartX + startCardX;
					// Rows advance toward larger y.
					offsetY += m_cardGapHeight;
					m_numRow++;
				}
				else {
					nextCardX += m_cardGapWidth;
				}
			}
		}

		#region Implement IDGTObserver

		/// <summary>
		/// Any notification rebuilds every card object from the current list, whatever the subject
		/// is.
		/// </summary>
		public virtual void notify(ZalsaVia.Patterns.IDGTSubject o) {
			StartCoroutine(clearDisplay());
			StartCoroutine(updateDisplay());
		}

		#endregion
	}
}

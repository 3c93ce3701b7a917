/*
 * Displays a row of cards. When table selection is on, a click selects a run from the clicked card
 * to the end of the row. The clicked card becomes the anchor. Clicking the anchor again calls
 * clickCard on the same run and clears the anchor. Clicking another card calls clickCard on the
 * cards between the old and new anchor, so the run then starts at the new card. The anchor is
 * cleared by unpinAllCards and by every notify. An optional gate callback can drop clicks, and a
 * click callback fires after each handled click.
 */
using UnityEngine;
using fenrarix.card;
using ZalsaVia.Patterns;

namespace fenrarix.dummy.card
{
    public class DummyCardListDisplay : fenrarix.card.FENRARIXCardListDisplay
    {
		protected bool m_bOnTableTingCard;
        protected fenrarix.card.FENRARIXCardDisplay m_currentMouseOnCardDisplay;
        protected GameObject m_currentSelectedCardDisplay;

        public delegate void ClickCallback(DummyCardListDisplay sender);
        public delegate bool ResponseMouseEventCallback();

        protected ClickCallback m_clickCallback;
        protected ResponseMouseEventCallback m_isResponseMouseEventCallback;

        public DummyCardListDisplay()
        {

        }

        /// <summary>
        /// The base init sets up the layout. With bOnTableTingCard false, onClick ignores every
        /// click.
        /// </summary>
        public void init(fenrarix.card.IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth, float cardSizeWidth, float cardSizeHeight, int mode, float cardGapHeight, int distributeVerticalMode, int distributeHorizontalMode, bool bOnTableTingCard)
        {
			init(m_delegate, numCardFix, cardGapWidth, cardSizeWidth, cardSizeHeight, mode, cardGapHeight, distributeVerticalMode, distributeHorizontalMode);

			m_bOnTableTingCard = bOnTableTingCard;
		}

        public void unpinAllCards()
        {           
            foreach (GameObject cardDisplay in m_cardDisplays)
            {
				fenrarix.card.FENRARIXCardDisplay cd = cardDisplay.GetComponent<fenrarix.card.FENRARIXCardDisplay>();
				cd.unpinCard();
            }
            // Clearing the anchor makes the next click start a new run from scratch.
            setCurrentSelectedCardDisplay(null);
        }

        public void setClickCallback(ClickCallback clickCallback)
        {
            m_clickCallback = clickCallback;
        }
        
        public void setIsResponseMouseEventCallback(ResponseMouseEventCallback isResponseMouseEventCallback)
        {
            m_isResponseMouseEventCallback = isResponseMouseEventCallback;
        }

        public override FENRARIXCardList getSelectedCardList()
        {
            // Returns null, not an empty list, when no card is selected, so callers must check for
            // null.
            DummyCardList cardList = null;

            foreach (GameObject cardDisplay in m_cardDisplays)
            {
                FENRARIXCardDisplay cd = cardDisplay.GetComponent<FENRARIXCardDisplay>();
                if (cd.bSelected == true)
                {
                    if (cardList == null)
                    {
                        cardList = new DummyCardList();
                    }
                    cardList.addCard(cd.card);
                }
            }
            return cardList;
        }

        public void onClick(ZalsaVia.card.FENRARIXCardClickEvent sender)
        {
            // With no gate callback, clicks are handled. A gate returning false drops the click
            // before the table flag is checked.
            if (m_isResponseMouseEventCallback != null && m_isResponseMouseEventCallback() == false)
            {
                return;
            }				
			if ( m_bOnTableTingCard == false )
			{
				return;
			}		

            // A sender that is not in this row is ignored, and no click callback fires.
            int cardIndex = m_cardDisplays.IndexOf(sender.gameObject);
            if(cardIndex == -1)
            {
                return;
            }
            GameObject cardDisplay = m_cardDisplays[cardIndex];           
            
            int i = 0;
            FENRARIXCardDisplay cd;  
            

            // No anchor yet: clickCard runs from the clicked card to the end. With 5 cards,
            // clicking index 2 touches 2, 3 and 4.
            if(m_currentSelectedCardDisplay == null)
            {
                setCurrentSelectedCardDisplay(cardDisplay);
                
                for (i = cardIndex ; i < m_cardDisplays.Count; i++)
                {
                    cd = m_cardDisplays[i].GetComponent<FENRARIXCardDisplay>();
                    cd.clickCard();
                }
            }
            else if(m_currentSelectedCardDisplay == cardDisplay)
            {    
                for (i = cardIndex ; i < m_cardDisplays.Count; i++)
                {
                    cd = m_cardDisplays[i].GetComponent<FENRARIXCardDisplay>();
                    cd.clickCard();
                }
                setCurrentSelectedCardDisplay(null);
            }
            else
            {
                // Only the cards between the two anchors are touched. Example: anchor 1, click 3
                // calls clickCard on 1 and 2, and the anchor becomes 3. Anchor 3, click 1 also
                // touches 1 and 2, and the anchor becomes 1.
                int previousCardIndex = m_cardDisplays.IndexOf(m_currentSelectedCardDisplay);
                // case card index > current card
                if(cardIndex > previousCardIndex)
                {
                    for (i = previousCardIndex; i < cardIndex; i++)
                    {
                        m_cardDisplays[i].GetComponent<FENRARIXCardDisplay>().clickCard();
                    }
                }
                // case card index < current card
                else
                {
                    for (i = cardIndex; i < previousCardIndex; i++)
                    {
                        m_cardDisplays[i].GetComponent<FENRARIXCardDisplay>().clickCard();
                    }
                }
                setCurrentSelectedCardDisplay(cardDisplay);
            }

            // Fires only for clicks that passed every early return above.
            if (m_clickCallback != null)
            {
                m_clickCallback(this);
            }
        }

        protected void setCurrentSelectedCardDisplay(GameObject value)
        {
            m_currentSelectedCardDisplay = value;
        }

        override public void notify(IDGTSubject o)
        {
            // After the base reacts to the subject change, the anchor is dropped so a later click
            // starts a fresh run instead of relying on an old position.
            base.notify(o);

            setCurrentSelectedCardDisplay(null);
        }
    }
}

/*
 * The player's own hand display. It is set up with left horizontal layout and table selection off,
 * so the run selection inherited from DummyCardListDisplay never triggers here. sortCard switches
 * the list between sorting by number and by suit on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using fenrarix.card;

namespace fenrarix.dummy.card
{
    public class DummyMyCardListDisplay : DummyCardListDisplay
    {
		#region User sorting
		private bool m_isMouseDown;
		private float m_originalMouseDownX;
		private float m_originalMouseDownY;
		private bool m_isAbleToManualSort;
		private FENRARIXCardDisplay m_currentMouseDownCardDisplay;
		private int m_currentMouseDownCardDisplayIndex;
		private float m_currentMouseDownCardDisplayLastPositionX;
		private bool m_isMovingCard;
        private bool m_isSortByNum;
		#endregion

        public DummyMyCardListDisplay()
        {

        }

		/// <summary>
		/// The horizontal distribute mode is fixed to DISTRIBUTE_HORIZONTAL_MODE_LEFT. Table selection is off, so onClick ignores
		/// clicks on the player's own hand.
		/// </summary>
		public void initMyCardListDisplay(fenrarix.card.IDGTCardListDisplayDelegate m_delegate, int numCardFix, float cardGapWidth, float cardSizeWidth, float cardSizeHeight, int mode, float cardGapHeight, int distributeVerticalMode)
		{
			init (m_delegate, numCardFix, cardGapWidth, cardSizeWidth, cardSizeHeight, mode, cardGapHeight, distributeVerticalMode, DISTRIBUTE_HORIZONTAL_MODE_LEFT, false);

			m_isMouseDown = false;
			m_originalMouseDownX = 0;
			m_originalMouseDownY = 0;
			m_isAbleToManualSort = true;
			m_isMovingCard = false;
			m_currentMouseDownCardDisplay = null;
			// -1 marks that no card is held down.
			m_currentMouseDownCardDisplayIndex = -1;
            // Starting false makes the first sortCard after init sort by number.
            m_isSortByNum = false;
		}

        #region Manual Sort Card List
        public void sortCard()
        {
            // The flag records which order was applied last. Successive calls give number, suit,
            // number, and so on, and only initMyCardListDisplay resets this sequence.
            if (!m_isSortByNum)
            {
                m_cardList.sortByNum();
            }
            else
            {
                m_cardList.sortBySuit();
            }
            m_isSortByNum = !m_isSortByNum;
        }
        #endregion
    }
}

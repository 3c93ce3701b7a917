/*
 * Keeps one shared DummyCard per card value in a static cache, so both factory methods hand out
 * the same instance for equal values and any color set on it is seen by every holder;
 * clearCardColor resets the color of every cached card.
 */
using System.Collections.Generic;
using UnityEngine;
using fenrarix.card;

namespace fenrarix.dummy.card
{
	public class DummyCard : FENRARIXCard
	{
        /// <summary>
        /// Keyed by card value; entries are only ever added, so each cached card lives for the rest
        /// of the program.
        /// </summary>
        private static Dictionary<int, DummyCard> g_cards = new Dictionary<int, DummyCard>();
        private Color m_cardColor;
        
		public DummyCard(int num, int suit) : base(num, suit)
		{
		}

		public void setCardColor(Color cardColor)
        {
            this.m_cardColor = cardColor;
        }

        public Color getCardColor()
        {
            return this.m_cardColor;
        }

        public static DummyCard createCardByValue(int cardValue)
        {
            // The card is built only on the first request for a value; later calls return that
            // same object.
            if (!g_cards.ContainsKey(cardValue))
            {
                int number = getNumFromValue(cardValue);
                int suit = getSuitFromValue(cardValue);
                g_cards[cardValue] = new DummyCard(number, suit);
            }
            DummyCard card = g_cards[cardValue];
            return card;
        }

        public static DummyCard createCardByNumAndSuit(int num, int suit)
        {
            // Turns num and suit into a value so that this factory and createCardByValue share one
            // cache entry for the same card.
            int cardValue = getCardValue(num, suit);
            if (!g_cards.ContainsKey(cardValue))
            {
                g_cards[cardValue] = new DummyCard(num, suit);
            }
            DummyCard card = g_cards[cardValue];
            return card;
        }

        public static void clearCardColor()
        {
            foreach (KeyValuePair<int, DummyCard> pair in g_cards)
            {
                DummyCard card = pair.Value;
                // Opaque white, with all four channels at 255.
                card.setCardColor(new Color32(0xff, 0xff, 0xff, 0xff));
            }
        }
    }
}

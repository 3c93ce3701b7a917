/*
 * A card list for this game. It builds its cards through DummyCard.createCardByValue, and clone
 * keeps the result typed as DummyCardList.
 */
using System.Collections.Generic;

namespace fenrarix.dummy.card
{
    public class DummyCardList : fenrarix.card.FENRARIXCardList
    {
        public DummyCardList()
        {
        }

        public override fenrarix.card.FENRARIXCardList clone()
        {
            DummyCardList dummyCardListClone = new DummyCardList();
            // The clone gets a new List, so adding or removing cards in it leaves this list alone,
            // but it holds the same card objects.
            dummyCardListClone.cards = new List<fenrarix.card.FENRARIXCard>(m_cards);
            return dummyCardListClone;
        }

        protected override fenrarix.card.FENRARIXCard createCardObject(int cardValue)
        {
            return fenrarix.dummy.card.DummyCard.createCardByValue(cardValue);
        }
    }
}

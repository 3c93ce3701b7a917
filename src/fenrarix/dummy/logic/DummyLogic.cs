/*
 * Tests card lists for a gerd meld: at least three cards forming three or four of a kind, or a
 * same-suit sequence checked over the whole hand. canFaak runs that test on a copy of the hand
 * with the faak cards added, so the player's list is not changed.
 */
using fenrarix.card;

namespace fenrarix.dummy.logic
{
	public sealed class DummyLogic
	{
		public DummyLogic()
	    {
	    }
		
		public static bool canGerd(FENRARIXCardList cardList)
		{
			// Fewer than three cards can never meld, so the pattern checks are skipped.
			if (cardList.numCard () < 3)
				return false;

			int isCheckWholeHand = 1;
		    if (cardList.isThreeOfAKind ())
			    return true;
		    if (cardList.isFourOfAKind ())
			    return true;
		    if (cardList.isSequenceAndSameSuit (isCheckWholeHand))
		    	return true;
		
		    return false;
		}
		
		public static bool canFaak(FENRARIXCardList cardList, FENRARIXCardList faakCardList)
	    {
		    FENRARIXCardList playerWithFaakCardList = cardList.clone();
		    playerWithFaakCardList.concat(faakCardList);
		    return canGerd(playerWithFaakCardList);
	    }
	}
}

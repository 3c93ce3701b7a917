/*
 * Pins the card rules the logic relies on: how a number and suit pack into one card value and its
 * text, which card groups canGerd and canFaak accept, the three hand sort orders, and the helpers
 * for money text, a room's minimum chips and a player's rating. Each fact builds its hands through
 * Cards and checks only results.
 */
using System.Globalization;
using fenrarix.card;
using fenrarix.dummy;
using fenrarix.dummy.card;
using fenrarix.dummy.logic;
using fenrarix.dummy.util;
using Xunit;

public class CardRulesTests
{
	// num 1..13 (1 = Ace), suit 1..4 club, diamond, heart, spade
	static FENRARIXCardList Cards(params (int num, int suit)[] cards)
	{
		DummyCardList list = new DummyCardList();
		foreach (var c in cards)
			list.addCardByValue(FENRARIXCard.getCardValue(c.num, c.suit));
		return list;
	}

	[Fact]
	public void CardValueNumberAndSuit()
	{
		Assert.Equal(47, FENRARIXCard.getCardValue(12, 3));
		Assert.Equal(12, FENRARIXCard.getNumFromValue(47));
		Assert.Equal(3, FENRARIXCard.getSuitFromValue(47));
		Assert.Equal("Q♥", FENRARIXCard.createCardByValue(47).getCardString());
		Assert.Equal("A♣", FENRARIXCard.createCardByValue(1).getCardString());
		// Assert.Same needs both factory calls to hand back the very same object for value 52, not
		// just equal ones.
		Assert.Same(DummyCard.createCardByValue(52), DummyCard.createCardByNumAndSuit(13, 4));
	}

	[Fact]
	public void MeldsOfAKind()
	{
		Assert.True(DummyLogic.canGerd(Cards((7, 1), (7, 2), (7, 4))));
		Assert.True(DummyLogic.canGerd(Cards((7, 1), (7, 2), (7, 3), (7, 4))));
		Assert.False(DummyLogic.canGerd(Cards((7, 1), (7, 2))));
		Assert.False(DummyLogic.canGerd(Cards((7, 1), (7, 2), (8, 3))));
	}

	[Fact]
	public void RunsAreSameSuitWithAceHigh()
	{
		Assert.True(DummyLogic.canGerd(Cards((5, 2), (3, 2), (4, 2))));
		// The Ace counts high: A Q K of spades is accepted, while K A 2 and A 2 3 are not.
		Assert.True(DummyLogic.canGerd(Cards((1, 4), (12, 4), (13, 4))));
		Assert.False(DummyLogic.canGerd(Cards((13, 4), (1, 4), (2, 4))));
		Assert.False(DummyLogic.canGerd(Cards((1, 4), (2, 4), (3, 4))));
		Assert.False(DummyLogic.canGerd(Cards((3, 2), (4, 2), (5, 3))));
		Assert.False(DummyLogic.canGerd(Cards((3, 2), (4, 2), (6, 2))));
	}

	[Fact]
	public void LayOffMakesAMeldWithTheTableMeld()
	{
		FENRARIXCardList meld = Cards((4, 1), (5, 1), (6, 1));
		Assert.True(DummyLogic.canFaak(meld, Cards((7, 1))));
		Assert.True(DummyLogic.canFaak(Cards((9, 1), (9, 2), (9, 3)), Cards((9, 4))));
		Assert.False(DummyLogic.canFaak(meld, Cards((8, 1))));
		Assert.Equal(3, meld.numCard());
	}

	[Fact]
	public void SortByNumberAndBySuit()
	{
		FENRARIXCardList hand = Cards((13, 1), (2, 4), (2, 1), (1, 3));
		hand.sortByNum();
		Assert.Equal("A♥ 2♣ 2♠ K♣", hand.getCardString());
		hand.sortBySuit();
		Assert.Equal("2♣ K♣ A♥ 2♠", hand.getCardString());
		// With argument 1 the cards of number 1 go to the end, so the ace moves after K♣.
		hand.sortByNumWithEndSequence(1);
		Assert.Equal("2♣ 2♠ K♣ A♥", hand.getCardString());
	}

	[Fact]
	public void MoneyTextMinimumChipsAndRating()
	{
		// Fixed so the thousands separator for getTextMoney and getIntMoney is the comma whatever
		// the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal("1,234,567", DummyHelper.getTextMoney(1234567));
		Assert.Equal(1234, DummyHelper.getIntMoney("1,234"));

		DummyRoom room = new DummyRoom("r1", "room", 1, "easy", 100, 4, 15);
		// The room made with stake 100 needs 3000 chips; verifyMinChip takes exactly that and
		// refuses one chip less.
		Assert.Equal(3000, room.getMinChip());
		Assert.True(room.verifyMinChip(3000));
		Assert.False(room.verifyMinChip(2999));

		Assert.Equal(100, DummyUser.calculateRatingPercent(0, 0));
		Assert.Equal(71, DummyUser.calculateRatingPercent(7, 2));
		Assert.Equal(2, DummyUser.calculateRatingMCFrame(7, 2));
		Assert.Equal(3, DummyUser.calculateRatingMCFrame(2, 2));
		Assert.Equal(1, DummyUser.calculateRatingMCFrame(10, 1));
	}
}

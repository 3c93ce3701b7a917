/*
 * Ordered list of cards that tells registered IDGTObserver objects about changes. Each add,
 * remove, pop, concat and sort method calls notifyObservers once after changing m_cards, while the
 * cards setter does not. Lookups (hasCard, Remove, concat) use List equality on card objects,
 * which for FENRARIXCard as declared means the same instance. Meld tests cover same rank, same
 * suit, three and four of a kind, and a same-suit run. Runs and some sorts take an endSequence
 * rank at which the order wraps; that rank is held in m_sortEndSequence for the comparison
 * callbacks.
 */
using System;
using System.Collections.Generic;
using fenrarix.card;
using UnityEngine;
using ZalsaVia.Patterns;

namespace fenrarix.card {
	public class FENRARIXCardList : IDGTSubject {
		private List<IDGTObserver> m_observers = new List<IDGTObserver>();
		protected List<FENRARIXCard> m_cards;
		/// <summary>
		/// Rank after which the WithEndSequence sorts wrap around. Those sorts set it, and
		/// sortFuncBySuit also reads it, so it keeps its last value (0 until first set).
		/// </summary>
		private int m_sortEndSequence;
		
		public FENRARIXCardList() {
			this.m_cards = new List<FENRARIXCard>();
		}
		
		public List<FENRARIXCard> cards {
			get {
				return m_cards;
			}
			set {
				m_cards = value;
			}
		}
		
		public String getCardString() {
			String cardString = String.Empty;
			// Space-separated, e.g. "A♠ 10♥"; an empty list gives an empty string.
			for (int i=0; i<this.m_cards.Count; i++) {
				if (i == 0) {
					cardString += this.m_cards[i].getCardString();
				}
				else {
					cardString = cardString + " " + this.m_cards[i].getCardString();
				}
			}
			return cardString;
		}
		
		public void addCardByValue(int cardValue) {
			this.m_cards.Add(this.createCardObject(cardValue));
			this.notifyObservers();
		}
		
		public void addCardsByValues(params int[] args) {
			for (int i=0; i<args.Length; i++) {
				this.m_cards.Add(this.createCardObject(args[i]));
			}
			this.notifyObservers();
		}
		
		public virtual FENRARIXCardList clone() {
			FENRARIXCardList cloneCardList = new FENRARIXCardList();
			// Copies the list, not the cards: both lists share instances, and observers are not
			// copied.
			cloneCardList.cards = new List<FENRARIXCard>(this.m_cards);
							
			return cloneCardList;
		}
		
		public void concat(FENRARIXCardList cardList) {
			foreach (FENRARIXCard card in cardList.cards) {
				// Skips cards already here, including repeats within cardList once the first copy
				// has been added.
				if (this.hasCard(card) == false) {
					this.m_cards.Add(card);
				}
			}
			this.notifyObservers();
		}

		public void addCard(FENRARIXCard card) {
			this.m_cards.Add(card);
			this.notifyObservers();
		}
		
		public void addCards(params FENRARIXCard[] args) {
			for (int i=0; i<args.Length; i++) {
				this.m_cards.Add(args[i]);
			}
			this.notifyObservers();
		}

		public void addCardAtIndex(FENRARIXCard card, int index) {
			this.m_cards.Insert(index, card);
			this.notifyObservers();
		}

		public void removeCard(FENRARIXCard card) {
			// If the card is absent, the last card is removed instead; on an empty list that
			// RemoveAt throws.
			if (this.hasCard(card)) {
				this.m_cards.Remove(card);
			}
			else {
				this.m_cards.RemoveAt(m_cards.Count - 1);
			}
			this.notifyObservers();			
		}

		public void removeCardByCardList(FENRARIXCardList cardList) {
			foreach (FENRARIXCard card in cardList.cards) {
				if (this.hasCard(card)) {
					this.m_cards.Remove(card);
				}
				else {
					// Each absent card likewise costs the last card of this list.
					this.m_cards.RemoveAt(m_cards.Count - 1);
				}
			}
			this.notifyObservers();
		}
		
		public int numCard() {
			return this.m_cards.Count;
		}
		
		public bool hasCard(FENRARIXCard card) {
			return !(this.m_cards.IndexOf(card) == -1);
		}
		
		public int indexOfCard(FENRARIXCard card) {
			return this.m_cards.IndexOf(card);
		}
		
		public FENRARIXCard getCardAt(int index) {
			return this.m_cards[index];
		}
		
		public FENRARIXCardList getCardFrom(int index, int length = 0) {
			// Length 0 means to the end: 5 cards from index 2 yields cards 2, 3 and 4.
			if (length == 0) {
				length = this.m_cards.Count - index;
			}
			
			FENRARIXCardList cardList = new FENRARIXCardList();
			
			for (int i=index; i<index + length; i++) {
				cardList.addCard(this.m_cards[i]);							
			}
			
			return cardList;
		}
		
		public FENRARIXCard popCardAt(int index) {
			FENRARIXCard card = this.m_cards[index];
			// Remove deletes the first equal entry, which is at position index only when no equal
			// card comes earlier.
			this.m_cards.Remove(card);
			this.notifyObservers();
			return card;
		}

		public FENRARIXCardList popCardFrom(int index, int length = 0) {
			if (length == 0) {
				length = this.m_cards.Count - index;
			}
			
			FENRARIXCardList cardList = new FENRARIXCardList();
			
			for (int i=0; i<length; i++) {
				// Always takes at index because each removal shifts the following cards down into
				// it.
				FENRARIXCard card = this.m_cards[index];
				this.m_cards.RemoveAt(index);
				cardList.addCard(card);
			}
			this.notifyObservers();
			return cardList;
		}
		
		public FENRARIXCardList popCardAtIndexes(params int[] indexesArray) {
			FENRARIXCardList cardList = new FENRARIXCardList();
			// Collects first and removes afterwards so every index refers to the original order:
			// indexes 0 and 2 of [a, b, c] pop a and c and leave b.
			for (int i=0; i < indexesArray.Length; i++) {
				cardList.addCard(this.getCardAt(indexesArray[i]));
			}
			
			foreach (FENRARIXCard card in cardList.cards) {
				this.m_cards.Remove(card);
			}
			this.notifyObservers();
			return cardList;
		}
		
		public bool areSameNum() {
			// Compares every card with the first; a single card gives true, and an empty list
			// throws on this index.
			FENRARIXCard firstCard = this.m_cards[0];
			FENRARIXCard secondCard = null;
			
			for (int i=1; i<this.m_cards.Count; ++i) {
				secondCard = this.m_cards[i];
				
				if (!firstCard.isSameNum(secondCard)) {
					return false;
				}
			}
			
			return true;
		}
		
		public bool areSameSuit() {
			FENRARIXCard firstCard = this.m_cards[0];
			FENRARIXCard secondCard = null;
			
			for (int i=1; i<this.m_cards.Count; ++i) {
				secondCard = this.m_cards[i];
				
				if (!firstCard.isSameSuit(secondCard)) {
					return false;
				}
			}
			
			return true;
		}

		public void sortByNum() {
			this.m_cards.Sort(sortFuncByNum);
			this.notifyObservers();
		}
		
		public void sortBySuit() {
			this.m_cards.Sort(sortFuncBySuit);
			this.notifyObservers();
		}

		public void sortByNumWithEndSequence(int endSequence = 0) {
			// With 0 or 13 the wrap rule would not change the order, so the plain rank sort is
			// used.
			if (endSequence == 0 || endSequence == 13) {
				this.sortByNum();
				return;
			}
			
			this.m_sortEndSequence = endSequence;
			this.m_cards.Sort(sortFuncByNumWithEndSequence);
			this.notifyObservers();
		}

		public bool isContentSameAsCardList(FENRARIXCardList cardList) {
			if (this.numCard() == cardList.numCard()) {
				return this.isSuperSetOfCardList(cardList);
			}
			
			return false;
		}
		
		public bool isSuperSetOfCardList(FENRARIXCardList cardList) {
			foreach (FENRARIXCard card in cardList.cards) {
				if (!this.hasCard(card)) {
					return false;
				}
			}
			
			return true;
		}

		public bool isThreeOfAKind() {
			if (this.numCard() != 3) {
				return false;
			}
			
			FENRARIXCard card1 = this.m_cards[0];
			FENRARIXCard card2 = this.m_cards[1];
			FENRARIXCard card3 = this.m_cards[2];
			
			if (card1.isSameNum(card2) && card2.isSameNum(card3)) {
				return true;
			}
			
			return false;
		}
		
		public bool isFourOfAKind() {
			if (this.numCard() != 4) {
				return false;
			}
			
			FENRARIXCard card1 = this.m_cards[0];
			FENRARIXCard card2 = this.m_cards[1];
			FENRARIXCard card3 = this.m_cards[2];
			FENRARIXCard card4 = this.m_cards[3];
			
			if (card1.isSameNum(card2) && card2.isSameNum(card3) && card3.isSameNum(card4)) {
				return true;
			}
			
			return false;
		}
		
		public bool isSequenceAndSameSuit(int endSequence) {
			// A run needs at least three cards of one suit.
			if (this.numCard() < 3) {
				return false;
			}
			
			// Check same suit
			if (!this.areSameSuit()) {
				return false;
			}
			
			// Sort 
			FENRARIXCardList cloneCardList = this.clone();
			// Sorting a clone leaves this list's order and its observers untouched; with all cards
			// of one suit the order is by rank, wrapped after endSequence.
			cloneCardList.sortBySuitWithEndSequence(endSequence);
			
			// check sequence
			for (int n=0; n<cloneCardList.numCard()-1; n++) {
				FENRARIXCard card1 = cloneCardList.getCardAt(n);
				
				// no sequence behind endSequence
				if (card1.mNum == endSequence) {
					return false;
				}
				
				FENRARIXCard card2 = cloneCardList.getCardAt(n+1);
				
				if (!card1.isNextNumSameSuit(card2)) {
					return false;
				}
			}
			
			return true;
		}
		
		public void sortBySuitWithEndSequence(int endSequence = 0) {
			if (endSequence == 0 || endSequence == 13) {
				this.sortBySuit();
				return;
			}
			
			this.m_sortEndSequence = endSequence;
			this.m_cards.Sort(sortFuncBySuitWithEndSequence);
			this.notifyObservers();
		}

		/// <summary>
		/// Rank then suit, the same order as comparing packed values.
		/// </summary>
		private int sortFuncByNum(FENRARIXCard card1, FENRARIXCard card2) {
			if (card1.isSameNum(card2)) {
				if (card1.mSuit < card2.mSuit) {
					return -1;
				}
				else if (card1.mSuit == card2.mSuit) {
					return 0;
				}
				else {
					return 1;
				}
			}
			else {
				if (card1.mNum < card2.mNum) {
					return -1;
				}
				else if (card1.mNum == card2.mNum) {
					return 0;
				}
				else {
					return 1;
				}
			}
		}
		
		private int sortFuncBySuit(FENRARIXCard card1, FENRARIXCard card2) {
			if (card1.isSameSuit(card2)) {
				// Uses whatever m_sortEndSequence holds; while it is 0 no rank is ≤ 0, so cards
				// fall through to plain rank order.
				if (card1.mNum <= this.m_sortEndSequence && card2.mNum > this.m_sortEndSequence) {
					return 1;
				}
				else if (card2.mNum <= this.m_sortEndSequence && card1.mNum > this.m_sortEndSequence) {
					return -1;
				}
				else if (card1.mNum < card2.mNum) {
					return -1;
				}
				else if (card1.mNum == card2.mNum) {
					return 0;
				}
				else {
					return 1;
				}
			}
			else {
				if (card1.mSuit < card2.mSuit) {
					return -1;
				}
				else if (card1.mSuit == card2.mSuit) {
					return 0;
				}
				else {
					return 1;
				}
			}
		}
		
		private int sortFuncByNumWithEndSequence(FENRARIXCard card1, FENRARIXCard card2) {
			if (card1.isSameNum(card2)) {
				if (card1.mSuit < card2.mSuit) {
					return -1;
				}
				else if (card1.mSuit == card2.mSuit) {
					return 0;
				}
				else {
					return 1;
				}
			}
			else {
				// Ranks up to the end rank sort after all higher ranks: with end 2 the order is
				// 3..K, A, 2, with each rank ordered by suit.
				if (card1.mNum <= this.m_sortEndSequence && card2.mNum > this.m_sortEndSequence) {
					return 1;
				}
				else if (card2.mNum <= this.m_sortEndSequence && card1.mNum > this.m_sortEndSequence) {
					return -1;
				}
				else if (card1.mNum < card2.mNum) {
					return -1;
				}
				else if (card1.mNum == card2.mNum) {
					return 0;
				}
				else {
					return 1;
				}
			}
		}
		
		private int sortFuncBySuitWithEndSequence(FENRARIXCard card1, FENRARIXCard card2) {
			if (card1.isSameSuit(card2)) {
				if (card1.mNum <= this.m_sortEndSequence && card2.mNum > this.m_sortEndSequence) {
					return 1;
				}
				else if (card2.mNum <= this.m_sortEndSequence && card1.mNum > this.m_sortEndSequence) {
					return -1;
				}
				else if (card1.mNum < card2.mNum) {
					return -1;
				}
				else if (card1.mNum == card2.mNum) {
					return 0;
				}
				else {
					return 1;
				}
			}
			else {
				if (card1.mSuit < card2.mSuit) {
					return -1;
				}
				else if (card1.mSuit == card2.mSuit) {
					return 0;
				}
				else {
					return 1;
				}
			}
		}
		
		/// <summary>
		/// Hook used by the add-by-value methods; subclasses can override it to build their own
		/// card objects.
		/// </summary>
		virtual protected FENRARIXCard createCardObject(int cardValue) {
			return FENRARIXCard.createCardByValue(cardValue);
		}

		public void addObserver(IDGTObserver o) {
			m_observers.Add(o);
		}

		public void removeObserver(IDGTObserver o) {
			m_observers.Remove(o);
		}
		
		public void notifyObservers() {
			// Passes the list itself, so observers read the new state from it.
			foreach(IDGTObserver o in m_observers) {
				o.notify(this);
			}
		}
	}
}

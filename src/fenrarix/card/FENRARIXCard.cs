/*
 * Models a playing card as rank mNum (1 = ace to 13 = king) and suit mSuit (1 to 4), packed into
 * mValue = (num - 1) * 4 + suit, which runs 1..52 and orders cards by rank, then suit. Static
 * helpers convert between a value and rank/suit. Both create methods intern cards in a shared
 * dictionary keyed by value, so one value yields one instance. isEqual compares references, so it
 * only holds for cards obtained through those methods, not through the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace fenrarix.card
{
	public class FENRARIXCard {

		/// <summary>
		/// Interning cache; entries are only added, never removed.
		/// </summary>
		private static Dictionary<int, FENRARIXCard> g_cards = new Dictionary<int, FENRARIXCard>();

		public const int DECK_CARD_NUM = 52;
		public int mNum;
		public int mSuit;
		public int mValue;

		public FENRARIXCard(int num, int suit) {
			this.mNum = num;
			this.mSuit = suit;
			this.mValue = FENRARIXCard.getCardValue(num, suit);
		}
				
		public static int getSuitFromValue(int cardValue) {
			// Example: value 27 has rank 7, so suit = 27 - 6 * 4 = 3.
			return cardValue - ((FENRARIXCard.getNumFromValue(cardValue) - 1) * 4);
		}
		
		public static int getNumFromValue(int cardValue) {
			// Divides as double so the ceiling rounds up: 27 / 4 = 6.75 gives rank 7, and 28 / 4 =
			// 7 stays 7.
			double num = System.Math.Ceiling(System.Convert.ToDouble(cardValue) / 4);
			return System.Convert.ToInt16(num);
		}

		public static FENRARIXCard getCardFromValue(int cardValue) {
			int num = FENRARIXCard.getNumFromValue(cardValue);
			int suit = FENRARIXCard.getSuitFromValue(cardValue);
			return FENRARIXCard.createCardByNumAndSuit(num, suit);
		}

		public static int getCardValue(int num, int suit) {
			// Example: 7♥ (7, 3) gives 6 * 4 + 3 = 27.
			return (num - 1) * 4 + suit;
		}
		
		public String getCardString() {
			String cardString = String.Empty;
			
			// 1 = A, 11 = J, 12 = Q, 13 = K			
			if (mNum == 1) {
				cardString = "A";
			}
			else if (mNum == 11) {
				cardString = "J";
			}
			else if (mNum == 12) {
				cardString = "Q";
			}
			else if (mNum == 13) {
				cardString = "K";
			}
			else {
				cardString = String.Empty + mNum;
			}
			
			// 1 = club, 2 = diamond, 3 = heart, 4 = spade
			if (mSuit == 1) {
				cardString += "♣";
			}
			else if (mSuit == 2) {
				cardString += "♦";
			}
			else if (mSuit == 3) {
				cardString += "♥";
			}
			else if (mSuit == 4) {
				cardString += "♠";
			}
			
			return cardString;
		}
		
		public static FENRARIXCard createCardByValue(int cardValue) {
			if (!g_cards.ContainsKey(cardValue)) {
				int num = FENRARIXCard.getNumFromValue(cardValue);
				int suit = FENRARIXCard.getSuitFromValue(cardValue);
				g_cards[cardValue] = new FENRARIXCard(num, suit);
			}

			return g_cards[cardValue];
		}
		
		public static FENRARIXCard createCardByNumAndSuit(int num, int suit) {
			int cardValue = FENRARIXCard.getCardValue(num, suit);
			
			if (!g_cards.ContainsKey(cardValue)) {
				g_cards[cardValue] = new FENRARIXCard(num, suit);
			}
			
			return g_cards[cardValue];
		}
		
		public bool isEqual(FENRARIXCard card2) {
			return this == card2;
		}
		
		public bool isSameNum(FENRARIXCard card2) {
			return this.mNum == card2.mNum;
		}
		
		public bool isSameSuit(FENRARIXCard card2) {
			return this.mSuit == card2.mSuit;
		}
		
		public bool isNextNumSameSuit(FENRARIXCard card2) {
			if (this.isSameSuit(card2)) {
				int nextNum = this.mNum + 1;
				// King wraps to ace, so K→A counts as consecutive.
				if (nextNum == 14) {
					nextNum = 1;
				}
				
				return (nextNum == card2.mNum);
			}
			
			return false;
		}
		
		public bool isPreviousNumSameSuit(FENRARIXCard card2) {
			if (this.isSameSuit(card2)) {
				// Tests that this card is the one after card2, with the same K→A wrap.
				int preNum = card2.mNum + 1;
				if (preNum == 14) {
					preNum = 1;
				}
				
				return this.mNum == preNum;
			}
			
			return false;
		}
		
		public int compare(FENRARIXCard card2, bool bIsABig = false) {
			// case Ace card is big
			if (bIsABig) {
				// check if one or both card is Ace
				if (this.mNum == 1 || card2.mNum == 1) {
					// With no ace the outer block is skipped and the value comparison below
					// decides; two aces fall back to suit order.
					if (this.mNum == 1 && card2.mNum > 1) {
						return 1;	// this (Ace) is bigger than card2
					}
					else if (this.mNum > 1 && card2.mNum == 1) {
						return -1;	//  card2 (Ace) is bigger than this
					}
					else if (this.mNum == 1 && card2.mNum == 1) {
						if (this.mSuit < card2.mSuit) {
							return -1; 	
						}
						else if (this.mSuit == card2.mSuit) {
							return 0;
						}
						else {
							return 1;
						}
					}					
				}
			}
			
			// Packed values order by rank then suit, e.g. 2♠ (8) is below 3♣ (9); aces (1..4) are
			// lowest here.
			if (this.mValue < card2.mValue) {
				return -1;
			}
			else if (this.mValue == card2.mValue) {
				return 0;
			}
			else {
				return 1;
			}
		}
	}
}

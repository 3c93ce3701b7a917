/*
 * A shared singleton that supplies card face and back sprites to card list displays. A face is
 * found by splitting the card value into number and suit with the FENRARIXCard helpers, building
 * the name "suit_number", and scanning the sprites loaded from Resources. The back sprite comes
 * from FENRARIXResourcesManager.
 */
using UnityEngine;
using fenrarix.card;

namespace fenrarix.dummy.card
{
    public class DummyCardListDisplayDelegate : fenrarix.card.IDGTCardListDisplayDelegate
    {
        public DummyCardListDisplayDelegate()
        {
        }

        private static readonly DummyCardListDisplayDelegate instance = new DummyCardListDisplayDelegate();
        public static DummyCardListDisplayDelegate GetInstance()
        {
            return instance;
        }

        public static DummyCardListDisplayDelegate Instance
        {
            get { return instance; }
        }

        #region FENRARIXCardListDisplayDelegate Members
        public Sprite getCardObjectByValue(int cardValue)
        {
            int cardNumber = fenrarix.card.FENRARIXCard.getNumFromValue(cardValue);
            int suit = fenrarix.card.FENRARIXCard.getSuitFromValue(cardValue);
            string suitName = string.Empty;
            // Suits 1 to 4 map to club, diamond, heart and spade; for example suit 3 with number
            // 12 looks for "heart_12". Any other suit adds no suit word to the name searched for.
            switch (suit)
            {
                case 1:
                    suitName = "club";
                    break;
                case 2:
                    suitName = "diamond";
                    break;
                case 3:
                    suitName = "heart";
                    break;
                case 4:
                    suitName = "spade";
                    break;
            }
            // The whole sheet is loaded and scanned on every call. The first sprite whose name
            // matches wins, and null is returned if none matches.
            Sprite[] sprites = Resources.LoadAll<Sprite>("SpriteCollectionData/Table_Card");
            Sprite cardSprite = null;
            for (int i = 0; i < sprites.Length; i++)
            {
                if (sprites[i].name == suitName + "_" + cardNumber)
                {
                    cardSprite = sprites[i];
                    break;
                }
            }
            return cardSprite;
        }

        public Sprite getBackCardObject()
        {
            Sprite sprite = FENRARIXResourcesManager.GetInstance().GetSprite("SpriteCollectionData/PlayerSlot_CardBack");
            return sprite;
        }
        #endregion
    }
}

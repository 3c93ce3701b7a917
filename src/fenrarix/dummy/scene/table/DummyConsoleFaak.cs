/*
 * A popup that shows up to three candidate card lists side by side and reports which one the
 * player picks. init creates three fixed child displays once. setAvailableGerdedCardList clears
 * them, lays out as many as there are lists, and attaches a click listener to every shown card. A
 * click is traced back to the display that owns the card; the callback receives that display's
 * list, and the popup hides, which clears the displays and drops the lists.
 */
using System.Collections;
using ZalsaVia.Button;
using ZalsaVia.PopUp;
using UnityEngine;
using fenrarix.card;
using fenrarix.dummy.card;
using System.Collections.Generic;
using ZalsaVia.card;

namespace fenrarix.dummy.scene.table
{
    public class DummyConsoleFaak:FENRARIXPopUp{
        private GameObject m_consoleFaak;
        private List<DummyCardListDisplay> m_cardListDisplays;
        private List<DummyCardList> m_cardLists;
        public delegate void Callback(DummyCardList cardList);
        private Callback m_onClickCallback;

        /// <summary>
        /// Must run before Show or any list is set: it sets m_consoleFaak and creates the three
        /// displays that every other method indexes.
        /// </summary>
        public void init()
        {
            m_consoleFaak = gameObject;

            m_cardListDisplays = new List<DummyCardListDisplay>();
            for (int i = 0; i < 3; i++)
            {
                GameObject group = new GameObject("group"+i);
                group.AddComponent<DummyCardListDisplay>();
                DummyCardListDisplay cardListDisplay = group.GetComponent<DummyCardListDisplay>();
                cardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 4, 20.0f, 0.48f, 0.48f, FENRARIXCardListDisplay.MODE_SPRING);
                group.transform.parent = m_consoleFaak.transform;
                cardListDisplay.gameParent = m_consoleFaak;
                m_cardListDisplays.Add(cardListDisplay);
            }
        }

        /// <summary>
        /// Hide also calls reset, so the displays are cleared both here and again during the hide.
        /// </summary>
        public void reinitialize()
        {
            reset();
            StartCoroutine(Hide());
        }

        public void setOnClickCardListCallback(Callback onClickCallback){
            m_onClickCallback = onClickCallback;
        }

        /// <summary>
        /// More than three lists throws a UnityException, because only three displays exist.
        /// </summary>
        public void setAvailableGerdedCardList(List<DummyCardList> availableCardLists)
        {
            if (availableCardLists.Count > 3)
            {
                throw new UnityEngine.UnityException("availableCardLists.length is more than 3.");
            }

            m_cardLists = availableCardLists;

            resetDisplay();
            arrangeDisplay();
        }

        /// <summary>
        /// Clears all three displays; m_cardLists stays null until the next
        /// setAvailableGerdedCardList.
        /// </summary>
        public void reset()
        {
            resetDisplay();
            m_cardLists = null;
        }


        #region FENRARIXPopUp methods

        public override IEnumerator Show()
        {
            // Activates the object before the base show runs.
            m_consoleFaak.SetActive(true);
            yield return base.Show();
        }


        public override IEnumerator Hide()
        {
            reset();
            yield return base.Hide();
        }
        #endregion


        private void resetDisplay()
        {
            m_cardListDisplays[0].clearCardList();
            m_cardListDisplays[1].clearCardList();
            m_cardListDisplays[2].clearCardList();
        }

        /// <summary>
        /// Sets x positions by list count: one list at -40; two at -100 and 60; otherwise three at
        /// -200, -40 and 120, all at y = -40. The final branch reads indices 0 to 2, so it needs
        /// exactly three lists.
        /// </summary>
        private void arrangeDisplay()
        {
            float startY = -40.0f;
            if (m_cardLists.Count == 1)
            {
                // center
                m_cardListDisplays[0].startCardX = -40.0f;
                m_cardListDisplays[0].startCardY = startY;

                m_cardListDisplays[0].displayForCardList(m_cardLists[0], FENRARIXCardTypeID.FAAK_CARD);

                // Listeners are attached after display, so they reach the card objects now held in
                // cardDisplays.
                for (int i = 0; i < 1; i++)
                {
                    foreach (GameObject cardGameObject in m_cardListDisplays[i].cardDisplays)
                    {
                        FENRARIXCardClickEvent clickEvent = cardGameObject.GetComponent<FENRARIXCardClickEvent>();
                        clickEvent.AddEventListener(this, "onClick");
                    }
                }
            }
            else if (m_cardLists.Count == 2)
            {
                m_cardListDisplays[0].startCardX = -100.0f;
                m_cardListDisplays[0].startCardY = startY;
                m_cardListDisplays[0].displayForCardList(m_cardLists[0], FENRARIXCardTypeID.FAAK_CARD);

                m_cardListDisplays[1].startCardX = 60.0f;
                m_cardListDisplays[1].startCardY = startY;
                m_cardListDisplays[1].displayForCardList(m_cardLists[1], FENRARIXCardTypeID.FAAK_CARD);

                for (int i = 0; i < 2; i++)
                {
                    foreach (GameObject cardGameObject in m_cardListDisplays[i].cardDisplays)
                    {
                        FENRARIXCardClickEvent clickEvent = cardGameObject.GetComponent<FENRARIXCardClickEvent>();
                        clickEvent.AddEventListener(this, "onClick");
                    }
                }
            }
            else
            {
                m_cardListDisplays[0].startCardX = -200.0f;
                m_cardListDisplays[0].startCardY = startY;
                m_cardListDisplays[0].displayForCardList(m_cardLists[0], FENRARIXCardTypeID.FAAK_CARD);

                m_cardListDisplays[1].startCardX = -40.0f;
                m_cardListDisplays[1].startCardY = startY;
                m_cardListDisplays[1].displayForCardList(m_cardLists[1], FENRARIXCardTypeID.FAAK_CARD);

                m_cardListDisplays[2].startCardX = 120.0f;
                m_cardListDisplays[2].startCardY = startY;
                m_cardListDisplays[2].displayForCardList(m_cardLists[2], FENRARIXCardTypeID.FAAK_CARD);

                for (int i = 0; i < 3; i++)
                {
                    foreach (GameObject cardGameObject in m_cardListDisplays[i].cardDisplays)
                    {
                        FENRARIXCardClickEvent clickEvent = cardGameObject.GetComponent<FENRARIXCardClickEvent>();
                        clickEvent.AddEventListener(this, "onClick");
                    }
                }
            }
        }


        /// <summary>
        /// Ignores clicks on cards that none of the three displays holds; otherwise it calls back
        /// before starting the hide.
        /// </summary>
        private void onClick(FENRARIXCardClickEvent sender)
        {
            DummyCardListDisplay cardListDisplay = findHitTestCardListDisplay(sender.gameObject);
            if (cardListDisplay != null)
            {
                if (m_onClickCallback != null)
                {
                    m_onClickCallback(cardListDisplay.cardList as DummyCardList);
                }

                StartCoroutine(Hide());
            }
        }


        /// <summary>
        /// Returns the first display whose cardDisplays contains the object, or null if none does.
        /// </summary>
        private DummyCardListDisplay findHitTestCardListDisplay(GameObject cardGameObject)
        {

            foreach (DummyCardListDisplay cardListDisplay in m_cardListDisplays)
            {
                if (cardListDisplay.cardDisplays.Contains(cardGameObject))
                {
                    return cardListDisplay;
                }
            }

            return null;
        }
    }
}

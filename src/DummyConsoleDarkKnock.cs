/*
 * Builds and tears down an on-screen panel of card groups in three rows: gerd groups placed left
 * to right at a fixed spacing, faak groups chained after the previous faak group, and a single pid
 * card below both. Each of gerd, faak and pid spawns a child GameObject holding a
 * DummyCardListDisplay and records it, so that hide can destroy every card object and group and
 * clear all state for the next use. faak also remembers which list each faak list belongs to, for
 * lookup through getCardListToFaakTo. The confirm and cancel buttons forward to callbacks set by
 * the caller. Members are created in Awake, so they exist only once the object has first been
 * activated.
 */
using UnityEngine;
using ZalsaVia.Button;
using fenrarix.card;
using fenrarix.dummy.card;
using System.Collections.Generic;

/// <summary>
/// Signatures of the no-argument handlers this panel calls when its confirm or cancel button is
/// clicked.
/// </summary>
public delegate void CallbackConfirm();
public delegate void CallbackCancel();

public class DummyConsoleDarkKnock:MonoBehaviour{
    /// <summary>
    /// Horizontal step between consecutive gerd groups: group n, counting from 0, starts at -300 +
    /// n * 125, so the third group starts at -50.
    /// </summary>
    public const float GAPXBETWEENGROUP = 125.0f;
    private CallbackConfirm m_confirmCallback;
    private CallbackCancel m_cancelCallback;
    /// <summary>
    /// One display per gerd call, kept in call order; gerdCardLists reads them back in the same
    /// order.
    /// </summary>
    private List<DummyCardListDisplay> m_gerdCardListDisplays;
    /// <summary>
    /// One display per faak call in call order; faak positions each new group from the entry before
    /// it.
    /// </summary>
    private List<DummyCardListDisplay> m_faakCardListDisplays;
    private DummyCardListDisplay m_pidCardListDisplay;
    private DummyCard m_pidCard;
    private DummyCard m_gebStartCard;
    /// <summary>
    /// Maps each faak list given to faak to the list passed with it; a list passed twice keeps only
    /// its latest pairing.
    /// </summary>
    private Dictionary<DummyCardList,DummyCardList> m_dictFaakCardList_CardList;

    public FENRARIXButton m_buttonConfirm;
    public FENRARIXButton m_buttonCancel;

    public SpriteRenderer bg;
    public Sprite[] spriteBG;


    public DummyCard pidCard
    {
        get
        {
            return m_pidCard;
        }
    }


    /// <summary>
    /// Builds a new list on each read, taking each display's list through an as-cast, so an entry
    /// is null when a display holds a list that is not a DummyCardList.
    /// </summary>
    public List<DummyCardList> gerdCardLists
    {
        get
        {
            List<DummyCardList> cardLists = new List<DummyCardList>();
            foreach (DummyCardListDisplay cardListDisplay in m_gerdCardListDisplays)
            {
                cardLists.Add(cardListDisplay.cardList as DummyCardList);
            }

            return cardLists;
        }
    }


    public List<DummyCardList> faakCardLists
    {
        get
        {
            List<DummyCardList> cardLists = new List<DummyCardList>();
            foreach (DummyCardListDisplay cardListDisplay in m_faakCardListDisplays)
            {
                cardLists.Add(cardListDisplay.cardList as DummyCardList);
            }

            return cardLists;
        }
    }


    public DummyCard gebStartCard
    {
        get
        {
            return m_gebStartCard;
        }
    }


    /// <summary>
    /// Activates the panel and picks its background: spriteBG[0] when useKnockBG is true, otherwise
    /// spriteBG[1], so spriteBG needs at least two entries.
    /// </summary>
    public void show(bool useKnockBG = false)
    {
        gameObject.SetActive(true);

        if(useKnockBG){
            bg.sprite = spriteBG[0];
        }else{
            bg.sprite = spriteBG[1];
        }
    }


    /// <summary>
    /// Replaces any earlier callback, since only one confirm callback is held at a time.
    /// </summary>
    public void setConfirmCallback(CallbackConfirm confirmCallback)
    {
        m_confirmCallback = confirmCallback;
    }


    public void setCancelCallback(CallbackCancel cancelCallback)
    {
        m_cancelCallback = cancelCallback;
    }


    public void faak(DummyCardList cardList, DummyCardList faakCardList)
    {
        Debug.Log("------------------------ faak on DummyconsoleDarkKnock");

        GameObject groupFaak = new GameObject("groupFaak");
        groupFaak.AddComponent<DummyCardListDisplay>();
        DummyCardListDisplay faakCardListDisplay = groupFaak.GetComponent<DummyCardListDisplay>();
        // init runs before the group is parented and positioned, and displayForCardList comes
        // last, once startCardX and startCardY are set.
        faakCardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 4, 20.0f, 0.7f, 0.7f, FENRARIXCardListDisplay.MODE_SPRING);
        groupFaak.transform.parent =  gameObject.transform;
        faakCardListDisplay.gameParent = gameObject;
        m_faakCardListDisplays.Add(faakCardListDisplay);
        m_dictFaakCardList_CardList[faakCardList] = cardList;

        float startX = -300.0f;
        float gapBetweenGroup = 90.0f;
        float groupX = 0.0f;
        float groupY = -40.0f;
        // The first faak group starts at x = -300. Each later group starts at the previous group's
        // startCardX plus that group's local x scale plus 90; with a scale of 1, the second group
        // starts at -300 + 1 + 90 = -209.
        if (m_faakCardListDisplays.Count == 1)
        {
            groupX = startX;
        }
        else
        {
            // Count - 2 is the group before the one just appended above.
            DummyCardListDisplay previousCardListDisplay = m_faakCardListDisplays[m_faakCardListDisplays.Count - 2];
            groupX = previousCardListDisplay.startCardX + previousCardListDisplay.gameObject.transform.localScale.x + gapBetweenGroup;
        }
        faakCardListDisplay.startCardX = groupX;
        faakCardListDisplay.startCardY = groupY;

        // The list is sorted before displayForCardList, so the display draws it in sorted order.
        faakCardList.sortBySuitWithEndSequence(1);

        faakCardListDisplay.displayForCardList(faakCardList, FENRARIXCardTypeID.FAAK_CARD);
    }


    /// <summary>
    /// Shows one card alone at (-300, -127), below the gerd and faak rows, by wrapping it in a new
    /// one-card DummyCardList.
    /// </summary>
    public void pid(DummyCard card)
    {
        Debug.Log("------------------------ pid on DummyconsoleDarkKnock");

        GameObject groupPid = new GameObject("groupPid");
        groupPid.AddComponent<DummyCardListDisplay>();
        DummyCardListDisplay pidCardListDisplay = groupPid.GetComponent<DummyCardListDisplay>();
        pidCardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 4, 20.0f, 0.7f, 0.7f, FENRARIXCardListDisplay.MODE_SPRING);
        groupPid.transform.parent = gameObject.transform;
        pidCardListDisplay.gameParent = gameObject;

        DummyCardList cardList = new DummyCardList();
        cardList.addCard(card);

        m_pidCard = card;
        m_pidCardListDisplay = pidCardListDisplay;

        float groupX = -300.0f;
        float groupY = -127.0f;
        pidCardListDisplay.startCardX = groupX;
        pidCardListDisplay.startCardY = groupY;

        pidCardListDisplay.displayForCardList(cardList, FENRARIXCardTypeID.FAAK_CARD);
    }


    /// <summary>
    /// Adds one gerd group on the top row at y = 50. The list count after adding sets its slot, so
    /// groups appear left to right in call order.
    /// </summary>
    public void gerd(DummyCardList cardList)
    {
        Debug.Log("------------------------ gerd on DummyconsoleDarkKnock");

        GameObject groupGerd = new GameObject("groupGerd");
        groupGerd.AddComponent<DummyCardListDisplay>();
        DummyCardListDisplay gerdCardListDisplay = groupGerd.GetComponent<DummyCardListDisplay>();
        gerdCardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 4, 20.0f, 0.7f, 0.7f, FENRARIXCardListDisplay.MODE_SPRING);
        groupGerd.transform.parent = gameObject.transform;
        gerdCardListDisplay.gameParent = gameObject;
        m_gerdCardListDisplays.Add(gerdCardListDisplay);

        float startX = -300.0f;
        float gapBetweenGroup = DummyConsoleDarkKnock.GAPXBETWEENGROUP;
        float groupX = startX + (m_gerdCardListDisplays.Count - 1) * gapBetweenGroup;
        float groupY = 50.0f;
        gerdCardListDisplay.startCardX = groupX;
        gerdCardListDisplay.startCardY = groupY;

        cardList.sortBySuitWithEndSequence(1);

        gerdCardListDisplay.displayForCardList(cardList, FENRARIXCardTypeID.FAAK_CARD);
    }


    /// <summary>
    /// Deactivates the panel, then destroys all spawned groups and clears state, so after the next
    /// show the faak and gerd x positions restart at -300.
    /// </summary>
    public void hide()
    {
        gameObject.SetActive(false);
        resetMember();
    }


    /// <summary>
    /// Only stores the card, which is read back through gebStartCard.
    /// </summary>
    public void geb(DummyCard startCard)
    {
        m_gebStartCard = startCard;
    }


    /// <summary>
    /// Throws KeyNotFoundException if faakCardList was not passed to faak since the last hide.
    /// </summary>
    public DummyCardList getCardListToFaakTo(DummyCardList faakCardList)
    {
        return m_dictFaakCardList_CardList[faakCardList];
    }


    private void initMember()
    {
        m_gerdCardListDisplays = new List<DummyCardListDisplay>();
        m_faakCardListDisplays = new List<DummyCardListDisplay>();
        m_pidCard = null;
        m_pidCardListDisplay = null;
        m_gebStartCard = null;
        m_dictFaakCardList_CardList = new Dictionary<DummyCardList,DummyCardList>();
    }


    /// <summary>
    /// Handlers are named by string, so renaming onClickButtonConfirm or onClickButtonCancel must
    /// be matched here.
    /// </summary>
    private void initButtonEvent()
    {
        m_buttonConfirm.AddEventListener(this, "onClickButtonConfirm");
        m_buttonCancel.AddEventListener(this, "onClickButtonCancel");
    }


    /// <summary>
    /// Destroys each card object of every group before the group object itself, then empties the
    /// lists and the map. Unity carries out Destroy at the end of the frame, so these objects still
    /// exist for the rest of this call.
    /// </summary>
    private void resetMember()
    {
        foreach (DummyCardListDisplay gerdCardListDisplay in m_gerdCardListDisplays)
        {
            foreach (GameObject cardDisplay in gerdCardListDisplay.cardDisplays)
            {
                Destroy(cardDisplay);
            }
            Destroy(gerdCardListDisplay.gameObject);
        }

        foreach (DummyCardListDisplay faakCardListDisplay in m_faakCardListDisplays)
        {
            foreach (GameObject cardDisplay in faakCardListDisplay.cardDisplays)
            {
                Destroy(cardDisplay);
            }
            Destroy(faakCardListDisplay.gameObject);
        }

        // Checked because pid may not have been called since the last reset.
        if(m_pidCardListDisplay){
            foreach (GameObject cardDisplay in m_pidCardListDisplay.cardDisplays)
            {
                Destroy(cardDisplay);
            }
            Destroy(m_pidCardListDisplay.gameObject);
        }

        m_gerdCardListDisplays.Clear();
        m_faakCardListDisplays.Clear();
        m_pidCard = null;
        m_pidCardListDisplay = null;
        m_gebStartCard = null;
        m_dictFaakCardList_CardList.Clear();
    }


    /// <summary>
    /// Plays the click sound before invoking the callback; with no callback set, the click still
    /// gives the sound.
    /// </summary>
    private void onClickButtonConfirm(FENRARIXButton button)
    {
        playSoundClickButton();
        if (m_confirmCallback != null)
        {
            m_confirmCallback();
        }
    }


    /// <summary>
    /// Here the callback runs before the sound, the reverse of the confirm order.
    /// </summary>
    private void onClickButtonCancel(FENRARIXButton button)
    {
        Debug.Log("------------------ onClickButtonCancel");
        if (m_cancelCallback != null)
        {
            m_cancelCallback();
        }
        playSoundClickButton();
    }


    private void playSoundClickButton()
    {
        FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_MOUSE_CLICK_BUTTON, SoundType.EFFECT);
    }


    /// <summary>
    /// Creates the collections before any button can fire or any group method uses them.
    /// </summary>
    private void Awake()
    {
        initMember();
        initButtonEvent();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Displays the end-of-game score table: one slot per player with name, picture, rank, total score
 * and chip gain, plus a grid of per-round scores shown five rounds per page. showWithData stores
 * the data Hashtable and fills the fixed player details once, then changePage fills the five round
 * columns. The left and right buttons step m_iCurrentPage within 1 to m_iMaxPage and refill the
 * grid from the stored data. Awake adds a dimming backdrop, sets the game-mode sprite and blocks
 * raycasts to all other objects; closing restores raycasts, shows loading and moves to the lobby
 * through the ads controller.
 */
using System.Collections;
using UnityEngine;
using fenrarix.dummy;
using System.Collections.Generic;
using ZalsaVia.Button;
using fenrarix.dummy.scene.table;
using fenrarix.dummy.util;

public class DummyDialogScoreAll : MonoBehaviour
{
    public GameObject m_buttonClose;
    public FENRARIXButton m_buttonLeft;
    public FENRARIXButton m_buttonRight;
    public tk2dTextMesh m_textChipPerK;
    public tk2dTextMesh m_textColumn1;
    public tk2dTextMesh m_textColumn2;
    public tk2dTextMesh m_textColumn3;
    public tk2dTextMesh m_textColumn4;
    public tk2dTextMesh m_textColumn5;
    public DummyDialogScoreSlot[] m_dialogScoreSlot;
    public Sprite[] m_listGuestProfilePic;
    public Sprite[] m_spriteGameMode;
    public SpriteRenderer m_gameMode;
    public Sprite m_BackgroundDark;

    /// <summary>
    /// Page being shown, 1-based, kept within 1 to m_iMaxPage by the left and right handlers.
    /// </summary>
    private int m_iCurrentPage;
    private int m_iMaxPage;
    /// <summary>
    /// Data from the last showWithData, reused on every page change.
    /// </summary>
    private Hashtable m_data;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region public function
    /// <summary>
    /// Expects num_round as a boxed int and players as a List&lt;Hashtable&gt;. Each player needs
    /// name, accountTypeID, guestProfileID as a string, rank, total_score, chip_gain and
    /// round_scores as a List&lt;int&gt;.
    /// </summary>
    public void showWithData(Hashtable data)
    {
        m_data = data;

        if ((int)data["num_round"] <= 5)
        {
            m_iMaxPage = 1;
            hideButtonLeftRight();
        }
        else
        {
            // Five rounds per page, rounded up: 12 rounds give ceil(2.4) = 3 pages. Dividing by 5f
            // keeps the fraction, where integer division would give 2 and drop rounds 11 and 12.
            m_iMaxPage = Mathf.CeilToInt((int)data["num_round"] / 5f);
            showButtonLeftRight();
        }
        m_textChipPerK.text = data["exchange_rate"] + " ชิป";

        // Player slots are filled before the first page, so changePage writes into slots already
        // assigned in the same player order.
        setupPlayers(data);
        changePage(1, data);
    }
    #endregion
    #region private function
    private void Awake()
    {
        // The backdrop is a child sprite tinted black at 0.6 alpha on the Popup layer with order
        // -1, so it draws behind this dialog's order-0 sprites and dims everything else.
        GameObject bg = new GameObject();
        SpriteRenderer bgSpriteRenderer = bg.AddComponent<SpriteRenderer>();
        bgSpriteRenderer.sprite = m_BackgroundDark;
        bgSpriteRenderer.color = new Color(0f, 0f, 0f, 0.6f);
        bgSpriteRenderer.sortingLayerName = "Popup";
        bgSpriteRenderer.sortingOrder = -1;
        bg.transform.parent = transform;

        // Its size and position come from the world position of the top-right screen corner, with
        // 500 added to the scale.
        Vector3 screenCorner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
        bg.transform.localScale = new Vector3(screenCorner.x+500, screenCorner.y+500);
        bg.transform.localPosition = new Vector3(screenCorner.x/2, screenCorner.y/ 2);
        
        m_iCurrentPage = 1;
        m_iMaxPage = 1;

        //update gamemode
        DummyRoom room = GameState.GetInstance().room;
        // gameMode is 1-based: mode 1 uses m_spriteGameMode[0].
        m_gameMode.sprite = m_spriteGameMode[room.gameMode - 1];

        initButtonEvent();

        // Only this dialog receives raycasts until onClickButtonClose re-enables them all.
        FENRARIXRaycastController.DisableRaycastAllObjectExcept(gameObject);
    }
    private void OnDestroy()
    {
        // The coroutine was started by name, which lets StopCoroutine with the same string stop
        // it.
        StopCoroutine("onDelayGoToLobby");

        GameState.GetInstance().hideLoading();
    }
    
    private void setupPlayers(Hashtable data)
    {
        Debug.Log(data);

        // Players are read in list order; the list must not be longer than m_dialogScoreSlot.
        List<Hashtable> players = data["players"] as List<Hashtable>;

        int slotId = 0;
        foreach (Hashtable player in players)
        {
            m_dialogScoreSlot[slotId].m_textName.text = player["name"].ToString();
            GameAccountTypeID accountTypeID = (GameAccountTypeID)(int)player["accountTypeID"];
            // Non-Facebook players get a local sprite chosen by the numeric guestProfileID, shown
            // at 0.32 scale. Facebook players get a 40x40 photo that a coroutine fetches for their
            // ID, so the picture appears later.
            if (accountTypeID != GameAccountTypeID.Facebook)
            {
                Sprite selectedSprite = DummyProfilePicSprite.Instance.getProfilePic(int.Parse((string)player["guestProfileID"]));
                m_dialogScoreSlot[slotId].m_picProfile.sprite = selectedSprite;

                m_dialogScoreSlot[slotId].m_picProfile.transform.localScale = new Vector2(0.32f, 0.32f);
            }
            else
            {
                StartCoroutine(FENRARIXFacebookController.GetInstance().setFBPhotoForUID((string)player["guestProfileID"], m_dialogScoreSlot[slotId].m_picProfile, 40, 40));
            }
            m_dialogScoreSlot[slotId].setRankBG((int)player["rank"]);

            setTextChip(m_dialogScoreSlot[slotId].m_textScoreResult, (int)player["total_score"]);

            // Zero counts as a gain and uses m_chipBG[0]; only a negative gain uses m_chipBG[1].
            if ((int)player["chip_gain"] >= 0)
            {
                m_dialogScoreSlot[slotId].m_spriteChipBG.sprite = m_dialogScoreSlot[slotId].m_chipBG[0];
            }
            else
            {
                m_dialogScoreSlot[slotId].m_spriteChipBG.sprite = m_dialogScoreSlot[slotId].m_chipBG[1];
            }

            setTextChip(m_dialogScoreSlot[slotId].m_textChipResult, (int)player["chip_gain"]);
            slotId++;
        }

        // Slots beyond the player count are deactivated.
        for (int i = slotId; i < m_dialogScoreSlot.Length; i++)
        {
            m_dialogScoreSlot[i].gameObject.SetActive(false);
        }
    }


    private void showButtonLeftRight()
    {
        m_buttonLeft.gameObject.SetActive(true);
        m_buttonRight.gameObject.SetActive(true);
    }


    private void hideButtonLeftRight()
    {
        m_buttonLeft.gameObject.SetActive(false);
        m_buttonRight.gameObject.SetActive(false);
    }
    #endregion
    #region Button
    // Button
    private void initButtonEvent()
    {
        m_buttonClose.GetComponent<FENRARIXButton>().AddEventListener(this, "onClickButtonClose");
        m_buttonLeft.AddEventListener(this, "onClickButtonLeft");
        m_buttonRight.AddEventListener(this, "onClickButtonRight");
    }


    /// <summary>
    /// Raycasts are restored and loading is shown before the scene change starts in a coroutine,
    /// which OnDestroy can stop by name.
    /// </summary>
    private void onClickButtonClose(FENRARIXButton button)
    {
        FENRARIXRaycastController.EnableRaycastAllObject();
        GameState.GetInstance().showLoading();
        StartCoroutine("onDelayGoToLobby");
        playSoundClickButton();
    }

    private IEnumerator onDelayGoToLobby()
    {
        FENRARIXAdsController.GetInstance().showInterstitialAndChangeGameScene("LobbyScene");
        yield break;
    }


    /// <summary>
    /// Clamped at 1, so pressing left on the first page just redraws page 1.
    /// </summary>
    private void onClickButtonLeft()
    {
        m_iCurrentPage--;
        if (m_iCurrentPage < 1)
        {
            m_iCurrentPage = 1;
        }
        changePage(m_iCurrentPage, m_data);

        playSoundClickButton();
    }


    /// <summary>
    /// Clamped at m_iMaxPage, so pressing right on the last page redraws it.
    /// </summary>
    private void onClickButtonRight()
    {
        m_iCurrentPage++;
        if (m_iCurrentPage > m_iMaxPage)
        {
            m_iCurrentPage = m_iMaxPage;
        }
        changePage(m_iCurrentPage, m_data);

        playSoundClickButton();
    }
    #endregion

    /// <summary>
    /// Fills headers and scores for rounds startIdx + 1 to startIdx + 5, where startIdx = (page -
    /// 1) * 5. Page 1 uses 1st to 5th; later pages use the number plus th, so page 2 shows 6th to
    /// 10th.
    /// </summary>
    private void changePage(int page, Hashtable data)
    {
        m_iCurrentPage = page;
        int startIdx = (page - 1) * 5;

        if (page == 1)
        {
            m_textColumn1.text = "1st";
            m_textColumn2.text = "2nd";
            m_textColumn3.text = "3rd";
            m_textColumn4.text = "4th";
            m_textColumn5.text = "5th";
        }
        else
        {
            m_textColumn1.text = string.Empty + (startIdx + 1) + "th";
            m_textColumn2.text = string.Empty + (startIdx + 2) + "th";
            m_textColumn3.text = string.Empty + (startIdx + 3) + "th";
            m_textColumn4.text = string.Empty + (startIdx + 4) + "th";
            m_textColumn5.text = string.Empty + (startIdx + 5) + "th";
        }

        // Walks players in the same order as setupPlayers, so each row stays on its player's slot.
        List<Hashtable> players = data["players"] as List<Hashtable>;

        int slotId = 0;
        foreach (Hashtable player in players)
        {
            List<int> listScore = (List<int>)player["round_scores"];

            // A round the player has no score for is left blank. With 12 rounds on page 3
            // (startIdx 10), columns 1 and 2 show rounds 11 and 12, and columns 3 to 5 are empty.
            if (listScore.Count > startIdx)
            {
                setTextScore(m_dialogScoreSlot[slotId].m_textScore_1, listScore[startIdx], true);
            }
            else
            {
                m_dialogScoreSlot[slotId].m_textScore_1.text = string.Empty;
            }

            if (listScore.Count > startIdx + 1)
            {
                setTextScore(m_dialogScoreSlot[slotId].m_textScore_2, listScore[startIdx + 1], true);
            }
            else
            {
                m_dialogScoreSlot[slotId].m_textScore_2.text = string.Empty;
            }

            if (listScore.Count > startIdx + 2)
            {
                setTextScore(m_dialogScoreSlot[slotId].m_textScore_3, listScore[startIdx + 2], true);
            }
            else
            {
                m_dialogScoreSlot[slotId].m_textScore_3.text = string.Empty;
            }

            if (listScore.Count > startIdx + 3)
            {
                setTextScore(m_dialogScoreSlot[slotId].m_textScore_4, listScore[startIdx + 3], true);
            }
            else
            {
                m_dialogScoreSlot[slotId].m_textScore_4.text = string.Empty;
            }

            if (listScore.Count > startIdx + 4)
            {
                setTextScore(m_dialogScoreSlot[slotId].m_textScore_5, listScore[startIdx + 4], true);
            }
            else
            {
                m_dialogScoreSlot[slotId].m_textScore_5.text = string.Empty;
            }

            slotId++;
        }
    }

    /// <summary>
    /// Zero and positive scores get the positive colour and, when bPlusSign is set, a leading +, so
    /// 0 shows as +0. Negative scores keep the minus sign from the number itself.
    /// </summary>
    private void setTextScore(tk2dTextMesh textScore, int score, bool bPlusSign)
    {
        Color color;
        string sSignal = string.Empty;
        if (score >= 0)
        {
            if (bPlusSign)
            {
                sSignal = "+";
            }
            color = DummyHelper.getPositiveColor();
        }
        else
        {
            color = DummyHelper.getNegativeColor();
        }

        textScore.color = color;
        textScore.text = sSignal + score;
    }

    /// <summary>
    /// The colour follows the sign as in setTextScore, but no + is added; the text comes from
    /// DummyHelper.getTextMoney.
    /// </summary>
    private void setTextChip(tk2dTextMesh textChip, int chip)
    {
        Color color;
        if (chip >= 0)
        {
            color = DummyHelper.getPositiveColor();
        }
        else
        {
            color = DummyHelper.getNegativeColor();
        }

        textChip.color = color;
        textChip.text = DummyHelper.getTextMoney(chip);
    }

    private void playSoundClickButton()
    {
        FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_MOUSE_CLICK_BUTTON, SoundType.EFFECT);
    }
}

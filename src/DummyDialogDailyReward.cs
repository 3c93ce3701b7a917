using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using fenrarix.dummy.shop;

/// <summary>
/// Daily reward popup where the player picks one card, with a progress marker chosen by the
/// multiplier.
/// </summary>
public class DummyDialogDailyReward : ZalsaVia.PopUp.FENRARIXPopUp {
    /// <summary>
    /// m_cardList.
    /// </summary>
    public List<ZalsaVia.Button.FENRARIXButton> m_cardList;
    /// <summary>
    /// progress list.
    /// </summary>
    public List<GameObject> m_progressList;

    /// <summary>
    /// multiplier.
    /// </summary>
    private int multiplier;

    /// <summary>
    /// Initializes a new instance of the <see cref="DummyDialogDailyReward"/> class.
    /// </summary>
    public DummyDialogDailyReward() {

    }

    /// <summary>
    /// Init the specified multiplier.
    /// </summary>
    /// <param name="multiplier">Multiplier.</param>
    public void init(int multiplier) {
        // Must be called before Show; the multiplier is 1-based and must be between 1 and the
        // number of progress entries.
        this.multiplier = multiplier;
    }

    /// <summary>
    /// Show this instance.
    /// </summary>
    public override IEnumerator Show() {
        base.StartCoroutine(base.Show());
        // hideAllProgress runs at once, up to its yield, so every marker is off before the chosen
        // one is turned on.
        base.StartCoroutine(hideAllProgress());
        m_progressList[multiplier - 1].SetActive(true);
        // Listeners are added on each Show, so showing the popup twice would add them twice.
        initButtonEvent();
        yield break;
    }
    
    /// <summary>
    /// m_inits the button event for all cards
    /// </summary>
    private void initButtonEvent()
    {
        foreach (ZalsaVia.Button.FENRARIXButton card in m_cardList)
        {
            card.AddEventListener(this, "onClickCard");
        }
    }
    
    /// <summary>
    /// hide all progress when click card.
    /// </summary>
    private IEnumerator hideAllProgress() {
        foreach (GameObject progress in m_progressList) {
            progress.SetActive(false);
        }
        yield break;
    }
    
    /// <summary>
    /// Awake this object and add some event listener.
    /// </summary>
    public override void Awake() {
        base.Awake();
    }

    /// <summary>
    /// Ons the click card.
    /// </summary>
    /// <param name="button">Button.</param>
    private void onClickCard(ZalsaVia.Button.FENRARIXButton button) {
        GameState.GetInstance().dummyChooseDailyReward();
        // The cards are disabled so a second tap cannot claim the reward again before the popup
        // closes.
        this.disableAllButton();
        FENRARIXPopUpController.GetInstance().close(this);
    }

    /// <summary>
    /// disable all cards when choose one card.
    /// </summary>
    private void disableAllButton()
    {
        foreach (ZalsaVia.Button.FENRARIXButton card in m_cardList)
        {
            card.enabled = false;
        }
    }
}

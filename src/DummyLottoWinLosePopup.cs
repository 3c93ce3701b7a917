using UnityEngine;

/// <summary>
/// Popup showing one lotto result, using either the win or the lose prefab; OK reports the outcome
/// to the server.
/// </summary>
public class DummyLottoWinLosePopup : ZalsaVia.PopUp.FENRARIXPopUp
{
    #region Class Data
    /// <summary>
    /// ok Button.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton m_okButton;

    /// <summary>
    /// lotto Reward Date Text.
    /// </summary>
    public tk2dTextMesh m_lottoRewardDateText;

    /// <summary>
    /// lotto Number Text.
    /// </summary>
    public tk2dTextMesh m_lottoNumberText;
    /// <summary>
    /// lotto Reward chip Text.
    /// </summary>
    public tk2dTextMesh m_lottoWinReceiveChip;
    /// <summary>
    /// Is win lotto.
    /// </summary>
    private bool m_isWin;
    /// <summary>
    /// The m_reward date.
    /// </summary>
    private string m_rewardDate;
    /// <summary>
    /// The m_lotto number.
    /// </summary>
    private string m_lottoNumber;
    /// <summary>
    /// The m_lotto chip.
    /// </summary>
    private string m_lottoChip;
    #endregion

    #region Function
    /// <summary>
    /// Creates the popup.
    /// </summary>
    /// <returns>The popup.</returns>
    /// <param name="isWin">If set to <c>true</c> is win.</param>
    /// <param name="rewardDate">Reward date.</param>
    /// <param name="lottoNumber">Lotto number.</param>
    /// <param name="lottoChip">Lotto chip.</param>
    public static DummyLottoWinLosePopup CreatePopup(bool isWin, string rewardDate,string lottoNumber, string lottoChip) {
        Vector3 screenPosition = new Vector3(0, 0, 0);
        // The win and lose layouts are separate prefabs, and only the win one has a chip field.
        GameObject resDialog = isWin ? FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Lotto/lotto_reward_win") : FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Lotto/lotto_reward_lose");
        GameObject alertDialog = ((GameObject)GameObject.Instantiate(resDialog, screenPosition, Quaternion.identity));
        DummyLottoWinLosePopup dialogPopup = alertDialog.GetComponent<DummyLottoWinLosePopup>();
        // The popup stays until OK is pressed and survives a scene change.
        dialogPopup.autoHide = false;
        dialogPopup.isDontDestroyOnLoad = true;
        dialogPopup.m_isWin = isWin;
        // Only the text before the first space is kept, so "date time" shows just the date; a
        // string with no space is kept whole.
        string[] dateParts = rewardDate.Split(' ');
        dialogPopup.m_rewardDate = dateParts[0];
        dialogPopup.m_lottoNumber = lottoNumber;
        dialogPopup.m_lottoChip = lottoChip;

        return dialogPopup;
    }
    /// <summary>
    /// Start this instance.
    /// </summary>
    public override void Start() {
        initButtonEvent();
        initPopupData();
    }
    /// <summary>
    /// Inits the popup data.
    /// </summary>
    public void initPopupData() {
        // The chip text is set only on a win, since the lose prefab is not given a chip amount.
        if (m_isWin)
        {
            m_lottoRewardDateText.text = m_rewardDate;
            m_lottoNumberText.text = m_lottoNumber;
            m_lottoWinReceiveChip.text = m_lottoChip;

        }
        else
        {
            m_lottoRewardDateText.text = m_rewardDate;
            m_lottoNumberText.text = m_lottoNumber;
        }
    }
    /// <summary>
    /// Inits the new ad button event.
    /// </summary>
    private void initButtonEvent() {
        this.m_okButton.AddEventListener(this, "onClickButtonOK");
    }

    /// <summary>
    /// Ons the click button ok.
    /// </summary>
    /// <param name="button">Button.</param>
    private void onClickButtonOK(ZalsaVia.Button.FENRARIXButton button) {
        // A win asks the server for the reward chips; a loss only tells it the popup was closed.
        if (m_isWin)
        {
            GameState.Instance.SendRequestLottoRewardChip();
        }
        else
        {
            GameState.Instance.SendClosePopupLose();
        }
        FENRARIXPopUpController.GetInstance().close(this);
    }
    #endregion
}

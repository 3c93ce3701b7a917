using UnityEngine;

using ZalsaVia.View;
using fenrarix.dummy;
using fenrarix.dummy.util;
using fenrarix.dummy.shop;
using ZalsaVia.Patterns;

/// <summary>
/// FENRARIX dummy lotto scene.
/// </summary>
public class DummyLottoScene : MonoBehaviour, IDGTObserver {

    /// <summary>
    /// Reference to No lotto bet object 
    /// </summary>
    public GameObject m_noLottoBackground;
    /// <summary>
    /// Reference to time left 'm_timeLottoLeft'
    /// </summary>
    public tk2dTextMesh m_timeLottoLeft;
    /// <summary>
    ///  Reference to total bet Lotto 'm_totalBetLotto'.
    /// </summary>
    public tk2dTextMesh m_totalBetLotto;
    /// <summary>
    /// Reference to table view 'm_tableView' 
    /// </summary>
    public FENRARIXTableView m_tableView;
    /// <summary>
    /// Reference to game object cell 'm_lottoCell' 
    /// </summary>
    public GameObject m_lottoCell;
    /// <summary>
    ///  Reference to button back lobby.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton m_backLobbyButton;
    /// <summary>
    ///  Reference to rule button show.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton m_showRuleButton;
    /// <summary>
    /// Reference to Lotto history button.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton m_showLottoHistoryButton;
    /// <summary>
    ///Reference to buy controller.
    /// </summary>
    public DummyLottoBuyNumberController m_buyNumberController;

    #region Override Function

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake() {
        // The table is set up in Awake so its data source is ready before Start calls ReloadData
        // through setBetLottoData.
        this.m_tableView.Init(
            0, 
            GetHeightForRowAtIndexPath,
            GetNumberOfSections,
            GetNumberOfRowsForSection, 
            GetCellForIndexPath, 
            GetPositionXForRowAtIndexPath,
            DidSelectRowAtIndexPath
            );
    }
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
        // Listeners are bound by method name, so renaming these handlers silently breaks the
        // buttons.
        this.m_backLobbyButton.AddEventListener(this, "onClickBackLobbyButton");
        this.m_showRuleButton.AddEventListener(this, "onClickShowRuleButton");
        this.m_showLottoHistoryButton.AddEventListener(this, "onClickLottoHistoryButton");

        // Registering here makes notify refresh the bet list whenever the lotto manager changes.
        DummyLottoManager.Instance.addObserver(this);
        setBetLottoData();
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public void OnDestroy() {
        // The manager may already be gone during scene teardown, so it is checked before
        // unregistering.
        if (DummyLottoManager.Instance != null) {
            DummyLottoManager.Instance.removeObserver(this);
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update() {
        // The countdown text is rebuilt every frame, so it keeps ticking with no timer of its own.
        setLottoCanBuyTimeLeftToTextMesh();
    }

    #endregion Override Function

    #region Function

    /// <summary>
    /// Sets the lotto can buy time left to text mesh.
    /// </summary>
    void setLottoCanBuyTimeLeftToTextMesh() {
        if (DummyLottoManager.Instance.isLottoStatusOpen()) {
            m_timeLottoLeft.text = DummyLottoManager.Instance.lottoCanBuyTimeLeft();
        } else {
            // Once betting closes, the countdown is replaced by a fixed closed-betting message.
            m_timeLottoLeft.text = "หมดเวลาเดิมพันแล้ว";
        }
    }

    /// <summary>
    /// Sets the bet lotto data.
    /// </summary>
    void setBetLottoData() {
        // Total, background and table are refreshed together so none of them shows stale bets.
        this.m_totalBetLotto.text = DummyHelper.getTextMoney(DummyLottoManager.Instance.totalUserBetLotto) + " ชิป";
        setLottoBackground();
        this.m_tableView.ReloadData();
    }

    /// <summary>
    /// Sets the lotto background.
    /// </summary>
    void setLottoBackground() 
    {
        // The empty-state background shows only when the user has no bets at all.
        if (DummyLottoManager.Instance.getUserBetLotto().Count > 0)
        {
            m_noLottoBackground.SetActive(false);
        }
        else
        {
            m_noLottoBackground.SetActive(true);
        }
    }

    /// <summary>
    /// Ons the click back lobby button.
    /// </summary>
    /// <param name="sender">Sender.</param>
    void onClickBackLobbyButton(ZalsaVia.Button.FENRARIXButton sender) {
        StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
    }

    /// <summary>
    /// Ons the click show rule button.
    /// </summary>
    /// <param name="sender">Sender.</param>
    void onClickShowRuleButton(ZalsaVia.Button.FENRARIXButton sender) {
        DummyLottoRulePopup rulePopup = new DummyLottoRulePopup();
        FENRARIXPopUpController.GetInstance().add(rulePopup.getFENRARIXPopUp());
    }

    /// <summary>
    /// Ons the display lotto history.
    /// </summary>
    /// <param name="sender">Sender.</param>
    void onClickLottoHistoryButton(ZalsaVia.Button.FENRARIXButton sender) {

        Vector3 screenPosition = new Vector3(0, 0, 0);

        // The history popup comes from a prefab, while the rule popup is built as a plain object
        // wrapping its own popup.
        GameObject resDialog = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Lotto/lotto_statistic");
        GameObject alertDialog = ((GameObject)GameObject.Instantiate(resDialog, screenPosition, Quaternion.identity));
        DummyLottoHistoryPopup dialogPopup = alertDialog.GetComponent<DummyLottoHistoryPopup>();

        FENRARIXPopUpController.GetInstance().add(dialogPopup);
    }

    #endregion 

    #region DataSource

    /// <summary>
    ///  Gets the X position of cell
    /// </summary>
    /// <returns>ZalsaVia.View.FENRARIXTableIndexPath.</returns>
    /// <param name="indexPath">Index path.</param>
    private float GetPositionXForRowAtIndexPath(ZalsaVia.View.FENRARIXTableIndexPath indexPath) {
        return 0f;
    }

    /// <summary>
    /// Gets the height for row at index path.
    /// </summary>
    /// <returns>The height for row at index path.</returns>
    /// <param name="indexPath">Index path.</param>
    private float GetHeightForRowAtIndexPath(ZalsaVia.View.FENRARIXTableIndexPath indexPath) {
        return 115f;
    }

    /// <summary>
    /// Gets the number of sections.
    /// </summary>
    /// <returns>The number of sections.</returns>
    private int GetNumberOfSections() {
        return 1;
    }

    /// <summary>
    /// Gets the number of rows for section.
    /// </summary>
    /// <returns>The number of rows for section.</returns>
    /// <param name="section">Section.</param>
    private int GetNumberOfRowsForSection(int section) {
        // Each table row shows three bets, so the row count is the bet count divided by three,
        // rounded up; for example 7 bets give 3 rows.
        float betCount = DummyLottoManager.Instance.getUserBetLotto().Count;

        return Mathf.CeilToInt(betCount/3);
    }

    /// <summary>
    /// Gets the index path of cell for.
    /// </summary>
    /// <returns>The cell for index path.</returns>
    /// <param name="indexPath">Index path.</param>
    private GameObject GetCellForIndexPath(ZalsaVia.View.FENRARIXTableIndexPath indexPath) {
        // Cells are recycled by name, and CreateNewCell gives new cells the same name so they can
        // be dequeued later.
        GameObject cell = m_tableView.DequeueReusableCellWithName("LottoCellTemplate");
        if (cell == null)
        {
            cell = CreateNewCell();
        }

        // Slot i of row r shows bet r*3+i; on the last row, slots past the end of the list throw
        // an index error and the catch hides them.
        for (int i = 0; i < 3; i++)
        {
            try
            {
                DummyLottoCell lottoCell = cell.transform.GetChild(i).gameObject.GetComponent<DummyLottoCell>();
                // A recycled cell may have had this slot hidden before, so it is turned back on
                // first.
                lottoCell.gameObject.SetActive(true);
                lottoCell.lottoNumber = DummyLottoManager.Instance.getUserBetLotto()[indexPath.row * 3 + i].lottoNumber;
                lottoCell.lottoBetChip = DummyLottoManager.Instance.getUserBetLotto()[indexPath.row * 3 + i].lottoBetChip;

            }
            catch
            {
                DummyLottoCell lottoCell = cell.transform.GetChild(i).gameObject.GetComponent<DummyLottoCell>();
                lottoCell.gameObject.SetActive(false);
            }
        }

        return cell;
    }

    /// <summary>
    /// Dids the select row at index path.
    /// </summary>
    /// <param name="indexPath">Index path.</param>
    private void DidSelectRowAtIndexPath(ZalsaVia.View.FENRARIXTableIndexPath indexPath) {
    }
    /// <summary>
    /// Creates the new cell.
    /// </summary>
    /// <returns>The new cell.</returns>
    private GameObject CreateNewCell() {
        // New cells are copies of the cell prefab set in the inspector.
        GameObject cell = (GameObject)GameObject.Instantiate(m_lottoCell, new Vector3(0f, 0f, 0f), Quaternion.identity);

        cell.name = "LottoCellTemplate";

        return cell;
    }

    #endregion

    #region ZalsaVia.Patterns.IDGTObserver implementation

    /// <summary>
    /// Notify the specified o.
    /// </summary>
    /// <param name="o">O.</param>
    public void notify(ZalsaVia.Patterns.IDGTSubject o) {
        setBetLottoData();
    }

    #endregion
}

/*
 * Drives a lobby dialog where the player picks a game mode, a turn time and an exchange rate, then
 * quick-joins a game matching those picks. Awake wires the table view, builds the padded
 * exchange-rate list and registers button listeners. Start then scrolls the horizontal table to a
 * default rate derived from the user's chips. Scrolling, button taps and the theme's optional
 * turn-time prefab update the three public current* values. onClickButtonPlay passes those values
 * to GameState.
 */
using UnityEngine;
using System.Collections;
using ZalsaVia.Button;
using ZalsaVia.View;
using System.Collections.Generic;
using fenrarix.dummy;
using fenrarix.dummy.util;
using LitJson;
using pritaza;
using System;

public class DummyDialogLobby : MonoBehaviour {

    /// <summary>
    /// The numeric values are what currentGameMode holds and what quickJoinWithFilter receives, so
    /// they start at 1 rather than 0.
    /// </summary>
    private enum GameMode
    {
        ONE_ROUND = 1,       
        P250 = 2,
        P500 = 3,
    }

    private const int FILTER_EXCHANGE_RATE_ALL = 0;

    /// <summary>
    /// Assigned at the end of Awake, so it stays unset while Awake itself runs.
    /// </summary>
    public static DummyDialogLobby Instance;
    private FENRARIXSelector m_callbackRequestBringDialogCreateRoom;

    public int currentGameMode { get; set; }
	public int currentTurnTime { get; set; }
	public int currentExchangeRate { get; set; }
    
    private int m_currentTabGameMode;
    private int m_numPlayingPublicRoom;
    private int m_numPlayingPrivateRoom;
    private int m_currentFilterExchangeRate;
    private int m_currentFilterGameMode;

	private DummyLobbyTurnTime m_dummyLobbyTurnTime;
	public FENRARIXButton m_buttonQuickJoin;
    public FENRARIXButton m_buttonStartGame;
    public FENRARIXButton m_buttonVideoAds;
	public FENRARIXButton m_buttonLotto;

	public FENRARIXButton[] m_listFilterGameMode;
    public List<GameObject> m_listExchangeRate;
    public FENRARIXTableView m_tableView;
    public GameObject m_kRoomCell;
    public tk2dTextMesh m_numRoomText;
	public tk2dTextMesh m_lottoTimeLeft;

	/// <summary>
	/// Rows of the exchange-rate table, each a Hashtable with "label" and "data" keys. Two blank
	/// rows are added at each end, so real rate i sits at row i + 2.
	/// </summary>
	private List<Hashtable> dataExchangeRate;

    private void Awake()
    {
        m_currentTabGameMode = 1;
        currentGameMode = (int)GameMode.ONE_ROUND;
		currentExchangeRate = 100;
		dataExchangeRate = new List<Hashtable>();

        // Init must run before initExchangeRateUI, because that method calls ReloadData, which
        // reads rows through these callbacks.
        m_tableView.Init(0f, GetHeightForRowAtIndexPath, GetNumberOfSections, GetNumberOfRowsForSection, GetCellForIndexPath, GetPositionXForRowAtIndexPath, DidSelectRowAtIndexPath);
        m_tableView.endMoveCallBack = new FENRARIXSelector(this, "onMoveFinish");

        initExchangeRateUI();
        initButtonEvent();

        GameState.GetInstance().lobbyRefreshRoomList();

        Instance = this;
    }

    private void Start()
    {
        // Each row is 100 units wide in the scroll direction, so the offset is the default index
        // times -100, minus the same 20 that onMoveFinish subtracts. Example: index 1 gives an x
        // offset of -120.
        m_tableView.SetContentOffset(new Vector2(getDefaultExchangeRate() * -100 - 20f, m_tableView.GetContentOffset().y));

		// The +2 skips the two leading blank rows. Default index 1 reads row 3, which is real rate
		// 1.
		Hashtable hashDefaultExchangeRate = dataExchangeRate[getDefaultExchangeRate() + 2];
		currentExchangeRate = int.Parse(hashDefaultExchangeRate["data"].ToString());

        checkIsOpenVideoAdsButton();

        checkRateApp();
    }

    private void Update()
    {
        setLottoCanBuyTimeLeftToTextMesh();
    }

    /// <summary>
    /// Passes control to the rate-app data only when its getChip flag is set.
    /// </summary>
    private void checkRateApp()
    {
        if(DummyRateData.Instance.getChip)
        {
            DummyRateData.Instance.checkReceiveChipInFiveGame();
        }
    }

    /// <summary>
    /// Runs every frame from Update. While the lotto is closed, it shows a fixed text instead of
    /// the countdown.
    /// </summary>
    private void setLottoCanBuyTimeLeftToTextMesh()
    {
        if (DummyLottoManager.Instance.isLottoStatusOpen())
        {
            m_lottoTimeLeft.text = DummyLottoManager.Instance.lottoCanBuyTimeLeft();
        }
        else
        {
            m_lottoTimeLeft.text = "หมดเวลา";
        }
    }

    /// <summary>
    /// Tab 1 shows the public-room count and tab 2 the private-room count. Any other tab value
    /// leaves the text unchanged.
    /// </summary>
    private void setStringNumPlayingRooms()
    {
        if (m_currentTabGameMode == 1)
        {
            m_numRoomText.text = string.Empty + m_numPlayingPublicRoom;
        }
        else if (m_currentTabGameMode == 2)
        {
            m_numRoomText.text = string.Empty + m_numPlayingPrivateRoom;
        }
    }

    private void initExchangeRateUI()
    {
        // Replaced with a new empty list here, so any earlier contents are dropped.
        m_listExchangeRate = new List<GameObject>();

        dataExchangeRate = DummyHelper.getExchangeRateDataProvider();

        // Blank padding rows with an empty label and data 0. They let the first and last real
        // rates reach the row that the +2 offset selects.
        dataExchangeRate.Insert(0, DummyHelper.getDataProvider(string.Empty, 0));
        dataExchangeRate.Insert(1, DummyHelper.getDataProvider(string.Empty, 0));
        dataExchangeRate.Insert(dataExchangeRate.Count, DummyHelper.getDataProvider(string.Empty, 0));
        dataExchangeRate.Insert(dataExchangeRate.Count, DummyHelper.getDataProvider(string.Empty, 0));

        m_tableView.ReloadData();
    }

    /// <summary>
    /// Indexes into the unpadded list. It walks the rates in order and keeps the last index whose
    /// data is at most the user's chips divided by 30, stopping at the first rate above that.
    /// Example: 3000 chips gives 100, and rates 50, 100, 500 yield index 1. If even the first rate
    /// is too high, it returns 0.
    /// </summary>
    private int getDefaultExchangeRate()
    {
        List<Hashtable> dataExchangeRateLocal = DummyHelper.getExchangeRateDataProvider();

        int index = 0, resultIndex = 0, chip;

        foreach (Hashtable kHash in dataExchangeRateLocal)
        {
            chip = Mathf.FloorToInt(GameState.GetInstance().dummyUser.currentChip / 30);

            if (chip >= (int)kHash["data"])
            {
                resultIndex = index;
            }
            else
            {
                break;
            }
            ++index;
        }

        return resultIndex;
    }

    private void initButtonEvent()
    {
		// Must run first, because the next line and the turn-time listeners read
		// m_dummyLobbyTurnTime. A theme without it has no turn-time buttons, and the turn time
		// stays 0.
		dynamicTurnTime();
		if (m_dummyLobbyTurnTime != null)
		{
			currentTurnTime = m_dummyLobbyTurnTime.m_listFilterTurnTime[0];
		}

        foreach (FENRARIXButton button in m_listFilterGameMode)
        {
            button.AddEventListener(this, "onChangeFilterGameMode");
        }

        if (m_dummyLobbyTurnTime != null)
        {
            foreach (FENRARIXButton button in m_dummyLobbyTurnTime.m_listFilterTurnTimeButton)
            {
                button.AddEventListener(this, "onChangeFilterTurnTime");
            }
        }

        foreach (GameObject objExchangeRate in m_listExchangeRate)
        {
            FENRARIXButton buttonExchangeRate = objExchangeRate.transform.FindChild("bg").GetComponent<FENRARIXButton>();
            buttonExchangeRate.AddEventListener(this, "onChangeFilterKChanged");
        }

        m_buttonQuickJoin.AddEventListener(this, "quickJoin");
        m_buttonStartGame.AddEventListener(this, "onClickButtonPlay");
		m_buttonLotto.AddEventListener(this, "onClickButtonLotto");
    }

    /// <summary>
    /// Turns off every button in the list except the pressed one. The pressed button's own active
    /// state is left to the button.
    /// </summary>
    private void setDefaultButtonState(FENRARIXButtonActive btn, FENRARIXButton[] listButton)
    {
        foreach (FENRARIXButtonActive button in listButton)
        {
            if (!button.Equals(btn))
                button.SetIsActive(false);
        }
    }

    private void setDefaultButtonExchangeRateState(FENRARIXButtonActive btn)
    {
        foreach (GameObject objExchangeRate in m_listExchangeRate)
        {
            FENRARIXButtonActive buttonExchangeRate = objExchangeRate.transform.FindChild("bg").GetComponent<FENRARIXButtonActive>();
            if (!buttonExchangeRate.Equals(btn))
            {
                buttonExchangeRate.SetIsActive(false);
            }
        }
    }

    /// <summary>
    /// Buttons 0, 1 and 2 map to ONE_ROUND, P250 and P500. Any other button falls back to
    /// ONE_ROUND.
    /// </summary>
    private void onChangeFilterGameMode(FENRARIXButton button)
    {
        Debug.Log("onChangeFilterGameMode");
        setDefaultButtonState(button as FENRARIXButtonActive, m_listFilterGameMode);

        if (button.Equals(m_listFilterGameMode[0]))
        {
            currentGameMode = (int)GameMode.ONE_ROUND;
			Debug.Log("GameMode.ONE_ROUND");
        }
        else if (button.Equals(m_listFilterGameMode[1]))
        {    
            currentGameMode = (int)GameMode.P250;
			Debug.Log("GameMode.P250");
        }
        else if (button.Equals(m_listFilterGameMode[2]))
        {       
            currentGameMode = (int)GameMode.P500;
			Debug.Log("GameMode.P500");
        }
        else
        {
            currentGameMode = (int)GameMode.ONE_ROUND; 
			Debug.Log("GameMode.ONE_ROUND");
        }
    }


	/// <summary>
	/// Assumes the turn-time values and buttons are parallel arrays. The first value is the
	/// default, and it is overwritten if the pressed button's index matches.
	/// </summary>
	private void onChangeFilterTurnTime(FENRARIXButton button)
	{
		setDefaultButtonState(button as FENRARIXButtonActive, m_dummyLobbyTurnTime.m_listFilterTurnTimeButton);
		currentTurnTime = m_dummyLobbyTurnTime.m_listFilterTurnTime[0];
		
		for (int index = 0; index < m_dummyLobbyTurnTime.m_listFilterTurnTime.Length; index++) 
		{
			if(button.Equals(m_dummyLobbyTurnTime.m_listFilterTurnTimeButton[index]))
			{
				currentTurnTime = m_dummyLobbyTurnTime.m_listFilterTurnTime[index];
			}
		}
	}

    /// <summary>
    /// Takes the rate from the unpadded provider list at the index of the pressed button among
    /// m_listExchangeRate, then stops at the first match.
    /// </summary>
    private void onChangeFilterKChanged(FENRARIXButton button)
    {
        setDefaultButtonExchangeRateState(button as FENRARIXButtonActive);

        List<Hashtable> dataExchangeRateLocal = DummyHelper.getExchangeRateDataProvider();

        int index = 0;
        foreach (GameObject objExchangeRate in m_listExchangeRate)
        {
            FENRARIXButtonActive buttonExchangeRate = objExchangeRate.transform.FindChild("bg").GetComponent<FENRARIXButtonActive>();

            if (buttonExchangeRate.Equals(button))
            {
                Hashtable hashExchangeRate = dataExchangeRateLocal[index];
                currentExchangeRate = (int)hashExchangeRate["data"];
                Debug.Log("--------------------- : " + currentExchangeRate);
                return;
            }

            index++;
        }
    }

    private void clearAllData()
    {
        
    }

    public void cleanup()
    {
        removeButtonEvent();
    }

    public void show()
    {
        gameObject.SetActive(true);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    private void removeButtonEvent()
    {
     
    }

    private void quickJoin(FENRARIXButton button)
    {
        GameState.GetInstance().quickJoin();
        playSoundClickButton();
    }

   

    /// <summary>
    /// Sends the mode, turn time and rate that the filters and the scroll position last set.
    /// </summary>
    private void onClickButtonPlay(FENRARIXButton selector)
    {
        GameState.GetInstance().quickJoinWithFilter(currentGameMode, currentTurnTime, currentExchangeRate);
        playSoundClickButton();
    }

    private void onClickButtonVideoAds(FENRARIXButton selector)
    {
        FENRARIXVideoAdsController.CheckVideoAdsCondition();
        SeldeRioAnalytic.ShowPopupVideoAdsCondition();
    }

	private void onClickButtonLotto(FENRARIXButton selector)
	{
		// Runs the scene change as a coroutine on this component. It stops if this object is
		// deactivated or destroyed first.
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LottoScene"));
	}

    public void setCallbackRequestBringDialogCreateRoom(FENRARIXSelector callback)
    {
        m_callbackRequestBringDialogCreateRoom = callback;
    }

    /// <summary>
    /// Asks GameState to refresh the room list, the same request Awake makes.
    /// </summary>
    public void reinitialize()
    {
        clearAllData();
        GameState.GetInstance().lobbyRefreshRoomList();
    }

    public void refreshRoomList(Dictionary<string, DummyRoom> dictRoomID_DummyRoom)
    {
     
    }

    /// <summary>
    /// Each setter stores its count and redraws the text, which shows only the count for the
    /// current tab.
    /// </summary>
    public void setNumPlayingPublicRoom(int num)
    {
        m_numPlayingPublicRoom = num;
        setStringNumPlayingRooms();
    }

    public void setNumPlayingPrivateRoom(int num)
    {
        m_numPlayingPrivateRoom = num;
        setStringNumPlayingRooms();
    }

    public int getCurrentFilterGameMode()
    {
        return m_currentFilterGameMode;
    }

    public void deleteRoom(DummyRoom room)
    {
       
    }

    public void addRoom(DummyRoom room, bool bReload = true)
    {
        
    }

    /// <summary>
    /// Hides the button first, so it stays hidden unless the user has video ads available and the
    /// ad controller reports ready.
    /// </summary>
    public void checkIsOpenVideoAdsButton()
    {
        m_buttonVideoAds.gameObject.SetActive(false);
        if (GameState.Instance.dummyUser.isVideoAdsAvailable && IVideoAdsController.Instance.IsReady())
        {
            m_buttonVideoAds.gameObject.SetActive(true);
            m_buttonVideoAds.AddEventListener(this, "onClickButtonVideoAds");
        }
    }

    private void playSoundClickButton()
    {
        FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_MOUSE_CLICK_BUTTON, SoundType.EFFECT);
    }

    #region TableView

    private float GetPositionXForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {
        return -40f;
    }

    private float GetHeightForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {
        return 100f;
    }

    private int GetNumberOfSections()
    {
        return 1;
    }

	/// <summary>
	/// Counts the padded list, so the four blank rows are included.
	/// </summary>
	private int GetNumberOfRowsForSection(int section){
		return dataExchangeRate.Count;
	}

	private GameObject GetCellForIndexPath(FENRARIXTableIndexPath indexPath)
	{
		// Reuses a cell by the name that CreateNewCell gives new cells. A fresh cell is made only
		// when none is free.
		GameObject cellGameObject = m_tableView.DequeueReusableCellWithName("RoomCellTemplate");  
	
		if(cellGameObject == null)
			cellGameObject = CreateNewCell();
			
		Hashtable hashExchangeRate = dataExchangeRate[indexPath.row];
		
		GameObject textMeshObject = cellGameObject.transform.FindChild("TextMesh").gameObject;
		textMeshObject.GetComponent<tk2dTextMesh>().text = hashExchangeRate["label"].ToString();
		// Keeps the text's x and y but fixes its local z at 0.5.
		textMeshObject.transform.localPosition = new Vector3(textMeshObject.transform.localPosition.x, textMeshObject.transform.localPosition.y, 0.5f);
		
		return cellGameObject;
	}

    private void DidSelectRowAtIndexPath(FENRARIXTableIndexPath indexPath)
    {
        
    }

    private GameObject CreateNewCell()
    {
        GameObject cellRoom = (GameObject)Instantiate(m_kRoomCell, new Vector3(0f, 0f, 0f), Quaternion.identity);
        cellRoom.name = "RoomCellTemplate";

        return cellRoom;
    }


    /// <summary>
    /// Called when scrolling ends. It snaps to the nearest row, then applies the same -20 shift
    /// used in Start.
    /// </summary>
    private void onMoveFinish()
    {				
		FENRARIXTableIndexPath indexPath = m_tableView.TableViewScrollToNesrestIndexPath();
		m_tableView.SetContentOffset(new Vector2(m_tableView.GetContentOffset().x - 20f, m_tableView.GetContentOffset().y));
		
		// The nearest row r plus two selects padded row r + 2, which is real rate r. This keeps
		// the chosen rate in step with what Start picked.
		Hashtable hashExchangeRate = dataExchangeRate[indexPath.row + 2];
		currentExchangeRate = int.Parse(hashExchangeRate["data"].ToString());
    }

    #endregion TableView

	/// <summary>
	/// Instantiates the lobby_turn_time prefab only when the theme bundle contains it. If the
	/// prefab lacks a DummyLobbyTurnTime component, m_dummyLobbyTurnTime is null.
	/// </summary>
	private void dynamicTurnTime()
	{
		if( FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_turn_time"))
		{
			UnityEngine.Object originalTurnTime = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_turn_time");
			GameObject instantiateTurnTime = (GameObject)Instantiate(originalTurnTime);
			m_dummyLobbyTurnTime = instantiateTurnTime.GetComponent<DummyLobbyTurnTime>();
		}
	}
}

/*
 * Lists the servers from GameState.serverList in a table view, marks the one the user is on, and
 * asks GameState to switch when another is picked. Awake wires the back button and table
 * callbacks, and Start stores the static instance and loads the rows. Each cell's select button
 * calls onClickSelectServer. It refuses the current server, and changeServer refuses a full one.
 */
using ZalsaVia;
using ZalsaVia.Button;
using ZalsaVia.View;

using UnityEngine;


public class DummyServerScene : MonoBehaviour
{
	[SerializeField]
	public FENRARIXButton m_buttonBackToLobby;
	//
	[SerializeField] public FENRARIXTableView m_tableView;
	[SerializeField] public GameObject m_serverCell;	
	//
	public static DummyServerScene m_singleton;

	/// <summary>
	/// m_singleton is assigned in Start, not Awake. Before this scene's Start runs, it holds null
	/// or whatever an earlier instance stored.
	/// </summary>
	public static DummyServerScene GetInstance()
	{
		return m_singleton;
	}

	private void Awake()
	{
		initializeUI();

		initializeButtonEvent();

		m_tableView.Init(0, GetHeightForRowAtIndexPath, GetNumberOfSections, GetNumberOfRowsForSection, GetCellForIndexPath, GetPositionXForRowAtIndexPath, DidSelectRowAtIndexPath);
	}
	
	// Use this for initialization
	void Start () {
		m_singleton = this;
		m_tableView.ReloadData();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//----------------------
	private void initializeUI()
	{
	}

	private void initializeButtonEvent()
	{
		m_buttonBackToLobby.AddEventListener(this, "onClickButtonBackToLobby");
	}

	private void onClickButtonBackToLobby(FENRARIXButton button)
	{
		backToLobby();
	}

	private void onClickSelectServer(FENRARIXButton button) {
		// The button's GameObject name must be the server ID in digits, or int.Parse throws
		// FormatException.
		int buttonID = int.Parse(button.name);
		if(GameState.GetInstance().dummyUser.serverID==buttonID){
			DummySimplePopUpAlert alert = new DummySimplePopUpAlert("แจ้งเตือน",
				 "ขณะนี้นายท่านอยู่เซิร์ฟเวอร์ "+buttonID, null);
    		FENRARIXPopUpController.GetInstance().add(alert.getFENRARIXPopUp());
			return;
		}
		changeServer(buttonID);
	}
	
	private void changeServer(int server_id) {
		
		DummyServer server = GameState.GetInstance().serverList[server_id];
		// A server with userCCU at or above Game.MAX_NUM_USER_IN_CHANNEL counts as full, and only
		// an alert is shown.
		if(server.userCCU >= Game.MAX_NUM_USER_IN_CHANNEL) {
			string messageTitle = "คำเตือน";
			string messageDetail = "ขออภัยเซิร์ฟเวอร์ \nที่นายท่านเลือกเต็ม \nไม่สามารถเปลี่ยน \nเซิร์ฟเวอร์ได้ในขณะนี้";
			
			DummySimplePopUpAlert alert = new DummySimplePopUpAlert(messageTitle, messageDetail, null);
			FENRARIXPopUpController.GetInstance().add(alert.getFENRARIXPopUp());
			return;
		}
		GameState.GetInstance().changeServer(server_id);
	}

	private void backToLobby()
	{
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
	}

	// -----------------------------------------
	// scroll views
	// -------
	private float GetPositionXForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
	{
		return 0f;
	}

	private float GetHeightForRowAtIndexPath(FENRARIXTableIndexPath indexPath) 
	{
		return 120f;
	}

	private int GetNumberOfSections() 
	{
		return 1;
	}

	private int GetNumberOfRowsForSection(int section) 
	{
		return GameState.GetInstance().serverList.Count;
	}

	private GameObject GetCellForIndexPath(FENRARIXTableIndexPath indexPath)
	{
		GameObject cell = m_tableView.DequeueReusableCellWithName("ServerCellExpandTemplate");
		if (cell == null)
		{
			cell = CreateNewCell();
			DummyServerDisplay dummyServerDisplay = cell.GetComponent<DummyServerDisplay>();
            // The select handler is attached only when a cell is created, because reused cells
            // already carry it.
            dummyServerDisplay.setButtonSelectServer(this, "onClickSelectServer");
		}
		// select is reset on every call because cells are reused. Row 0 gets serverID 1, and it is
		// marked selected only if the user's serverID is 1.
		DummyServerDisplay serverDisplay = cell.GetComponent<DummyServerDisplay>();
		//info
		serverDisplay.select = false;
		serverDisplay.serverID = indexPath.row+1;
		
		if(GameState.GetInstance().dummyUser.serverID==serverDisplay.serverID){
			serverDisplay.select = true;
		}
		serverDisplay.updateDisplay();
		return cell;
	}

	private void DidSelectRowAtIndexPath(FENRARIXTableIndexPath indexPath)
	{
	}
	private GameObject CreateNewCell()
	{
		GameObject newCell = (GameObject) Instantiate(m_serverCell, new Vector3(0f, 0f, 0f), Quaternion.identity);
		newCell.name = "ServerCellExpandTemplate";

		return newCell;
	}
}

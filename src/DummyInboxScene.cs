/*
 * Shows the player's inbox in a table view and lets each message be accepted for its chips. Awake
 * asks GameState for the inbox and sets up the table callbacks, and Start subscribes to
 * DummyInboxController. Every notify from the controller calls reloadData, which refreshes the
 * counters, the empty-inbox background and the rows. Rows are read straight from the controller's
 * dummyInboxs list, so row count and cell contents follow that list. OnDestroy unsubscribes so the
 * controller stops notifying this scene.
 */
using UnityEngine;
using ZalsaVia;
using ZalsaVia.Button;
using ZalsaVia.View;
using ZalsaVia.Patterns;

public class DummyInboxScene : MonoBehaviour, IDGTObserver
{
	

	[SerializeField] public FENRARIXButton m_buttonClose;
	[SerializeField] public tk2dTextMesh m_textNumInbox;
	[SerializeField] public tk2dTextMesh m_textMaximumInbox;
	[SerializeField] public SpriteRenderer m_bgNoMessage;
	[SerializeField] public FENRARIXTableView m_tableView;
	[SerializeField] public GameObject m_kInboxCell;

	public void Awake()
	{
		GameState.GetInstance().requestDummyInbox();
		changeTheme();
		m_tableView.Init(0, GetHeightForRowAtIndexPath, GetNumberOfSections, GetNumberOfRowsForSection, GetCellForIndexPath, GetPositionXForRowAtIndexPath, DidSelectRowAtIndexPath);
	}

	private void makeDataTest()
	{
		for (int i = 0; i < 5; i++) 
		{
			new DummyInbox(i, "uid_"+i, "profile", "titel", "description", 1, 500, "date", false, "see_date", false, "ok_date");
		}
	}

	public void Start()
	{
		SeldeRioAnalytic.ShowInbox();
		DummyInboxController.GetInstance().addObserver(this);
		m_buttonClose.AddEventListener(this, "onClickClose");
	}

	public void OnDestroy()
	{
		DummyInboxController.GetInstance().removeObserver(this);
	}

	public void Update()
	{
	}


	private float GetPositionXForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
	{
		return 0f;
	}

	private float GetHeightForRowAtIndexPath(FENRARIXTableIndexPath indexPath)
	{
		return 105f;
	}

	private int GetNumberOfSections()
	{
		return 1;
	}

	private int GetNumberOfRowsForSection(int section)
	{
		return DummyInboxController.GetInstance().dummyInboxs.Count;
	}

	private GameObject GetCellForIndexPath(FENRARIXTableIndexPath indexPath)
	{
		// Reused cells are looked up by the name CreateNewCell gives them, so both strings must
		// stay equal.
		GameObject cell = m_tableView.DequeueReusableCellWithName("InboxCell");
		if (cell == null)
		{
			cell = CreateNewCell();
		}
		DummyInbox dummyInbox = DummyInboxController.GetInstance().dummyInboxs[indexPath.row];
		DummyInboxCellTemplate dummyInboxCellTemplate = cell.GetComponent<DummyInboxCellTemplate>();
		dummyInboxCellTemplate.dummyInbox = dummyInbox;
		// Each cell, new or reused, gets the current row's inbox and a callback to
		// onClickAcceptInbox.
		dummyInboxCellTemplate.setInboxCellCallBack(new FENRARIXSelector(this,"onClickAcceptInbox"));
		return cell;
	}

	private void DidSelectRowAtIndexPath(FENRARIXTableIndexPath indexPath)
	{
	}

	private GameObject CreateNewCell()
	{
		GameObject newCell = (GameObject) Instantiate(m_kInboxCell, new Vector3(0f, 0f, 0f), Quaternion.identity);
		newCell.name = "InboxCell";

		return newCell;
	}

	private void reloadData()
	{
		m_textNumInbox.text = DummyInboxController.GetInstance().dummyInboxs.Count.ToString();
		// The maximum shown is fixed at 50, giving the text "/50".
		m_textMaximumInbox.text = "/" + 50;
		if(DummyInboxController.GetInstance().dummyInboxs.Count==0){
			m_bgNoMessage.gameObject.SetActive(true);
		}else{
			m_bgNoMessage.gameObject.SetActive(false);
		}
		m_tableView.ReloadData();
	} 

	private void onClickAcceptInbox(DummyInbox inbox)
	{	
		// Chips are added locally only when positive. Then GameState is told the inbox id, and the
		// entry is removed from the controller list.
		if(inbox.chip>0){
			GameState.GetInstance().dummyUser.currentChip+=inbox.chip;
		}
		GameState.GetInstance().dummyAcceptInbox(inbox.id);
		SeldeRioAnalytic.ReceiveItemFromInbox(inbox.bg_type.ToString());
		DummyInboxController.GetInstance().removeInbox(inbox);
	}

	private void onClickClose(FENRARIXButton sender)
	{
		SeldeRioAnalytic.CloseInbox();
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
	}

	public void notify(IDGTSubject o)
	{
		reloadData();
	}


	private void changeTheme(){
		 
		// The background prefab is instantiated only when the theme bundle holds an "inbox_bg"
		// asset. Otherwise nothing is added.
		if(FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "inbox_bg")){
			Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "inbox_bg");
			Object.Instantiate(prefab);
		}
	}	
}

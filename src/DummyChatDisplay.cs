/*
 * Keeps a list of chat messages and shows them in a one-section table view with fixed 24-unit
 * rows, so a new chat is appended, the table reloaded and scrolled to the last row. The open
 * button replaces the table with an expanded chat dialog built from a prefab and given the same
 * list. While that dialog is open, new chats also go to it. Its close callback brings the table
 * back and clears the main popup. Once the game has ended, each frame asks the dialog to hide.
 */
using System.Collections.Generic;
using UnityEngine;

public class DummyChatDisplay : MonoBehaviour
{	
	public ZalsaVia.View.FENRARIXTableView m_tableView;
	public GameObject m_chatCell;
	
	/// <summary>
	/// Shared with the expanded dialog through init, and also read by the table callbacks as the
	/// row source.
	/// </summary>
	List<DummyChat> m_ChatList;
	GameObject dialogChatGameObject;
	DummyDialogChat dummyDialogChat;
	public ZalsaVia.Button.FENRARIXButton buttonOpenDialogChat;
	
	/// <summary>
	/// Set true when the dialog opens and false only in the close callback, so it tells whether
	/// dummyDialogChat is live.
	/// </summary>
	public bool isDialogChatOpen{ get; set; }
	
	public void Awake()
    {
		m_ChatList = new List<DummyChat>();
		// The table pulls row count, height, x offset and cells from the methods below, so
		// m_ChatList must exist before Init.
		m_tableView.Init (
			0f,
			GetHeightForRowAtIndexPath,
			GetNumberOfSections,
			GetNumberOfRowsForSection,
			GetCellForIndexPath,
			GetPositionXForRowAtIndexPath,
			DidSelectRowAtIndexPath
		);
		
		// The listener is named by a string, so it must match showDialogChat's name.
		buttonOpenDialogChat.AddEventListener(this, "showDialogChat");
    }	
	
    // Use this for initialization
    public void Start ()
    {

    }
	
    // Update is called once per frame
    public void Update ()
    {
		// Checked each frame, so clear runs on every frame while the end-game flag stays set.
		if (DummyTableScene.GetInstance().m_isEndGame)
		{
			clear();
		}
    }
	
	public void clear()
	{
		if (isDialogChatOpen)
		{
			StartCoroutine(dummyDialogChat.Hide());			
		}
	}
	
	public void AddNewChat(DummyChat dummyChat)
	{
		m_ChatList.Add(dummyChat);
		m_tableView.ReloadData ();
		// The last chat is section 0, row Count - 1; with three chats the table scrolls to row 2.
		m_tableView.TableScrollToIndexPath (new ZalsaVia.View.FENRARIXTableIndexPath (0, m_ChatList.Count - 1));
		
		// The open dialog got the list through init, so later chats must be forwarded to it here.
		if (isDialogChatOpen)
			dummyDialogChat.AddNewChat(dummyChat);
	}
	
	private float GetPositionXForRowAtIndexPath( ZalsaVia.View.FENRARIXTableIndexPath indexPath )
	{
		return 0f;
	}

	private float GetHeightForRowAtIndexPath( ZalsaVia.View.FENRARIXTableIndexPath indexPath )
	{
		return 24f;
	}

	private int GetNumberOfSections()
	{
		return 1;
	}

	private int GetNumberOfRowsForSection( int section )
	{
		return m_ChatList.Count;
	}

	private GameObject GetCellForIndexPath( ZalsaVia.View.FENRARIXTableIndexPath indexPath ) 
	{
		// Cells are reused by the name CreateNewCell gives them, so the two names must match.
		GameObject cell = m_tableView.DequeueReusableCellWithName ("ChatCellTemplate");
		if (cell == null) cell = CreateNewCell ();

		DummyChat chat = m_ChatList [indexPath.row];
		// Me rows read "user : message", System rows read "System : message", and God rows show
		// only the message.
		if( chat.type == TypeChat.Me )
		{
			cell.GetComponent<tk2dTextMesh>().text = chat.fromUser + " : " + chat.message;
		}
		else if( chat.type == TypeChat.System )
		{
			cell.GetComponent<tk2dTextMesh>().text = "System : " + chat.message;
		}
		else if( chat.type == TypeChat.God )
		{
			cell.GetComponent<tk2dTextMesh>().text = chat.message;
		}
		
		cell.GetComponent<tk2dTextMesh>().GetComponent<Renderer>().sortingLayerName = "Default";
		// Each cell is drawn on the Default layer at order -1.
		cell.GetComponent<tk2dTextMesh>().GetComponent<Renderer>().sortingOrder = -1;
		cell.GetComponent<tk2dTextMesh>().color = chat.color;
		
		
		return cell;
	}

	private void DidSelectRowAtIndexPath( ZalsaVia.View.FENRARIXTableIndexPath indexPath )
	{

	}
	
	private GameObject CreateNewCell()
	{
		GameObject cell = (GameObject)GameObject.Instantiate (m_chatCell, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		cell.name = "ChatCellTemplate";
		return cell;
	}
	
	private void showDialogChat(ZalsaVia.Button.FENRARIXButton button)
	{
		if( DummyTableScene.GetInstance().m_isEndGame )
			return;
		
		isDialogChatOpen = true;
		// The table is hidden while the dialog is open and shown again in hideDialogChat.
		m_tableView.gameObject.SetActive(false);
		
		Vector3 position = new Vector3(0f, 0f, 0f);
		GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/DealerChat/DealerChat-expand");
        dialogChatGameObject = (GameObject)GameObject.Instantiate(prefab, position, Quaternion.identity);
		dummyDialogChat = dialogChatGameObject.GetComponent<DummyDialogChat>();
		
		dummyDialogChat.init(m_ChatList);
		// The dialog calls hideDialogChat by that name when it closes.
		dummyDialogChat.callbackWhenClose = new FENRARIXSelector(this, "hideDialogChat");
		StartCoroutine(dummyDialogChat.Show());
		
		FENRARIXPopUpController.GetInstance().mainPopup = dummyDialogChat;		
	}
	
	private void hideDialogChat(ZalsaVia.PopUp.FENRARIXPopUp popup)
	{
		isDialogChatOpen = false;
		m_tableView.gameObject.SetActive(true);
		
		FENRARIXPopUpController.GetInstance().mainPopup = null;
	}
}

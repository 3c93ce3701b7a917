using UnityEngine;
using System.Collections;
using ZalsaVia.View;
using System.Collections.Generic;

/// <summary>
/// Chat popup listing messages in a table and sending typed text through the on-screen keyboard.
/// </summary>
public class DummyDialogChat : ZalsaVia.PopUp.FENRARIXPopUp {
    /// <summary>
    /// The m_table view.
    /// </summary>
    public FENRARIXTableView m_tableView;
    /// <summary>
    /// The m_chat cell.
    /// </summary>
    public GameObject m_chatCell;
    /// <summary>
    /// The chat list.
    /// </summary>
    private List<DummyChat> m_ChatList;
    /// <summary>
    /// The gui text game object.
    /// </summary>
    private GameObject gameObjectGuiText;
    /// <summary>
    /// Whether the keyboard is open.
    /// </summary>
    private bool keyboardIsOpen;
    /// <summary>
    /// The close button.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton buttonClose;
    /// <summary>
    /// The chat field button.
    /// </summary>
    public ZalsaVia.Button.FENRARIXButton chatField;
    /// <summary>
    /// The touch screen keyboard.
    /// </summary>
    public TouchScreenKeyboard touchScreenKeyboard;
    /// <summary>
    /// The maximum number of characters in a message.
    /// </summary>
    private int m_maxChars = 30;

    public override void Awake() {
        base.Awake();
        // The list starts empty so Start and AddNewChat work even if init is never called.
        this.m_ChatList = new List<DummyChat>();
        this.buttonClose.AddEventListener(this, "onClickButtonClose");
        this.chatField.AddEventListener(this, "onClickChatField");
    }

    public override IEnumerator Show() {
        gameObject.SetActive(true);
        // The table is set up on every Show, before the base show coroutine runs.
        m_tableView.Init(
            0,
            GetHeightForRowAtIndexPath,
            GetNumberOfSections,
            GetNumberOfRowsForSection,
            GetCellForIndexPath,
            GetPositionXForRowAtIndexPath,
            DidSelectRowAtIndexPath
            );
        base.StartCoroutine(base.Show());
        yield break;
    }

    public void Update() {
        if (this.touchScreenKeyboard != null) {
            // Text is cut to m_maxChars (30) characters while the keyboard is open.
            if (this.touchScreenKeyboard.active == true && this.touchScreenKeyboard.text.Length > m_maxChars) {

                this.touchScreenKeyboard.text = this.touchScreenKeyboard.text.Substring(0, this.m_maxChars);
            }

            // When the keyboard is done, its text is sent unless it was cancelled, and the keyboard
            // is cleared, so it is sent only once.
            if (this.touchScreenKeyboard.done) {
                if (!this.touchScreenKeyboard.wasCanceled) {
                    sendChat(this.touchScreenKeyboard.text);
                }
                hideTouchScreenKeyboard();
            }
        }
    }

    public override IEnumerator Hide() {
        // Hiding destroys the popup instead of only hiding it.
        DestoryGameObject();
        yield break;
    }

    public override void Start() {
        m_tableView.ReloadData();
        // Scrolls to the last message; with an empty list the row index is -1.
        m_tableView.TableScrollToIndexPath(new ZalsaVia.View.FENRARIXTableIndexPath(1, (m_ChatList.Count - 1)));
    }

    public void init(List<DummyChat> chatList) {
        // The list is copied, so later changes to the caller's list do not show here.
        this.m_ChatList = new List<DummyChat>(chatList);
    }

    /// <summary>
    /// Adds the new chat.
    /// </summary>
    /// <param name="dummyChat">Dummy chat.</param>
    public void AddNewChat(DummyChat dummyChat) {
        m_ChatList.Add(dummyChat);

        m_tableView.ReloadData();
        m_tableView.TableScrollToIndexPath(new ZalsaVia.View.FENRARIXTableIndexPath(1, (m_ChatList.Count - 1)));
    }

    #region DataSource

    /// <summary>
    /// Gets the X position of cell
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
        return 29.5f;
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
        return m_ChatList.Count;
    }

    /// <summary>
    /// Gets the index path of cell for.
    /// </summary>
    /// <returns>The cell for index path.</returns>
    /// <param name="indexPath">Index path.</param>
    private GameObject GetCellForIndexPath(ZalsaVia.View.FENRARIXTableIndexPath indexPath) {
        GameObject cell = m_tableView.DequeueReusableCellWithName("ChatCellExpandTemplate");
        if (cell == null) {
            cell = CreateNewCell();
        }

        DummyChat chatObj = m_ChatList[indexPath.row];

        // Every type sets the cell text, as a recycled cell still holds its old text.
        if (chatObj.type == TypeChat.User) {
            cell.GetComponent<tk2dTextMesh>().text = chatObj.fromUser + " : " + chatObj.message;
        }
        else if (chatObj.type == TypeChat.System) {
            cell.GetComponent<tk2dTextMesh>().text = "System : " + chatObj.message;
        }
        else if (chatObj.type == TypeChat.God) {
            cell.GetComponent<tk2dTextMesh>().text = chatObj.message;
        }

        // The sorting layer and order are set on every use, because cells may be recycled.
        cell.GetComponent<tk2dTextMesh>().GetComponent<Renderer>().sortingLayerName = "Hint";
        cell.GetComponent<tk2dTextMesh>().GetComponent<Renderer>().sortingOrder = (-1);

        cell.GetComponent<tk2dTextMesh>().color = chatObj.color;
        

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
        GameObject cell = (GameObject)GameObject.Instantiate(m_chatCell, new Vector3(0f, 0f, 0f), Quaternion.identity);

        cell.name = "ChatCellExpandTemplate";

        return cell;
    }

    /// <summary>
    /// when click button Chat field, open keyboard.
    /// </summary>
    /// <param name="button">Button.</param>
    private void onClickChatField(ZalsaVia.Button.FENRARIXButton button) {
        if (!this.keyboardIsOpen) {
		
 			// keyboardIsOpen stops a second keyboard from opening while one is active.
 			touchScreenKeyboard = new TouchScreenKeyboard(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, string.Empty);
            this.keyboardIsOpen = true;
        }
    }

    /// <summary>
    /// when close button click, close keyboard.
    /// </summary>
    /// <param name="button">Button.</param>
    private void onClickButtonClose(ZalsaVia.Button.FENRARIXButton button) {
        if (keyboardIsOpen) {
            hideTouchScreenKeyboard();
        }

        DestoryGameObject();
    }

    /// <summary>
    ///  send chat message.
    /// </summary>
    /// <param name="msg">Message.</param>
    private void sendChat(string msg) {
        // Empty messages are dropped and never sent to the server.
        if (msg.Length == 0) {
            return;
        }
        GameState.GetInstance().chat(msg);
    }


    /// <summary>
    /// method to hide keyboard when close the chat popup. 
    /// </summary>
    private void hideTouchScreenKeyboard() {
        // Clearing the field stops Update from checking this keyboard again.
        this.touchScreenKeyboard.active = false;
        this.touchScreenKeyboard = null;
        this.keyboardIsOpen = false;
    }
    #endregion
}

/*
 * Lets a guest type a name on the on-screen keyboard and pick one of seven profile pictures, then
 * creates a guest account and returns to LoginScene. onClickInputNameField opens the keyboard, and
 * Update filters its text each frame. When the user finishes, Update copies the text into
 * usernameTxt. onClickProfileButton moves the selection marker, and onClickButtonOK sends both
 * values on.
 */
using UnityEngine;
using System.Text.RegularExpressions;

using ZalsaVia;
using ZalsaVia.Button;

public class DummyGuestLoginScene : MonoBehaviour 
{


	public GameObject[] profileSelectedArray;
	public tk2dTextMesh usernameTxt;
	public FENRARIXButton inputNameButton;
	public FENRARIXButtonActive okButton;
	public FENRARIXButton profileButton1, profileButton2, profileButton3, profileButton4;
	public FENRARIXButton profileButton5, profileButton6, profileButton7;

	/// <summary>
	/// Picture number from 1 to 7. Its marker lives at profileSelectedArray[profilePicSelected -
	/// 1].
	/// </summary>
	private int profilePicSelected;

	private bool keyboardIsOpen;
	private TouchScreenKeyboard touchScreenKeyboard;
	private int m_maxChars = 15;

	// Use this for initialization
	void Start () {
		profilePicSelected = 1 ;
		okButton.AddEventListener(this, "onClickButtonOK");
		inputNameButton.AddEventListener(this, "onClickInputNameField");
		profileButton1.AddEventListener(this, "onClickProfileButton");
		profileButton2.AddEventListener(this, "onClickProfileButton");
		profileButton3.AddEventListener(this, "onClickProfileButton");
		profileButton4.AddEventListener(this, "onClickProfileButton");
		profileButton5.AddEventListener(this, "onClickProfileButton");
		profileButton6.AddEventListener(this, "onClickProfileButton");
		profileButton7.AddEventListener(this, "onClickProfileButton");
	
	}
	
	// Update is called once per frame
	public void Update () {
		if (touchScreenKeyboard != null) {
			if (touchScreenKeyboard.active == true) {
				// Truncation runs before the character filter, so the text can end up shorter than
				// m_maxChars. For example, 16 letters become 15, and "ab!c" becomes "abc".
				if (touchScreenKeyboard.text.Length > m_maxChars) {
					
					touchScreenKeyboard.text = touchScreenKeyboard.text.Substring(0,m_maxChars);
				}
				touchScreenKeyboard.text = Regex.Replace(touchScreenKeyboard.text, @"[^a-zA-Z0-9 ]", string.Empty);
			}
			if (touchScreenKeyboard.done == true) {
				usernameTxt.text = touchScreenKeyboard.text;
				hideTouchScreenKeyboard();
			}
		}
		// The OK button's active flag is set false while the name has text and true while it is
		// empty. It is only changed when it differs from that state.
		if(usernameTxt.text.Length>0){
			if(okButton.IsActive()){
				okButton.SetIsActive(false);
			}
		}else{
			if(!okButton.IsActive()){
				okButton.SetIsActive(true);
			}
		}
		
	}
	
	private void onClickInputNameField(FENRARIXButton button){
		if (!keyboardIsOpen) {
			touchScreenKeyboard = new TouchScreenKeyboard("", TouchScreenKeyboardType.Default, false, false, false, false, "");
			keyboardIsOpen = true;
		}
	}
	
	private void onClickProfileButton(FENRARIXButton sender){
	
		// The old marker is cleared first. The final else maps any other sender to picture 7, so
		// profileSelectedArray needs at least seven entries.
		profileSelectedArray[profilePicSelected-1].SetActive(false);
		if(sender==profileButton1) {
			profilePicSelected = 1;
		}else if(sender==profileButton2) {
			profilePicSelected = 2;
		}else if(sender==profileButton3) {
			profilePicSelected = 3;
		}else if(sender==profileButton4) {
			profilePicSelected = 4;
		}else if(sender==profileButton5) {
			profilePicSelected = 5;
		}else if(sender==profileButton6) {
			profilePicSelected = 6;
		}else{
			profilePicSelected = 7;
		}
		profileSelectedArray[profilePicSelected-1].SetActive(true);
	
	}
	private void hideTouchScreenKeyboard() {
		touchScreenKeyboard.active = false;
		// Dropping the reference stops Update from polling it. Clearing keyboardIsOpen lets the
		// next click on the name field open a new keyboard.
		touchScreenKeyboard = null;
		keyboardIsOpen = false;
	}  	
	
	private void onClickButtonOK(FENRARIXButton sender)
	{
		DummyGuestAccount.Instance.createGuestAccount(usernameTxt.text, profilePicSelected);
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LoginScene"));
	}
}

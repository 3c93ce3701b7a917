/*
 * Edits the player's display name through the on-screen keyboard and saves it together with the
 * selected profile picture. Start shows the current name and seeds the shared picture selection
 * from the account. Update polls the open keyboard, trims input to 15 characters and accepts it
 * when done. OK saves through the account controller and game state, closes, and reopens the
 * profile dialog for the current user.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;
using fenrarix.dummy;

public class DummyEditProfilePopup : FENRARIXPopUp 
{
	[SerializeField]
	private FENRARIXButton m_closeButton;
	
	[SerializeField]
	private FENRARIXButton m_okButton;
	
	[SerializeField]
	private FENRARIXButton m_textInputButton;
	
	[SerializeField]
	private tk2dTextMesh m_userProfileName;
	
	[SerializeField]
	private GameObject m_textEdit;
	
	private TouchScreenKeyboard touchScreenKeyboard;

	/// <summary>
	/// Upper bound on name length, applied while typing.
	/// </summary>
	private int m_maxChars = 15;

	public override void Start()
	{
		base.Start();
		
		autoHide = false;
		
		//Play sfx animation
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_BRING_POPUP, SoundType.EFFECT);
		
		//Add Button Listener
		m_closeButton.AddEventListener(this, "onClickCloseButton");
		m_okButton.AddEventListener(this, "onClickOkButton");
		m_textInputButton.AddEventListener(this, "onClickTextInputButton");
		
		//Display user profile name
		m_userProfileName.text = FENRARIXGameAccountController.Instance.gameAccountName();
		//Display user profile pic
		DummyProfilePicSelect.ProfilePicSelectedIndex = int.Parse(FENRARIXGameAccountController.Instance.gameAccountProfilePicID());
		//Hide Edit button
		if(FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.GameCenter || FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.GooglePlay) {
			m_textEdit.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Only runs while a keyboard is open. Text over 15 characters is cut back to the first 15 on
	/// each frame.
	/// </summary>
	public override void Update()
	{
		if(touchScreenKeyboard != null)
		{
			if(touchScreenKeyboard.active)
			{
				if(touchScreenKeyboard.text.Length > m_maxChars)
				{
					//limit string
					touchScreenKeyboard.text = touchScreenKeyboard.text.Substring(0, m_maxChars);
				}
			}
			
			if (touchScreenKeyboard.done)
			{
				// The old name is kept so an empty or blank entry can be undone.
				string keepText = m_userProfileName.text;

				m_userProfileName.text = touchScreenKeyboard.text;

				// Empty or all-space input keeps the previous name, so a name can never be set to blank.
				if(m_userProfileName.text.Replace(" ",string.Empty).Length == 0)
				{
					m_userProfileName.text = keepText;
				}
				else
				{
					//Remove space
					m_userProfileName.text = m_userProfileName.text.Replace(" ",string.Empty);
				}

				// Clearing the keyboard stops further polling, so the done branch runs once per
				// keyboard.
				hideTouchScreenKeyboard();
			}
		}
	}
	
	private void hideTouchScreenKeyboard()
	{
		if(touchScreenKeyboard != null)
		{
			touchScreenKeyboard.active = false;
			touchScreenKeyboard = null;
		}
	}
	
	private void onClickCloseButton(FENRARIXButton sender)
	{
		hideTouchScreenKeyboard();

		//Close popup
		FENRARIXPopUpController.GetInstance().close(this);
	}
	
	/// <summary>
	/// The saved picture is whatever DummyProfilePicSelect holds at the time of the click, which
	/// Start seeded from the account.
	/// </summary>
	private void onClickOkButton(FENRARIXButton sender)
	{
		string newProfileName = m_userProfileName.text;
		string currentProfilePicID = DummyProfilePicSelect.ProfilePicSelectedIndex.ToString();
		
		//Save Data for GuestAccount
		FENRARIXGameAccountController.Instance.editNameAndProfilePic(newProfileName, currentProfilePicID);
		// Both the local account controller and the game state request get the same new name.
		GameState.Instance.requestChangeUsernameAndProfile(newProfileName);

		//Close popup
		FENRARIXPopUpController.GetInstance().close(this);
		
		// The reopened profile uses the game state's user name and profile id, not the text typed
		// here.
		DummyUser dummyUser = GameState.GetInstance().dummyUser;
		DummyDialogUserProfile.tempUserProfileName = dummyUser.name;
		DummyDialogUserProfile.tempGuestProfileID = dummyUser.profileID;
		GameState.GetInstance().showDialogUserProfile( dummyUser );
	}
	
	private void onClickTextInputButton(FENRARIXButton sender)
	{
		// A second tap while a keyboard is open does not open another.
		if(touchScreenKeyboard == null){
			touchScreenKeyboard = new TouchScreenKeyboard(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, "");
		}
	}
}

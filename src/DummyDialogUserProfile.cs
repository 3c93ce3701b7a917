/*
 * Profile popup that shows one user's stats, rating, VIP badge and picture. The caller sets the
 * static name, profile id and account type, then passes the user with setUserData, which blanks
 * the labels; Start fills them from that user. Non-Facebook profiles use a built-in picture chosen
 * by the numeric profile id and may offer edit buttons. Facebook profiles load their photo by uid
 * in a coroutine. The edit buttons replace this popup with the edit-profile popup from the theme
 * bundle.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;
using fenrarix.dummy;
using fenrarix.dummy.util;

public class DummyDialogUserProfile : FENRARIXPopUp
{
	/// <summary>
	/// Set from outside before the popup starts; the name label uses this value rather than the
	/// user object's name.
	/// </summary>
	public static string tempUserProfileName;
	public static string tempGuestProfileID;
	public static GameAccountTypeID tempGameAccountTypeID;
	
	//Label
	public tk2dTextMesh m_textUid;
	public tk2dTextMesh m_textName;
	public tk2dTextMesh m_textLevel;
	public tk2dTextMesh m_textRating;
	public tk2dTextMesh m_textCurrentChip;
	public tk2dTextMesh m_textHighestChip;
	public tk2dTextMesh m_textPlayCount;
	public tk2dTextMesh m_textKnock;
	public tk2dTextMesh m_textKnockColor;
	public tk2dTextMesh m_textDarkKnock;
	public tk2dTextMesh m_textDarkKnockColor;
	public tk2dTextMesh m_textNgo;
	public tk2dTextMesh m_textDaiNgo;
	
	//Image
	public Sprite[] m_spriteRating;
	public Sprite[] m_listGuestProfilePic;
	public SpriteRenderer m_profilePic;
	public SpriteRenderer m_rating;
	public SpriteRenderer m_vipIcon;
	
	//GameCenter Icon
	public GameObject m_gameCenterIcon;
	
	//GooglePlay Icon
	public GameObject m_googlePlayIcon;

	//Button
	public FENRARIXButton m_buttonClose;
	public FENRARIXButton m_editProfileButton;
	public FENRARIXButton m_editProfileAnotherButton;
	
	/// <summary>
	/// Must be set through setUserData before Start runs, since Start reads it with no null check.
	/// </summary>
	private DummyUser dummyUser;
	
	
	public override void Awake()
	{
		// Set before base.Awake so the base class sees this value when it sets itself up.
		sortingOrder = 1;
		base.Awake ();
		
	}
	
	public override void Start()
	{
		base.Start();
		
		//set autoHide is false:: for Automatic closing
		autoHide = false;
		
		
		//Hide GameCenter Icon
		m_gameCenterIcon.SetActive(false);
		
		//Hide GooglePlay Icon
		m_googlePlayIcon.SetActive(false);

		//OnCloseButton add EventListener
		m_buttonClose.AddEventListener(this, "onClickButtonClose");
		
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_BRING_POPUP, SoundType.EFFECT);
		
		/*
		 * Init Data
		 */
		m_textUid.text = dummyUser.uid;
		m_textName.text = tempUserProfileName;
		m_textLevel.text = dummyUser.level.ToString();
		m_textRating.text = dummyUser.getRatingPercent().ToString();
		m_textCurrentChip.text = DummyHelper.getTextMoney( dummyUser.currentChip );
		m_textHighestChip.text = DummyHelper.getTextMoney( dummyUser.highestChip );
		m_textPlayCount.text = dummyUser.playCount.ToString();
		m_textKnock.text = dummyUser.knock.ToString();
		m_textKnockColor.text = dummyUser.knockColor.ToString();
		m_textDarkKnock.text = dummyUser.darkKnock.ToString();
		m_textDarkKnockColor.text = dummyUser.darkKnockColor.ToString();
		m_textNgo.text = dummyUser.tingNgo.ToString();
		m_textDaiNgo.text = dummyUser.daiNgo.ToString();
		
		if(dummyUser.isVIP) 
		{
			m_vipIcon.gameObject.SetActive(true);
		}
		else 
		{
			m_vipIcon.gameObject.SetActive(false);
		}
		
		//Display a profile picture for guest account
		if(tempGameAccountTypeID != GameAccountTypeID.Facebook) 
		{
			// tempGuestProfileID must hold an integer here, or int.Parse throws.
			m_profilePic.sprite = DummyProfilePicSprite.Instance.getProfilePic(int.Parse(tempGuestProfileID));
			m_editProfileButton.gameObject.SetActive(true);
			m_editProfileAnotherButton.gameObject.SetActive(true);
			
			//Display GameCenter icon
			if(FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.GameCenter) {
				// The store icon follows the local player's account type, while the enclosing
				// branch follows the shown profile's tempGameAccountTypeID.
				m_gameCenterIcon.SetActive(true);
			} 
			//Display GooglePlay icon
			else if (FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.GooglePlay) {
				m_googlePlayIcon.SetActive(true);
			}
			
			//ChangeProfile
			if(GameState.Instance.isMe(dummyUser.uid) && FENRARIXSceneController.Instance.GameScene != "TableScene")
			{
				// Editing is only wired when the profile is the local player's and the current
				// scene is not TableScene; otherwise both buttons are hidden.
				m_editProfileButton.AddEventListener(this, "onClickEditProfileButton");
				m_editProfileAnotherButton.AddEventListener(this, "onClickEditProfileButton");
			} 
			else
			{
				m_editProfileButton.gameObject.SetActive(false);
				m_editProfileAnotherButton.gameObject.SetActive(false);
			}

		}
		else
		{
			m_editProfileButton.gameObject.SetActive(false);
			m_editProfileAnotherButton.gameObject.SetActive(false);
			// For Facebook profiles the temp profile id is passed as the Facebook uid, and the
			// photo is fetched at 100 by 100.
			StartCoroutine(FENRARIXFacebookController.GetInstance().setFBPhotoForUID(tempGuestProfileID, m_profilePic, 100, 100));
		}
		
		// The rating frame is 1-based: frame 1 uses sprite 0.
		m_rating.sprite = m_spriteRating[dummyUser.getRatingMCFrame-1];
	}
	
	public void showForUserUID(string uid, string name)
	{
		
	}
	
	public void setUserData(DummyUser dummyUser)
	{
		this.dummyUser = dummyUser;
		// The uid label is not cleared here and keeps its previous text until Start sets it.
		clearDataDisplay();
	}

	private void onClickButtonClose(FENRARIXButton sender)
	{
		FENRARIXPopUpController.GetInstance().close(this);
	}
	
	private void onClickEditProfileButton(FENRARIXButton sender)
	{
		// Does nothing when the theme bundle lacks the editProfile asset, so the profile popup
		// stays open.
		if(FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "editProfile")){
			Object editProileObj = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "editProfile");
			GameObject editProileObjGame = MonoBehaviour.Instantiate(editProileObj) as GameObject;
			DummyEditProfilePopup dummyEditProfilePopup = editProileObjGame.GetComponent<DummyEditProfilePopup>();
			
			FENRARIXPopUpController.GetInstance().add(dummyEditProfilePopup);
			FENRARIXPopUpController.GetInstance().close(this);
		}
	}
	
	private void clearDataDisplay()
	{
		//Label
		m_textName.text = string.Empty;
		m_textLevel.text = string.Empty;
		m_textRating.text = string.Empty;
		m_textCurrentChip.text = string.Empty;
		m_textHighestChip.text = string.Empty;
		m_textPlayCount.text = string.Empty;
		m_textKnock.text = string.Empty;
		m_textKnockColor.text = string.Empty;
		m_textDarkKnock.text = string.Empty;
		m_textDarkKnockColor.text = string.Empty;
		m_textNgo.text = string.Empty;
		m_textDaiNgo.text = string.Empty;
	}

}

/*
 * Shows the result of a daily reward and pays it out when the popup closes. The caller sets the
 * base chips and the multiplier with init, then Show displays the base amount, the multiplied
 * total and a multiplier picture. Every way out (the close button, Hide, and share) goes through
 * onClickButtonClose, which adds chip × multiplier to the current user's chips before asking the
 * popup controller to close the dialog.
 */
using UnityEngine;
using System.Collections;
using ZalsaVia.PopUp;
using ZalsaVia.Button;
using fenrarix.dummy.util;

public class DummyDialogDailyRewardResult : FENRARIXPopUp 
{
	private int m_chip = 0;
	private int m_multiplier = 0;

	public tk2dTextMesh m_textChip;
	public tk2dTextMesh m_textChipResult;
	public FENRARIXButton m_buttonShare;
	public FENRARIXButton m_buttonClose;
	public Sprite[] m_imageMultiplierList;
	public SpriteRenderer m_imageMultiplier;

	public DummyDialogDailyRewardResult():base()
	{

	}

	/// <summary>
	/// Must run before Show, since Show reads both fields to build the labels and pick the sprite.
	/// </summary>
	public void init(int chip, int multiplier)
	{
		m_chip = chip;
		m_multiplier = multiplier;
	}
	
	public override IEnumerator Show()
	{
		// The base show coroutine is started but not waited on, so the labels below are filled in
		// the same frame the popup starts to appear.
		StartCoroutine(base.Show());

		m_textChip.text = fenrarix.dummy.util.DummyHelper.getTextMoney(m_chip);
		// For example, chip 500 and multiplier 3 give a total of 1500 plus the currency suffix.
		m_textChipResult.text = fenrarix.dummy.util.DummyHelper.getTextMoney((m_chip * m_multiplier)) + " ชิป";
		// The multiplier is 1-based: multiplier 1 picks sprite 0. It must be from 1 up to the
		// sprite count, or the array index throws.
		m_imageMultiplier.sprite = m_imageMultiplierList[m_multiplier - 1];

		initButtonEvent();
		yield break;
	}
	
	public override IEnumerator Hide()
	{
		// Hide closes through the same path as the close button, so the reward is credited here
		// too.
		onClickButtonClose(null);
		yield break;
	}
	
	private void initButtonEvent()
	{
		//ปุ่ม ปิด
		m_buttonClose.AddEventListener(this, "onClickButtonClose");

		//Hide share button for GuestAccount and GameCenter Account
		if(FENRARIXGameAccountController.Instance.userGameAccountTypeID != GameAccountTypeID.Facebook) {
			// Only Facebook accounts get a share listener; for every other account type the share
			// button is simply hidden.
			m_buttonShare.gameObject.SetActive(false);
		} else {
			//Add Lisnter on Share Button for Facebook account only
			m_buttonShare.AddEventListener(this, "shareDailyReward");
		}
		
	}

	public override void Awake()
	{
		base.Awake();
	}

	//ปิดการเล่น detroy gameobject
	private void onClickButtonClose(FENRARIXButton button)
	{
		addChip();
		FENRARIXPopUpController.GetInstance().close(this);
	}

	/// <summary>
	/// The dialog is closed first, which credits the chips, so the reward does not depend on
	/// whether the share goes through.
	/// </summary>
	private void shareDailyReward(FENRARIXButton button)
	{
		Debug.Log("-------------- shareDailyReward");
		onClickButtonClose(null);

		string title = "โบนัสประจำวัน!";
		string desc = string.Empty + FENRARIXFacebookController.GetInstance().userName + " ได้รับโบนัสประจำวันใน 'เกมดัมมี่' และมีน้ำใจอันประเสริฐอยากจะแบ่งปันให้กับเพื่อนๆ";
		string shareMessage = "คลิกที่ลิงก์ด้านล่างเพื่อ 'เปิดหีบสมบัติ' ลุ้นรางวัลสูงสุดถึง 2 ล้านชิป";
		// The same generated key goes into the share URL and onto the share controller, so the
		// claim link and the tracked share carry one key.
		string shareGenKey = DummyHelper.genShareTrackingGenerateKey();
		string shareURL = Game.FACEBOOK_APP_URL + "index.php?claimshare=true&ShareGenerateKey=" + shareGenKey;
		string shareImageURL = Game.SERVER_URL + "pic/wallpost/wallpost_dailyReward.png";
		string actionLinkText = "เปิดหีบสมบัติ";
		
		DummyFacebookController dummyFacebookController = new DummyFacebookController();
		dummyFacebookController.shareGenKey = shareGenKey;
		dummyFacebookController.shareID =  2 ; //share story id=2
		dummyFacebookController.shareFBUID = FENRARIXFacebookController.GetInstance().userUID;
		dummyFacebookController.dummyShareWithParameter(title, desc, shareMessage, shareURL, shareImageURL, actionLinkText, null);
	}

	private void addChip()
	{
		// Adds the product of the two values stored by init, with no check on their sign.
		GameState.GetInstance().dummyUser.currentChip += (m_chip * m_multiplier);
	}
}

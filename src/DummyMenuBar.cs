/*
 * Drives the menu bar. Its four buttons open the shop, the profile dialog, the inbox or the news
 * popup, and it shows the new-inbox count and a shop badge. Awake wires the buttons, sets the
 * count and badge once, and starts a coroutine. That coroutine shows the news popup and lotto
 * result once, guarded by the static GameState.isShowNewPopup flag. isShownNews keeps a second
 * news popup from opening while one is up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using fenrarix.dummy;
using fenrarix.dummy.shop;
using ZalsaVia.Button;
using ZalsaVia.PopUp;


public class DummyMenuBar : MonoBehaviour 
{
	[SerializeField]
	public FENRARIXButton m_buttonShop;
	[SerializeField]
	public FENRARIXButton m_buttonProfile;
	[SerializeField]
	public FENRARIXButton m_buttonInboxs;
	[SerializeField]
	public FENRARIXButton m_buttonNews;
	[SerializeField]
	public tk2dTextMesh m_textNewInboxs;
	[SerializeField]
	public SpriteRenderer m_backgroundTextNewInboxs;


    public DummyShopTabBadge m_badge;

	private bool isShownNews = false;

	private void Awake()
	{
		
		initButtonEvent();
		updateTextNewInbox();
        initBadge();
		StartCoroutine("coroutineShowNewsPopup");
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	private void initButtonEvent()
	{
		m_buttonShop.AddEventListener(this, "onClickShopButton");
		m_buttonInboxs.AddEventListener(this, "onClickInboxsButton");
		m_buttonProfile.AddEventListener(this, "onClickProfileButton");
		m_buttonNews.AddEventListener(this, "onClickNewsButton");
	}

    private void initBadge()
    {
        // Badge priority is gold first, then chip items, then sticker items. If all three return
        // NO_BADGE, that value is passed to the badge.
        BadgeTypeID currentBadgeTypeID = BadgeTypeID.NO_BADGE;
        if (DummyItemShop.GetInstance().getGoldBadgeTypeID() != BadgeTypeID.NO_BADGE)
        { 
            currentBadgeTypeID = DummyItemShop.GetInstance().getGoldBadgeTypeID();
        }
        else if (DummyItemShop.GetInstance().getBadgeTypeIDByItemTypeID(ItemTypeID.CHIP) != BadgeTypeID.NO_BADGE)
        {
            currentBadgeTypeID = DummyItemShop.GetInstance().getBadgeTypeIDByItemTypeID(ItemTypeID.CHIP);
        }
        else if (DummyItemShop.GetInstance().getBadgeTypeIDByItemTypeID(ItemTypeID.STICKER) != BadgeTypeID.NO_BADGE)
        {
            currentBadgeTypeID = DummyItemShop.GetInstance().getBadgeTypeIDByItemTypeID(ItemTypeID.STICKER);
        }
        m_badge.onSetBadge(currentBadgeTypeID);
    }

    private void updateTextNewInbox()
    {
        // A count of zero or less hides both the number and its background.
        if (DummyInboxController.GetInstance().numNewInboxs <= 0)
        {
            m_backgroundTextNewInboxs.gameObject.SetActive(false);
            m_textNewInboxs.gameObject.SetActive(false);
        }
        else
        {
            m_backgroundTextNewInboxs.gameObject.SetActive(true);
            m_textNewInboxs.gameObject.SetActive(true);
            m_textNewInboxs.text = DummyInboxController.GetInstance().numNewInboxs.ToString();
        }
    }

	private void onClickShopButton(FENRARIXButton button)
	{
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("ShopScene"));
	}

	private void onClickProfileButton(FENRARIXButton button)
	{
		DummyUser myUser = GameState.GetInstance().dummyUser;
		//-- tempPlayerName
		DummyDialogUserProfile.tempUserProfileName = myUser.name;
		// These static fields are filled from the current user before showDialogUserProfile is
		// called.
		DummyDialogUserProfile.tempGuestProfileID = myUser.profileID;
		DummyDialogUserProfile.tempGameAccountTypeID = FENRARIXGameAccountController.Instance.userGameAccountTypeID;

		GameState.GetInstance().showDialogUserProfile(myUser);
	}

	private void onClickInboxsButton(FENRARIXButton button)
	{
		// The count is reset before leaving, so unless it rises again, the next menu bar's Awake
		// hides the number.
		DummyInboxController.GetInstance().numNewInboxs = 0;
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("InboxScene"));
	}

	private void onClickNewsButton(FENRARIXButton button)
	{
		showNewsPopup();
	}

	private void OnDestroy()
	{
		StopCoroutine("coroutineShowNewsPopup");
	}
	
	public IEnumerator coroutineShowNewsPopup() {
		// The flag is set only at the end, after two one-second waits. If the menu bar is
		// destroyed in between, OnDestroy stops the coroutine and the next menu bar runs the
		// sequence again.
		if(GameState.isShowNewPopup) {
			yield break;
		}
		yield return new WaitForSeconds(1f);
		showNewsPopup();

		yield return new WaitForSeconds(1f);
		DummyLottoManager.Instance.needShowWinLoseOnLogin();

		GameState.isShowNewPopup = true;
	}

	private void showNewsPopup() {
		if(this.isShownNews) {
			return;
		}
		this.isShownNews = true;

		Vector3 pos = new Vector3(0,0,0);
		GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Dialog_news");
		GameObject popupObject = (GameObject) Instantiate(prefab, pos, Quaternion.identity);

		DummyNewsPopup newSPopup = popupObject.GetComponent<DummyNewsPopup>();
		// The close callback is onCloseNews, which clears isShownNews so the news button can open
		// the popup again.
		newSPopup.isDontDestroyOnLoad = true;
		newSPopup.callbackWhenClose = new FENRARIXSelector(this, "onCloseNews");
		FENRARIXPopUpController.GetInstance().add(newSPopup);
	}

	private void onCloseNews(FENRARIXPopUp popup) {
		this.isShownNews = false;
	}

}

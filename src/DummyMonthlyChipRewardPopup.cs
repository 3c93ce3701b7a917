/*
 * Monthly chip reward popup whose layout depends on the user's remaining monthly days. With days
 * left it shows the first info panel and an OK button; otherwise it shows the second panel with
 * close and shop buttons. The OK and shop paths both add receiveChip to the user's current chips
 * before closing, while close alone credits nothing.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummyMonthlyChipRewardPopup : FENRARIXPopUp {
	public int receiveChip { get; set; }
	const int totalDays = 30;
	[SerializeField]
	private FENRARIXButton m_closeButton;
	[SerializeField]
	private FENRARIXButton m_openShopButton;
	[SerializeField]
	private FENRARIXButton m_okButton;
	[SerializeField]
	private GameObject m_info1;
	[SerializeField]
	private GameObject m_info2;
	[SerializeField]
	private tk2dTextMesh m_textDaysLeft;
	
	void Start () {
		autoHide = false;
		// The counter shows days elapsed out of 30. For example, 12 days left gives 30 - 12 = 18
		// and the text 18/30.
		int currentDay = totalDays - GameState.GetInstance ().dummyUser.monthlyDaysLeft;
		m_textDaysLeft.text = currentDay.ToString () + "/" + totalDays;
		// Only one branch's buttons are wired. OK responds only while days remain, and shop and
		// close respond only when the count is zero or below.
		if (GameState.GetInstance ().dummyUser.monthlyDaysLeft > 0) {
			m_info1.SetActive (true);
			m_info2.SetActive (false);
			m_closeButton.gameObject.SetActive (false);
			m_okButton.AddEventListener (this, "onOKButton");
		} else {
			m_info1.SetActive (false);
			m_info2.SetActive (true);
			m_closeButton.gameObject.SetActive (true);
			m_openShopButton.AddEventListener (this, "onOpenShopButton");
			m_closeButton.AddEventListener (this, "onCloseButton");
		}
	}
	void setChip () {
		GameState.GetInstance ().dummyUser.currentChip += receiveChip;
	}
	void onOKButton (FENRARIXButton button) {
		setChip ();
		FENRARIXPopUpController.GetInstance ().close (this);
	}
	/// <summary>
	/// Credits the reward, then sets the chip tab before the scene change so the shop opens on that
	/// tab.
	/// </summary>
	void onOpenShopButton (FENRARIXButton button) {
		setChip ();
		// The tab index goes on the scene controller before the change to ShopScene begins.
		FENRARIXSceneController.Instance.moveToTabAtIndex = (int)DummyShopScene.TabSelected.tabChip;
		StartCoroutine (FENRARIXSceneController.Instance.ChangeGameScene ("ShopScene"));
		FENRARIXPopUpController.GetInstance ().close (this);
	}
	void onCloseButton (FENRARIXButton button) {
		FENRARIXPopUpController.GetInstance ().close (this);
	}
}

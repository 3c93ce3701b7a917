/*
 * Top-bar gold display that observes the shared user. It registers in Awake, shows the current
 * gold formatted by DummyHelper, refreshes on each notify and unregisters in OnDestroy. Its
 * optional button opens the shop with gold as the default tab.
 */
using UnityEngine;
using fenrarix.dummy;
using fenrarix.dummy.util;
using ZalsaVia.Patterns;
using ZalsaVia.Button;

public class DummyGoldBar : MonoBehaviour, IDGTObserver {
	public tk2dTextMesh m_goldText;
	public FENRARIXButton m_buttonTopBarGold;
	// The user outlives the bar, which stops observing it when destroyed.
	private DummyUser m_user;
	
	public void Awake () {
		m_goldText.text = "0";
		DummyUser user = GameState.GetInstance().dummyUser;
		user.addObserver(this);
		m_user = user;
		setTextGold (user.gold);
		// The button is optional. A missing reference skips both showing and wiring it.
		if (m_buttonTopBarGold) {
			m_buttonTopBarGold.gameObject.SetActive (true);
			m_buttonTopBarGold.AddEventListener (this, "openShop");
		}
	}
	private void openShop (FENRARIXButton button) {
		// The static default tab is set before the scene change starts.
		DummyShopScene.defaultTabSelected = DummyShopScene.TabSelected.tabGold;
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("ShopScene"));
	}
	void Start () {
	}
	void Update () {
	}
	void OnDestroy () {
		m_user.removeObserver(this);
	}
	public void setTextGold (int gold) {
		m_goldText.text = DummyHelper.getTextMoney (gold);
	}
	
	#region IDGTObserver
	public void notify (IDGTSubject o) {
		DummyUser user = o as DummyUser;
		setTextGold (user.gold);
	}
	#endregion
}

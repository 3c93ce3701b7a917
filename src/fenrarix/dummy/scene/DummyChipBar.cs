/*
 * Top-bar chip display that observes the shared user. Awake registers it and shows the current
 * chips, each notify refreshes the text through the formatter, and OnDestroy unregisters it. Its
 * optional button opens the shop with chips as the default tab.
 */
using UnityEngine;
using fenrarix.dummy;
using fenrarix.dummy.util;
using ZalsaVia.Patterns;
using ZalsaVia.Button;

namespace fenrarix.dummy.scene {
	public class DummyChipBar : MonoBehaviour, IDGTObserver {
		public FENRARIXButton m_buttonTopBarChip;

		public tk2dTextMesh m_chipText;
		// The user outlives the bar, which stops observing it when destroyed.
		private DummyUser m_user;
		public void Awake () {
			m_chipText.text = "0";
			DummyUser user = GameState.GetInstance().dummyUser;
			user.addObserver(this);
			m_user = user;
			setTextChip (user.currentChip);
			// Unlike the gold bar, this bar wires the button but does not activate it, so its
			// visibility comes from the scene.
			if (m_buttonTopBarChip) {
				m_buttonTopBarChip.AddEventListener (this, "openShop");
			}
		}
		private void openShop (FENRARIXButton button) {
			DummyShopScene.defaultTabSelected = DummyShopScene.TabSelected.tabChip;
			StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("ShopScene"));
		}
		void Start () {
		}
		void Update () {
		}
		void OnDestroy () {
			m_user.removeObserver(this);
		}
		public void setTextChip (int chip) {
			m_chipText.text = DummyHelper.getTextMoney (chip);
		}
		
		#region IDGTObserver
		public void notify (IDGTSubject o) {
			// Reads currentChip from the subject that sent the notification.
			DummyUser user = o as DummyUser;
			setTextChip (user.currentChip);
		}
		#endregion
	}
}

/*
 * Top bar with a settings button and an optional tutorial button. Settings instantiates the
 * Setting popup prefab at the origin and runs its Show coroutine; tutorial loads TutorialScene.
 */
using UnityEngine;
using fenrarix.dummy.scene;
using fenrarix.dummy.scene.lobby;
using ZalsaVia.Button;
using ZalsaVia.Patterns;

namespace fenrarix.dummy.scene
{
	public class DummyTopBar : MonoBehaviour 
	{
		public FENRARIXButton buttonSetting;
		public FENRARIXButton buttonTutorial;

		public void Start()
		{
			// The tutorial button may be left unassigned and is null-checked; buttonSetting is
			// not, so it must be set.
			if(buttonTutorial != null)
			{
				buttonTutorial.AddEventListener(this, "onClickTutorialButton");
			}

			buttonSetting.AddEventListener(this, "onClickButtonSetting");
		}

		private void onClickButtonSetting(FENRARIXButton button)
		{
			Debug.Log("onClickSettingButton");

			GameObject prefabSettingPopup = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Setting/Setting");
			// Each click instantiates a new popup at world origin.
			GameObject goSettingPopup = (GameObject)Instantiate(prefabSettingPopup, new Vector2(0, 0), Quaternion.identity);

			DummySettingPopup settingPopup = goSettingPopup.GetComponent<DummySettingPopup>();

			// Show runs as a coroutine owned by this top bar, so Unity stops it if the bar's
			// GameObject is destroyed or deactivated.
			StartCoroutine(settingPopup.Show());
		}

		private void onClickTutorialButton(FENRARIXButton button)
		{
			StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("TutorialScene"));
		}
	}
}

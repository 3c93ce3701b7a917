using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using fenrarix.dummy.scene;
using fenrarix.dummy.scene.table;

/// <summary>
/// What Unity's scene files would hold: each scene's root behaviours, and the few things the code
/// can't run without (how many seats a table has, say). Everything else is a blank placeholder.
/// </summary>
public static class SceneTable
{
	public static void Register()
	{
		SceneManager.RegisterScene("LoginScene", delegate {
			GameObject camera = Root("Main Camera", typeof(Camera), typeof(UILogin));
			camera.tag = "MainCamera";
			Root("DummyLottoManager", typeof(DummyLottoManager));
			Root("FENRARIXRateController", typeof(FENRARIXRateController));
		});
		Scene("FacebookLoginScene", typeof(DummyFacebookLoginScene));
		SceneManager.RegisterScene("GuestLoginScene", delegate {
			PlayerLoop.AddComponent<DummyGuestLoginScene>(new GameObject("DummyGuestLoginScene"), delegate(DummyGuestLoginScene scene) {
				scene.profileSelectedArray = Placeholders.BlankChildren(scene, "profileSelected", 7).ToArray();
			});
		});
		Scene("UpgradeGuestScene", typeof(DummyUpgradeGuestScene));
		Scene("ForceUpgradeGuestScene", typeof(DummyForceUpgradeGuestScene));
		Scene("MaintenanceScene", typeof(DummyMaintenanceScene));
		Scene("MultipleLoginScene", typeof(DummyMultipleLoginScene));
		Scene("LoginServerBusyScene", typeof(DummyLoginServerBusyScene));
		SceneManager.RegisterScene("LobbyScene", delegate {
			Root("DummyLobbyScene", typeof(DummyLobbyScene));
			Root("DummyMenuBar", typeof(DummyMenuBar));
			Root("DummyTopBar", typeof(DummyTopBar));
			Root("DummyChipBar", typeof(DummyChipBar));
			Root("DummyGoldBar", typeof(DummyGoldBar));
			Root("DummyXPBar", typeof(DummyXPBar));
			Root("FENRARIXSpecialCampaignController", typeof(FENRARIXSpecialCampaignController));
		});
		Scene("ServerSelectScene", typeof(DummyServerScene));
		SceneManager.RegisterScene("TableScene", delegate {
			PlayerLoop.AddComponent<DummyTableScene>(new GameObject("DummyTableScene"), delegate(DummyTableScene table) {
				table.m_playerSlots = Placeholders.BlankChildren<DummyPlayerSlot>(table, "PlayerSlot", 4).ConvertAll(GameObjectOf);
				table.m_onTableGerdCardListDisplayAreas = Placeholders.BlankChildren<DummyGerdCardListDisplayArea>(table, "GerdArea", 4).ConvertAll(GameObjectOf);
			});
		});
		Scene("ShopScene", typeof(DummyShopScene));
		Scene("InboxScene", typeof(DummyInboxScene));
		SceneManager.RegisterScene("LottoScene", delegate {
			Root("DummyLottoScene", typeof(DummyLottoScene));
			Root("DummyLottoBuyNumberController", typeof(DummyLottoBuyNumberController));
			Root("DummyLottoEndBetController", typeof(DummyLottoEndBetController));
		});
		Scene("TutorialScene", typeof(DummyTutorialScene));
		Scene("TutorialChapterScene", typeof(DummyTutorialContentScene));
	}

	static void Scene(string name, Type behaviour)
	{
		SceneManager.RegisterScene(name, delegate { Root(behaviour.Name, behaviour); });
	}

	static GameObject Root(string name, params Type[] behaviours)
	{
		GameObject go = new GameObject(name);
		foreach (Type behaviour in behaviours) {
			go.AddComponent(behaviour);
		}
		return go;
	}

	static GameObject GameObjectOf(Component component)
	{
		return component.gameObject;
	}
}

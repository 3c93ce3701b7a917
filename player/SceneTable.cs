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
			DummyGuestLoginScene scene = Root("DummyGuestLoginScene", typeof(DummyGuestLoginScene)).GetComponent<DummyGuestLoginScene>();
			scene.profileSelectedArray = Children(scene.gameObject, "profileSelected", 7).ToArray();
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
			Root("DummyDialogLobby", typeof(DummyDialogLobby));
		});
		Scene("ServerSelectScene", typeof(DummyServerScene));
		SceneManager.RegisterScene("TableScene", delegate {
			GameObject root = new GameObject("DummyTableScene");
			for (int i = 1; i <= 4; i++) {
				new GameObject("PlayerSlot" + i).AddComponent<DummyPlayerSlot>().transform.parent = root.transform;
			}
			DummyTableScene table = root.AddComponent<DummyTableScene>();
			table.m_playerSlots = Children(root, "PlayerSlot", 4).ConvertAll(delegate(GameObject slot) { return slot; });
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

	static List<GameObject> Children(GameObject parent, string name, int count)
	{
		List<GameObject> children = new List<GameObject>();
		for (int i = 1; i <= count; i++) {
			Transform child = parent.transform.Find(name + i);
			if (child == null) {
				child = new GameObject(name + i).transform;
				child.parent = parent.transform;
			}
			children.Add(child.gameObject);
		}
		return children;
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZalsaVia.Button;
using ZalsaVia.PopUp;
using fenrarix.dummy.card;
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
		LobbyPrefabs();
		StickerPrefab();
		SceneManager.RegisterScene("LoginScene", delegate {
			// The build's settings: how many players a server (channel) holds, the client's and the protocol's version
			// (set before the rate controller wakes, which reads the version).
			Game.MAX_NUM_USER_IN_CHANNEL = 200;
			Game.GAME_CLIENT_VERSION = "1.0.0";
			Game.PROTOCAL_VERSION = "1";
			GameObject camera = Root("Main Camera", typeof(Camera), typeof(UILogin));
			camera.tag = "MainCamera";
			Root("DummyLottoManager", typeof(DummyLottoManager));
			PlayerLoop.AddComponent<FENRARIXRateController>(new GameObject("FENRARIXRateController"), delegate(FENRARIXRateController rate) {
				// The stars a rating needs to open the store page, and the app's id there.
				typeof(FENRARIXRateController).GetField("m_allowRateAtStar", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rate, 4);
				typeof(FENRARIXRateController).GetField("m_GoogleStoreID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rate, "com.fenrarix.dummy");
			});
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
			HotDealPrefab();
			Root("DummyLobbyScene", typeof(DummyLobbyScene));
			Root("DummyMenuBar", typeof(DummyMenuBar));
			Root("DummyTopBar", typeof(DummyTopBar));
			Root("DummyChipBar", typeof(DummyChipBar));
			Root("DummyGoldBar", typeof(DummyGoldBar));
			Root("DummyXPBar", typeof(DummyXPBar));
			PlayerLoop.AddComponent<FENRARIXSpecialCampaignController>(new GameObject("FENRARIXSpecialCampaignController"), delegate(FENRARIXSpecialCampaignController campaign) {
				// The register button and the player's points each sit in the part the panel shows by turns.
				campaign.m_buttonRegister.transform.parent = campaign.m_registerGameObject.transform;
				campaign.m_textUserPoint.transform.parent = campaign.m_userPointGameObject.transform;
			});
		});
		Scene("ServerSelectScene", typeof(DummyServerScene));
		SceneManager.RegisterScene("TableScene", delegate {
			TablePrefabs();
			// The discard pile and the hand's place, which the table finds by name.
			Root("pkGuideOnTableTingCard", typeof(DummyCardListDisplay));
			Root("pkConsoleMyCard");
			PlayerLoop.AddComponent<DummyTableScene>(new GameObject("DummyTableScene"), delegate(DummyTableScene table) {
				table.m_playerSlots = Placeholders.BlankChildren<DummyPlayerSlot>(table, "PlayerSlot", 4).ConvertAll(GameObjectOf);
				table.m_onTableGerdCardListDisplayAreas = Placeholders.BlankChildren<DummyGerdCardListDisplayArea>(table, "GerdArea", 4).ConvertAll(GameObjectOf);
				// The action buttons sit in the console, which shows and hides them together.
				foreach (Component button in new Component[] { table.m_buttonGerd, table.m_buttonFaak, table.m_buttonTing, table.m_buttonDarkKnock, table.m_buttonLong, table.m_buttonPid, table.m_buttonEnd }) {
					button.transform.parent = table.m_consoleButton.transform;
				}
				table.consoleFaak.AddComponent<DummyConsoleFaak>();
				// The discard pile is left unset in the scene (the table finds it by name), and the dark knock console starts hidden.
				UnityEngine.Object.DestroyImmediate(table.m_onTableTingCardListDisplay.gameObject);
				table.m_onTableTingCardListDisplay = null;
				table.m_consoleDarkKnock.gameObject.SetActive(false);
				table.gameObject.AddComponent<DummyMyCardListDisplay>();
			});
		});
		SceneManager.RegisterScene("ShopScene", delegate {
			PlayerLoop.AddComponent<DummyShopScene>(new GameObject("DummyShopScene"), delegate(DummyShopScene shop) {
				shop.m_kShopCell = CellPrefab<DummyShopCell>(shop.m_kShopCell, "shopCell", 2);
			});
		});
		Scene("InboxScene", typeof(DummyInboxScene));
		SceneManager.RegisterScene("LottoScene", delegate {
			PlayerLoop.AddComponent<DummyLottoScene>(new GameObject("DummyLottoScene"), delegate(DummyLottoScene lotto) {
				lotto.m_lottoCell = CellPrefab<DummyLottoCell>(lotto.m_lottoCell, "lottoCell", 3);
			});
			Root("DummyLottoBuyNumberController", typeof(DummyLottoBuyNumberController));
			Root("DummyLottoEndBetController", typeof(DummyLottoEndBetController));
		});
		Scene("TutorialScene", typeof(DummyTutorialScene));
		Scene("TutorialChapterScene", typeof(DummyTutorialContentScene));
	}

	static bool s_lobbyPrefabs;

	/// <summary>
	/// The lobby's scene file and prefabs: one game-mode button a mode, a stake cell with its
	/// "TextMesh" label, the stake picker's size, the turn times with one button each, the popups'
	/// own colliders, the edit-profile pictures and the news pages.
	/// </summary>
	static void LobbyPrefabs()
	{
		if (s_lobbyPrefabs) {
			return;
		}
		s_lobbyPrefabs = true;
		Placeholders.Configure<DummyDialogLobby>(delegate(DummyDialogLobby lobby) {
			lobby.m_listFilterGameMode = ActiveButtons(lobby, lobby.m_listFilterGameMode, "m_listFilterGameMode", 3);
			GameObject label = new GameObject("TextMesh");
			label.AddComponent<tk2dTextMesh>();
			label.transform.parent = lobby.m_kRoomCell.transform;
		});
		// Its stake picker (m_tableView) scrolls sideways, a window of 5 cells of 100 units: the middle one is the stake.
		Placeholders.Configure<ZalsaVia.View.FENRARIXTableView>(delegate(ZalsaVia.View.FENRARIXTableView picker) {
			if (picker.transform.parent != null && picker.transform.parent.GetComponents<DummyDialogLobby>().Length > 0) {
				picker.isVertical = false;
				picker.m_scrollViewWidth = 500;
				picker.m_scrollViewHeight = 100;
			}
		});
		Placeholders.Configure<DummyLobbyTurnTime>(delegate(DummyLobbyTurnTime turnTime) {
			turnTime.m_listFilterTurnTime = new int[] { 10, 20, 30 };
			turnTime.m_listFilterTurnTimeButton = ActiveButtons(turnTime, turnTime.m_listFilterTurnTimeButton, "m_listFilterTurnTimeButton", 3);
		});
		// A popup's prefab has its own 2D collider (its panel): a tap on it is inside.
		Placeholders.Configure<FENRARIXPopUp>(delegate(FENRARIXPopUp popup) {
			if (Placeholders.IsPlaceholder(popup.gameObject) && popup.GetComponents<Collider2D>().Length == 0) {
				popup.gameObject.AddComponent<BoxCollider2D>();
			}
		});
		// The edit-profile prefab holds the 7 guest pictures to pick from, "profilePic_1".."profilePic_7".
		Placeholders.Configure<DummyEditProfilePopup>(delegate(DummyEditProfilePopup popup) {
			for (int i = 1; i <= 7; i++) {
				int index = i;
				GameObject pic = new GameObject("profilePic_" + i);
				pic.transform.parent = popup.transform;
				PlayerLoop.AddComponent<DummyProfilePicSelect>(pic, delegate(DummyProfilePicSelect select) {
					typeof(DummyProfilePicSelect).GetField("m_index", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(select, index);
					((Component)typeof(DummyProfilePicSelect).GetField("m_profilePicButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(select)).name = "profilePic_" + index;
				});
			}
		});
		// Each page of the news bundle holds its "news" (DummyNews), here with the page's name as its text, and
		// what a tap on it opens: news_1 a web page, news_2 the shop on its chip tab ("scene,tab": 1 gold, 2 chip,
		// 3 sticker), the others nothing.
		Placeholders.Configure<DummyNewsPopup>(delegate(DummyNewsPopup popup) {
			string bundle = DummyResources.NEWS_BUNDLE.AssetBundleName;
			for (int i = 1; FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(bundle, "news_" + i); i++) {
				GameObject page = (GameObject)FENRARIXDownloadAssetBundleController.GetInstance().Load(bundle, "news_" + i);
				if (page.transform.Find("news") == null) {
					GameObject news = new GameObject("news");
					news.AddComponent<tk2dTextMesh>().text = page.name;
					DummyNews item = news.AddComponent<DummyNews>();
					item.newsType = i == 1 ? NewsType.OPENONWEB : i == 2 ? NewsType.OPENONSCENE : NewsType.NONE;
					item.defaultSceneNameOrWebURL = i == 1 ? "https://dummy-game.studio.example/news/1" : i == 2 ? "ShopScene,2" : "";
					news.transform.parent = page.transform;
				}
			}
		});
	}

	static bool s_tablePrefabs;

	/// <summary>
	/// The table's prefabs: the theme's change-seat prefab holds one button a seat, in seat order;
	/// the match's score dialog has its close button; the hint is a button (a tap closes it) shown 3 s.
	/// </summary>
	static void TablePrefabs()
	{
		GameObject seats = (GameObject)FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "table_ButtonChangeSeat");
		if (seats != null && seats.transform.childCount == 0) {
			for (int i = 1; i <= 4; i++) {
				GameObject seat = new GameObject("m_buttonChangeSeat_" + i);
				seat.AddComponent<FENRARIXButton>();
				seat.transform.parent = seats.transform;
			}
		}
		if (s_tablePrefabs) {
			return;
		}
		s_tablePrefabs = true;
		Placeholders.Configure<DummyDialogScoreAll>(delegate(DummyDialogScoreAll scores) {
			if (scores.m_buttonClose.GetComponents<FENRARIXButton>().Length == 0) {
				scores.m_buttonClose.AddComponent<FENRARIXButton>();
			}
		});
		Placeholders.Configure<DummyHint>(delegate(DummyHint hint) {
			hint.SHOW_TIME = 3;
			if (hint.GetComponents<FENRARIXButton>().Length == 0) {
				hint.gameObject.AddComponent<FENRARIXButton>();
			}
		});
		// A seat's level-up banner is a prefab (not on screen until made); its chat text sits in its bubble.
		Placeholders.Configure<DummyPlayerSlot>(delegate(DummyPlayerSlot slot) {
			UnityEngine.Object.DestroyImmediate(slot.m_levelUpPrefab.gameObject);
			slot.m_levelUpPrefab = (DummyDialogLevelUp)Placeholders.BlankAsset(typeof(DummyDialogLevelUp), "m_levelUpPrefab");
			slot.m_textChat.transform.parent = slot.m_chatBubble.transform;
		});
	}

	/// <summary>count on/off buttons in place of the blanks (the code casts them to FENRARIXButtonActive).</summary>
	static FENRARIXButton[] ActiveButtons(Component owner, FENRARIXButton[] blanks, string name, int count)
	{
		foreach (FENRARIXButton blank in blanks) {
			UnityEngine.Object.DestroyImmediate(blank.gameObject);
		}
		return Placeholders.BlankChildren<FENRARIXButtonActive>(owner, name, count).ToArray();
	}

	static bool s_stickerPrefab;

	/// <summary>The sticker dialog's prefab: its grid of sticker buttons (the code names them 1, 2...).</summary>
	static void StickerPrefab()
	{
		if (s_stickerPrefab) {
			return;
		}
		s_stickerPrefab = true;
		Placeholders.Configure<DummyDialogSticker>(delegate(DummyDialogSticker dialog) {
			foreach (GameObject blank in dialog.m_stickerList) {
				UnityEngine.Object.DestroyImmediate(blank);
			}
			dialog.m_stickerList = Placeholders.BlankChildren<FENRARIXButton>(dialog, "m_stickerList", 8).ConvertAll(GameObjectOf).ToArray();
		});
	}

	/// <summary>
	/// The theme's hot-deal prefab: the icon with its price label, the store product it sells and
	/// the theme popup that offers it (private serialized fields, set as the prefab file would).
	/// </summary>
	static void HotDealPrefab()
	{
		GameObject hotDeal = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "hotdeal_1") as GameObject;
		if (hotDeal != null && hotDeal.GetComponents<DummyHotdealController>().Length == 0) {
			DummyHotdealController deal = hotDeal.AddComponent<DummyHotdealController>();
			typeof(DummyHotdealController).GetField("m_purchaseID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(deal, "dummy.hotdeal.99");
			typeof(DummyHotdealController).GetField("m_purchasePopup", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(deal, "hotdeal_1_popup");
		}
	}

	/// <summary>A table row prefab holding count cells (the code reads them by GetChild); a prefab, so not on screen.</summary>
	static GameObject CellPrefab<T>(GameObject prefab, string name, int count) where T : Component
	{
		Placeholders.BlankChildren<T>(prefab.transform, name, count);
		prefab.SetActive(false);
		return prefab;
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

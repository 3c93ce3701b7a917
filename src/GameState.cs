/*
 * Client-side hub between the game's screens and its server connection, kept alive across scene
 * loads as a single lazily created component. Outgoing player actions are forwarded to the Packet
 * built in Awake. Incoming server messages arrive as the recv methods, which update the cached
 * local user, inventory, seat, host and turn flags, then hand off to whichever table scene, lobby
 * scene or popup controller is present. A small state machine gates Connect and Disconnect, and a
 * one-shot flag lets planned disconnects skip the reconnect dialog. Login runs loadUserServerID,
 * then recvUserServerID (stores the host and moves to asset loading or login), then recvLoggedIn
 * (builds the user and inventory, starts IAP, asks for hot deals, opens the lobby), which most
 * later handlers depend on.
 */
using fenrarix.card;
using fenrarix.dummy;
using fenrarix.dummy.card;
using fenrarix.dummy.scene;
using fenrarix.dummy.shop;
using fenrarix.dummy.util;
using fenrarix.dummy.vip;
using pritaza;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only one instance is meant to exist: GetInstance creates it on its own GameObject that survives
/// scene loads, and resetGameState destroys that object and forgets the instance.
/// </summary>
internal class GameState : MonoBehaviour
{
    /// <summary>
    /// Connect only proceeds from DISCONNECTED and sets CONNECTING; OnConnected sets CONNECTED;
    /// Disconnect only proceeds from CONNECTED; OnDisconnected and OnFailed always end in
    /// DISCONNECTED. DISCONNECTING is not assigned anywhere in this class.
    /// </summary>
    private enum State
    {
        DISCONNECTED,
        DISCONNECTING,
        CONNECTED,
        CONNECTING
    }

    /// <summary>
    /// The results of attemptJoin.
    /// </summary>
    public const int ATTEMPT_JOIN_RESULT_FAIL = 1;

    /// <summary>
    /// Returned when attemptJoin has passed every check and has already called dummyJoin with an
    /// empty password.
    /// </summary>
    public const int ATTEMPT_JOIN_RESULT_SUCCESS = 2;

    /// <summary>
    /// Returned for private rooms: nothing is sent and no popup is shown, so the caller must
    /// collect a password and call dummyJoin with it.
    /// </summary>
    public const int ATTEMPT_JOIN_RESULT_PASSWORD = 3;

    /// <summary>
    /// Stored in m_loginState by SetLoginStateAndFinishInitializing. The handlers in this class
    /// pass only 2, 3 and 4, and only 2 and 3 lead to a scene change.
    /// </summary>
    public const int LOGIN_STATE_LOGGED_IN = 1;

    public const int LOGIN_STATE_DUPLICATED_LOGIN = 2;

    public const int LOGIN_STATE_SERVER_BUSY = 3;

    public const int LOGIN_STATE_NOT_ACTIVATED_AC = 4;

	/// <summary>
	/// Holds the prefab name from the latest hot-deal reply; empty until recvResponseHotDeal runs.
	/// </summary>
	public string hotDealPrefabString = string.Empty;

	/// <summary>
	/// Starts true; every hot-deal reply resets it to false, and nothing in this class sets it back
	/// to true.
	/// </summary>
	public bool isHotDealAlreadySetupIAP = true;

    /// <summary>
    /// Current connection state; the State enum notes which methods move it and which transitions
    /// they allow.
    /// </summary>
    private GameState.State _State;

    /// <summary>
    /// Created in Awake with this component as its owner. Every outgoing request and the event pump
    /// go through it, so it must exist before any send, which GetInstance guarantees by adding the
    /// component first.
    /// </summary>
    private Packet _Packet;

    /// <summary>
    /// Given a default message in Awake and replaced by DoDialog; read back through DialogMessage.
    /// </summary>
    private string _DialogMessage;

    /// <summary>
    /// Set together with instance in GetInstance; it is the object resetGameState destroys.
    /// </summary>
    private static GameObject gameObjectState;

    /// <summary>
    /// Backing field for the singleton; null before the first GetInstance call and after
    /// resetGameState.
    /// </summary>
    private static GameState instance;

    /// <summary>
    /// The logged-in player, taken from DummyUserCache in recvLoggedIn. It is null before that, so
    /// userName, isGM, room, isMe and the recv handlers that touch it rely on login having happened
    /// first.
    /// </summary>
    private DummyUser m_dummyUser;

    /// <summary>
    /// Rebuilt from scratch at each login; successful orders and inbox rewards add to it. hasItem
    /// treats a null inventory as owning nothing.
    /// </summary>
    private DummyInventory m_inventory;

    /// <summary>
    /// Local player's seat. It is reset to 0 when the player stands up, and dummyBackToLobby treats
    /// 0 as not seated and sends nothing.
    /// </summary>
    private int m_sitIndex;

    /// <summary>
    /// Set by the local player's own sit and by reconnect, cleared on own standup, turned on when
    /// another player's standup names our seat as host, and writable through setIsHost.
    /// </summary>
    private bool m_isHost;

    /// <summary>
    /// True when m_sitIndex matches the active seat given by recvSetActivePlayer or by a reconnect.
    /// </summary>
    private bool m_isMyTurn;

    /// <summary>
    /// Static flag set to true during an in-game reconnect; this class never reads or clears it.
    /// </summary>
    public static bool isShowNewPopup = false;

    /// <summary>
    /// Static, so it outlives resetGameState. Set from the server-assignment reply and exposed as
    /// uid.
    /// </summary>
    private static string m_userUID = string.Empty;

    /// <summary>
    /// Static, set by loadUserServerID; getUserStringKey appends it after the account-type prefix.
    /// </summary>
    private static string m_account_key = string.Empty;

    /// <summary>
    /// Null until recvUserCCU fills a new dictionary keyed by each server's own serverID.
    /// </summary>
    private Dictionary<int, DummyServer> m_serverList;

    /// <summary>
    /// Last value passed to SetLoginStateAndFinishInitializing; zero by default, which matches none
    /// of the LOGIN_STATE constants.
    /// </summary>
    public int m_loginState;

    /// <summary>
    /// One-shot switch: set just before an expected disconnect so OnDisconnected stays silent, and
    /// cleared by OnDisconnected afterwards. OnFailed does not look at it.
    /// </summary>
    public bool m_notShowDisconnectedPopup;

    /// <summary>
    /// Kept from order until recvOrderResult invokes it. A second order before the first reply
    /// replaces the stored callback.
    /// </summary>
    private FENRARIXSelector m_orderCallback;

    /// <summary>
    /// dummyGeb only stores its card here; dummyGerd sends it with the chosen cards and then clears
    /// it, so the two calls must come in that order.
    /// </summary>
    private FENRARIXCard m_cachedGebStartCard;

	/// <summary>
	/// Set from each hot-deal reply and cleared locally when a hot deal is bought.
	/// </summary>
	public bool isHaveHotDeal = false;

	/// <summary>
	/// Becomes true once any hot-deal reply has arrived; this class never sets it back to false.
	/// </summary>
	public bool isReceivePacketHotDeal = false;

    public string DialogMessage
    {
        get
        {
            return this._DialogMessage;
        }
    }

    /// <summary>
    /// The first call creates a GameObject named GameState and adds this component, which runs
    /// Awake at once and builds the Packet. The object is then marked DontDestroyOnLoad so the
    /// connection and cached user survive scene changes.
    /// </summary>
    public static GameState GetInstance()
    {
        if (instance == null)
        {
            gameObjectState = new GameObject("GameState");
            instance = gameObjectState.AddComponent<GameState>();
            DontDestroyOnLoad(gameObjectState);
        }

        return instance;
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, but instance is nulled at once, so a
    /// GetInstance call later in the same frame builds a fresh object with a new Packet in
    /// DISCONNECTED. The static uid and account key are kept.
    /// </summary>
    public static void resetGameState()
    {
        Destroy(gameObjectState);
        instance = null;
    }

    public static GameState Instance
    {
        get
        {
            return GetInstance();
        }
    }

    /// <summary>
    /// Looks only at the local state, whereas Connected also asks the Packet whether its link is
    /// live.
    /// </summary>
    public bool isGameStateConnected()
    {
        return this._State == GameState.State.CONNECTED;
    }

    public string uid
    {
        get
        {
            return m_userUID;
        }
    }

    public string userAccountKey
    {
        get
        {
            return m_account_key;
        }
    }

    public string userName
    {
        get
        {
            return this.m_dummyUser.name;
        }
    }

    public bool isGM
    {
        get
        {
            return this.m_dummyUser.isGM;
        }
    }

    public DummyRoom room
    {
        get
        {
            return this.m_dummyUser.room;
        }
    }

    public DummyUser dummyUser
    {
        get
        {
            return this.m_dummyUser;
        }
    }

    public int sitIndex
    {
        get
        {
            return this.m_sitIndex;
        }
    }

    public bool isHost
    {
        get
        {
            return this.m_isHost;
        }
    }

    public bool isMyTurn
    {
        get
        {
            return this.m_isMyTurn;
        }
    }

    public DummyInventory inventory
    {
        get
        {
            return this.m_inventory;
        }
    }

    public bool setIsHost
    {
        set
        {
            this.m_isHost = value;
        }
    }

    public Dictionary<int, DummyServer> serverList
    {
        get
        {
            return this.m_serverList;
        }
    }

    /// <summary>
    /// Compares against the logged-in user's uid; the recv handlers use it to tell the local
    /// player's events from other players'.
    /// </summary>
    public bool isMe(string uid)
    {
        return this.m_dummyUser.uid == uid;
    }

    /// <summary>
    /// Builds the identity string handed to the IAP controller: a short prefix per account type,
    /// then the stored account key. Example: a Google Play account with key abc123 gives gp@abc123.
    /// Any account type not listed gets no prefix, and the result is null before login because
    /// m_dummyUser is still null, even though the key itself is static.
    /// </summary>
    public string getUserStringKey()
    {
        if (this.m_dummyUser != null)
        {
            string text = string.Empty;
            if (FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.Facebook)
            {
                text = "fb@";
            }
            else if (FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.GuestIOS ||
                     FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.GuestAndroid)
            {
                text = "ga@";
            }
            else if (FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.GameCenter)
            {
                text = "gc@";
            }
            else if (FENRARIXGameAccountController.Instance.userGameAccountTypeID == GameAccountTypeID.GooglePlay)
            {
                text = "gp@";
            }

            return text + userAccountKey;
        }

        return null;
    }

    /// <summary>
    /// Runs when GetInstance adds the component. It builds the Packet and starts DISCONNECTED so
    /// that the first Connect is allowed through.
    /// </summary>
    private void Awake()
    {
        this._DialogMessage = "ไม่สามารถติดต่อเซิร์ฟเวอร์ได้";
        this._Packet = new Packet(this);
        this._State = GameState.State.DISCONNECTED;
        Debug.Log(this._DialogMessage);
    }

    /// <summary>
    /// Stores the assigned game server in Game's statics and quietly drops the current connection.
    /// Then it goes either to the maintenance scene or on toward login with the given uid.
    /// </summary>
    public void recvUserServerID(int server_id, string server_host, string server_port, bool isMaintenance,
        string jsonAssetBundle, bool is_connect_beta_server, string uid)
    {
        Game.SERVERID = server_id;
        Game.SERVER_HOST = server_host;
        // The port arrives as text; int.Parse throws FormatException if it is not a number, before
        // any later step here runs.
        Game.SERVER_PORT = int.Parse(server_port);
        Game.IS_REDIRECT_BETA = is_connect_beta_server;
        // Set before Disconnect so the resulting OnDisconnected does not show the reconnect
        // dialog.
        this.m_notShowDisconnectedPopup = true;
        Disconnect();
        // Under maintenance the uid is not stored and no login step follows.
        if (isMaintenance)
        {
            StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("MaintenanceScene"));
        }
        else
        {
            m_userUID = uid;
            // Further work happens only when the main camera carries a UILogin component;
            // otherwise the reply ends here after the disconnect.
            UILogin uilogin = Camera.main.gameObject.GetComponent<UILogin>();
            if (uilogin != null)
            {
                // If asset bundle loading has not started, only that load is started here with the
                // given bundle JSON. If it has started, login with the uid begins at once.
                if (!FENRARIXDownloadAssetBundleController.GetInstance().isStartLoad)
                {
                    StartCoroutine(uilogin.loadAssetBundles(jsonAssetBundle));
                }
                else
                {
                    uilogin.LoginWithUID(uid);
                }
            }
        }
    }

    public void recvForceUpgradeGuestSystem()
    {
        StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("ForceUpgradeGuestScene"));
    }

    public void recvUpgradeGuestSystemComplete()
    {
        // The local guest record is removed before the connection is dropped and the login scene
        // is opened.
        DummyGuestAccount.Instance.removeGuestAccount();
        // The master server's connection is closed quietly, as login opens its own.
        this.m_notShowDisconnectedPopup = true;
        Disconnect();
        StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LoginScene"));
    }

    public void loadUserServerID(string uid)
    {
        // Stored before the request goes out, because getUserStringKey needs it later for IAP.
        m_account_key = uid;
        // Sends the uid with the account type, client version, OS type and whether the current
        // user is a guest.
        this._Packet.SendRequestUserServerID(uid, FENRARIXGameAccountController.Instance.userGameAccountTypeID,
            Game.GAME_CLIENT_VERSION, Game.OS_TYPE, DummyGuestAccount.Instance.isGuestUser());
    }

    public void sendForceUpgradeGuestSystem(string uid, string guestID)
    {
        this._Packet.SendUpgradeGuestSystem(uid, FENRARIXGameAccountController.Instance.userGameAccountTypeID, guestID,
            Game.GAME_CLIENT_VERSION, Game.OS_TYPE);
    }

    /// <summary>
    /// Called near the end of recvLoggedIn, once m_dummyUser exists. It registers the user key and
    /// picks server id 0 when redirected to the beta server and 1 otherwise.
    /// </summary>
    private void startIAP()
    {
        RemoteIAPV2Controller.GetInstance().SetUser(getUserStringKey());
        if (Game.IS_REDIRECT_BETA)
        {
            RemoteIAPV2Controller.GetInstance().SetServerId(0);
        }
        else
        {
            RemoteIAPV2Controller.GetInstance().SetServerId(1);
        }
    }

    public bool hasItem(int itemId)
    {
        // Returns false before login, when no inventory exists yet.
        return this.m_inventory != null && this.m_inventory.hasItem(itemId);
    }

    public void login(string uid, string password, string name, string gameClientVersion, string protocalVersion)
    {
        this._Packet.SendLogin(uid, FENRARIXGameAccountController.Instance.userGameAccountTypeID, password, name,
            gameClientVersion, protocalVersion);
    }

    public void chat(string msg)
    {
        // A GM's slash command is consumed here and sent as a GM command instead of chat.
        if (processCommandLine(msg))
        {
            return;
        }

        this._Packet.SendChat(msg);
    }

    public void SendSticker(int stickerId)
    {
        this._Packet.SendSticker(stickerId);
    }

    public void SendEmoticon(int emoticonID)
    {
        this._Packet.SendEmoticon(emoticonID);
    }

    public void changeServer(int server_id)
    {
        DummyAnalytic.ChangeServer(server_id);
        this._Packet.SendChangeDummyServer(server_id);
    }

    public void lobbyRefreshRoomList()
    {
        this._Packet.SendLobbyRefreshRoomList();
    }

    /// <summary>
    /// Sends standup only when seated; with sitIndex 0 nothing is sent. The return to the lobby
    /// comes later from recvDummyStandup.
    /// </summary>
    public void dummyBackToLobby()
    {
        if (this.m_sitIndex != 0)
        {
            this._Packet.SendDummyStandup();
        }
    }

    public void quickJoinWithFilter(int gameMode, int turnTime, int exchangeRate)
    {
        // Logs the filter as one underscore-joined string; for example gameMode 2, turnTime 15 and
        // exchangeRate 100 log 2_15_100.
        DummyAnalytic.QuickJoinWithCondition(string.Empty + gameMode + "_" + turnTime + "_" + exchangeRate);
        this._Packet.SendDummyQuickJoinWithFilter(gameMode, turnTime, exchangeRate);
    }

    public void quickJoin()
    {
        DummyAnalytic.QuickJoin();
        this._Packet.SendDummyQuickJoin();
        Debug.Log("quickjoin from gamestate");
    }

    public void dummyJoin(DummyRoom room, string password = "")
    {
        // The room is recorded before the server answers; recvDummyJoin replaces it with the
        // server's copy when the join is confirmed.
        this.m_dummyUser.room = room;
        this._Packet.SendDummyJoin(room.roomID, password);
    }

    /// <summary>
    /// Client-side checks run in a fixed order: full, already playing, no-leaver room with rating
    /// under 80, too few chips, then private. Each failure adds a warning popup and returns FAIL. A
    /// private room returns PASSWORD with no popup, and any other room is joined at once with an
    /// empty password. Example: a public room that is neither full nor playing, with a player rated
    /// 75 and enough chips, is joined unless the room is no-leaver, where 75 &lt; 80 fails.
    /// </summary>
    public int attemptJoin(DummyRoom room)
    {
        if (room.status == "full")
        {
            DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert("คำเตือน",
                "ต้องขออภัย ห้องที่เจ้าเลือกนั้นเต็ม \nกรุณาเลือกห้องใหม่นะ", null);
            FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
            return ATTEMPT_JOIN_RESULT_FAIL;
        }

        if (room.status == "playing")
        {
            DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert("คำเตือน",
                "ต้องขออภัย เจ้าไม่สามารถเข้าเล่นที่ห้องนี้ได้ \nกรุณาเลือกห้องใหม่นะ", null);
            FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
            return ATTEMPT_JOIN_RESULT_FAIL;
        }

        // Rating is a percentage; 79 fails and 80 passes.
        if (room.isNoLeaver && m_dummyUser.getRatingPercent() < 80)
        {
            DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert("คำเตือน",
                "ต้องขออภัย อัตราการหลุดของเจ้า\nไม่สามารถเข้าเล่นที่ห้องนี้ได้ \nกรุณาเลือกห้องใหม่นะ", null);
            FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
            return ATTEMPT_JOIN_RESULT_FAIL;
        }

        // The minimum is decided by the room itself; the popup shows that same minimum so the
        // player sees the needed amount.
        if (!room.verifyMinChip(m_dummyUser.currentChip))
        {
            DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert("คำเตือน",
                "เจ้าต้องมีชิปขั้นต่ำ " + room.getMinChip() + " ถึงจะเข้าเล่นได้", null);
            FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
            return ATTEMPT_JOIN_RESULT_FAIL;
        }

        // Checked last, so a private room that is full or playing still gets its failure popup
        // instead of a password prompt.
        if (room.roomPrivacy == DummyRoom.ROOM_PRIVACY_PRIVATE)
        {
            return ATTEMPT_JOIN_RESULT_PASSWORD;
        }

        dummyJoin(room, string.Empty);
        return ATTEMPT_JOIN_RESULT_SUCCESS;
    }

    public void dummyRequestGameTurnData()
    {
        this._Packet.SendDummyRequestGameTurnData();
    }

    public void dummySit(int sitIndex)
    {
        this._Packet.SendDummySit(sitIndex);
    }

    public void dummyStandup()
    {
        this._Packet.SendDummyStandup();
    }

    public void dummyReady()
    {
        Debug.Log("dummyReady " + DateTime.Now.TimeOfDay);
        this._Packet.SendDummyReady();
    }

    public void dummyUnready()
    {
        Debug.Log("dummyUnready " + DateTime.Now.TimeOfDay);
        this._Packet.SendDummyUnready();
    }

    public void dummyStart()
    {
        this._Packet.SendDummyStart();
    }

    public void SendDummyJua()
    {
        this._Packet.SendDummyJua();
    }

    public void dummyTing(FENRARIXCard tingCard)
    {
        this._Packet.SendDummyTing(tingCard);
    }

    /// <summary>
    /// Sends nothing; the card waits in m_cachedGebStartCard for dummyGerd.
    /// </summary>
    public void dummyGeb(FENRARIXCard startCard)
    {
        this.m_cachedGebStartCard = startCard;
    }

    public void dummyGerd(FENRARIXCardList cardList)
    {
        // Sends whatever dummyGeb cached, null if it was not called since the last gerd. It then
        // clears the cache so a later gerd cannot reuse the same start card.
        this._Packet.SendDummyGerd(this.m_cachedGebStartCard, cardList);
        this.m_cachedGebStartCard = null;
    }

    public void showMeJuaCard()
    {
        this._Packet.SendShowMeJuaCard();
    }

    public void dummyFaak(FENRARIXCardList cardList, FENRARIXCardList faakCardList)
    {
        this._Packet.SendDummyFaak(cardList, faakCardList);
    }

    public void dummyEnd()
    {
        this._Packet.SendDummyEnd();
    }

    public void dummyDarkKnock()
    {
        this._Packet.SendDummyDarkKnock();
    }

    public void dummyChangeSeat(int sitIndex)
    {
        this._Packet.SendDummyChangeSeat(sitIndex);
    }

    public void lobbyCreateRoom(int numPlayer, int gameMode, string gameDifficalty, int turnTime, int exchangeRate,
        string roomName, bool isNoLeaver, string password)
    {
        this._Packet.SendLobbyCreateRoom(numPlayer, gameMode, gameDifficalty, turnTime, exchangeRate, roomName,
            isNoLeaver, password);
    }

    public void sendLottoOrder(string lottoNumber, int chip)
    {
        // The loading indicator stays up until recvLottoOrderResult hides it.
        showLoading();
        this._Packet.SendLottoOrder(lottoNumber, chip);
    }

    public void SendRequestLottoRewardChip()
    {
        this._Packet.SendRequestLottoRewardChip();
    }

    public void SendClosePopupLose()
    {
        this._Packet.SendClosePopupLottoLose();
    }

    public void vipGetReserveChip()
    {
        this._Packet.SendVIPGetReserveChip();
    }

    public void requestDailyAbsorbChip()
    {
        this._Packet.SendRequestDailyAbsorbChip();
    }

    public void requestPlayVideoAdsFinish()
    {
        this._Packet.SendRequestPlayVideoAdsFinish();
    }

    public void sendMobileApplicationState(int mobilleApplicationState)
    {
        this._Packet.SendMobileApplicationState(mobilleApplicationState);
    }

    public void requestDummyUserProfileData(string uid)
    {
        this._Packet.SendRequestDummyUserProfileData(uid);
    }

    public void requestDummyInbox()
    {
        this._Packet.SendRequestDummyInbox();
    }

    public void dummyAcceptInbox(int inbox_id)
    {
        this._Packet.SendDummyAcceptInbox(inbox_id);
    }

    public void soundBackground()
    {
        // Mute flags go over the wire as 1 for muted and 0 for not; for example bMuteSoundBgm true
        // sends 1.
        int muteSoundState = !FENRARIXSoundManager.GetInstance().bMuteSoundBgm ? 0 : 1;
        this._Packet.SendSoundBackground(muteSoundState);
    }

    public void soundEffect()
    {
        // Same encoding as the background setting: 1 when effects are muted.
        int muteSoundState = !FENRARIXSoundManager.GetInstance().bMuteSoundEffect ? 0 : 1;
        this._Packet.SendSoundEffect(muteSoundState);
    }

    public void vibrate()
    {
        // Same encoding, but here 1 means vibration is on, since bVibrateEffect is true for
        // vibrating.
        int muteSoundState = !FENRARIXSoundManager.GetInstance().bVibrateEffect ? 0 : 1;
        this._Packet.SendVibrate(muteSoundState);
    }

    public void dummyChooseDailyReward()
    {
        this._Packet.SendDummyChooseDailyReward();
    }

    public Packet GetPacket()
    {
        return this._Packet;
    }

    /// <summary>
    /// Ignored unless fully disconnected, so repeated calls while connecting or connected do
    /// nothing beyond the logs.
    /// </summary>
    public void Connect(string host, int port)
    {
        Debug.Log(" Connect : _State " + this._State);
        Debug.Log("Connect host: " + host + " ,port: " + port);
        if (this._State != GameState.State.DISCONNECTED)
        {
            return;
        }

        // The state changes to CONNECTING before the Packet is asked to connect; a later
        // OnConnected or OnFailed moves it on.
        this._State = GameState.State.CONNECTING;
        // Game.ProcessNetworkEvents pumps this connection, once a frame through DummyNetworkProcessing.
        Game.GetInstance().SetRemote(this);
        DummyNetworkProcessing.GetInstance();
        this._Packet.Connect(host, port);
    }

    /// <summary>
    /// Does nothing unless CONNECTED, so a call made while still CONNECTING is not passed to the
    /// Packet. The state is not changed here; it becomes DISCONNECTED when OnDisconnected runs.
    /// </summary>
    public void Disconnect()
    {
        Debug.Log(" Disconnect : _State " + this._State);
        if (this._State != GameState.State.CONNECTED)
        {
            return;
        }

        this._Packet.Disconnect();
    }

    public void OnConnected()
    {
        Debug.Log(" Connected : _State " + this._State);
        this._State = GameState.State.CONNECTED;
    }

    /// <summary>
    /// An unexpected loss of a pending or live connection closes every popup and shows the
    /// reconnect dialog; an expected one, flagged by m_notShowDisconnectedPopup, is silent. In both
    /// cases the flag is cleared and the state ends DISCONNECTED. If the state was already
    /// DISCONNECTED, nothing is shown and the flag is left as it was.
    /// </summary>
    public void OnDisconnected()
    {
        Debug.Log(" OnDisconnected : _State " + this._State);
        if (this._State != GameState.State.DISCONNECTED)
        {
            if (!this.m_notShowDisconnectedPopup)
            {
                // The other popups are closed first so the reconnect dialog is the only one left
                // on screen.
                FENRARIXPopUpController.GetInstance().closeAll();
                DummyDialogDisconnect dummyDialogDisconnect =
                    new DummyDialogDisconnect(new FENRARIXSelector(this, "callbackReconnect"));
                FENRARIXPopUpController.GetInstance().add(dummyDialogDisconnect.getFENRARIXPopUp());
            }

            this.m_notShowDisconnectedPopup = false;
        }

        this._State = GameState.State.DISCONNECTED;
    }

    /// <summary>
    /// Invoked by name through FENRARIXSelector, so renaming it breaks the reconnect dialog.
    /// </summary>
    private void callbackReconnect()
    {
        // Reconnecting means going back to the login scene and logging in again; the socket is not
        // reopened here.
        StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LoginScene"));
    }

    /// <summary>
    /// Unlike OnDisconnected, it shows the reconnect dialog whenever the state was not already
    /// DISCONNECTED, even if m_notShowDisconnectedPopup is set. It also neither closes other popups
    /// nor clears that flag.
    /// </summary>
    public void OnFailed()
    {
        if (this._State != GameState.State.DISCONNECTED)
        {
            DummyDialogDisconnect dummyDialogDisconnect =
                new DummyDialogDisconnect(new FENRARIXSelector(this, "callbackReconnect"));
            FENRARIXPopUpController.GetInstance().add(dummyDialogDisconnect.getFENRARIXPopUp());
        }

        this._State = GameState.State.DISCONNECTED;
    }

    public bool Connected()
    {
        // True only when the Packet reports a live link and OnConnected has already run.
        return this._Packet.Connected && this._State == GameState.State.CONNECTED;
    }

    public bool ConnectFailed()
    {
        // Reports the Packet's own failure flag; the local state is not consulted.
        return this._Packet.Failed;
    }

    public void ProcessEvents()
    {
        // Forwards to the Packet's event pump; per the note in Connect, it is driven once a frame.
        this._Packet.ProcessEvents();
    }

    public void DoDialog(string message)
    {
        // Only stores the text for DialogMessage; nothing is shown from here.
        this._DialogMessage = message;
    }

    public void DoAddUser(int uid, string user)
    {
        // Works only when the main camera has a UIChat component; otherwise the user is not added
        // anywhere.
        UIChat uichat = Camera.main.gameObject.GetComponent<UIChat>();
        if (uichat != null)
        {
            uichat.AddUser(uid, user);
        }
    }

    public void DoRemoveUser(int uid)
    {
        // Same lookup as DoAddUser; without a UIChat on the main camera the removal has no effect.
        UIChat uichat = Camera.main.gameObject.GetComponent<UIChat>();
        if (uichat != null)
        {
            uichat.RemoveUser(uid);
        }
    }

    public void aniDone()
    {
        this._Packet.SendAniDone();
    }

    public void okDialogReconnectMoka(int id)
    {
        this._Packet.SendOkDialogReconnectMoka(id);
    }

    public void okDialogReconnectEndGame(int id)
    {
        this._Packet.SendOkDialogReconnectEndGame(id);
    }

    /// <summary>
    /// Client-side affordability check before buying. Gold items compare against gold, chip items
    /// against chips, and any other price unit is refused. The price is a string parsed on each
    /// call. On success the callback is kept, the order sent and the loading indicator shown;
    /// recvOrderResult later hides it and runs the callback. Example: a 500-gold item with 499 gold
    /// returns false and sends nothing.
    /// </summary>
    public bool order(DummySaleItem item, FENRARIXSelector callback)
    {
        if (item.priceUnitId == PriceUnitID.GOLD)
        {
            if (this.dummyUser.gold >= int.Parse(item.price))
            {
                this.m_orderCallback = callback;
                this._Packet.SendOrder(item.itemId);
                showLoading();
                return true;
            }

            return false;
        }
        else
        {
            // Any price unit other than gold or chip returns false before any parsing or sending.
            if (item.priceUnitId != PriceUnitID.CHIP)
            {
                return false;
            }

            if (this.dummyUser.currentChip >= int.Parse(item.price))
            {
                this.m_orderCallback = callback;
                this._Packet.SendOrder(item.itemId);
                showLoading();
                return true;
            }

            return false;
        }
    }

    public void loadServerList()
    {
        this._Packet.SendRequestUserCCU();
    }

    /// <summary>
    /// Only GMs can issue commands, and only when the text starts with a slash. The command is the
    /// first space-separated word, and the parameter is everything after the first space. Example:
    /// /give 100 chips gives cmd /give and param 100 chips. For /reload with no space, IndexOf
    /// returns -1 and Substring(0) gives the whole text, so param is also /reload.
    /// </summary>
    private bool processCommandLine(string msg)
    {
        if (!this.isGM)
        {
            return false;
        }

        // An empty message also yields -1 here and falls through to ordinary chat.
        if (msg.IndexOf("/") != 0)
        {
            return false;
        }

        int spaceIndex = msg.IndexOf(" ");
        string[] words = msg.Split(new char[]
        {
            ' '
        });
        string cmd = words[0];
        string param = msg.Substring(spaceIndex + 1);
        this.gmCommand(cmd, param);
        return true;
    }

    private void gmCommand(string cmd, string param)
    {
        this._Packet.SendGMCommand(cmd, param);
    }

    public void recvCheckConnection()
    {
        Debug.Log("------------------------------------- recvCheckConnection ");
    }

    /// <summary>
    /// Main login step. It takes the cached user object for this uid, copies each server field onto
    /// it, applies the sound settings, rebuilds the inventory, stores exchange rates, marks the
    /// network layer logged in, starts IAP, asks for hot deals and opens the lobby. m_dummyUser
    /// must be assigned first, because startIAP and requestChangeUsernameAndProfile both read it.
    /// </summary>
    public void recvLoggedIn(DummyUser userdata, List<DummyInventoryItem> items, List<int> exchangeRates)
    {
        Debug.Log("logged in.");
        // The userdata argument only carries values; its fields are copied onto the cached
        // instance, so m_dummyUser and the cache entry are one and the same object.
        this.m_dummyUser = DummyUserCache.GetInstance().getCachedDummyUser(userdata.uid, userdata.name);
        if (userdata.isGM)
        {
            Debug.Log("You are GM!!");
        }

        DummyAnalytic.UserLogin(userdata.uid);
        DummyNotification.NotificationLogin();
        this.m_dummyUser.serverID = userdata.serverID;
        this.m_dummyUser.currentChip = userdata.currentChip;
        this.m_dummyUser.highestChip = userdata.highestChip;
        this.m_dummyUser.level = userdata.level;
        this.m_dummyUser.currentXP = userdata.currentXP;
        this.m_dummyUser.requireXP = userdata.requireXP;
        this.m_dummyUser.loginCount = userdata.loginCount;
        this.m_dummyUser.latestLoginDateTime = userdata.latestLoginDateTime;
        this.m_dummyUser.isOnline = userdata.isOnline;
        this.m_dummyUser.playCount = userdata.playCount;
        this.m_dummyUser.disconnectCount = userdata.disconnectCount;
        this.m_dummyUser.knock = userdata.knock;
        this.m_dummyUser.knockColor = userdata.knockColor;
        this.m_dummyUser.darkKnock = userdata.darkKnock;
        this.m_dummyUser.darkKnockColor = userdata.darkKnockColor;
        this.m_dummyUser.peeHua = userdata.peeHua;
        this.m_dummyUser.peeSpeto = userdata.peeSpeto;
        this.m_dummyUser.tingTem = userdata.tingTem;
        this.m_dummyUser.tingDummy = userdata.tingDummy;
        this.m_dummyUser.tingNgo = userdata.tingNgo;
        this.m_dummyUser.daiNgo = userdata.daiNgo;
        this.m_dummyUser.wasFaakedSpeto = userdata.wasFaakedSpeto;
        this.m_dummyUser.gebHua = userdata.gebHua;
        this.m_dummyUser.gerdFaakSpeto = userdata.gerdFaakSpeto;
        this.m_dummyUser.gold = userdata.gold;
        this.m_dummyUser.isVIP = userdata.isVIP;
        this.m_dummyUser.isGM = userdata.isGM;
        this.m_dummyUser.isPlayedAlphaTest = userdata.isPlayedAlphaTest;
        this.m_dummyUser.isVideoAdsAvailable = userdata.isVideoAdsAvailable;
        this.m_dummyUser.monthlyDaysLeft = userdata.monthlyDaysLeft;
        // The picture id comes from the local account controller, not from the server data.
        this.m_dummyUser.profileID = FENRARIXGameAccountController.Instance.gameAccountProfilePicID();
        // Login carries no picture: a new guest sends the one picked at sign-up.
        if (userdata.loginCount == 1 && DummyGuestAccount.Instance.isGuestUser())
        {
            this.requestChangeUsernameAndProfile(userdata.name);
        }
        FENRARIXVideoAdsController.InitVideoAds(this.m_dummyUser);
        this.m_dummyUser.isMuteSoundBackground = userdata.isMuteSoundBackground;
        this.m_dummyUser.isMuteSoundEffect = userdata.isMuteSoundEffect;
        this.m_dummyUser.isVibrate = userdata.isVibrate;
        Debug.Log("---------------------- isVibrate" + this.m_dummyUser.isVibrate);
        // The server's saved preferences overwrite whatever the sound manager held before login.
        FENRARIXSoundManager.GetInstance().bMuteSoundBgm = this.m_dummyUser.isMuteSoundBackground;
        FENRARIXSoundManager.GetInstance().bMuteSoundEffect = this.m_dummyUser.isMuteSoundEffect;
        FENRARIXSoundManager.GetInstance().bVibrateEffect = this.m_dummyUser.isVibrate;
        // A fresh inventory replaces any left from a previous login instead of merging with it.
        this.m_inventory = new DummyInventory();
        for (int i = 0; i < items.Count; i++)
        {
            this.m_inventory.add(items[i]);
        }

        // The server's exchange-rate list is handed to DummyHelper in the order received.
        DummyHelper.setExchangeRateDataArray(exchangeRates);
        DummyNetworkProcessing.GetInstance().isLoggedIn = true;
        this.startIAP();

        this.dummyRequestHaveHotDeal();

        StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
    }

    /// <summary>
    /// Stores the state. Duplicate login and a busy server switch scenes; any other value,
    /// including not-activated, only stays in m_loginState.
    /// </summary>
    private void SetLoginStateAndFinishInitializing(int loginState)
    {
        this.m_loginState = loginState;
        if (this.m_loginState == GameState.LOGIN_STATE_DUPLICATED_LOGIN)
        {
            StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("MultipleLoginScene"));
        }
        else if (this.m_loginState == GameState.LOGIN_STATE_SERVER_BUSY)
        {
            StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LoginServerBusyScene"));
        }
    }

    /// <summary>
    /// Loads the shop catalog and inventory definitions, registers each gold pack's purchase key
    /// with the store, then sets up IAP.
    /// </summary>
    public void recvItemShop(List<DummySaleItem> saleItems, List<DummyInventoryItem> inventoryItems,
        List<DummyGold> golds)
    {
        DummyItemShop.GetInstance().setSaleItems(saleItems);
        DummyItemShop.GetInstance().setSaleGolds(golds);
        DummyItemShop.GetInstance().setInventoryItems(inventoryItems);
        // Product ids are added before SetupIAP is called.
        foreach (DummyGold dummyGold in golds)
        {
            RemoteIap_v2.instance.addProductId(dummyGold.DummyPurchaseKey);
        }

        RemoteIap_v2.instance.SetupIAP();
        // The store answers a paid purchase through this event: once only, whatever the logins.
        RemoteIap_v2.instance.PurchaseCompleted -= purchaseCompleted;
        RemoteIap_v2.instance.PurchaseCompleted += purchaseCompleted;
    }

    /// <summary>A paid hot deal goes to the server; a gold pack adds its bonus.</summary>
    private static void purchaseCompleted(string productId)
    {
        // Any product other than the current hot-deal id is treated as a gold purchase.
        if (productId == DummyHotdealController.hotDealID)
            GetInstance().dummyBuyHotDeal();
        else
            DummyShopScene.updateGoldWhenBuyed();
    }

    public void recvDummyDailyReward(int multiplier)
    {
        // The dialog is built from a prefab at the origin, given the multiplier, kept from hiding
        // itself, and handed to the popup controller.
        GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/DailyReward/DailyReward");
        GameObject dialogObject = (GameObject) Instantiate(prefab, new Vector2(0f, 0f), Quaternion.identity);
        DummyDialogDailyReward dialog = dialogObject.GetComponent<DummyDialogDailyReward>();
        dialog.init(multiplier);
        dialog.autoHide = false;
        FENRARIXPopUpController.GetInstance().add(dialog);
    }

    public void recvDummyChooseDailyReward(int chip, int multiplier)
    {
        GameObject prefab =
            FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/DailyReward/DailyReward_prize");
        GameObject dialogObject = (GameObject) Instantiate(prefab, new Vector2(0f, 0f), Quaternion.identity);
        DummyDialogDailyRewardResult dialog = dialogObject.GetComponent<DummyDialogDailyRewardResult>();
        dialog.init(chip, multiplier);
        dialog.autoHide = false;
        FENRARIXPopUpController.GetInstance().add(dialog);
        // Schedules a local reminder under the daily-reward key once the chosen reward is shown.
        DummyNotification.AddLocalNotification(DummyNotification.DAILY_REWARD_KEY, 82800,
            "⏰ โบนัสประจำวันกลับมาแล้วนะนายท่าน 🤑 เข้ามาเปิดไพ่รับรางวัลได้เลยน้าา");
    }

    public void recvChat(int msgType, string from, string msg, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.chat(msgType, from, msg, sitIndex);
        }
    }

    public void recvDummyJoin(DummyRoom room)
    {
        // Server-confirmed join: replaces the room set earlier by dummyJoin and opens the table
        // scene.
        this.m_dummyUser.room = room;
        StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("TableScene"));
    }

    public void recvDummySit(string uid, GameAccountTypeID accountTypeID, string name, int sitIndex, int level,
        int playCount, int disconnectCount, bool isHost, bool isReady, bool isVIP, bool isPlayedAlphaTest,
        string profileID)
    {
        Debug.Log("uid: " + uid + ", name: " + name + " has sit at " + sitIndex);
        // Only the local player's own sit updates seat and host; every sit, ours included, is
        // passed on to the table scene.
        if (this.isMe(uid))
        {
            this.m_sitIndex = sitIndex;
            this.m_isHost = isHost;
        }

        // Reads Camera.main's name, so a main camera must exist when this message arrives.
        Debug.Log(" recvDummySit camera : " + Camera.main.gameObject.name);
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.userSit(uid, accountTypeID, name, sitIndex, level, playCount, disconnectCount, isHost, isReady,
                isVIP, isPlayedAlphaTest, profileID);
        }
    }

    /// <summary>
    /// Our own standup clears seat and host and returns to the lobby without telling the table
    /// scene. Another player's standup can hand host to us: if our seat equals hostIndex we become
    /// host. Example: we sit at 3, the host at 1 stands up, hostIndex 3 arrives, and m_isHost
    /// becomes true.
    /// </summary>
    public void recvDummyStandup(string uid, string name, int sitIndex, int hostIndex, bool bAllReady)
    {
        Debug.Log("uid: " + uid + ", name: " + name + " has standup at sitIndex " + sitIndex +
            ", and a new host index is " + hostIndex);
        Debug.Log("  Are all users ready: " + bAllReady);
        if (this.isMe(uid))
        {
            this.m_sitIndex = 0;
            this.m_isHost = false;
            StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LobbyScene"));
        }
        else
        {
            // Host is only ever granted here, never taken away, when someone else stands up.
            if (this.m_sitIndex == hostIndex)
            {
                this.m_isHost = true;
            }

            DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
            if (dummyTableScene != null)
            {
                dummyTableScene.userStandup(uid, name, sitIndex, hostIndex, bAllReady);
            }
        }
    }

    public void recvDummyReady(string uid, string name, int sitIndex, bool bAllReady)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.userReady(uid, name, sitIndex, bAllReady);
        }
    }

    public void recvDummyUnready(string uid, string name, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.userUnready(uid, name, sitIndex);
        }
    }

    public void recvDummyStart(int headCardValue, int numDeckCardLeft, int numCard, int numPlayingUsers,
        Dictionary<int, List<int>> dictSitIndex_CardValueArray)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.startRound(headCardValue, numDeckCardLeft, numCard, numPlayingUsers, dictSitIndex_CardValueArray);
        }
    }

    public void recvDummyGeb(string uid, string name, int sitIndex, int startCardValue, bool bIsGebHua)
    {
        // The special flag is only logged here; it is also passed through to the table scene
        // unchanged.
        if (bIsGebHua)
        {
            Debug.Log("  GEB HUA!");
        }

        // Card values from the server are turned into card objects before the table scene sees
        // them.
        FENRARIXCard card = DummyCard.createCardByValue(startCardValue);
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyGeb(uid, name, sitIndex, card, bIsGebHua);
        }
    }

    public void recvDummyGerd(string uid, string name, int sitIndex, List<int> cardValueArray)
    {
        // The list is rebuilt in the order the server sent the values.
        DummyCardList dummyCardList = new DummyCardList();
        for (int i = 0; i < cardValueArray.Count; i++)
        {
            dummyCardList.addCardByValue(cardValueArray[i]);
        }

        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyGerd(uid, name, sitIndex, dummyCardList);
        }
    }

    public void recvDummyJua(string uid, string name, int sitIndex, int juacardValue)
    {
        FENRARIXCard card = DummyCard.createCardByValue(juacardValue);
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyJua(uid, name, sitIndex, card);
        }
    }

    public void recvDummyTing(string uid, string name, int sitIndex, int tingCardValue)
    {
        FENRARIXCard card = DummyCard.createCardByValue(tingCardValue);
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyTing(uid, name, sitIndex, card);
        }
    }

    public void recvDummyFaak(string uid, string name, int sitIndex, List<int> cardValueArray,
        List<int> faakCardValueArray)
    {
        // The faak cards are built first into dummyCardList and the played cards second into
        // dummyCardList2, but the table scene receives them in the opposite order: played cards,
        // then faak cards.
        DummyCardList dummyCardList = new DummyCardList();
        for (int i = 0; i < faakCardValueArray.Count; i++)
        {
            dummyCardList.addCardByValue(faakCardValueArray[i]);
        }

        DummyCardList dummyCardList2 = new DummyCardList();
        for (int j = 0; j < cardValueArray.Count; j++)
        {
            dummyCardList2.addCardByValue(cardValueArray[j]);
        }

        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyFaak(uid, name, sitIndex, dummyCardList2, dummyCardList);
        }
    }

    public void recvDummyRoundScore(int numRound, List<DummyPlayer> playerArray, bool thereIsNextRound)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyRoundScore(numRound, playerArray, thereIsNextRound);
        }
    }

    public void recvDummySpecialGebHua(string uid, string name, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummySpecialGebHua(uid, name, sitIndex);
        }
    }

    public void recvDummySpecialSpeto2Club(string uid, string name, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummySpecialSpeto2Club(uid, name, sitIndex);
        }
    }

    public void recvDummySpecialSpetoQSpades(string uid, string name, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummySpecialSpetoQSpades(uid, name, sitIndex);
        }
    }

    public void recvDummyChangeSeat(string uid, GameAccountTypeID accountTypeID, string name, int sitIndex,
        int oldSitIndex, string profileID)
    {
        if (this.isMe(uid))
        {
            this.m_sitIndex = sitIndex;
        }

        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyChangeSeat(uid, accountTypeID, name, sitIndex, oldSitIndex, profileID);
        }
    }

    public void recvGiveXP(string uid, string name, int sitIndex, int xp)
    {
        // The xp is added to the local user's currentXP; the uid, name and seat arguments are not
        // used.
        this.m_dummyUser.currentXP += xp;
    }

    /// <summary>
    /// Scans the players list for the local uid and adds that entry's chip_gain; with no matching
    /// entry the gain stays 0. A positive gain also sets getChip on DummyRateData. Example:
    /// chip_gain -200 lowers the balance by 200 and leaves the flag alone.
    /// </summary>
    public void recvDummyAllScore(Hashtable data)
    {
        int chipGain = 0;
        // The casts expect a List of Hashtable under players, a string under uid and an int under
        // chip_gain.
        List<Hashtable> players = data["players"] as List<Hashtable>;
        foreach (Hashtable player in players)
        {
            if (this.isMe((string) player["uid"]))
            {
                chipGain = (int) player["chip_gain"];
            }
        }

        this.m_dummyUser.currentChip += chipGain;
        if (chipGain > 0)
        {
            DummyRateData.Instance.getChip = true;
        }

        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyAllScore(data);
        }
    }

    public void recvEmoticon(string uid, string name, int sitIndex, int emoticonID)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.showEmoticon(uid, name, sitIndex, emoticonID);
        }
    }

    /// <summary>
    /// aniDone is sent right after showAnimation returns, and only when a table scene exists.
    /// </summary>
    public void recvDummyAniTingPeeHua(string uid, string name, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.showAnimation(DummyAnimationTypeID.TING_PEE_HUA, name, sitIndex);
            this.aniDone();
        }
    }

    public void recvDummyAniTingPeeSpeto(string uid, string name, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.showAnimation(DummyAnimationTypeID.TING_PEE_SPETO, name, sitIndex);
            this.aniDone();
        }
    }

    public void recvDummyAniWasFaakedSpeto(string uid, string name, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.showAnimation(DummyAnimationTypeID.WAS_FAAKED_SPETO, name, sitIndex);
            this.aniDone();
        }
    }

    public void recvLobbyRoomListRefresh(List<DummyRoom> rooms, int numPlayingPublicRoom, int numPlayingPrivateRoom)
    {
        // The lobby is found by GameObject name each time; outside the lobby the list refresh is
        // dropped.
        GameObject lobbySceneObject = GameObject.Find("DummyLobbyScene");
        if (lobbySceneObject == null)
        {
            return;
        }

        DummyLobbyScene lobbyScene = GameObject.Find("DummyLobbyScene").GetComponent<DummyLobbyScene>();

        if (lobbyScene != null)
        {
            lobbyScene.recvLobbyRoomListRefresh(rooms, numPlayingPublicRoom, numPlayingPrivateRoom);
        }
    }

    public void recvLobbyRoomUpdateNumPlayer(string roomID, int currentNumPlayer, int maxNumPlayer)
    {
        GameObject lobbySceneObject = GameObject.Find("DummyLobbyScene");
        // The ternary skips GetComponent when no lobby object is found, so the update is simply
        // dropped.
        DummyLobbyScene lobbyScene = lobbySceneObject == null ? null : lobbySceneObject.GetComponent<DummyLobbyScene>();
        if (lobbyScene != null)
        {
            lobbyScene.recvLobbyRoomUpdateNumPlayer(roomID, currentNumPlayer, maxNumPlayer);
        }
    }

    public void recvLobbyRoomDelete(string roomID)
    {
        GameObject lobbySceneObject = GameObject.Find("DummyLobbyScene");
        DummyLobbyScene lobbyScene = lobbySceneObject == null ? null : lobbySceneObject.GetComponent<DummyLobbyScene>();
        if (lobbyScene != null)
        {
            lobbyScene.recvLobbyRoomDelete(roomID);
        }
    }

    public void recvLobbyRoomUpdateStatus(string roomID, bool isPlaying)
    {
        GameObject lobbySceneObject = GameObject.Find("DummyLobbyScene");
        DummyLobbyScene lobbyScene = lobbySceneObject == null ? null : lobbySceneObject.GetComponent<DummyLobbyScene>();
        if (lobbyScene != null)
        {
            lobbyScene.recvLobbyRoomUpdateStatus(roomID, isPlaying);
        }
    }

    /// <summary>
    /// A room we created becomes our room and is not added to the lobby list; rooms from other
    /// players go to the lobby if it is open.
    /// </summary>
    public void recvLobbyRoomAdd(DummyRoom room, string roomCreatorUID)
    {
        if (this.isMe(roomCreatorUID))
        {
            this.m_dummyUser.room = room;
        }
        else
        {
            GameObject lobbySceneObject = GameObject.Find("DummyLobbyScene");
            DummyLobbyScene lobbyScene = lobbySceneObject == null ? null : lobbySceneObject.GetComponent<DummyLobbyScene>();
            if (lobbyScene != null)
            {
                lobbyScene.recvLobbyRoomAdd(room);
            }
        }
    }

    public void recvLevelUp(string uid, string name, int sitIndex, int newLevel, int currentXP, int requireXP,
        int rewardChip)
    {
        // Only our own level-up changes the local user, and the reward chips are added on top of
        // the current balance; the table scene is told about every player's level-up.
        if (this.isMe(uid))
        {
            this.m_dummyUser.level = newLevel;
            this.m_dummyUser.currentXP = currentXP;
            this.m_dummyUser.requireXP = requireXP;
            this.m_dummyUser.currentChip += rewardChip;
        }

        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.userLevelUp(uid, name, sitIndex, newLevel, currentXP, requireXP, rewardChip);
        }
    }

    public void recvDummyAITakePlace(string uid, string name, int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyAITakePlace(uid, name, sitIndex);
        }
    }

    /// <summary>
    /// Updates the cache entry for the viewed uid, using the name saved by the profile dialog, then
    /// opens the profile dialog. Whether the picture is replaced by the dialog's saved guest
    /// picture id depends on the local account type, not on the viewed user's.
    /// </summary>
    public void recvDummyUserProfile(DummyUser userdata)
    {
        DummyUser cachedDummyUser =
            DummyUserCache.GetInstance().getCachedDummyUser(userdata.uid, DummyDialogUserProfile.tempUserProfileName);
        cachedDummyUser.currentChip = userdata.currentChip;
        cachedDummyUser.highestChip = userdata.highestChip;
        cachedDummyUser.level = userdata.level;
        cachedDummyUser.currentXP = userdata.currentXP;
        cachedDummyUser.requireXP = userdata.requireXP;
        cachedDummyUser.loginCount = userdata.loginCount;
        cachedDummyUser.latestLoginDateTime = userdata.latestLoginDateTime;
        cachedDummyUser.isOnline = userdata.isOnline;
        cachedDummyUser.playCount = userdata.playCount;
        cachedDummyUser.disconnectCount = userdata.disconnectCount;
        cachedDummyUser.knock = userdata.knock;
        cachedDummyUser.knockColor = userdata.knockColor;
        cachedDummyUser.darkKnock = userdata.darkKnock;
        cachedDummyUser.darkKnockColor = userdata.darkKnockColor;
        cachedDummyUser.peeHua = userdata.peeHua;
        cachedDummyUser.peeSpeto = userdata.peeSpeto;
        cachedDummyUser.tingTem = userdata.tingTem;
        cachedDummyUser.tingDummy = userdata.tingDummy;
        cachedDummyUser.tingNgo = userdata.tingNgo;
        cachedDummyUser.daiNgo = userdata.daiNgo;
        cachedDummyUser.wasFaakedSpeto = userdata.wasFaakedSpeto;
        cachedDummyUser.gebHua = userdata.gebHua;
        cachedDummyUser.gerdFaakSpeto = userdata.gerdFaakSpeto;
        cachedDummyUser.gold = userdata.gold;
        cachedDummyUser.isVIP = userdata.isVIP;
        cachedDummyUser.isPlayedAlphaTest = userdata.isPlayedAlphaTest;
        if (FENRARIXGameAccountController.Instance.userGameAccountTypeID != GameAccountTypeID.Facebook)
        {
            cachedDummyUser.profileID = DummyDialogUserProfile.tempGuestProfileID;
        }

        this.showDialogUserProfile(cachedDummyUser);
    }

    public void showDialogUserProfile(DummyUser dummyUser)
    {
        Vector3 position = new Vector3(0f, 0f, 0f);
        GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Dialog_profileInfo");
        // The profile dialog is built from a prefab at the origin and kept from hiding itself
        // before the user data is set.
        GameObject dialogObject = (GameObject) Instantiate(prefab, position, Quaternion.identity);
        DummyDialogUserProfile dialog = dialogObject.GetComponent<DummyDialogUserProfile>();
        dialog.autoHide = false;
        if (this.isMe(dummyUser.uid))
        {
        }

        dialog.setUserData(dummyUser);
        FENRARIXPopUpController.GetInstance().add(dialog);
    }

    public void recvDummyNotEnoughPlayerEnd(int chip)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyNotEnoughPlayerEnd(chip);
        }
    }

    public void recvShowMeJuaCard(FENRARIXCardList cardList)
    {
        Debug.Log("GameState recvShowMeJuaCard()");
    }

    public void recvDummyInbox(List<DummyInbox> dummyInboxes)
    {
        // The controller's list is replaced wholesale by the server's list.
        DummyInboxController.GetInstance().dummyInboxs = dummyInboxes;
    }

    public void recvDummyNewInbox(int newInboxLength)
    {
        // Only the unread count is stored; the messages themselves come from recvDummyInbox.
        DummyInboxController.GetInstance().numNewInboxs = newInboxLength;
    }

    public void recvVIPGetReserveChip(uint reserveChip)
    {
    }

    /// <summary>
    /// The turn is ours when our seat matches the active seat. Example: seated at 2, active 2 sets
    /// true and active 4 sets false.
    /// </summary>
    public void recvSetActivePlayer(int activePlayerSitIndex, bool isLastTurn)
    {
        if (this.m_sitIndex == activePlayerSitIndex)
        {
            this.m_isMyTurn = true;
        }
        else
        {
            this.m_isMyTurn = false;
        }

        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.setActivePlayer(activePlayerSitIndex, isLastTurn);
        }
    }

    public void recvDummyWarningPeeHua()
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyWarningPeeHua();
        }
    }

    public void recvDummyWarningPeeSpeto()
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.dummyWarningPeeSpeto();
        }
    }

    public void recvLoginDuplicatedLoggedIn()
    {
        Debug.Log("recvLoginDuplicatedLoggedIn");
        // Set before the state change so the expected server-side close stays silent.
        this.m_notShowDisconnectedPopup = true;
        // The popup is suppressed because the server is expected to close this connection.
        this.SetLoginStateAndFinishInitializing(LOGIN_STATE_DUPLICATED_LOGIN);
    }

    public void recvLoginNotActivatedAC()
    {
        Debug.Log("recvLoginNotActivatedAC");
        this.m_notShowDisconnectedPopup = true;
        // Only the state is stored and no scene change follows.
        SetLoginStateAndFinishInitializing(LOGIN_STATE_NOT_ACTIVATED_AC);
    }

    public void recvDummyKick(string title, string message)
    {
        // The popup is marked isDontDestroyOnLoad, unlike the other alerts in this class.
        DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert(title, message, null);
        dummySimplePopUpAlert.getFENRARIXPopUp().isDontDestroyOnLoad = true;
        FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
    }

    public void recvStartWaitReadyTimeout(int time)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.startKickTimer(time);
        }
    }

    public void recvStopWaitReadyTimeout()
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.stopKickTimer();
        }
    }

    public void recvUpdateFirstPurchaseGold(int goldID)
    {
        DummyItemShop.GetInstance().updateUserBonusGoldByGoldID(goldID);
    }

    public void recvGMAnnounce(string text)
    {
        // The notification is given a start position at y 60 and an end position at the origin.
        Vector3 popUpStartPos = new Vector3(0f, 60f);
        Vector3 popUpEndPos = new Vector3(0f, 0f);
        DummyGMAnnounceNotification dummyGMAnnounceNotification =
            new DummyGMAnnounceNotification(text, popUpStartPos, popUpEndPos);
        FENRARIXNotificationController.GetInstance().add(dummyGMAnnounceNotification.getFENRARIXNotification());
    }

    public void recvAni(List<Hashtable> tt_ani)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.queueAnimation(tt_ani);
        }
    }

    public void recvRemoveUserFromRoom(int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.removeUserFromRoom(sitIndex);
        }
    }

    public void recvGMGiftChip(int gm_gift_chip)
    {
        // The gift is added to the balance before the popup showing the amount is queued.
        this.m_dummyUser.currentChip += gm_gift_chip;
        string pTitle = "ได้รับชิป!!";
        string pMsg = "จีเอ็มใจดีแจกชิปให้คุณ " + gm_gift_chip.ToString() + " ชิป";
        DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert(pTitle, pMsg, null);
        FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
    }

    public void recvAlert(string title, string msg)
    {
        DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert(title, msg, null);
        FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
    }

    public void recvLobbyUpdateNumPlayingRoom(int numPlayingPublicRoom, int numPlayingPrivateRoom)
    {
        // Same name lookup as the other lobby handlers; outside the lobby the counts are dropped.
        GameObject lobbySceneObject = GameObject.Find("DummyLobbyScene");
        if (lobbySceneObject == null)
        {
            return;
        }

        DummyLobbyScene lobbyScene = lobbySceneObject.GetComponent<DummyLobbyScene>();
        lobbyScene.recvLobbyUpdateNumPlayingRoom(numPlayingPublicRoom, numPlayingPrivateRoom);
    }

    /// <summary>
    /// Shows the server's message, then adds both amounts. Gold also adds to the ads controller's
    /// bought-gold total when it is positive; chips do not.
    /// </summary>
    public void recvBatchItem(int batch_chip, int batch_gold, string title, string message)
    {
        DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert(title, message, null);
        FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
        this.m_dummyUser.currentChip += batch_chip;
        this.m_dummyUser.gold += batch_gold;
        if (batch_gold > 0)
        {
            FENRARIXAdsController.GetInstance().totalUserBuyGold += batch_gold;
        }
    }

    /// <summary>
    /// Hides the loading shown by order. On success, chip and gold are replaced by the server's
    /// remaining balances, and each inventory item mapped to the sold item is added. The callback
    /// runs with the result in both cases, so order must have stored one first.
    /// </summary>
    public void recvOrderResult(bool bResult, int sale_item_id, int remain_chip, int remain_gold)
    {
        hideLoading();
        if (bResult)
        {
            this.m_dummyUser.currentChip = remain_chip;
            this.m_dummyUser.gold = remain_gold;
            DummySaleItem dummySaleItem = DummyItemShop.GetInstance().createSaleItemByItemId(sale_item_id);
            foreach (DummySaleItemInventoryItemMapping dummySaleItemInventoryItemMapping in dummySaleItem.vMapping)
            {
                // Mappings to inventory item id 9 are skipped and never added to the inventory.
                if (dummySaleItemInventoryItemMapping.inventoryItemId == 9)
                {
                    continue;
                }

                DummyInventoryItem dummyInventoryItem =
                    DummyItemShop.GetInstance().createInventoryItemByItemId(dummySaleItemInventoryItemMapping
                        .inventoryItemId);
                dummyInventoryItem.unitValue = dummySaleItemInventoryItemMapping.unitValue;
                this.m_inventory.add(dummyInventoryItem);
            }
        }

        // Called after the inventory update, so the callback already sees the new items and
        // balances.
        this.m_orderCallback.performSelector(bResult);
    }

    public void recvMakeVIPCard(DummyVIPCard vipCard)
    {
    }

    public void recvVIPLoginChip(int loginChip)
    {
    }

    public void recvSticker(string uid, string name, int sitIndex, int stickerId)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.showSticker(uid, name, sitIndex, stickerId);
        }
    }

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. It sets disableNetwork for the whole
    /// restore and clears it at the end. In between it records the room, loads and awaits the table
    /// scene, hides the waiting dialog, re-seats every player with ready forced false, takes our
    /// seat and host from our own entry, recomputes the turn flag, and hands the rest to the table
    /// scene's reconnect.
    /// </summary>
    public IEnumerator recvReconnectRoomState(DummyRoom room, List<Hashtable> playerDataArray,
        DummyCardList cardOnTable, int numDeckCardLeft, Dictionary<int, List<DummyCardList>> gerdCardListArea,
        Dictionary<DummyCard, string> cardOwnerDict, int activeSitIndex, int timeLeft, bool isLastTurn,
        int playerState, bool bDidGerd)
    {
        DummyAnalytic.ReconnectInGame();
        DummyNetworkProcessing.GetInstance().disableNetwork = true;
        isShowNewPopup = true;

        this.m_dummyUser.room = room;
        // The scene change is awaited before the table scene is fetched; the result is then used
        // without a null check.
        yield return StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("TableScene"));
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        dummyTableScene.m_dialogWaitingPlay.hide();

        for (int i = 0; i < playerDataArray.Count; i++)
        {
            Hashtable playerData = playerDataArray[i];
            if (this.isMe((string) playerData["uid"]))
            {
                this.m_sitIndex = (int) playerData["sitIndex"];
                this.m_isHost = (bool) playerData["isHost"];
            }

            // Each field is cast directly, so each key must be present with this exact type;
            // accountTypeID is stored as an int and cast to the enum, and the picture comes from
            // guestProfileID.
            dummyTableScene.userSit((string) playerData["uid"],
                (GameAccountTypeID) ((int) playerData["accountTypeID"]), (string) playerData["name"],
                (int) playerData["sitIndex"], (int) playerData["level"], (int) playerData["playCount"],
                (int) playerData["disconnectCount"], (bool) playerData["isHost"], false,
                (bool) playerData["isVIP"], (bool) playerData["isPlayedAlphaTest"],
                (string) playerData["guestProfileID"]);
        }

        // Uses the seat just set from our entry in the loop above, so the loop must run first.
        if (this.m_sitIndex == activeSitIndex)
        {
            this.m_isMyTurn = true;
        }
        else
        {
            this.m_isMyTurn = false;
        }

        dummyTableScene.reconnect(playerDataArray, cardOnTable, numDeckCardLeft, gerdCardListArea, cardOwnerDict,
            activeSitIndex, timeLeft, isLastTurn, playerState, bDidGerd);
        DummyNetworkProcessing.GetInstance().disableNetwork = false;
    }

    public void recvAnotherUserReconnected(int sitIndex)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.anotherUserReconnected(sitIndex);
        }
    }

    public void recvDummyResponseGameTurnData(int activeSitIndex, int timeLeft, bool isLastTurn)
    {
        DummyTableScene dummyTableScene = DummyTableScene.GetInstance();
        if (dummyTableScene != null)
        {
            dummyTableScene.updateGameTurnData(activeSitIndex, timeLeft, isLastTurn);
        }
    }

    public void recvDialogReconnectMoka(int id)
    {
        DummyAnalytic.ReconnectMoka();
        DummyDialogReconnectMoka dummyDialogReconnectMoka = new DummyDialogReconnectMoka(id);
        FENRARIXPopUpController.GetInstance().add(dummyDialogReconnectMoka.getFENRARIXPopUp());
    }

    public void recvDialogReconnectEndGame(int id, int chip)
    {
        DummyDialogReconnectEndGame dummyDialogReconnectEndGame = new DummyDialogReconnectEndGame(id, chip);
        FENRARIXPopUpController.GetInstance().add(dummyDialogReconnectEndGame.getFENRARIXPopUp());
    }

    public void recvFriendInfoForFriendList(List<Hashtable> friends)
    {
        // Only chip and level are updated on each friend's cache entry, and the entry is looked up
        // with an empty name.
        foreach (Hashtable hashtable in friends)
        {
            DummyUser cachedDummyUser =
                DummyUserCache.GetInstance().getCachedDummyUser((string) hashtable["uid"], string.Empty);
            cachedDummyUser.currentChip = (int) hashtable["currentChip"];
            cachedDummyUser.level = (int) hashtable["level"];
        }
    }

    public void recvLoginServerBusy()
    {
        this.m_notShowDisconnectedPopup = true;
        // The busy state switches to the busy scene. The popup is suppressed for the expected
        // disconnect.
        SetLoginStateAndFinishInitializing(LOGIN_STATE_SERVER_BUSY);
    }

    public void recvResponseDailyAbsorbChip(int chip)
    {
        // The balance is set to the given amount, not increased by it.
        this.m_dummyUser.currentChip = chip;
        string pTitle = "บราโว่! ";
        string pMsg = "หมดตัวแล้วสินะ\n แต่เราใจดีปรับเงินให้เจ้าเป็น\n " + chip + " ชิปนะสหาย\n แต่เจ้าจะได้เพียง\nวันละ 1 ครั้งเท่านั้นนะ";
        DummySimplePopUpAlert dummySimplePopUpAlert = new DummySimplePopUpAlert(pTitle, pMsg,
            new FENRARIXSelector(this, "onDailyAbsorbChipPopupOK"));
        FENRARIXPopUpController.GetInstance().add(dummySimplePopUpAlert.getFENRARIXPopUp());
    }

    /// <summary>
    /// Nothing is left to do on OK: the alert has closed itself, and the chip bars already show
    /// the new balance, since setting currentChip notifies them.
    /// </summary>
    private void onDailyAbsorbChipPopupOK()
    {
    }

    public void recvResponseDailyVideoAds(int chip)
    {
        DummyVideoAdsPopup dummyVideoAdsPopup = new DummyVideoAdsPopup(chip);
        FENRARIXPopUpController.GetInstance().add(dummyVideoAdsPopup.getFENRARIXPopUp());
    }

    public void recvLottoOrderResult(bool bResult, string lottoNumber, int remain_chip, int chip)
    {
        // On failure only the loading indicator is hidden; chips and bets are untouched.
        hideLoading();
        if (bResult)
        {
            this.m_dummyUser.currentChip = remain_chip;
            DummyLottoObject lotto = new DummyLottoObject(lottoNumber, chip);
            DummyLottoManager.Instance.addUserBetLotto(lotto);
        }
    }

    public void recvLottoTimeInit(int rewardTimeDiff, int lottoCloseTimeDiff)
    {
        DummyLottoManager.Instance.initLottoTimer(rewardTimeDiff, lottoCloseTimeDiff);
    }

    public void recvUserCCU(Dictionary<int, DummyServer> serverList)
    {
        // Rebuilt keyed by each server's own serverID rather than the incoming keys; two entries
        // with the same serverID make Add throw ArgumentException.
        this.m_serverList = new Dictionary<int, DummyServer>();
        foreach (KeyValuePair<int, DummyServer> keyValuePair in serverList)
        {
            DummyServer server = keyValuePair.Value;
            this.m_serverList.Add(server.serverID, server);
        }

        // The server selection scene opens after the list is rebuilt, so it finds the new list in
        // serverList.
        StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("ServerSelectScene"));
    }

    public void recvRewardFromInbox(int sale_item_id)
    {
        DummySaleItem dummySaleItem = DummyItemShop.GetInstance().createSaleItemByItemId(sale_item_id);
        foreach (DummySaleItemInventoryItemMapping dummySaleItemInventoryItemMapping in dummySaleItem.vMapping)
        {
            if (dummySaleItemInventoryItemMapping.inventoryItemId == 9)
            {
                continue;
            }

            DummyInventoryItem dummyInventoryItem =
                DummyItemShop.GetInstance().createInventoryItemByItemId(dummySaleItemInventoryItemMapping
                    .inventoryItemId);
            dummyInventoryItem.unitValue = dummySaleItemInventoryItemMapping.unitValue;
            this.m_inventory.add(dummyInventoryItem);
        }
    }

    public void recvChangeServer(int server_id)
    {
        // Same quiet disconnect as the other planned ones, followed by a return to login; the
        // server id argument is not used here.
        this.m_notShowDisconnectedPopup = true;
        Disconnect();
        StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LoginScene"));
    }

    public void recvLottoRewardChip(int chip)
    {
        // Adds to the balance rather than replacing it.
        this.m_dummyUser.currentChip += chip;
    }

    public void recvLottoReward(bool isReward, string lotto_reward, int chip, string date)
    {
        // Today's result goes into the lottery history. The win or lose popup appears only outside
        // the table scene, and the user's bets are cleared in every case.
        DummyLottoObject lotto = new DummyLottoObject(lotto_reward, date);
        DummyLottoManager.Instance.insertTodayLottoHistory(lotto);
        if (FENRARIXSceneController.Instance.GameScene != "TableScene")
        {
            DummyLottoWinLosePopup popup =
                DummyLottoWinLosePopup.CreatePopup(isReward, date, lotto_reward, chip.ToString());
            FENRARIXPopUpController.GetInstance().add(popup);
        }

        DummyLottoManager.Instance.clearUserBetLotto();
    }

    public void recvLottoServerClose()
    {
        DummyLottoManager.Instance.setLottoStatus(DummyLottoStatus.LOTTO_SERVER_CLOSE);
    }

    public void recvLottoServerOpen()
    {
        DummyLottoManager.Instance.setLottoStatus(DummyLottoStatus.LOTTO_SERVER_OPEN);
    }

    public void showLoading()
    {
        DummyMiniLoading.GetInstance().show();
    }

    public void hideLoading()
    {
        DummyMiniLoading.GetInstance().hide();
    }

    public bool IsShowPopup()
    {
        return false;
    }

    public void recvResponseServerHintMessage(string msg)
    {
        DummyServerMessage.CreateDummyServerMessage(msg);
    }

    // #Hot Deal

    public void dummyRequestHaveHotDeal()
    {
        this._Packet.SendRequestHaveHotDeal();
    }

    public void dummyBuyHotDeal()
    {
        // Clears the flag through Instance, which is this same object while the singleton lives,
        // before the buy request is sent.
        Instance.isHaveHotDeal = false;
        this._Packet.SendBuyHotDeal();
    }

    public void recvResponseHotDeal(bool isHotDeal, string hotDealPrefab)
    {
        Debug.Log("recvResponseHotDeal");
        // Every reply overwrites the flag and prefab name, resets the IAP-setup flag to false and
        // records that a reply arrived.
        this.isHaveHotDeal = isHotDeal;
        this.hotDealPrefabString = hotDealPrefab;
        this.isHotDealAlreadySetupIAP = false;
        this.isReceivePacketHotDeal = true;
    }

    public void checkReachableServer()
    {
        _Packet.SendCheckReachableServer();
    }

    public void recvReachableServer()
    {
        // Marks the server reachable on reply; this class never sets any other status.
        DummyNetworkProcessing.GetInstance().reachabilityStatus = ReachabilityStatusTypeID.OK;
    }

    // #Campaign
    public void requestRegisterSpecialCampaign()
    {
        // Sends the registration; recvResponseRegisterSpecialCampaign records it and hides a
        // loading indicator.
        this._Packet.SendRegisterSpecialCampaign();
    }

    public void recvResponseRegisterSpecialCampaign()
    {
        // The stored data is updated before the controller is told to refresh, so the refresh
        // reads the new values.
        FENRARIXSpecialCampaignData.GetInstance().isUserRegisterSpecialCampaign = true;
        FENRARIXSpecialCampaignController.onUpdateData();
        this.hideLoading();
    }

    public void requestSpecialCampaignPoint()
    {
        this._Packet.SendRequestUserSpecialCampaignPoint();
    }

    public void recvResponseSpecialCampaignPoint(string userPoint, string userGamePlay)
    {
        FENRARIXSpecialCampaignData.GetInstance().userSpecialCampaignPoint = userPoint;
        FENRARIXSpecialCampaignData.GetInstance().userSpecialCampaignGamePlay = userGamePlay;
        FENRARIXSpecialCampaignController.onUpdateData();
    }

    public void requestTopRankSpecialCampaign()
    {
        // The loading indicator stays up until recvResponseTopRankSpecialCampaign hides it and
        // opens the ranking popup.
        this.showLoading();
        this._Packet.SendRequestTopRankSpecialCampaignPoint();
    }

    public void recvResponseTopRankSpecialCampaign(List<FENRARIXSpecialCampaignTopRankData> topRankList)
    {
        this.hideLoading();
        FENRARIXSpecialCampaignData.GetInstance().topRankList = topRankList;
        FENRARIXPopUpController.GetInstance().add(FENRARIXSpecialCampaignMainPopup.createMainPopup());
    }

    /// <summary>
    /// Changes the local user's name and picture first, then sends both. The picture id always
    /// comes from the account controller, whatever the caller passes as name.
    /// </summary>
    public void requestChangeUsernameAndProfile(string name)
    {
        string profileID = FENRARIXGameAccountController.Instance.gameAccountProfilePicID();

        this.m_dummyUser.changeName(name);
        this.m_dummyUser.profileID = profileID;
        this._Packet.SendRequestChangeNameAndProfilePic(name, profileID);
    }

    public void recvRemoveBanner(bool isRemoveBanner)
    {
        // Only a true value changes the flag; false leaves any earlier removal in place.
        if (isRemoveBanner)
        {
            FENRARIXAdsController.GetInstance().isUserRemoveBanner = 1;
        }
    }

    public void recvRemoveInterstitial(bool isRemoveInterstitial)
    {
        // Same rule as banners: false never restores interstitials.
        if (isRemoveInterstitial)
        {
            FENRARIXAdsController.GetInstance().isUserRemoveInterstitial = 1;
        }
    }

    //#Monthly Chip
    public void recvResponseMonthlyChip(int days_left, int receiveChip)
    {
        // The remaining days are stored before the reward dialog is built.
        this.dummyUser.monthlyDaysLeft = days_left;

        // The reward dialog comes from the shop asset bundle. It is parented under this persistent
        // object at the local origin and given the received chips before it is queued.
        UnityEngine.Object prefab =
            FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.SHOP_BUNDLE.AssetBundleName,
                "dialog_shopDailyChip_Reward");
        GameObject popupReward = Instantiate(prefab) as GameObject;
        popupReward.transform.parent = this.gameObject.transform;
        popupReward.transform.localPosition = new Vector3(0, 0, 0);

        DummyMonthlyChipRewardPopup popup = popupReward.GetComponent<DummyMonthlyChipRewardPopup>();
        popup.receiveChip = receiveChip;

        FENRARIXPopUpController.GetInstance().add(popup);
    }

    //#Video Ads methods
    private IEnumerator startVideoAds()
    {
        // The first yield lets one frame pass before the loading indicator shows. With timeOut 2,
        // the first pass drops it to 1 and checks readiness; if not ready it waits one second. The
        // next pass drops it to 0 and times out before checking again. So readiness is checked
        // once and the wait lasts about one second.
        yield return null;

        Instance.showLoading();
        int timeOut = 2;
        while (true)
        {
            timeOut--;

            if (timeOut == 0)
            {
                Instance.hideLoading();
                videoAdsTimeOut();
                yield break;
            }

            if (pritaza.IVideoAdsController.Instance.IsReady())
            {
                Instance.hideLoading();
                // Analytics gets the chip balance at the moment the ad starts, which reads
                // m_dummyUser and so needs a logged-in user.
                SeldeRioAnalytic.StartPlayVideoAdsWithCurrentChip(m_dummyUser.currentChip);
                pritaza.IVideoAdsController.Instance.ShowVideoAds();
                yield break;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    private void videoAdsTimeOut()
    {
        // In the lobby the video-ads button state is refreshed first; the alert is then shown in
        // every scene.
        if (FENRARIXSceneController.Instance.GameScene == "LobbyScene")
        {
            DummyDialogLobby.Instance.checkIsOpenVideoAdsButton();
        }

        DummySimplePopUpAlert dialog = new DummySimplePopUpAlert("ขออภัย", "นายท่านไม่สามารถ\nดูวีดีโอได้ในขณะนี้", null);
        FENRARIXPopUpController.GetInstance().add(dialog.getFENRARIXPopUp());
    }
}

/*
 * Connects to one game server over TCP and carries the JSON-line protocol both ways. Connect
 * starts a background thread that opens the socket, creates the writer Send uses, then reads
 * lines. Each line and each connection outcome is queued as a closure in m_events, and parsing and
 * decoding happen only when ProcessEvents runs that closure on the caller's thread. Dispatch maps
 * a reply's cmd to a GameState method and builds each argument with I, S, B or the reflective V.
 * The Send wrappers run on the caller's thread, turn cards into their values and write one line
 * each, doing nothing until the reading thread marks the connection open.
 */
using fenrarix.card;
using fenrarix.dummy;
using fenrarix.dummy.card;
using fenrarix.dummy.shop;
using fenrarix.dummy.util;
using fenrarix.dummy.vip;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

// Wire format: TCP, UTF-8, one JSON object a line. SendX(a, b, …) writes {"cmd":"SendX","args":[a,b,…]};
// the server answers {"cmd":"recvY","args":[…]}, handed to GameState.recvY with the args in parameter order.
// In args: numbers, strings and bools as they are; an enum as its int; a card as its value 1..52 (null for
// none); a card list as an array of values; a Dictionary<int,…> as an object keyed by the number; a
// Dictionary<DummyCard,string> as an array of [card value, owner name] pairs; a Hashtable as an object (an
// array in it is a List<int>, or a List<Hashtable> when it holds objects, except "cardOnHand", a card list);
// a record (DummyUser, DummyRoom, DummyPlayer, …) as an object keyed by its constructor parameter names and
// settable property names.
// Three messages have no recvY of their own and go to the data they set: {"cmd":"setSpecialCampaignData","args":
// [isOpen, isRegistered, year, month, day, hour, minute]} (the campaign's end) to FENRARIXSpecialCampaignData,
// {"cmd":"setAdsControllerData","args":[buyGold, removeBanner, removeInterstitial, isRemoveBanner, isRemoveInterstitial]}
// to FENRARIXAdsController.setAdsControllerData, and {"cmd":"setLottoHistory","args":[[[number, date], …]]} (the
// past draws, newest first) to DummyLottoManager's history.

/// <summary>
/// The connection to one server. Replies are read on a background thread and queued; ProcessEvents hands
/// them, and the connection's events, to GameState on the player loop's thread in the order they came.
/// </summary>
internal class Packet
{
	/// <summary>
	/// A host and port, fixed once built, since both setters are private.
	/// </summary>
	public class Config
	{
		public Config(string host, int port)
		{
			Host = host;
			Port = port;
		}

		public string Host { get; private set; }

		public int Port { get; private set; }
	}

	/// <summary>
	/// Receives every callback ProcessEvents runs: OnConnected, OnFailed, OnDisconnected and each
	/// recv method named in Dispatch.
	/// </summary>
	private GameState m_owner;

	/// <summary>
	/// The client of the latest Connect, which Disconnect closes; Run works on the client handed to
	/// it, so a thread started earlier keeps its own even after this field is replaced.
	/// </summary>
	private TcpClient m_client;

	/// <summary>
	/// Set by the reading thread after the socket opens and before m_connected turns true, so a
	/// Send that sees the flag set finds the writer in place.
	/// </summary>
	private StreamWriter m_writer;

	/// <summary>
	/// Filled by the reading thread through Post and drained by ProcessEvents; every access takes a
	/// lock on the queue itself.
	/// </summary>
	private Queue<Action> m_events = new Queue<Action>();

	/// <summary>
	/// Written by the reading thread and Disconnect and read on the caller's thread, hence
	/// volatile; Send drops messages while it is false.
	/// </summary>
	private volatile bool m_connected;

	/// <summary>
	/// True only after a connection attempt threw; Connect clears it for the next try.
	/// </summary>
	private volatile bool m_failed;

	internal Packet(GameState owner)
	{
		m_owner = owner;
	}

	public bool Connected { get { return m_connected; } }

	public bool Failed { get { return m_failed; } }

	/// <summary>
	/// Returns at once; the outcome reaches the owner later as OnConnected or OnFailed, and only
	/// when ProcessEvents runs.
	/// </summary>
	public void Connect(string host, int port)
	{
		m_failed = false;
		// The lambda captures the local, not the field, so this thread keeps to this client.
		TcpClient client = m_client = new TcpClient();
		// A background thread, so a blocked connect or read does not keep the process from
		// exiting.
		new Thread(() => Run(client, host, port)) { IsBackground = true }.Start();
	}

	/// <summary>
	/// The reading thread then ends and reports OnDisconnected, as when the server closes.
	/// </summary>
	public void Disconnect()
	{
		// Cleared before closing, so Sends made before the reading thread notices are dropped, not
		// written.
		m_connected = false;
		// Closing makes a pending read fail into Run's catch, after which Run posts
		// OnDisconnected.
		m_client.Close();
	}

	/// <summary>
	/// Handles events until the queue empties or disableNetwork is set; events the reading thread
	/// posts during the call are handled in it too.
	/// </summary>
	public void ProcessEvents()
	{
		// recvReconnectRoomState sets disableNetwork; what came after it waits until it is done.
		while (!DummyNetworkProcessing.GetInstance().disableNetwork)
		{
			Action e;
			// The lock covers only the dequeue, so the reading thread can keep posting while a
			// handler runs.
			lock (m_events)
			{
				if (m_events.Count == 0)
				{
					return;
				}
				e = m_events.Dequeue();
			}
			// Runs outside the lock. An exception from a handler leaves ProcessEvents; that event
			// is already dequeued and the rest stay for the next call.
			e();
		}
	}

	/// <summary>
	/// Called only from the reading thread in Run.
	/// </summary>
	private void Post(Action e)
	{
		lock (m_events)
		{
			m_events.Enqueue(e);
		}
	}

	private void Run(TcpClient client, string host, int port)
	{
		try
		{
			// Blocks this thread, not the caller, until the socket opens or fails.
			client.Connect(host, port);
		}
		catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
		{
			// ObjectDisposedException covers a Disconnect that closed the client while it was
			// still connecting.
			m_failed = true;
			// The handler itself is posted as the Action, so OnFailed, like OnConnected and
			// OnDisconnected, runs later on ProcessEvents' thread.
			Post(m_owner.OnFailed);
			return;
		}
		// No byte order mark, so the first line starts with the JSON brace; AutoFlush sends each
		// WriteLine at once, and NewLine is fixed to a line feed to match the one-line framing on
		// every platform.
		m_writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
		m_connected = true;
		Post(m_owner.OnConnected);
		try
		{
			StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
			string line;
			// ReadLine gives null when the server closes the stream, which ends the loop normally.
			while ((line = reader.ReadLine()) != null)
			{
				// A fresh local per line; capturing line itself would let a closure that runs
				// later see a newer line.
				string message = line;
				// Parsing is deferred to ProcessEvents, so a malformed line throws there, not on
				// this thread.
				Post(() => Dispatch(JsonMapper.ToObject(message)));
			}
		}
		catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
		{
		}
		// Reached both at end of stream and after a caught read error, so either way the owner
		// gets one OnDisconnected.
		m_connected = false;
		client.Close();
		Post(m_owner.OnDisconnected);
	}

	/// <summary>
	/// Dropped when not connected; a broken connection is reported by the reading thread.
	/// </summary>
	private void Send(string cmd, params object[] args)
	{
		if (!m_connected)
		{
			return;
		}
		// Replaces arguments in place in the params array, which is new for each call. A card
		// becomes its mValue and a card list a List<int> of values in list order; a list holding
		// cards of value 5 and 18 becomes [5,18]. Anything else, null included, is left for
		// JsonMapper.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] is FENRARIXCard)
			{
				args[i] = ((FENRARIXCard) args[i]).mValue;
			}
			else if (args[i] is FENRARIXCardList)
			{
				args[i] = ((FENRARIXCardList) args[i]).cards.ConvertAll(card => card.mValue);
			}
		}
		Dictionary<string, object> message = new Dictionary<string, object> { { "cmd", cmd }, { "args", args } };
		try
		{
			// A write that fails because the stream broke or was closed is swallowed and the
			// message is lost.
			m_writer.WriteLine(JsonMapper.ToJson(message));
		}
		catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
		{
		}
	}

	/// <summary>
	/// Each wrapper passes its parameters to Send in declaration order under a cmd equal to its own
	/// name, so reordering parameters changes the wire but renaming them does not.
	/// </summary>
	public void SendRequestUserServerID(string uid, GameAccountTypeID type, string clientVersion, OSType os, bool isGuest) { Send("SendRequestUserServerID", uid, type, clientVersion, os, isGuest); }
	public void SendUpgradeGuestSystem(string uid, GameAccountTypeID type, string guestID, string clientVersion, OSType os) { Send("SendUpgradeGuestSystem", uid, type, guestID, clientVersion, os); }
	public void SendLogin(string uid, GameAccountTypeID type, string password, string name, string clientVersion, string protocolVersion) { Send("SendLogin", uid, type, password, name, clientVersion, protocolVersion); }
	public void SendRequestHaveHotDeal() { Send("SendRequestHaveHotDeal"); }
	public void SendBuyHotDeal() { Send("SendBuyHotDeal"); }
	public void SendLobbyRefreshRoomList() { Send("SendLobbyRefreshRoomList"); }
	public void SendLobbyCreateRoom(int numPlayer, int gameMode, string difficulty, int turnTime, int exchangeRate, string roomName, bool isNoLeaver, string password) { Send("SendLobbyCreateRoom", numPlayer, gameMode, difficulty, turnTime, exchangeRate, roomName, isNoLeaver, password); }
	public void SendDummyQuickJoin() { Send("SendDummyQuickJoin"); }
	public void SendDummyQuickJoinWithFilter(int gameMode, int turnTime, int exchangeRate) { Send("SendDummyQuickJoinWithFilter", gameMode, turnTime, exchangeRate); }
	public void SendDummyJoin(string roomID, string password) { Send("SendDummyJoin", roomID, password); }
	public void SendDummySit(int sitIndex) { Send("SendDummySit", sitIndex); }
	public void SendDummyChangeSeat(int sitIndex) { Send("SendDummyChangeSeat", sitIndex); }
	public void SendDummyStandup() { Send("SendDummyStandup"); }
	public void SendDummyReady() { Send("SendDummyReady"); }
	public void SendDummyUnready() { Send("SendDummyUnready"); }
	public void SendDummyStart() { Send("SendDummyStart"); }
	public void SendDummyJua() { Send("SendDummyJua"); }
	public void SendShowMeJuaCard() { Send("SendShowMeJuaCard"); }
	public void SendDummyTing(FENRARIXCard card) { Send("SendDummyTing", card); }
	/// <summary>
	/// gebStartCard goes out as one value and cardList as an array of values.
	/// </summary>
	public void SendDummyGerd(FENRARIXCard gebStartCard, FENRARIXCardList cardList) { Send("SendDummyGerd", gebStartCard, cardList); }
	public void SendDummyFaak(FENRARIXCardList cardList, FENRARIXCardList faakCardList) { Send("SendDummyFaak", cardList, faakCardList); }
	public void SendDummyDarkKnock() { Send("SendDummyDarkKnock"); }
	public void SendDummyEnd() { Send("SendDummyEnd"); }
	public void SendAniDone() { Send("SendAniDone"); }
	public void SendDummyRequestGameTurnData() { Send("SendDummyRequestGameTurnData"); }
	public void SendOkDialogReconnectMoka(int id) { Send("SendOkDialogReconnectMoka", id); }
	public void SendOkDialogReconnectEndGame(int id) { Send("SendOkDialogReconnectEndGame", id); }
	public void SendChat(string msg) { Send("SendChat", msg); }
	public void SendGMCommand(string cmd, string param) { Send("SendGMCommand", cmd, param); }
	public void SendSticker(int stickerId) { Send("SendSticker", stickerId); }
	public void SendEmoticon(int emoticonID) { Send("SendEmoticon", emoticonID); }
	public void SendOrder(int saleItemId) { Send("SendOrder", saleItemId); }
	public void SendLottoOrder(string number, int chip) { Send("SendLottoOrder", number, chip); }
	public void SendRequestLottoRewardChip() { Send("SendRequestLottoRewardChip"); }
	public void SendClosePopupLottoLose() { Send("SendClosePopupLottoLose"); }
	public void SendVIPGetReserveChip() { Send("SendVIPGetReserveChip"); }
	public void SendRequestDailyAbsorbChip() { Send("SendRequestDailyAbsorbChip"); }
	public void SendDummyChooseDailyReward() { Send("SendDummyChooseDailyReward"); }
	public void SendRequestPlayVideoAdsFinish() { Send("SendRequestPlayVideoAdsFinish"); }
	public void SendRequestDummyUserProfileData(string uid) { Send("SendRequestDummyUserProfileData", uid); }
	public void SendRequestDummyInbox() { Send("SendRequestDummyInbox"); }
	public void SendDummyAcceptInbox(int inboxId) { Send("SendDummyAcceptInbox", inboxId); }
	public void SendRequestUserCCU() { Send("SendRequestUserCCU"); }
	public void SendChangeDummyServer(int serverId) { Send("SendChangeDummyServer", serverId); }
	public void SendSoundBackground(int muted) { Send("SendSoundBackground", muted); }
	public void SendSoundEffect(int muted) { Send("SendSoundEffect", muted); }
	public void SendVibrate(int muted) { Send("SendVibrate", muted); }
	public void SendMobileApplicationState(int state) { Send("SendMobileApplicationState", state); }
	public void SendCheckReachableServer() { Send("SendCheckReachableServer"); }
	public void SendRegisterSpecialCampaign() { Send("SendRegisterSpecialCampaign"); }
	public void SendRequestUserSpecialCampaignPoint() { Send("SendRequestUserSpecialCampaignPoint"); }
	public void SendRequestTopRankSpecialCampaignPoint() { Send("SendRequestTopRankSpecialCampaignPoint"); }
	public void SendRequestChangeNameAndProfilePic(string name, string profileID) { Send("SendRequestChangeNameAndProfilePic", name, profileID); }

	/// <summary>
	/// Runs on ProcessEvents' thread. The positions a[0], a[1], … must match each GameState
	/// method's parameter order; a missing or mistyped arg makes its conversion throw, and the
	/// exception leaves ProcessEvents.
	/// </summary>
	private void Dispatch(JsonData message)
	{
		GameState o = m_owner;
		JsonData a = message["args"];
		switch ((string) message["cmd"])
		{
			case "recvUserServerID": o.recvUserServerID(I(a[0]), S(a[1]), S(a[2]), B(a[3]), S(a[4]), B(a[5]), S(a[6])); break;
			case "recvForceUpgradeGuestSystem": o.recvForceUpgradeGuestSystem(); break;
			case "recvUpgradeGuestSystemComplete": o.recvUpgradeGuestSystemComplete(); break;
			case "recvCheckConnection": o.recvCheckConnection(); break;
			// Records and lists of records are built by reflection in V from their JSON objects.
			case "recvLoggedIn": o.recvLoggedIn(V<DummyUser>(a[0]), V<List<DummyInventoryItem>>(a[1]), V<List<int>>(a[2])); break;
			case "recvItemShop": o.recvItemShop(V<List<DummySaleItem>>(a[0]), V<List<DummyInventoryItem>>(a[1]), V<List<DummyGold>>(a[2])); break;
			case "recvDummyDailyReward": o.recvDummyDailyReward(I(a[0])); break;
			case "recvDummyChooseDailyReward": o.recvDummyChooseDailyReward(I(a[0]), I(a[1])); break;
			case "recvChat": o.recvChat(I(a[0]), S(a[1]), S(a[2]), I(a[3])); break;
			case "recvDummyJoin": o.recvDummyJoin(V<DummyRoom>(a[0])); break;
			// a[1] is the account type's int, turned back into the enum by V.
			case "recvDummySit": o.recvDummySit(S(a[0]), V<GameAccountTypeID>(a[1]), S(a[2]), I(a[3]), I(a[4]), I(a[5]), I(a[6]), B(a[7]), B(a[8]), B(a[9]), B(a[10]), S(a[11])); break;
			case "recvDummyStandup": o.recvDummyStandup(S(a[0]), S(a[1]), I(a[2]), I(a[3]), B(a[4])); break;
			case "recvDummyReady": o.recvDummyReady(S(a[0]), S(a[1]), I(a[2]), B(a[3])); break;
			case "recvDummyUnready": o.recvDummyUnready(S(a[0]), S(a[1]), I(a[2])); break;
			// a[4] is an object keyed by number strings; {"0":[1,2]} becomes a dictionary mapping
			// 0 to a List<int> of 1 and 2.
			case "recvDummyStart": o.recvDummyStart(I(a[0]), I(a[1]), I(a[2]), I(a[3]), V<Dictionary<int, List<int>>>(a[4])); break;
			case "recvDummyGeb": o.recvDummyGeb(S(a[0]), S(a[1]), I(a[2]), I(a[3]), B(a[4])); break;
			case "recvDummyGerd": o.recvDummyGerd(S(a[0]), S(a[1]), I(a[2]), V<List<int>>(a[3])); break;
			case "recvDummyJua": o.recvDummyJua(S(a[0]), S(a[1]), I(a[2]), I(a[3])); break;
			case "recvDummyTing": o.recvDummyTing(S(a[0]), S(a[1]), I(a[2]), I(a[3])); break;
			case "recvDummyFaak": o.recvDummyFaak(S(a[0]), S(a[1]), I(a[2]), V<List<int>>(a[3]), V<List<int>>(a[4])); break;
			case "recvDummyRoundScore": o.recvDummyRoundScore(I(a[0]), V<List<DummyPlayer>>(a[1]), B(a[2])); break;
			case "recvDummySpecialGebHua": o.recvDummySpecialGebHua(S(a[0]), S(a[1]), I(a[2])); break;
			case "recvDummySpecialSpeto2Club": o.recvDummySpecialSpeto2Club(S(a[0]), S(a[1]), I(a[2])); break;
			case "recvDummySpecialSpetoQSpades": o.recvDummySpecialSpetoQSpades(S(a[0]), S(a[1]), I(a[2])); break;
			case "recvDummyChangeSeat": o.recvDummyChangeSeat(S(a[0]), V<GameAccountTypeID>(a[1]), S(a[2]), I(a[3]), I(a[4]), S(a[5])); break;
			case "recvGiveXP": o.recvGiveXP(S(a[0]), S(a[1]), I(a[2]), I(a[3])); break;
			case "recvDummyAllScore": o.recvDummyAllScore(V<Hashtable>(a[0])); break;
			case "recvEmoticon": o.recvEmoticon(S(a[0]), S(a[1]), I(a[2]), I(a[3])); break;
			case "recvDummyAniTingPeeHua": o.recvDummyAniTingPeeHua(S(a[0]), S(a[1]), I(a[2])); break;
			case "recvDummyAniTingPeeSpeto": o.recvDummyAniTingPeeSpeto(S(a[0]), S(a[1]), I(a[2])); break;
			case "recvDummyAniWasFaakedSpeto": o.recvDummyAniWasFaakedSpeto(S(a[0]), S(a[1]), I(a[2])); break;
			case "recvLobbyRoomListRefresh": o.recvLobbyRoomListRefresh(V<List<DummyRoom>>(a[0]), I(a[1]), I(a[2])); break;
			case "recvLobbyRoomUpdateNumPlayer": o.recvLobbyRoomUpdateNumPlayer(S(a[0]), I(a[1]), I(a[2])); break;
			case "recvLobbyRoomDelete": o.recvLobbyRoomDelete(S(a[0])); break;
			case "recvLobbyRoomUpdateStatus": o.recvLobbyRoomUpdateStatus(S(a[0]), B(a[1])); break;
			case "recvLobbyRoomAdd": o.recvLobbyRoomAdd(V<DummyRoom>(a[0]), S(a[1])); break;
			case "recvLevelUp": o.recvLevelUp(S(a[0]), S(a[1]), I(a[2]), I(a[3]), I(a[4]), I(a[5]), I(a[6])); break;
			case "recvDummyAITakePlace": o.recvDummyAITakePlace(S(a[0]), S(a[1]), I(a[2])); break;
			case "recvDummyUserProfile": o.recvDummyUserProfile(V<DummyUser>(a[0])); break;
			case "recvDummyNotEnoughPlayerEnd": o.recvDummyNotEnoughPlayerEnd(I(a[0])); break;
			case "recvShowMeJuaCard": o.recvShowMeJuaCard(V<FENRARIXCardList>(a[0])); break;
			case "recvDummyInbox": o.recvDummyInbox(V<List<DummyInbox>>(a[0])); break;
			case "recvDummyNewInbox": o.recvDummyNewInbox(I(a[0])); break;
			// The chip amount goes through V's uint branch rather than I.
			case "recvVIPGetReserveChip": o.recvVIPGetReserveChip(V<uint>(a[0])); break;
			case "recvSetActivePlayer": o.recvSetActivePlayer(I(a[0]), B(a[1])); break;
			case "recvDummyWarningPeeHua": o.recvDummyWarningPeeHua(); break;
			case "recvDummyWarningPeeSpeto": o.recvDummyWarningPeeSpeto(); break;
			case "recvLoginDuplicatedLoggedIn": o.recvLoginDuplicatedLoggedIn(); break;
			case "recvLoginNotActivatedAC": o.recvLoginNotActivatedAC(); break;
			case "recvDummyKick": o.recvDummyKick(S(a[0]), S(a[1])); break;
			case "recvStartWaitReadyTimeout": o.recvStartWaitReadyTimeout(I(a[0])); break;
			case "recvStopWaitReadyTimeout": o.recvStopWaitReadyTimeout(); break;
			case "recvUpdateFirstPurchaseGold": o.recvUpdateFirstPurchaseGold(I(a[0])); break;
			case "recvGMAnnounce": o.recvGMAnnounce(S(a[0])); break;
			// Each element of a[0] becomes a Hashtable whose values are typed by PlainType.
			case "recvAni": o.recvAni(V<List<Hashtable>>(a[0])); break;
			case "recvRemoveUserFromRoom": o.recvRemoveUserFromRoom(I(a[0])); break;
			case "recvGMGiftChip": o.recvGMGiftChip(I(a[0])); break;
			case "recvAlert": o.recvAlert(S(a[0]), S(a[1])); break;
			case "recvLobbyUpdateNumPlayingRoom": o.recvLobbyUpdateNumPlayingRoom(I(a[0]), I(a[1])); break;
			case "recvBatchItem": o.recvBatchItem(I(a[0]), I(a[1]), S(a[2]), S(a[3])); break;
			case "recvOrderResult": o.recvOrderResult(B(a[0]), I(a[1]), I(a[2]), I(a[3])); break;
			case "recvMakeVIPCard": o.recvMakeVIPCard(V<DummyVIPCard>(a[0])); break;
			case "recvVIPLoginChip": o.recvVIPLoginChip(I(a[0])); break;
			case "recvSticker": o.recvSticker(S(a[0]), S(a[1]), I(a[2]), I(a[3])); break;
			// The handler is started as a coroutine rather than called, so it goes on over later
			// frames after Dispatch returns; a[4] decodes as card lists grouped under int keys.
			case "recvReconnectRoomState": o.StartCoroutine(o.recvReconnectRoomState(V<DummyRoom>(a[0]), V<List<Hashtable>>(a[1]), V<DummyCardList>(a[2]), I(a[3]), V<Dictionary<int, List<DummyCardList>>>(a[4]), V<Dictionary<DummyCard, string>>(a[5]), I(a[6]), I(a[7]), B(a[8]), I(a[9]), B(a[10]))); break;
			case "recvAnotherUserReconnected": o.recvAnotherUserReconnected(I(a[0])); break;
			case "recvDummyResponseGameTurnData": o.recvDummyResponseGameTurnData(I(a[0]), I(a[1]), B(a[2])); break;
			case "recvDialogReconnectMoka": o.recvDialogReconnectMoka(I(a[0])); break;
			case "recvDialogReconnectEndGame": o.recvDialogReconnectEndGame(I(a[0]), I(a[1])); break;
			case "recvFriendInfoForFriendList": o.recvFriendInfoForFriendList(V<List<Hashtable>>(a[0])); break;
			case "recvLoginServerBusy": o.recvLoginServerBusy(); break;
			case "recvResponseDailyAbsorbChip": o.recvResponseDailyAbsorbChip(I(a[0])); break;
			case "recvResponseDailyVideoAds": o.recvResponseDailyVideoAds(I(a[0])); break;
			case "recvLottoOrderResult": o.recvLottoOrderResult(B(a[0]), S(a[1]), I(a[2]), I(a[3])); break;
			case "recvLottoTimeInit": o.recvLottoTimeInit(I(a[0]), I(a[1])); break;
			case "recvUserCCU": o.recvUserCCU(V<Dictionary<int, DummyServer>>(a[0])); break;
			case "recvRewardFromInbox": o.recvRewardFromInbox(I(a[0])); break;
			case "recvChangeServer": o.recvChangeServer(I(a[0])); break;
			case "recvLottoRewardChip": o.recvLottoRewardChip(I(a[0])); break;
			case "recvLottoReward": o.recvLottoReward(B(a[0]), S(a[1]), I(a[2]), S(a[3])); break;
			case "recvLottoServerClose": o.recvLottoServerClose(); break;
			case "recvLottoServerOpen": o.recvLottoServerOpen(); break;
			case "recvResponseServerHintMessage": o.recvResponseServerHintMessage(S(a[0])); break;
			case "recvResponseHotDeal": o.recvResponseHotDeal(B(a[0]), S(a[1])); break;
			case "recvReachableServer": o.recvReachableServer(); break;
			case "recvResponseRegisterSpecialCampaign": o.recvResponseRegisterSpecialCampaign(); break;
			case "recvResponseSpecialCampaignPoint": o.recvResponseSpecialCampaignPoint(S(a[0]), S(a[1])); break;
			case "recvResponseTopRankSpecialCampaign": o.recvResponseTopRankSpecialCampaign(V<List<FENRARIXSpecialCampaignTopRankData>>(a[0])); break;
			case "recvRemoveBanner": o.recvRemoveBanner(B(a[0])); break;
			case "recvRemoveInterstitial": o.recvRemoveInterstitial(B(a[0])); break;
			case "recvResponseMonthlyChip": o.recvResponseMonthlyChip(I(a[0]), I(a[1])); break;
			case "setSpecialCampaignData": { FENRARIXSpecialCampaignData d = FENRARIXSpecialCampaignData.GetInstance(); d.isOpenSpecialCampaign = B(a[0]); d.isUserRegisterSpecialCampaign = B(a[1]); d.setSpecialCampaignExpireDate(I(a[2]), I(a[3]), I(a[4]), I(a[5]), I(a[6])); } break;
			case "setAdsControllerData": FENRARIXAdsController.GetInstance().setAdsControllerData(I(a[0]), I(a[1]), I(a[2]), B(a[3]), B(a[4])); break;
			// The history is cleared first, so each message replaces it; entries are appended in
			// arriving order, keeping the newest first.
			case "setLottoHistory": DummyLottoManager.Instance.getLottoHistory().Clear(); foreach (JsonData h in a[0]) DummyLottoManager.Instance.addLottoHistory(new DummyLottoObject(S(h[0]), S(h[1]))); break;
			// An unknown cmd is logged with its whole message and skipped without throwing.
			default: Debug.Log("Packet: unknown reply " + message.ToJson()); break;
		}
	}

	/// <summary>
	/// The cast succeeds only when the value is a JSON int.
	/// </summary>
	private static int I(JsonData j) { return (int) j; }

	/// <summary>
	/// The code treats a JSON null as a null JsonData, which comes back as a null string.
	/// </summary>
	private static string S(JsonData j) { return j == null ? null : (string) j; }

	private static bool B(JsonData j) { return (bool) j; }

	/// <summary>
	/// The cast unboxes, so a JSON null for a value type such as int throws instead of giving a
	/// default.
	/// </summary>
	private static T V<T>(JsonData j) { return (T) V(j, typeof(T)); }

	/// <summary>
	/// Builds a value of type t by checking kinds in a fixed order: null, int, enum, uint, string,
	/// bool, card, card list, Hashtable, List&lt;&gt;, any other generic type as a dictionary, and
	/// last a record built through its constructor. Containers recurse into V with their element
	/// types.
	/// </summary>
	private static object V(JsonData j, Type t)
	{
		// Checked before any type, so a JSON null gives null whatever t is.
		if (j == null)
		{
			return null;
		}
		if (t == typeof(int))
		{
			return (int) j;
		}
		if (t.IsEnum)
		{
			// Enum.ToObject does not check membership, so an int naming no member still gives a
			// value of the enum type.
			return Enum.ToObject(t, (int) j);
		}
		if (t == typeof(uint))
		{
			// Read as a long, then narrowed to uint.
			return (uint) (long) j;
		}
		if (t == typeof(string))
		{
			return (string) j;
		}
		if (t == typeof(bool))
		{
			return (bool) j;
		}
		if (typeof(FENRARIXCard).IsAssignableFrom(t))
		{
			// Whatever t is, the card comes from createCardByValue, and V<T> then casts it; 13
			// gives createCardByValue(13).
			return DummyCard.createCardByValue((int) j);
		}
		if (typeof(FENRARIXCardList).IsAssignableFrom(t))
		{
			// Always a DummyCardList, even when t is FENRARIXCardList; values are added in array
			// order, so [5,18] adds 5, then 18.
			DummyCardList cardList = new DummyCardList();
			for (int i = 0; i < j.Count; i++)
			{
				cardList.addCardByValue((int) j[i]);
			}
			return cardList;
		}
		if (t == typeof(Hashtable))
		{
			Hashtable h = new Hashtable();
			foreach (string key in j.Keys)
			{
				// Each value's type comes from its JSON kind, except cardOnHand, which is read as
				// a card list; {"seat":2,"cardOnHand":[5,18]} gives seat as the int 2 and
				// cardOnHand as a DummyCardList of 5 and 18.
				h[key] = V(j[key], key == "cardOnHand" ? typeof(FENRARIXCardList) : PlainType(j[key]));
			}
			return h;
		}
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
		{
			// Activator builds the concrete List<T>, and each element is converted with T, so
			// lists of records or Hashtables recurse.
			IList list = (IList) Activator.CreateInstance(t);
			for (int i = 0; i < j.Count; i++)
			{
				list.Add(V(j[i], t.GetGenericArguments()[0]));
			}
			return list;
		}
		// Any other generic type is taken to be a dictionary whose two type arguments are its key
		// and value types.
		if (t.IsGenericType)
		{
			Type[] kv = t.GetGenericArguments();
			IDictionary dict = (IDictionary) Activator.CreateInstance(t);
			if (kv[0] == typeof(int))
			{
				// Int keys come from the object's property names; {"0":[1,2],"2":[3]} gives keys 0
				// and 2. A name that is not a number makes int.Parse throw.
				foreach (string key in j.Keys)
				{
					dict.Add(int.Parse(key), V(j[key], kv[1]));
				}
			}
			else
			{
				// Other keys come from an array of [key, value] pairs, each converted with its own
				// type; [[13,"x"]] maps the card createCardByValue(13) to "x". Dictionary.Add
				// throws on a repeated key.
				for (int i = 0; i < j.Count; i++)
				{
					dict.Add(V(j[i][0], kv[0]), V(j[i][1], kv[1]));
				}
			}
			return dict;
		}
		// A record: its first public constructor is called with the JSON values whose keys match
		// its parameter names case-sensitively, each converted to the parameter's type. With more
		// than one public constructor, which comes first is up to reflection.
		ConstructorInfo ctor = t.GetConstructors()[0];
		ParameterInfo[] ps = ctor.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			args[i] = V(j[ps[i].Name], ps[i].ParameterType);
		}
		object record = ctor.Invoke(args);
		// Then every key naming a public property with a public setter is assigned, so a key that
		// is both a parameter and such a property is applied twice; keys matching nothing are
		// ignored.
		foreach (string key in j.Keys)
		{
			PropertyInfo p = t.GetProperty(key);
			if (p != null && p.GetSetMethod() != null)
			{
				p.SetValue(record, V(j[key], p.PropertyType));
			}
		}
		return record;
	}

	/// <summary>
	/// The type a Hashtable value arrives as: int, string, bool, Hashtable, List<Hashtable> or List<int>.
	/// </summary>
	private static Type PlainType(JsonData j)
	{
		// A JSON null is typed int here, but V returns null for it before that type is used.
		if (j == null || j.IsInt)
		{
			return typeof(int);
		}
		if (j.IsString)
		{
			return typeof(string);
		}
		if (j.IsBoolean)
		{
			return typeof(bool);
		}
		if (j.IsObject)
		{
			return typeof(Hashtable);
		}
		// Anything else is treated as an array and classified by its first element: [] and [1,2]
		// give List<int>, and [{"a":1}] gives List<Hashtable>.
		return j.Count > 0 && j[0] != null && j[0].IsObject ? typeof(List<Hashtable>) : typeof(List<int>);
	}
}

/*
 * Runs the lobby. It keeps a dictionary of rooms keyed by room ID, which the recv methods update
 * and mirror to DummyDialogLobby, and it routes button presses to scenes. Awake applies the theme,
 * creates the dictionary, sets up the dialog, version text and server button, and starts the lobby
 * music. It then clears the user's current room and runs the daily chip check. The recv methods
 * use m_dictRoomID_DummyRoom, so they rely on Awake having run initializeMember. A coroutine
 * started from changeTheme waits for the hot-deal packet before adding its prefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using fenrarix;
using fenrarix.dummy;
using ZalsaVia;
using ZalsaVia.Button;

public class DummyLobbyScene : MonoBehaviour, IDummyButtonDelegate
{
	public DummyDialogLobby m_pkDialogLobby;
	//
	public tk2dTextMesh m_dummyTextVersion;
	//
	private Dictionary<string, DummyRoom> m_dictRoomID_DummyRoom;
	//
	public FENRARIXButton buttonChangeServerID;
	public tk2dTextMesh m_TextServerID;
	public Dictionary<string, DummyRoom> dictRoomID_DummyRoom()
	{
		return m_dictRoomID_DummyRoom;
	}

	private void Awake()
	{
		changeTheme();
		
		initializeMember();
		initializeDummyLobbyUI();
		initializeBGM();

		GameState.GetInstance().dummyUser.room = null;
		m_pkDialogLobby.show();
		checkBankrupt();
	}

	public void bringDialogPassword(DummyRoom room)
	{
	}

	public void recvLobbyRoomListRefresh(List<DummyRoom> rooms, int numPlayingPublicRoom, int numPlayingPrivateRoom)
	{
		// A full refresh replaces every entry, so rooms missing from the new list drop out before
		// the dialog redraws.
		clearDictRoomIDDummyRoom();
		foreach (DummyRoom room in rooms)
		{
			m_dictRoomID_DummyRoom[room.roomID] = room;
		}

		m_pkDialogLobby.refreshRoomList(this.m_dictRoomID_DummyRoom);

		m_pkDialogLobby.setNumPlayingPublicRoom(numPlayingPublicRoom);
		m_pkDialogLobby.setNumPlayingPrivateRoom(numPlayingPrivateRoom);
	}

	public void recvLobbyRoomUpdateNumPlayer(string roomID, int currentNumPlayer, int maxNumPlayer)
	{
		DummyRoom room;
		// Unknown room IDs are ignored. Only the stored DummyRoom object changes, and the dialog
		// is not called.
		m_dictRoomID_DummyRoom.TryGetValue(roomID, out room);
		
		if(room != null){
			room.currentNumPlayer = currentNumPlayer;
		}
	}

	public void recvLobbyRoomDelete(string roomID)
	{
		Debug.Log("recvLobbyRoomDelete() roomID: " + roomID);

		// Unlike the update methods, this uses the indexer, so the ID must already be present or
		// KeyNotFoundException is thrown.
		DummyRoom room = m_dictRoomID_DummyRoom[roomID];

		Debug.Log("  room: " + room);
		
		m_dictRoomID_DummyRoom[roomID] = null;
		m_dictRoomID_DummyRoom.Remove(roomID);
	 
		m_pkDialogLobby.deleteRoom(room);
	}

	public void recvLobbyRoomAdd(DummyRoom room)
	{
		// An existing entry with the same ID is overwritten, but the dialog's addRoom is still
		// called.
		m_dictRoomID_DummyRoom[room.roomID] = room;
	  
		m_pkDialogLobby.addRoom(room, true);
	}

	public void recvLobbyRoomUpdateStatus(string roomID, bool isPlaying)
	{
		DummyRoom room;
		m_dictRoomID_DummyRoom.TryGetValue(roomID, out room);
	  
		if(room != null){
			room.isPlaying = isPlaying;
		}
	}

	public void recvLobbyUpdateNumPlayingRoom(int numPlayingPublicRoom, int numPlayingPrivateRoom)
	{
		m_pkDialogLobby.setNumPlayingPublicRoom(numPlayingPublicRoom);
		m_pkDialogLobby.setNumPlayingPrivateRoom(numPlayingPrivateRoom);
	}

	private void clearDictRoomIDDummyRoom()
	{
		m_dictRoomID_DummyRoom.Clear();
	}

	private void reinitialize()
	{
		Debug.Log("DummyLobbyScene reinitialize()");
		
		clearDictRoomIDDummyRoom();
		
		GameState.GetInstance().dummyUser.room = null;
		
		m_pkDialogLobby.reinitialize();
		
		initializeBGM();
		checkBankrupt();
	}

	private void cleanup()
	{
		m_pkDialogLobby.cleanup();
	}

	//--------------------------------------------------
	//-- initialize
	
	private void initializeMember()
	{
		m_dictRoomID_DummyRoom = new Dictionary<string, DummyRoom>();
	}

	
	private void initializeDummyLobbyUI()
	{
		m_pkDialogLobby.show();
		
		m_pkDialogLobby.setCallbackRequestBringDialogCreateRoom(new FENRARIXSelector(this, "callbackRequestBringDialogCreateRoom"));
		
		m_dummyTextVersion.text = "Version " + Game.GAME_CLIENT_VERSION;
		
		buttonChangeServerID.AddEventListener(this, "onLoadServerList");
		updateButtonChangeServer();
	}
	
	/// <summary>
	/// Hides and then shows the server button before writing the user's serverID into
	/// m_TextServerID.
	/// </summary>
	public void updateButtonChangeServer() {
		hideAllButtonChangeServer();
		int serverID = GameState.GetInstance().dummyUser.serverID;
		//
		buttonChangeServerID.gameObject.SetActive(true);
		m_TextServerID.text = serverID.ToString();
	}
	private void hideAllButtonChangeServer() {
		buttonChangeServerID.gameObject.SetActive(false);
	}
	
	private void onLoadServerList(FENRARIXButton button) {
		GameState.GetInstance().loadServerList();
	}
	
	private void initializeBGM()
	{
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.BGM_LOBBY_SCENE, SoundType.BGM);
	}

	private void callbackRequestBringDialogCreateRoom()
	{
	}

	/// <summary>
	/// Passes the create-room settings through to GameState in the same order.
	/// </summary>
	private void callbackRequestCreateRoom(        int   numPlayer,
												int   gameMode,
												string  gameDifficalty,
												int   turnTime,
												int   exchangeRate,
												string  roomName,
												bool    isNoLeaver,
												string password)
	{
		GameState.GetInstance().lobbyCreateRoom(numPlayer, gameMode, gameDifficalty, turnTime, exchangeRate,roomName, isNoLeaver, password);
	}

	private void checkBankrupt()
	{
		GameState.GetInstance().dummyUser.checkDailyAbsorbChip();
	}
	
	private void checkVipReserveChip()
	{
		// Only a chip count of exactly zero triggers the reserve chip request.
		if (GameState.GetInstance().dummyUser.currentChip == 0)
		{
			GameState.GetInstance().vipGetReserveChip();
		}
	}
	
 // Use this for initialization
	void Start() {
		 
	}

	// Update is called once per frame
	void Update() {
	
	}
	
	public void OnButtonDown(DummyButton button)
	{
		Debug.Log("click :"+button.gameObject.name);
		// Buttons are told apart by GameObject name. "pkButtonPlay" opens TableScene, "pkTest"
		// only logs, and other names do nothing.
		switch (button.gameObject.name)
		{
			case "pkButtonPlay":
				{
					StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("TableScene"));
				}
				break;
			case "pkTest":
				{
					Debug.Log("--------------------");
				}
				break;
		}
	}

	public void OnButtonUp(DummyButton button) { }
	public void OnButtonClick(DummyButton button) { }
	public void OnButtonDrag(DummyButton button) { }
	
	private void changeTheme(){
		
		if(FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_bg")){
			
			Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "lobby_bg");
			Object.Instantiate(prefab);
		}

		// The coroutine is started by name, so this string must stay equal to the coroutine's
		// method name.
		StartCoroutine("hotDealIcon");
		
	}
	
	public IEnumerator hotDealIcon(){
		// Checks once per frame until the hot-deal packet has arrived. It then adds the prefab
		// named by hotDealPrefabString if there is a deal and the bundle holds it, and breaks out
		// either way, so the icon is placed at most once.
		while(true){
			if(GameState.Instance.isReceivePacketHotDeal){
				if(GameState.GetInstance().isHaveHotDeal){
					if(FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, GameState.GetInstance().hotDealPrefabString)){
						Object prefab = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, GameState.GetInstance().hotDealPrefabString);
						Object.Instantiate(prefab);
					}
				}
				break;
			}else{
				yield return null;
			}
		}
	}
	
}

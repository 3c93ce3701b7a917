/*
 * Drives the table view of a four-seat card game. Server-side events arrive as public methods
 * (seating, readiness, dealing, draws, discards, melds, scores and animations). They update the
 * player slots, the discard row, the per-seat meld areas and the local hand display. Button
 * handlers check the local player's moves and pass them to GameState. Seats are 1-based and map to
 * m_playerSlots and m_onTableGerdCardListDisplayAreas by sitIndex - 1. m_dummyPlayerState and the
 * geb, gerd, faak and dark-knock flags decide which buttons and moves are open, and a dark knock
 * is staged locally against cloned table melds before anything is sent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using fenrarix;
using fenrarix.card;
using fenrarix.user;
using fenrarix.dummy;
using fenrarix.dummy.card;
using fenrarix.dummy.logic;
using fenrarix.dummy.scene;
using fenrarix.dummy.scene.table;

using ZalsaVia.Button;
using ZalsaVia.Patterns;

/// <summary>
/// setupMyCardListDisplayConsole registers the scene as an observer of the local hand list, so
/// notify runs whenever that list changes. m_singleton holds one instance from Awake until
/// OnDestroy.
/// </summary>
public class DummyTableScene : MonoBehaviour, IDGTObserver {

	/// <summary>
	/// Values for m_dummyPlayerState. NOT_PLAYING is set when the local user sits, and
	/// PLAYING_NOT_ACTIVE is set in notMyTurn. ACTIVE_WAITGEBJUA is set in myTurn, before the user
	/// draws or takes cards from the discard row. ACTIVE_WAITTING is set once the local user has
	/// drawn or melded, and onClickTing and onClickFaak require it.
	/// </summary>
	public const int DUMMY_PLAYER_STATE_NOT_PLAYING 					= 1;

	public const int DUMMY_PLAYER_STATE_PLAYING_NOT_ACTIVE				= 2;
	public const int DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITGEBJUA 		= 3;
	public const int DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING 		= 4;
	
	
	// ----------------------------------------------
	// APPEARANCE
	// ----------------------------------------------
	
	private const string PLAYER_COLOR_STRING_1 = "0xc1272d";
	private const string PLAYER_COLOR_STRING_2 = "0x19608c";
	private const string PLAYER_COLOR_STRING_3 = "0xd67f00";
	private const string PLAYER_COLOR_STRING_4 = "0x007233";
	
	/// <summary>
	/// Pastel tints for seats 1 to 4, in that order. findPlayerColor applies them to cards that a
	/// player adds to a meld owned by another seat.
	/// </summary>
	private Color PLAYER_COLOR_1	= new Color32(255, 125, 125, 255);
	private Color PLAYER_COLOR_2	= new Color32(146, 208, 237, 255);
	private Color PLAYER_COLOR_3	= new Color32(252, 244, 150, 255);
	private Color PLAYER_COLOR_4	= new Color32(155, 232, 160, 255);
	
	/// <summary>
	/// Darker per-seat colours that findPlayerColorChat gives to chat lines, in the same seat order
	/// as the tints above.
	/// </summary>
	private	Color CHAT_COLOR_1		= new Color32(190, 38, 38, 255);
	private	Color CHAT_COLOR_2		= new Color32(0, 115, 147, 255);
	private	Color CHAT_COLOR_3		= new Color32(227, 124, 0, 255);
	private	Color CHAT_COLOR_4		= new Color32(0, 107, 29, 255);
	
	// ----------------------------------------------
	// TABLE HANDLE
	// ----------------------------------------------
	
	public static DummyTableScene 							m_singleton;
	
	private int												m_dummyPlayerState;	// player's state
	/// <summary>
	/// Local count of cards left in the draw pile. It is set at round start and drops by one on
	/// every draw event, whichever player draws.
	/// </summary>
	private int												m_numDeckCardLeft;
	/// <summary>
	/// True while cards taken from the discard row are staged in the hand by setupMockupGeb and not
	/// yet sent. It lets Gerd and dark knock go ahead without a draw.
	/// </summary>
	private bool											m_bDidGebCanGerd;
	/// <summary>
	/// Set once the local player has melded this round (setupDidGerd) and cleared in
	/// setupDidStartRound. It switches the console from Gerd to Long and keeps dark knock disabled.
	/// </summary>
	private bool											m_bDidGerd;
	/// <summary>
	/// True while the faak console is open for choosing a target meld; cancelTryingFaak returns
	/// early when it is false.
	/// </summary>
	private bool											m_bTryingFaak;
	
	/// <summary>
	/// Alternates the hand's sort order on each sort click; false means the next click sorts by
	/// suit.
	/// </summary>
	private bool											m_bMyCardSortByNumBySuitToggle;
	
	/// <summary>
	/// True while a dark knock is being staged. Ting, Gerd, Long and Faak clicks then go to the
	/// process...TryDarkKnock methods instead of to GameState.
	/// </summary>
	private bool											m_bTryingDarkKnock;
	private bool											m_bIsCheatShowMeCard 					= false;
	/// <summary>
	/// Set from the round score event. True makes the client send ready when the score dialog
	/// closes; false lets startRound log the analytics event.
	/// </summary>
	private bool											m_thereIsNextRound;
	
	/// <summary>
	/// Pending animation entries, each a Hashtable with ani_id, ani_string and ani_int.
	/// queueAnimation and the finish callbacks take them from the front, and the field is null when
	/// no queue is running.
	/// </summary>
	private List<System.Collections.Hashtable>				m_tt_ani;
	/// <summary>
	/// Whether the current local turn is the last one. myTurn sets it; discard-row clicks, faak
	/// staging and dark-knock cancel read it.
	/// </summary>
	private bool											m_isLastTurn;
	
	/// <summary>
	/// Final score data stored by dummyAllScore and shown when the round dialog closes with no next
	/// round.
	/// </summary>
	private	System.Collections.Hashtable					m_data_for_all_score;

	
	private DummyMyCardListDisplay							m_myCardListDisplay;
	/// <summary>
	/// Its first card is the start card that dummyGeb sends when the staged cards are melded.
	/// </summary>
	private fenrarix.card.FENRARIXCardList							m_myCardListMockupForGeb; // cardList for geb
	private DummyConsoleFaak								m_consoleFaak;
	public DummyCardListDisplay 							m_onTableTingCardListDisplay;
	public List<GameObject>									m_onTableGerdCardListDisplayAreas;
	public DummyConsoleDarkKnock							m_consoleDarkKnock;
	/// <summary>
	/// Clones of every meld on the table, taken when dark-knock staging starts. Staged melds and
	/// faaks are applied to these copies, so the displayed table lists stay as they are.
	/// </summary>
	private List<FENRARIXCardList>								m_allGerdCardListsOnTableTempDarkKnock; // for dark knock
	private GameObject										m_dialogScoreResultEndRound;
	private GameObject										m_dialogScoreAll;
	/// <summary>
	/// The kick countdown currently shown, if any. startKickTimer replaces it and stopKickTimer
	/// clears it.
	/// </summary>
	private DummyKickTimer									m_kickTimer;
	/// <summary>
	/// Container of the action buttons. Hiding it hides the whole console, and the dark-knock
	/// enable and disable helpers act only while it is active.
	/// </summary>
	public GameObject										m_consoleButton;
	
	public FENRARIXButton 										m_buttonReady;
	public FENRARIXButtonActive									m_buttonBackToLobby;
	public FENRARIXButtonActiveDisable							m_buttonStartGame;
	public FENRARIXButton 										m_buttonNotReady;
	public float											animationZ;
	
	/// <summary>
	/// The single timer object above the active seat. hideAllTimerMC destroys it before a new one
	/// is made.
	/// </summary>
	private GameObject										m_dummyTimer;
	
	public FENRARIXButtonActive									m_buttonGerd;
	public FENRARIXButtonActive									m_buttonFaak;
	public FENRARIXButtonActiveDisable							m_buttonTing;
	public FENRARIXButtonActiveDisable							m_buttonDarkKnock;
	public FENRARIXButtonActiveDisable							m_buttonLong;
	public GameObject										m_buttonCancel;
	public FENRARIXButtonActive									m_buttonPid;
	public FENRARIXButton										m_buttonEnd;
	public FENRARIXButtonActiveDisable							m_buttonDeckCardJua;
	/// <summary>
	/// Seat-change buttons in seat order. changeTheme refills the list when the theme bundle has
	/// them; otherwise it stays empty and the seat-change helpers loop over nothing.
	/// </summary>
	private List<FENRARIXButton>									m_listButtonChangeSeat = new List<FENRARIXButton>();
	
	public tk2dTextMesh										m_textNumCardLeft;
	/// <summary>
	/// True from a round score until the next round's setup. While it is set, the settings button
	/// does nothing.
	/// </summary>
	public bool												m_isEndGame						= false;
	
	public Animator											m_animHuaMC;
	
	
	public FENRARIXButton 										m_sortCardOnHandButton;
	public FENRARIXButton 										m_settingButton;
	public DummyDialogWaitingPlay							m_dialogWaitingPlay;
	public DummyChatDisplay									m_chatDisplay;
	public List<GameObject>									m_playerSlots;
	public List<DummyTimer>									m_dummyTimers;
	public DummyHint 										m_dummyHint;
	public GameObject 										m_guideOnTableTingCard;
	public GameObject 										consoleFaak;
	
	public tk2dTextMesh										m_serverName;
	public FENRARIXButtonActive									m_buttonSticker;
	public FENRARIXButtonActive									m_buttonEmotion;

	public GameObject m_backgroundAds;


	
	// ----------------------------------------------
	
	public static DummyTableScene GetInstance ()
	{
		// Returns null before Awake has run and after OnDestroy.
		return m_singleton;
	}
	
	public int getDummyPlayerState ()
	{
		return m_dummyPlayerState;
	}
	
	public DummyMyCardListDisplay getMyCardListDisplay ()
	{
		return m_myCardListDisplay;
	}
	
	public FENRARIXCardList getMyCardListMockupForGeb ()
	{
		return m_myCardListMockupForGeb;
	}

	public void chat (int msgType, string from, string msg, int sitIndex) {
		// The colour is looked up by the sender's display name, so a name that matches no seated
		// user gets opaque black.
		Color msgColor	= findPlayerColorChat(from);
		DummyChat dummyChat = new DummyChat(msgType, from, msg, msgColor, sitIndex);
		
		
		m_chatDisplay.AddNewChat(dummyChat);
		
		// Every message goes to the chat list and plays a sound; userChatBubble adds a bubble only
		// for user-type messages.
		userChatBubble(dummyChat);
		
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_MESSAGE, SoundType.EFFECT);
	}

	private void userChatBubble(DummyChat dummyChat){
		if(dummyChat.type == DummyChat.CHAT_TYPE_USER){
			// sitIndex is 1-based, so seat 3 bubbles from m_playerSlots[2].
			DummyPlayerSlot	player			= m_playerSlots[dummyChat.sitIndex - 1].GetComponent<DummyPlayerSlot>();
			player.onChat(dummyChat.message);
		}
	}
	
	public void userSit (string uid, GameAccountTypeID accountTypeID, string name, int sitIndex, int level, int playCount, int disconnectCount, bool isHost, bool isReady,bool isVIP, bool isPlayedAlphaTest , string profileID)
	{
		Debug.Log("userSit() from DummyTableScene" + name);
		
		// The slot is filled in place from the event data, including the host and ready flags and
		// a rating frame computed from play and disconnect counts.
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.accountTypeID	= accountTypeID;
		playerSlot.profilePic		= profileID;
		playerSlot.setUser(new FENRARIXUser(uid, name));
		playerSlot.isHost 			= isHost;
		playerSlot.isReady 			= isReady;
		playerSlot.setLevel(level);
		playerSlot.setRatingMCFrame(DummyUser.calculateRatingMCFrame(playCount, disconnectCount));
		
		playerSlot.isVIP 				= isVIP;
		playerSlot.isPlayedAlphaTest 	= isPlayedAlphaTest;
		
		// Only the local user's own sit changes the player state and the lobby buttons. A host
		// sees Start, other users see Ready, and both get the seat-change buttons.
		if (GameState.GetInstance().isMe(uid))
		{
			m_dummyPlayerState = DUMMY_PLAYER_STATE_NOT_PLAYING;
			
			
			if (isHost)
			{
				showButtonStart();
			}
			else
			{
				showButtonReady();
			}
			
			showAllChangeSeatButtons();
		}
		else if (GameState.GetInstance().isHost)
		{
			// When the local user is host and someone else sits, Start is disabled again.
			// userReady turns it back on once the event reports that all players are ready.
			disableButtonStart();
		}
		
		// The count is recomputed from the slots after this seat has been filled.
		m_dialogWaitingPlay.setCurrentNumPlayer(getCurrentNumPlayer());
	}
	
	public void userStandup (string uid, string name, int sitIndex, int hostIndex, bool bAllReady)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		// The leaver's slot is cleared first; hostIndex then names whoever holds host now, which
		// may be a different seat than before.
		playerSlot.reset();
		
    		hideChatBubbleMC(sitIndex - 1);
		

		
		DummyPlayerSlot hostSlot = m_playerSlots[hostIndex - 1].GetComponent<DummyPlayerSlot>();
		hostSlot.isHost = true;
		
		// For the local host, Start is shown and enabled first, and then the bAllReady branch
		// below decides whether it stays enabled.
		if (GameState.GetInstance().isHost)
		{
			enableButtonStart();
			enableButtonBackToLobby();
			showButtonStart();
			showAllChangeSeatButtons();
			
			if (bAllReady)
			{
				enableButtonStart();
			}
			else
			{
				disableButtonStart();
			}
		}

		m_dialogWaitingPlay.setCurrentNumPlayer(getCurrentNumPlayer());
			
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_PLAYER_LEAVE, SoundType.EFFECT);
	}
	
	public void userReady (string uid, string name, int sitIndex, bool bAllReady)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.isReady = true;
		
		// The local user who readies swaps Ready for Unready and loses the seat-change buttons.
		if (GameState.GetInstance().isMe(uid))
		{
			enableButtonUnready();
			showButtonUnready();
			hideAllChangeSeatButtons();
		}
		
		// Each ready event re-evaluates Start for the host from bAllReady. For example, the third
		// of four players readying while one is still unready leaves Start disabled.
		if (GameState.GetInstance().isHost)
		{
			if (bAllReady)
			{
				enableButtonStart();
			}
			else
			{
				disableButtonStart();
			}
		}
	}
	
	public void userUnready (string uid, string name, int sitIndex)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.isReady = false;
		
		// The local user who unreadies gets Ready, back-to-lobby and the seat-change buttons
		// again.
		if (GameState.GetInstance().isMe(uid))
		{
			enableButtonReady();
			enableButtonBackToLobby();
			showButtonReady();
			showAllChangeSeatButtons();
		}
		
		if (GameState.GetInstance().isHost)
		{
			// An unready player means not everyone is ready, so Start is disabled for the host
			// without checking a flag.
			disableButtonStart();
		}
	}
	
	public void dummyAllScore (System.Collections.Hashtable data)
	{
		Debug.Log("dummyAllScore()");
		
		// The data is only stored here. dialogScoreResultEndRoundAutoCloseCallback opens the
		// dialog that shows it when no next round follows.
		m_data_for_all_score		= data;
		
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_SCORE_ALL, SoundType.EFFECT);
	}

	public void dummySpecialGebHua (string uid, string name, int sitIndex)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		// The seat is marked, and the shared hua animator is hidden until setupDidStartRound shows
		// it again.
		playerSlot.isSpecialGebHua = true;
		
		hideHua();
	}

	public void dummySpecialSpeto2Club (string uid, string name, int sitIndex)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.isSpecialSpeto2Club = true;
	}

	public void dummySpecialSpetoQSpades (string uid, string name, int sitIndex)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.isSpecialSpetoQSpades = true;
	}
	
	public void dummyChangeSeat (string uid, GameAccountTypeID accountTypeID,  string name, int sitIndex, int oldSitIndex, string profileID)
	{
		DummyPlayerSlot newSeat = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		DummyPlayerSlot oldSeat = m_playerSlots[oldSitIndex - 1].GetComponent<DummyPlayerSlot>();
		
		// Profile, user, host flag, level, rating and the VIP and alpha-test flags are copied from
		// the old seat before oldSeat.reset() clears them. Ready is always cleared on the new
		// seat.
		newSeat.accountTypeID	= accountTypeID;
		newSeat.profilePic		= profileID;
		
		newSeat.setUser(new FENRARIXUser(uid, name));
		newSeat.isHost = oldSeat.isHost;
		newSeat.isReady = false;
		newSeat.setLevel(oldSeat.getLevel());
		newSeat.setRatingMCFrame(oldSeat.getRatingMCFrame());
		
		newSeat.isVIP = oldSeat.isVIP;
		newSeat.isPlayedAlphaTest = oldSeat.isPlayedAlphaTest;
	
		oldSeat.reset();
	}
	
	public void queueAnimation (List<System.Collections.Hashtable> tt_ani)
	{
		// Starts a run of animations. The first entry is removed and shown now, and the rest play
		// one by one from the finish callbacks. For example, [NEW_ROUND, KNOCK, TING_TEM] shows
		// NEW_ROUND now and each of the other two after the previous one finishes.
		m_tt_ani = tt_ani;

		if (m_tt_ani.Count > 0)
		{
			System.Collections.Hashtable t = m_tt_ani[0];
			m_tt_ani.RemoveAt(0);
            showAnimation((DummyAnimationTypeID)(int)t["ani_id"], (string)t["ani_string"], (int)t["ani_int"]);
		}
		else
		{
			// An empty list sends aniDone at once, since no callback will ever run.
			GameState.GetInstance().aniDone();
			
			m_tt_ani = null;
		}
	}
	
	private void onAnimationFinish () {
		// Callback for animation types that already sent aniDone before playing. It shows the next
		// queued entry, and at the end of the queue it only clears the queue, so aniDone is not
		// sent a second time.
		if (m_tt_ani != null)
		{
			if (m_tt_ani.Count > 0)
			{
				System.Collections.Hashtable t = m_tt_ani[0];
				m_tt_ani.RemoveAt(0);
				showAnimation((DummyAnimationTypeID)(int) t["ani_id"], (string) t["ani_string"], (int) t["ani_int"]);
			}
			else
			{
				m_tt_ani = null;
			}
		}
    }
	
	private void onAnimationFinishNeedSendAniDone () {
		// Callback for animation types that did not send aniDone themselves. At the end of the
		// queue it sends aniDone and clears the queue; with no queue (m_tt_ani null) it does
		// nothing.
		if (m_tt_ani != null)
		{
			if (m_tt_ani.Count > 0)
			{
				System.Collections.Hashtable t = m_tt_ani[0];
				m_tt_ani.RemoveAt(0);
				showAnimation((DummyAnimationTypeID)(int) t["ani_id"], (string) t["ani_string"], (int) t["ani_int"]);
			}
			else
			{
				GameState.GetInstance().aniDone();
				m_tt_ani = null;
			}
		}
    }
	
	public void myTurnTimeOut ()
	{
		// Locks the console and the draw pile when the local timer runs out, and rolls back any
		// staged dark knock so its cards return to the hand.
		disableDummyActionButtonAll();
		disableDeckCardJuaMC();
		
		if (m_bTryingDarkKnock)
		{
			cancelTryingDarkKnock();
		}
	}
	
	public void reconnect (List<Hashtable> playerDataArray, DummyCardList cardOnTable, int numDeckCardLeft, Dictionary<int, List<DummyCardList>> gerdCardListArea, Dictionary<DummyCard, string> cardOwnerDict, int activeSitIndex, int timeLeft, bool isLastTurn, int playerState, bool bDidGerd)
	{
        // Rebuilds the table after the local client reconnects mid-round. It runs the same round
        // setup as a fresh start, then restores each player's hand, specials, bot marker and total
        // score, the saved player state and the meld areas.
        Debug.Log(" reconnect  : " + GameState.GetInstance().dummyUser.room.id);
        FENRARIXAdsController.GetInstance().showOrHideBanner(false, null);
        
        showButtonStickerAndButtonEmotion();
		
		setupDidAniStartRound();
		
		// This resets slots, meld areas and the discard row, so it has to run before any restored
		// data is put back.
		setupDidStartRound(numDeckCardLeft, cardOnTable);
		
		foreach (Hashtable t in playerDataArray)
		{
			DummyPlayerSlot playerSlot = m_playerSlots[(int) t["sitIndex"] - 1].GetComponent<DummyPlayerSlot>();

			playerSlot.setCardList(t["cardOnHand"] as FENRARIXCardList);
			
			// Only the local seat's hand goes to the hand display, which also attaches this scene
			// as its observer.
			if (GameState.GetInstance().sitIndex == (int) t["sitIndex"])
			{
				setupMyCardListDisplayConsole(t["cardOnHand"] as FENRARIXCardList);
			}
			
			if ((bool) t["isGebHua"])
			{
				hideHua();
				playerSlot.showSpecialGebHua();
			}

			if ((bool) t["isGerd2Speto"])
			{
				playerSlot.showSpecialSpeto2Club();
			}
			
			if ((bool) t["isGerdQSpeto"])
			{
				playerSlot.showSpecialSpetoQSpades();
			}
			
			if ((bool) t["isBot"]){
				playerSlot.showBotProfileMC((int) t["sitIndex"]);
			}
			
			playerSlot.score = (int) t["scoreSumAllRound"];
			
		}
		
		// gerded
		m_dummyPlayerState = playerState;
		// Keys are the 1-based seats that own each meld area.
		foreach (KeyValuePair<int, List<DummyCardList>> kvp in gerdCardListArea)
		{
			int key = kvp.Key;
			List<DummyCardList> areaGerdCardListArray = kvp.Value;
			
			DummyPlayerSlot hisOwnSlot = m_playerSlots[key - 1].GetComponent<DummyPlayerSlot>();
			string hisUserName = hisOwnSlot.user.name;
			
			for (int i = 0; i < areaGerdCardListArray.Count; i++)
			{
				DummyCardList cardList = areaGerdCardListArray[i];
				
				// Each restored meld is sorted the same way dummyGerd sorts a new one.
				cardList.sortBySuitWithEndSequence(1);
				
				for (int j = 0; j < cardList.numCard(); j++)
				{
					DummyCard card = cardList.getCardAt(j) as DummyCard;
					
					// A card whose recorded owner name differs from the area owner was added by
					// someone else, so it gets that player's tint. For example, a card owned by
					// the seat-2 user in seat 1's area gets PLAYER_COLOR_2.
					if (hisUserName != cardOwnerDict[card])
					{
						card.setCardColor(findPlayerColor(cardOwnerDict[card]));
					}
				}
				
				m_onTableGerdCardListDisplayAreas[key - 1].GetComponent<DummyGerdCardListDisplayArea>().addCardList(cardList);
			}
		}
		
		if (bDidGerd)
		{
			// setupDidGerd switches the console to the after-meld buttons and sets m_bDidGerd,
			// which setupDidStartRound had cleared.
			setupDidGerd();
		}
		
		// Turn, timer and last-turn data are requested from GameState as the last step.
		GameState.GetInstance().dummyRequestGameTurnData();
	}
	
	public void updateGameTurnData (int activeSitIndex, int timeLeft, bool isLastTurn)
	{
		
		// setActivePlayer overwrites m_dummyPlayerState through myTurn or notMyTurn, so the value
		// held before the call is saved and put back afterwards.
		int savedPlayerState = m_dummyPlayerState;
		setActivePlayer(activeSitIndex, isLastTurn);
		m_dummyTimer.GetComponent<DummyTimer>().setTimeLeft(timeLeft);
		
		// user reconnect, don't change player state
		m_dummyPlayerState = savedPlayerState;
		// If the local player had already drawn or melded, the draw pile that myTurn enabled is
		// disabled again.
		if (m_dummyPlayerState == DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING)
		{
			disableDeckCardJuaMC();
		}
	}
	
    private void createAnimationTimer(int activePlayerSitIndex) {
		
		print("createAnimationTimer");
		hideAllTimerMC();
		
		Vector3 position;
		// Seats 1 and 2 put the timer at local x 120 and seats 3 and 4 at x 13, both at y 280
		// inside the active seat's slot.
		if (activePlayerSitIndex <=2) {
			position = new Vector3(120, 280, -1);
		} else {
			position = new Vector3(13, 280, -1);
		}
		
        m_dummyTimer = ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimator("Prefabs/Animations/Ani_Timer");
        m_dummyTimer.transform.parent = m_playerSlots[activePlayerSitIndex - 1].gameObject.transform;
        m_dummyTimer.transform.localPosition = position;
		// The countdown starts from the room's full turn time; updateGameTurnData overrides it
		// with the remaining time.
		m_dummyTimer.GetComponent<DummyTimer>().showWithTime(GameState.GetInstance().room.turnTime);
    }
	
	public void dummyNotEnoughPlayerEnd (int chip)
	{
		// The turn timer is removed before the not-enough-players dialog is requested.
		hideAllTimerMC();
		showDialogNotEnoughPlayer(chip);
	}

	public void setActivePlayer (int activePlayerSitIndex, bool isLastTurn)
	{
		
		// The console is hidden at every turn change, before either branch below runs.
		hideDummyActionButtonAll();
		
		// clear m_isTurn
		foreach (GameObject playerSlotMC in m_playerSlots) {
			// Every slot loses the turn marker, so only the active seat holds it afterwards.
			playerSlotMC.GetComponent<DummyPlayerSlot>().isTurn = false;
		}
		
		// set active player		
		m_playerSlots[activePlayerSitIndex - 1].GetComponent<DummyPlayerSlot>().isTurn = true;
		// This replaces any previous timer, because createAnimationTimer destroys the old one
		// first.
		createAnimationTimer(activePlayerSitIndex);
		
		if (GameState.GetInstance().sitIndex == activePlayerSitIndex)
		{
			myTurn(isLastTurn);
		}
		else
		{
			notMyTurn();
		}
	}
	
	public void dummyWarningPeeHua ()
	{
		m_dummyHint.show(DummyHint.HINT_PEE_HUA);
	}

	public void dummyWarningPeeSpeto ()
	{
		m_dummyHint.show(DummyHint.HINT_PEE_SPETO);
	}

	public void showSticker (string uid, string name, int sitIndex, int stickerId)
	{ 
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
			// The slot's coroutine runs on this scene's MonoBehaviour.
			StartCoroutine(playerSlot.showSticker(stickerId,sitIndex));		
	}
	
	public void showEmoticon (string uid, string name, int sitIndex, int emoticonID)
	{ 
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
			StartCoroutine(
			               playerSlot.showEmotion(uid, name, sitIndex, emoticonID));
	}
	
	public void showAnimation (DummyAnimationTypeID animationID, string text = "", int sitIndex = 0) {
		
        // Plays an overlay for one event type at a seat-dependent position, with a sound, and
        // animationZ gives the depth of every position. TING_PEE_HUA, TING_PEE_SPETO, TING_DUMMY
        // and TING_TEM send aniDone before playing and chain through onAnimationFinish. The other
        // types that play chain through onAnimationFinishNeedSendAniDone.
        Debug.Log("DummyTableScene showAnimation() ani_id = " + animationID + ", text = " + text + ", sitIndex = " + sitIndex);
		// TING_PEE draws nothing, plays no sound and starts no callback.
		if (animationID == DummyAnimationTypeID.TING_PEE) {
			return;
		} else if (animationID == DummyAnimationTypeID.TING_PEE_HUA) {
			
            Vector3 aniPositionPeeHua = new Vector3(190, 112, animationZ);
			// Seats 1 and 4 share the lower y and seats 2 and 3 the upper y; seats 1 and 2 share
			// the left x and seats 3 and 4 the right x. Any other sitIndex keeps the seat-1
			// position set above, and the switches below follow the same layout.
			switch (sitIndex)
			{
				case 1:
					aniPositionPeeHua = new Vector3(190, 112, animationZ);
					break;
				case 2:
					aniPositionPeeHua = new Vector3(190, 340, animationZ);
					break;
				case 3:
					aniPositionPeeHua = new Vector3(515, 340, animationZ);
					break;
				case 4:
					aniPositionPeeHua = new Vector3(515, 112, animationZ);
					break;
			}
            
			// aniDone is sent before the animation starts, not when it ends.
			GameState.GetInstance().aniDone();

            StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_PeeHua", aniPositionPeeHua, new FENRARIXSelector(this, "onAnimationFinish")));
			
                FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_TING_PEE_HUA, SoundType.EFFECT);
		} else if (animationID == DummyAnimationTypeID.TING_PEE_SPETO) {
            
            Vector3 aniPositionPeeSpeto = new Vector3(188, 90, animationZ);
			switch (sitIndex)
			{
				case 1:
					aniPositionPeeSpeto = new Vector3(188, 90, animationZ);
					break;
				case 2:
					aniPositionPeeSpeto = new Vector3(188, 325, animationZ);
					break;
				case 3:
					aniPositionPeeSpeto = new Vector3(517, 325, animationZ);
					break;
				case 4:
					aniPositionPeeSpeto = new Vector3(517, 90, animationZ);
					break;
			}
			
			GameState.GetInstance().aniDone();

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_PeeSpeto", aniPositionPeeSpeto, new FENRARIXSelector(this, "onAnimationFinish")));
                FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_TING_PEE_SPETO, SoundType.EFFECT);
		} else if (animationID == DummyAnimationTypeID.TING_DUMMY) {
			
            Vector3 aniPositionTingMii = new Vector3(-320, -245, animationZ);
			switch (sitIndex)
			{
				case 1:
					aniPositionTingMii = new Vector3(-320, -245, animationZ);
					break;
				case 2:
					aniPositionTingMii = new Vector3(-320, 32, animationZ);
					break;
				case 3:
					aniPositionTingMii = new Vector3(2, 32, animationZ);
					break;
				case 4:
					aniPositionTingMii = new Vector3(2, -245, animationZ);
					break;
			}
			
			GameState.GetInstance().aniDone();

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_TingMii", aniPositionTingMii, new FENRARIXSelector(this, "onAnimationFinish")));
			
                FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_TING_DUMMY, SoundType.EFFECT);
		} else if (animationID == DummyAnimationTypeID.TING_TEM) {
			
            Vector3 aniPositionTingTem = new Vector3(315, 220, animationZ);
			switch (sitIndex) {
				case 1:
					aniPositionTingTem = new Vector3(315, 220, animationZ);
					break;
				case 2:
					aniPositionTingTem = new Vector3(315, 477, animationZ);
					break;
				case 3:
					aniPositionTingTem = new Vector3(633, 477, animationZ);
					break;
				case 4:
					aniPositionTingTem = new Vector3(633, 220, animationZ);
					break;
			}
			
			GameState.GetInstance().aniDone();

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_TingTem", aniPositionTingTem, new FENRARIXSelector(this, "onAnimationFinish")));
			
                FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_TING_TEM, SoundType.EFFECT);
		} else if (animationID == DummyAnimationTypeID.TING_NGO) {
			
            Vector3 aniPositionTingNgo = new Vector3(315, 233, animationZ);
			switch (sitIndex) {
				case 1:
					aniPositionTingNgo = new Vector3(315, 233, animationZ);
					break;
				case 2:
					aniPositionTingNgo = new Vector3(315, 435, animationZ);
				break;
				case 3:
					aniPositionTingNgo = new Vector3(650, 435, animationZ);
					break;
				case 4:
					aniPositionTingNgo = new Vector3(650, 233, animationZ);
					break;
			}
			

			// Unlike the four types above, this one leaves aniDone to the finish callback.
			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_Stupid", aniPositionTingNgo, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));

            FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_TING_NGO, SoundType.EFFECT);
		} else if (animationID == DummyAnimationTypeID.KNOCK) {
			
            Vector3 aniPositionKnock = new Vector3(315, 226, animationZ);
			switch (sitIndex)
			{
				case 1:
					aniPositionKnock = new Vector3(315, 226, animationZ);
					break;
				case 2:
					aniPositionKnock = new Vector3(315, 460, animationZ);
					break;
				case 3:
					aniPositionKnock = new Vector3(650, 460, animationZ);
					break;
				case 4:
					aniPositionKnock = new Vector3(650, 226, animationZ);
					break;
			}

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_Knock", aniPositionKnock, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));
			
            FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_KNOCK, SoundType.EFFECT);
			// Knock-type animations also remove the turn timer.
			hideAllTimerMC();
		} else if (animationID == DummyAnimationTypeID.KNOCK_COLOR) {
			
            Vector3 aniPositionKnockCorlor = new Vector3(308, 193, animationZ);
			switch (sitIndex)
			{
				case 1:
					aniPositionKnockCorlor = new Vector3(308, 193, animationZ);
					break;
				case 2:
					aniPositionKnockCorlor = new Vector3(308, 440, animationZ);
					break;
				case 3:
					aniPositionKnockCorlor = new Vector3(650, 440, animationZ);
					break;
				case 4:
					aniPositionKnockCorlor = new Vector3(650, 193, animationZ);
					break;
			}

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_KnockColor", aniPositionKnockCorlor, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));
			
			FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_KNOCK_COLOR, SoundType.EFFECT);
			hideAllTimerMC();
		} else if (animationID == DummyAnimationTypeID.DARK_KNOCK) {
			
            Vector3 aniPositionDarkKnock = new Vector3(308, 193, animationZ);
			switch (sitIndex)
			{
				case 1:
					aniPositionDarkKnock = new Vector3(308, 193, animationZ);
					break;
				case 2:
					aniPositionDarkKnock = new Vector3(308, 440, animationZ);
					break;
				case 3:
					aniPositionDarkKnock = new Vector3(650, 440, animationZ);
					break;
				case 4:
					aniPositionDarkKnock = new Vector3(650, 193, animationZ);
					break;
			}

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_DarkKnock", aniPositionDarkKnock, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));
			
			FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_DARK_KNOCK, SoundType.EFFECT);
			hideAllTimerMC();
		} else if (animationID == DummyAnimationTypeID.DARK_KNOCK_COLOR) {
			
            Vector3 aniPositionDarkKnockCorlor = new Vector3(308, 193, animationZ);
			switch (sitIndex)
			{
				case 1:
					aniPositionDarkKnockCorlor = new Vector3(308, 193, animationZ);
					break;
				case 2:
					aniPositionDarkKnockCorlor = new Vector3(308, 440, animationZ);
					break;
				case 3:
					aniPositionDarkKnockCorlor = new Vector3(650, 440, animationZ);
					break;
				case 4:
					aniPositionDarkKnockCorlor = new Vector3(650, 193, animationZ);
					break;
			}

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_DarkKnockColor", aniPositionDarkKnockCorlor, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));
			
			FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_DARK_KNOCK_COLOR, SoundType.EFFECT);
			hideAllTimerMC();
		} else if (animationID == DummyAnimationTypeID.PID_CARD) {

            Vector3 aniPositionPid = new Vector3(5, 2, animationZ);
			
			// Pid hides the action console before playing, and it removes the timer after
			// starting.
			hideDummyActionButtonAll();

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Ani_PidPai", aniPositionPid, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));

			FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_PID_CARD, SoundType.EFFECT);
			hideAllTimerMC();
		} else if (animationID == DummyAnimationTypeID.OUT_OF_CARD) {

            Vector3 aniPositionOutOfCard = new Vector3(454, 316, animationZ);

			// Out-of-card plays at a fixed position whatever the seat.
			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Ani_OutOfCard", aniPositionOutOfCard, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));

			FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_NO_JUA_CARD_LEFT_CARD, SoundType.EFFECT);
		} else if (animationID == DummyAnimationTypeID.NEW_ROUND) {

            Vector3 aniPositionNewRound = new Vector3(478, 320, animationZ);

			// The round-start animation first clears the lobby UI, and text is passed to the
			// animator as its label.
			setupDidAniStartRound();
			
			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Ani_RoundStart", text, aniPositionNewRound, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));

			FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_START_ROUND, SoundType.EFFECT);
		} else if (animationID == DummyAnimationTypeID.WAS_FAAKED_SPETO) {
			
            Vector3 aniPositionWasFaakedSpeto = new Vector3(315, 210, animationZ);
			switch(sitIndex)
			{	
				case 1:
					aniPositionWasFaakedSpeto = new Vector3(315, 210, animationZ);
					break;
				case 2:
					aniPositionWasFaakedSpeto = new Vector3(315, 477, animationZ);
					break;
				case 3:
					aniPositionWasFaakedSpeto = new Vector3(640, 477, animationZ);
					break;
				case 4:
					aniPositionWasFaakedSpeto = new Vector3(640, 210, animationZ);
					break;
			}

			StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Action_TookFakSpeto", aniPositionWasFaakedSpeto, new FENRARIXSelector(this, "onAnimationFinishNeedSendAniDone")));
			
			FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_WAS_FAAKED_SPETO, SoundType.EFFECT);
		}
	}
	
	public void userLevelUp (string uid, string name, int sitIndex, int newLevel, int currentXP, int requireXP, int rewardChip)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		
		// The new level is set on the slot before the level-up popup is shown.
		playerSlot.setLevel(newLevel);
		
		bool isMe = GameState.GetInstance().isMe(uid);

		Vector3 position;
		// Seats 1 and 2 place the level-up popup at x 318, and seats 3 and 4 at x -180.
		if (sitIndex <= 2)	{
			position = new Vector3(318, 215, 0);
		} else {
			position = new Vector3(-180, 215, 0);
		}

		playerSlot.showLevelUp(newLevel, rewardChip, isMe, position);
			
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_LEVEL_UP, SoundType.EFFECT);
	}

	// ----------------------------------------------
	// GAME HANDLE
	// ----------------------------------------------
	
	public void startRound (int headCardValue, int numDeckCardLeft, int numCard, int numPlayerUsers, Dictionary<int, List<int>> dictSitIndex_CardValueArray)
	{
        Debug.Log("startRound");

        FENRARIXAdsController.GetInstance().showOrHideBanner(false, null);
        
        showButtonStickerAndButtonEmotion();
		
		// The head card starts the discard row; setupDidStartRound appends it after clearing the
		// row.
		DummyCardList cardListOnTable = new DummyCardList();
		cardListOnTable.addCardByValue(headCardValue);
		
		// m_thereIsNextRound still holds the last round-score value here, because
		// setupDidStartRound below resets it to false. The event is logged for the first round and
		// after a round that ended the game, and skipped for follow-on rounds.
		if (!m_thereIsNextRound)
		{
			SeldeRioAnalytic.DummyPlayWithCondition(GameState.Instance.dummyUser.room.gameMode.ToString(),
                GameState.Instance.dummyUser.room.exchangeRate.ToString());
		}
		
		// should come before setting card for each player, so that can check for Geb Hua properly
		setupDidStartRound(numDeckCardLeft, cardListOnTable);
		// Each seat's card values become a new hand list. For example, a seat 2 entry with 7
		// values gives m_playerSlots[1] a hand of 7 cards.
		foreach (int sitIndex in dictSitIndex_CardValueArray.Keys)
		{
			List<int> cardValueArray = dictSitIndex_CardValueArray[sitIndex];
			
			FENRARIXCardList cardList = new DummyCardList();
			foreach (int cardValue in cardValueArray)
			{
				DummyCard card = DummyCard.createCardByValue(cardValue);
				cardList.addCard(card);
			}
			
			DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
			playerSlot.setCardList(cardList);
			
			if (GameState.GetInstance().sitIndex == sitIndex)
			{
				setupMyCardListDisplayConsole(cardList);
			}
		}
	}


	public void dummyJua (string uid, string name, int sitIndex, FENRARIXCard juacard)
	{
        if (GameState.GetInstance().isMe(uid)) {
			// Any staged geb cards are taken back out of the local hand before the drawn card is
			// added.
			resetMockupGeb();
		}
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		FENRARIXCardList cardList = playerSlot.getCardList();
		cardList.addCard(juacard);
		
		if (GameState.GetInstance().isMe(uid))
		{
			// After the local player draws, the state allows discarding, and the discard row stops
			// responding.
			m_dummyPlayerState = DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING;
		}
		
		// The local count drops for every player's draw. For example, 1 left becomes 0, which
		// blanks the counter and hides the draw pile in setDeckCardLeft.
		m_numDeckCardLeft--;
		setDeckCardLeft(m_numDeckCardLeft);
		
		StartCoroutine(ZalsaVia.animate.FENRARIXAnimateController.GetInstance().playAnimatorAtPositionAutoDestroy("Prefabs/Animations/Ani_Jua", new Vector2(0, 0), null));

		// playsound
        FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_JUA_CARD, SoundType.EFFECT);
	}
	
	public void dummyTing (string uid, string name, int sitIndex, FENRARIXCard tingCard)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		FENRARIXCardList cardList = playerSlot.getCardList();
		// The discarded card leaves the player's hand and is appended to the end of the discard
		// row.
		cardList.removeCard(tingCard);

		m_onTableTingCardListDisplay.cardList.addCard(tingCard);
		
		// playsound
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_TING_CARD, SoundType.EFFECT);
	}
	
	public void dummyGeb (string uid, string name, int sitIndex, FENRARIXCard startCard, bool bIsGebHua)
	{
		// The start card is found in the discard row, and popCardFrom takes cards from that index
		// into the player's hand.
		int startIndex = m_onTableTingCardListDisplay.cardList.indexOfCard(startCard);
		
		FENRARIXCardList gebedCardList = m_onTableTingCardListDisplay.cardList.popCardFrom(startIndex, 0);
		
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.getCardList().concat(gebedCardList);
        enableDummyActionButtonSortCard();
	}
	
	public void dummyGerd (string uid, string name, int sitIndex, DummyCardList cardList)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.getCardList().removeCardByCardList(cardList);
		
		// Melds are sorted with sortBySuitWithEndSequence(1) before display, the same call
		// reconnect uses.
		cardList.sortBySuitWithEndSequence(1);
		
		m_onTableGerdCardListDisplayAreas[sitIndex - 1].GetComponent<DummyGerdCardListDisplayArea>().addCardList(cardList);
		
		// For the local player a meld ends drawing: the state moves to ACTIVE_WAITTING, the draw
		// pile is disabled and the console switches to after-meld buttons.
		if (GameState.GetInstance().isMe(uid))
		{
			m_dummyPlayerState = DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING;
			disableDeckCardJuaMC();
			
			setupDidGerd();
		}
		
		// playsound
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_GERD_CARD, SoundType.EFFECT);
	}
	
	public void dummyFaak (string uid, string name, int sitIndex, DummyCardList cardList, DummyCardList faakCardList)
	{
		DummyPlayerSlot faakPlayerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		faakPlayerSlot.getCardList().removeCardByCardList(faakCardList);
		
		Color faakPlayerColor = findPlayerColor(name);
		
		foreach (DummyCard card in faakCardList.cards)
		{
			card.setCardColor(faakPlayerColor);
		}
		
		DummyCardList gerdCardList = findGerdedCardListByCardList(cardList);

		// The meld's cards are logged as num : suit pairs before and after the merge.
		string logString = string.Empty;
		foreach (FENRARIXCard card in gerdCardList.cards)
		{
			logString = logString + card.mNum + " : " + card.mSuit + " , ";
		}
		
		Debug.Log(" ------------------before gerdedCardList (" + logString + ")");
		
		gerdCardList.concat(faakCardList);
		gerdCardList.sortBySuit();
		
		logString = string.Empty;
		foreach (FENRARIXCard card in gerdCardList.cards)
		{
			logString = logString + card.mNum + " : " + card.mSuit + " , ";
		}
		
		Debug.Log(" ------------------after gerdedCardList (" + logString + ")");

		
		// when at console mode 
		if (GameState.GetInstance().isMe(uid))
		{
			// Closes the local faak console and restores the buttons once the event confirms the
			// local player's faak.
			cancelTryingFaak();
		}
		
		// playsound
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_FAAK_CARD, SoundType.EFFECT);
	}

	public void dummyRoundScore (int numRound, List<DummyPlayer> playerArray, bool thereIsNextRound)
	{
		Debug.Log("dummyRoundScore() thereIsNextRound = " + thereIsNextRound);
		
		m_thereIsNextRound = thereIsNextRound;
		
		foreach (DummyPlayer player in playerArray) {
			DummyPlayerSlot playerSlot = m_playerSlots[player.sitIndex - 1].GetComponent<DummyPlayerSlot>();
			playerSlot.score = playerSlot.score + player.scoreTotal;
		}
		

		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_SCORE_ROUND, SoundType.EFFECT);
		
		// While m_isEndGame is true the settings button is ignored.
		m_isEndGame = true;
		
		hidemDummyChat();
		hideAllChangeSeatButtons();
		
		// This re-enables raycasts on the slots, but the loop below disables them again, so the
		// slots stay unclickable until the next round's setup.
		setupPlayerSlotForNewRound();
		setupOnTableGerdCardListDisplayAreasForNewRound();
		setupOnTableTingCardListDisplay();
		
		hideDummyActionButtonLong();
		hideDummyActionButtonPid();
		hideDummyActionButtonEnd();
		hideDummyActionButtonAll();
		
		disableButtonStickerAndButtonEmo();
		
		UnityEngine.Object pkDialogScoreResultEndRound = Resources.Load<UnityEngine.Object>("Prefabs/Dialog/DialogScoreResultEndRound");
		m_dialogScoreResultEndRound = (GameObject) Instantiate(pkDialogScoreResultEndRound);
		m_dialogScoreResultEndRound.AddComponent<DummyDialogScoreResultEndRound>();
		// When the dialog closes by itself, it calls dialogScoreResultEndRoundAutoCloseCallback,
		// which either readies for the next round or shows the final scores.
		m_dialogScoreResultEndRound.GetComponent<DummyDialogScoreResultEndRound>().showWithPlayerArray(numRound, playerArray, dialogScoreResultEndRoundAutoCloseCallback);
		
		// remove my card in mycardList
		setupMyCardListDisplayConsole(new DummyCardList());
		
		// remove cards in PlayerSlot
		foreach (GameObject playerSlotMC in m_playerSlots)
		{
			DummyPlayerSlot playerSlot = playerSlotMC.GetComponent<DummyPlayerSlot>();
			// Only occupied seats have a card display to clear.
			if (playerSlot.user != null)
			{
                playerSlot.getCardListDisplay().clearCardList();
                playerSlot.setCardList(new DummyCardList());
			}
			
			FENRARIXRaycastController.DisableRaycastForObject(playerSlot.gameObject);
		}
		
		// hide all animation!
		hideAllTimerMC();
	}

	public void removeUserFromRoom(int sitIndex)
	{
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.reset();
	}

	public void anotherUserReconnected(int sitIndex)
	{
        
		Debug.Log("anotherUserReconnected() sitIndex = " + sitIndex);
		
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		// The bot marker is replaced by the player's own profile picture.
		playerSlot.hideBotProfileMC();
		playerSlot.showFacebookProfile();
	}

    public void dummyAITakePlace (string uid, string name, int sitIndex) {
		Debug.Log("dummyAITakePlace() uid = " + uid + ", name = " + name + ", sitIndex = " + sitIndex);
		
		DummyPlayerSlot playerSlot = m_playerSlots[sitIndex - 1].GetComponent<DummyPlayerSlot>();
		playerSlot.showBotProfileMC(sitIndex);
	}

    public int getCurrentNumPlayer()
	{
		// Counts slots that hold a user. For example, seats 1 and 3 filled gives 2, whatever the
		// seat positions.
		int numPlayer = 0;
		foreach(GameObject playerSlotMC in m_playerSlots)
		{
			if (playerSlotMC.GetComponent<DummyPlayerSlot>().user != null)
			{
				numPlayer++;
			}
		}
		
		return numPlayer;
	}
	
	// ----------------------------------------------
	// INTERNAL HANDLE
	// ----------------------------------------------
	
	private void onConsoleFaakClickCardListCallback(DummyCardList cardList)
	{
		// Runs when the user picks a target meld in the faak console; cardList is that meld, and
		// the cards selected in the hand are the ones to add.
		DummyCardList faakCardList = m_myCardListDisplay.getSelectedCardList() as DummyCardList;
		
		if (m_bTryingDarkKnock)
		{
			processFaakClickCardListCallbackTryDarkKnock(cardList, faakCardList);
		}
		else
		{
			// Adding every card in the hand is refused so that one card is left to discard. For
			// example, with 3 cards in hand and all 3 selected, only the hint shows.
			if (faakCardList.numCard() == m_myCardListDisplay.cardList.numCard())
			{
				m_dummyHint.show(DummyHint.CANNOT_LONG_HAVE_TO_LEFT_1_CARD_FOR_TING);
				return;
			}
			
			GameState.GetInstance().dummyFaak(cardList, faakCardList);
		}
	}
	
	private DummyCardList findGerdedCardListByCardList(DummyCardList cardList)
	{
		// Searches the meld areas in seat order and returns the first meld whose content equals
		// cardList, or null.
		foreach (GameObject gerdCardListDisplayArea in m_onTableGerdCardListDisplayAreas)
		{
			DummyGerdCardListDisplayArea displayArea = gerdCardListDisplayArea.GetComponent<DummyGerdCardListDisplayArea>();
			foreach (DummyCardList gerdCardListDisplay in displayArea.gerdCardListDisplays)
			{
				if (gerdCardListDisplay.isContentSameAsCardList(cardList))
				{
					return gerdCardListDisplay;
				}
			}
		}
		
		return null;
	}
	
	private void startTryingDarkKnock ()
	{
		// Enters dark-knock staging from the console button. This path calls show(false), while
		// the last-turn path from a discard-row click calls show(true).
		m_consoleDarkKnock.show(false);
		m_bTryingDarkKnock = true;
		
		activeDummyActionButtonDarkKnock();
		
		// During staging, faak targets come from this snapshot.
		m_allGerdCardListsOnTableTempDarkKnock = deepCloneAllGerdCardLitsOnTable();
		
	}
	
	private void cleanup ()
	{
		// Empties the hand display if one exists and drops the local host flag.
		if (m_myCardListDisplay) {
			m_myCardListDisplay.clearCardList();
		}
		
		GameState.GetInstance().setIsHost = false;
	}
	
	// ----------------------------------------
	// BUTTON ENABLE&DISABLE
	// ----------------------------------------
	
	private void setupDidAniStartRound ()
	{
        

		// Removes the lobby UI (waiting dialog, ready, start and lobby buttons, ready marks, seat
		// buttons) and shows the hand sort button once play begins.
		m_dialogWaitingPlay.hide();
		hideButtonReadyStartBackToLobby();
		hideAllPlayerSlotReadyMC();
		hideAllChangeSeatButtons();
		m_sortCardOnHandButton.gameObject.SetActive(true);

	}

	private void showAllChangeSeatButtons ()
	{
        // Does nothing when changeTheme found no seat buttons.
        foreach(FENRARIXButton button in m_listButtonChangeSeat)
		{
			button.gameObject.SetActive(true);
		}
	}

	private void hideAllChangeSeatButtons ()
	{
        foreach(FENRARIXButton button in m_listButtonChangeSeat)
		{
			button.gameObject.SetActive(false);
		}
	}
	
	private void onClickBackToLobby (FENRARIXButton button)
	{
		// Hides the banner and locks the lobby buttons before asking GameState to leave.
		FENRARIXAdsController.GetInstance().showOrHideBanner(false, null);
		disableButtonReady();
		disableButtonUnready();
		disableButtonStart();
		disableButtonBackToLobby();

		GameState.GetInstance().dummyBackToLobby();
		
		playSoundClickButton();
		
		hideAllChatBubbleMC();
		
	}
	
	// ----------------------------------------
	// MONO
	// ----------------------------------------

	private void Awake () {
		
		// changeTheme runs first because it fills m_listButtonChangeSeat, which
		// initializeDummyTableUI hides and initializeChangeSeatButtonEvent wires up.
		changeTheme();
		
		initializeDummyTableUI();
		
		initializeButtonReadyStartEvent();
		initializeDeckCardJuaEvent();
		
		// m_singleton is assigned only after the UI setup above, so GetInstance still returns the
		// previous value while that setup runs.
		m_singleton = this;
		
		initializeDummyActionButtonEvent();
		initializeChangeSeatButtonEvent();
		
		initializeBGM();
	}
	
	private void OnDestroy ()
	{
		// Clears the static reference so that GetInstance does not return a destroyed scene.
		m_singleton = null;
	}

	private void Start () {
	}

	private void Update () {
	}
	
	private void setupDidGerd ()
	{
		// Marks the local player as having melded: Long replaces Gerd and dark knock is disabled.
		showDummyActionButtonLong();
		hideDummyActionButtonGerd();
		m_bDidGerd = true;
		disableDummyActionButtonDarkKnock();
	}
	
	private void setupDidStartRound (int numDeckCardLeft, DummyCardList onTableCardList)
	{
		// Resets all per-round table state. The console is shown and then hidden again at the end,
		// so it ends hidden, with Gerd, Ting and dark knock set up for a player who has not
		// melded.
		DummyCard.clearCardColor();
		
		hideAllChangeSeatButtons();
		
		disableDeckCardJuaMC();
		
		showDummyActionButtonGerd();
		showDummyActionButtonAll();
		
		setupPlayerSlotForNewRound();
		setupOnTableGerdCardListDisplayAreasForNewRound();
		setupOnTableTingCardListDisplay();
		
		// The deck count, meld flag and end-of-game flag are reset for the new round.
		m_numDeckCardLeft = numDeckCardLeft;
		m_bDidGerd = false;
		m_isEndGame = false;

		enableDummyActionButtonDarkKnock();
		showDummyActionButtonTing();
		
		setDeckCardLeft(m_numDeckCardLeft);
		
		showHua();
		
		hideDummyActionButtonLong();
		hideDummyActionButtonPid();
		hideDummyActionButtonEnd();
		hideDummyActionButtonAll();
		
		// used to check end game.
		m_thereIsNextRound = false;
		// The head cards are appended last, after setupOnTableTingCardListDisplay has emptied the
		// discard row.
		m_onTableTingCardListDisplay.cardList.concat(onTableCardList);
		
	}
	
	private void setupOnTableTingCardListDisplay ()
	{
		// Built once from the scene object named pkGuideOnTableTingCard; later calls only reset
		// its contents.
		if (m_onTableTingCardListDisplay == null)
		{
			m_onTableTingCardListDisplay = GameObject.Find("pkGuideOnTableTingCard").GetComponent<DummyCardListDisplay>();
		   
			m_onTableTingCardListDisplay.gameParent = GameObject.Find("pkGuideOnTableTingCard");
			m_onTableTingCardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 17, 30, 0.6f, 0.6f, FENRARIXCardListDisplay.MODE_SPRING, 41.76f, FENRARIXCardListDisplay.DISTRIBUTE_VERTICAL_MODE_CENTER, FENRARIXCardListDisplay.DISTRIBUTE_HORIZONTAL_MODE_LEFT, true);
			m_onTableTingCardListDisplay.startCardX = 0;
			m_onTableTingCardListDisplay.startCardY = -12;
			m_onTableTingCardListDisplay.setClickCallback(onClickTableTingCardListDisplay);
			// Discard-row cards respond to the mouse only while the local player has not yet drawn
			// or taken cards this turn.
			m_onTableTingCardListDisplay.setIsResponseMouseEventCallback(shouldOnTableCardResponseMouseEvent);
		}
		
		// Every call replaces the row with a new empty list.
		m_onTableTingCardListDisplay.displayForCardList(new DummyCardList(), FENRARIXCardTypeID.GEB_CARD);
	}
	
	// for table
	private void onClickTableTingCardListDisplay (DummyCardListDisplay sender)
	{
		// A discard-row selection is staged as a geb in the hand and shows the console; clearing
		// the selection hides the console and withdraws the staged cards.
		Debug.Log("onClickTableCardListDisplay");
		
		Debug.Log("  selected cards:");
		FENRARIXCardList selectedCardList = m_onTableTingCardListDisplay.getSelectedCardList();
		if (selectedCardList != null)
		{
			showDummyActionButtonAll();
			foreach (FENRARIXCard card in selectedCardList.cards)
			{
				Debug.Log("    num: " + card.mNum + ", suit: " + card.mSuit + ", value: " + card.mValue);
			}
		}
		else
		{
			hideDummyActionButtonAll();
		}
		
		setupMockupGeb(selectedCardList as DummyCardList);

        
		// On the last turn a discard-row pick leads straight into dark-knock staging, with a fresh
		// snapshot of the table melds, Ting shown again and End hidden.
		if (m_isLastTurn)
		{
			m_consoleDarkKnock.show(true);
			m_bTryingDarkKnock = true;
			m_allGerdCardListsOnTableTempDarkKnock = deepCloneAllGerdCardLitsOnTable();
			showDummyActionButtonTing();
			hideDummyActionButtonEnd();

		}
	}
	
	private List<FENRARIXCardList> deepCloneAllGerdCardLitsOnTable ()
	{
		// Flattens all areas, in seat order, into one list of clones, so staging never changes the
		// displayed melds.
		List<FENRARIXCardList> returnArray = new List<FENRARIXCardList>();
		
		foreach (GameObject areaMC in m_onTableGerdCardListDisplayAreas)
		{
			DummyGerdCardListDisplayArea displayArea = areaMC.GetComponent<DummyGerdCardListDisplayArea>();
			foreach (DummyCardList cardList in displayArea.gerdCardListDisplays)
			{
				returnArray.Add(cardList.clone());
			}
		}
		
		return returnArray;
	}
	
	private void setupOnTableGerdCardListDisplayAreasForNewRound ()
	{
		foreach (GameObject areaMC in m_onTableGerdCardListDisplayAreas)
		{
			DummyGerdCardListDisplayArea displayArea = areaMC.GetComponent<DummyGerdCardListDisplayArea>();
			// Each seat's meld area is cleared for the new round.
			displayArea.reset();
		}
	}

	private void setupMyCardListDisplayConsole (FENRARIXCardList cardList)
	{
		// The hand display is this GameObject's DummyMyCardListDisplay. It is set up on first use
		// with the pkConsoleMyCard parent and a start position of (-21, -190).
		if (m_myCardListDisplay == null)
		{
			float displayListStartX = -21;
			float displayListStartY = -190;
			
			m_myCardListDisplay = gameObject.GetComponent<DummyMyCardListDisplay>();
			m_myCardListDisplay.gameParent = GameObject.Find("pkConsoleMyCard");
			m_myCardListDisplay.startCardX = displayListStartX;
			m_myCardListDisplay.startCardY = displayListStartY;
			m_myCardListDisplay.initMyCardListDisplay(DummyCardListDisplayDelegate.GetInstance(), 15, 42, 1, 1, FENRARIXCardListDisplay.MODE_SPRING, 55.5f, FENRARIXCardListDisplay.DISTRIBUTE_VERTICAL_MODE_CENTER);
			
		}
		
		// The scene stops observing the previous hand list before it observes the new one, so only
		// the current hand triggers notify.
		if (m_myCardListDisplay.cardList != null)
		{
			m_myCardListDisplay.cardList.removeObserver(this);
		}
		
		m_myCardListDisplay.displayForCardList(cardList, FENRARIXCardTypeID.HAND_CARD);
		cardList.addObserver(this);
	}
	
	private void hideAllPlayerSlotKickButton ()
	{
        foreach (GameObject playerSlotMC in m_playerSlots)
		{
			DummyPlayerSlot hisOwnSlot = playerSlotMC.GetComponent<DummyPlayerSlot>();
			hisOwnSlot.hideKickButton();
		}
		
	}
	
	private void setupPlayerSlotForNewRound ()
	{
		// Clears ready marks, kick buttons, special flags and host signs, and turns raycasts back
		// on for every slot.
		hideAllPlayerSlotReadyMC();
		hideAllPlayerSlotKickButton();
		
		foreach (GameObject playerSlotMC in m_playerSlots)
		{
			DummyPlayerSlot hisOwnSlot = playerSlotMC.GetComponent<DummyPlayerSlot>();
			
			FENRARIXRaycastController.EnableRaycastForObject(playerSlotMC);
			
			hisOwnSlot.isSpecialGebHua = false;
			
			hisOwnSlot.isSpecialSpeto2Club = false;
			hisOwnSlot.isSpecialSpetoQSpades = false;
			
			hisOwnSlot.hideHostSign();
		}
	}
	
	private void myTurn (bool isLastTurn)
	{
        

		// ACTIVE_WAITGEBJUA lets the discard row respond and the draw pile be clicked.
		m_dummyPlayerState = DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITGEBJUA;
		enableDeckCardJuaMC();
		enableDummyActionButtonAll();
		
		// fix bug in revoking gerd (can revoke gerd after faaking)
		if (m_bDidGerd)
		{
			disableDummyActionButtonDarkKnock();
		}
		else
		{
			enableDummyActionButtonDarkKnock();
		}
		
		m_isLastTurn = isLastTurn;
		// The last-turn branch runs after the gerd check, so dark knock ends up disabled on a last
		// turn either way.
		if (isLastTurn)
		{
			m_dummyHint.show(DummyHint.HINT_SPECIAL_ROUND);
			showDummyActionButtonEnd();
			hideDummyActionButtonTing();
			
			disableDummyActionButtonDarkKnock();
		}
		
		StartCoroutine(FENRARIXSoundManager.GetInstance().playVibrate(1));
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_MY_TURN, SoundType.EFFECT);
	}

	private void notMyTurn ()
	{
        
		// Leaves the turn: the state becomes NOT_ACTIVE, the draw pile and console are locked, and
		// Pid and End are hidden.
		m_dummyPlayerState = DUMMY_PLAYER_STATE_PLAYING_NOT_ACTIVE;
		disableDeckCardJuaMC();
		disableDummyActionButtonAll();
		
		// NOTE: sort card must be after disableDummyActionButtonAll() because the button it controls is the same button of console
		enableDummyActionButtonSortCard();
		hideDummyActionButtonPid();
		hideDummyActionButtonEnd();
		
		// cancel faak if user change seat
		cancelTryingFaak();
		
		// cancel dark knock if user change seat
		cancelTryingDarkKnock();
	}
	
	private void cancelTryingFaak ()
	{
		if (!m_bTryingFaak)
		{
			return;
		}
		
		// Hide runs as a coroutine only when the console is open, while reset clears its choices
		// in either case.
		if (m_consoleFaak.IsShow())
		{
			StartCoroutine(m_consoleFaak.Hide());
		}
		
		m_consoleFaak.reset();
		
		m_bTryingFaak = false;
		
		enableDummyActionButtonAll();
		
		// A player who has melded keeps dark knock disabled after leaving faak mode.
		if (m_bDidGerd)
		{
			disableDummyActionButtonDarkKnock();
		}
		
		hideDummyActionButtonCancel();
		disableDummyActionButtonCancel();
		
		// The action console ends hidden.
		hideDummyActionButtonAll();
	}
	
	private void cancelTryingDarkKnock ()
	{
		if (!m_bTryingDarkKnock)
		{
			return;
		}
		
		// Staging changed only the hand and the snapshot, not the table, so staged melds, faak
		// cards and the pid card go back into the hand list.
		foreach (DummyCardList gerdedCardList in m_consoleDarkKnock.gerdCardLists)
		{
			m_myCardListDisplay.cardList.concat(gerdedCardList);
		}
		
		foreach (DummyCardList faakedCardList in m_consoleDarkKnock.faakCardLists)
		{
			m_myCardListDisplay.cardList.concat(faakedCardList);
		}
		
		if (m_consoleDarkKnock.pidCard != null)
		{
			m_myCardListDisplay.cardList.addCard(m_consoleDarkKnock.pidCard);
		}
		
		// A staged geb is undone by removing from the hand the discard-row run that starts at the
		// geb start card. The mockup is then dropped and the row unpinned.
		if (m_consoleDarkKnock.gebStartCard != null)
		{
			int startIndex = m_onTableTingCardListDisplay.cardList.indexOfCard(m_consoleDarkKnock.gebStartCard);
			FENRARIXCardList gebCardList = m_onTableTingCardListDisplay.cardList.getCardFrom(startIndex, 0);
			m_myCardListDisplay.cardList.removeCardByCardList(gebCardList);
			
			m_myCardListMockupForGeb = null;
			
			m_onTableTingCardListDisplay.unpinAllCards();
		}
		
		m_myCardListDisplay.unpinAllCards();
		
		m_consoleDarkKnock.hide();
		m_bTryingDarkKnock = false;
		// Dark knock is enabled again and the console hidden after leaving staging.
		enableDummyActionButtonDarkKnock();
		
		hideDummyActionButtonAll();

	}
	
	private void endTurn ()
	{
		// Ending the turn locally is the same as any other turn loss.
		notMyTurn();
	}
	
	private void enableDummyActionButtonAll ()
	{
	}
	
	private void disableDummyActionButtonAll ()
	{
		// Disabling the console here means hiding it.
		hideDummyActionButtonAll();
	
	}
	
	private void enableDummyActionButtonCancel ()
	{
	}
	
	private void disableDummyActionButtonCancel ()
	{
	}
	
	// ----------------------------------------
	// BUTTON ACTION LISTENER
	// ----------------------------------------
	
	private void initializeButtonReadyStartEvent ()
	{
        // Handlers are passed by method name as strings, and each string names a private handler
        // in this class, such as onClickReady.
        m_buttonReady.AddEventListener(this, "onClickReady");
		m_buttonNotReady.AddEventListener(this, "onClickUnready");
		m_buttonStartGame.AddEventListener(this, "onClickStart");
		m_buttonBackToLobby.AddEventListener(this, "onClickBackToLobby");
	}
	
	private void initializeDeckCardJuaEvent ()
	{
		m_buttonDeckCardJua.AddEventListener(this, "onClickDeckCardJua");
	}
	
	private void initializeDummyActionButtonEvent ()
	{
        m_buttonTing.AddEventListener(this, "onClickTing");
		m_buttonGerd.AddEventListener(this, "onClickGerd");
        m_buttonFaak.AddEventListener(this, "onClickFaak");
        m_buttonLong.AddEventListener(this, "onClickLong");
        m_buttonDarkKnock.AddEventListener(this, "onClickDarkKnock");
		m_buttonPid.AddEventListener(this, "onClickPid");
        m_buttonEnd.AddEventListener(this, "onClickEnd");
        m_settingButton.AddEventListener(this, "onClickSettingButton");
        m_sortCardOnHandButton.AddEventListener(this, "onClickSortCard");
        // The sort button stays hidden until setupDidAniStartRound shows it at round start.
        m_sortCardOnHandButton.gameObject.SetActive(false);
	}
	
	private void initializeChangeSeatButtonEvent ()
	{
		// Every seat button gets the same handler, which tells the buttons apart by their position
		// in the list.
		foreach(FENRARIXButton button in m_listButtonChangeSeat)
		{
            button.AddEventListener(this, "onClickButtonChangeSeat");
		}
	}

    private void onClickSettingButton (FENRARIXButton button) {
		// Settings cannot be opened between the round score and the next round.
		if (m_isEndGame){
			return;
		}
        Debug.Log("onClickSettingButton");
		
        GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/Setting/Setting");
		
        GameObject dialog = (GameObject)  Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);
        DummySettingPopup dialogSetting = dialog.GetComponent<DummySettingPopup>();
        StartCoroutine(dialogSetting.Show());
	}
	
	private void onClickSortCard (FENRARIXButton button)
	{
		// Sorting is skipped while geb cards are staged in the hand.
		if (m_myCardListDisplay != null && m_myCardListMockupForGeb == null)
		{
			// The toggle starts false, so the first click sorts by suit, the second by number, and
			// the two alternate after that.
			if (m_bMyCardSortByNumBySuitToggle)
			{
				m_myCardListDisplay.cardList.sortByNumWithEndSequence(1);
			}
			else
			{
				m_myCardListDisplay.cardList.sortBySuitWithEndSequence(1);
			}
			m_bMyCardSortByNumBySuitToggle = !m_bMyCardSortByNumBySuitToggle;
		}
		playSoundClickButton();
	}
	
	private void onClickButtonChangeSeat (FENRARIXButton button) {
		
		// The seat number is the button's 1-based position in m_listButtonChangeSeat; for example,
		// the third button asks for seat 3.
		int sitIndex = 1;
		
		foreach(FENRARIXButton changeSeatButton in m_listButtonChangeSeat)
		{
			if(changeSeatButton.Equals(button))
			{
				GameState.GetInstance().dummyChangeSeat(sitIndex);
				playSoundClickButton();
				break;
			}
			
			++sitIndex;
		}
	}
	
	private void enableDummyActionButtonDarkKnock ()
	{
		// Only takes effect while the console is active.
		if (m_consoleButton.activeSelf) {
			m_buttonDarkKnock.SetIsDisable(false);
		}
	}
	
	private void disableDummyActionButtonDarkKnock ()
	{
		if (m_consoleButton.activeSelf)
		{
			m_buttonDarkKnock.SetIsDisable(true);
		}
	}
	
	private void activeDummyActionButtonDarkKnock()
	{
		// SetIsActive is a separate state from SetIsDisable. Staging turns it on, and
		// showDummyActionButtonAll turns it off outside staging.
		m_buttonDarkKnock.SetIsActive(true);
	}
	
	
	private void notActiveDummyActionButtonDarkKnock()
	{
		m_buttonDarkKnock.SetIsActive(false);
	}
	
	// ----------------------------------------
	// OTHER TABLE UI
	// ----------------------------------------
	
	private void initializeDummyTableUI ()
	{
        // Shows the ad banner on the lobby background; showButtonStickerAndButtonEmotion hides
        // that background once play starts.
        FENRARIXAdsController.GetInstance().showOrHideBanner(true, m_backgroundAds);

        setServerName(GameState.GetInstance().dummyUser.serverID);

        // Slots are coloured by their 0-based list index, one colour per seat.
        int slotIndex = 0;
		foreach (GameObject playerSlot in m_playerSlots)
		{
			playerSlot.GetComponent<DummyPlayerSlot>().setSlotColor(slotIndex);
			playerSlot.GetComponent<DummyPlayerSlot>().hideBotProfileMC();
			++slotIndex;
		}
		
		m_consoleFaak = consoleFaak.GetComponent<DummyConsoleFaak>();
		m_consoleFaak.init();
		// Target picks in the faak console come back through onConsoleFaakClickCardListCallback.
		m_consoleFaak.setOnClickCardListCallback(onConsoleFaakClickCardListCallback);
		
		// clear faak button
		StartCoroutine(m_consoleFaak.Hide());
		
		// The dark-knock console reports confirm and cancel to the two callbacks further down.
		m_consoleDarkKnock.setConfirmCallback(onConsoleDarkKnockConfirmCallback);
		m_consoleDarkKnock.setCancelCallback(onConsoleDarkKnockCancelCallback);
		
		m_buttonSticker.AddEventListener(this, "onClickButtonSticker");
		m_buttonEmotion.AddEventListener(this, "onClickButtonEmo");
		
		// clear geb and gerd
		hideHua();
		
		hideButtonReadyStartBackToLobby();
		hideDummyActionButtonAll();
		hideDummyActionButtonCancel();
		
		hideDummyActionButtonLong();
		hideDummyActionButtonPid();
		hideDummyActionButtonEnd();
		
		// clear deck card left
		setDeckCardLeft(0);
		// A count of 0 has already blanked the counter, and the draw pile stays hidden and
		// disabled until a round sets the count.
		hideDeckCardJuaMC();
		disableDeckCardJuaMC();
		
		// clear change seat button
		hideAllChangeSeatButtons();
		
		// clear all chats balloon
		hideAllChatBubbleMC();
		
		// Start button STICKER and EMOTICON
		hideButtonStickerAndButtonEmotion();
		
		m_dummyHint.hide();
	}
	
	private void initializeBGM()
	{
        Debug.Log("DummyTableScene initializeBGM()");
		// Table music starts when the scene wakes.
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.BGM_TABLE_SCENE, SoundType.BGM);
	}

	private void hideAllChatBubbleMC ()
	{
    }

	public void hideDummyActionButtonAll ()
	{
        

        m_consoleButton.SetActive(false);
		
	}

	public void showDummyActionButtonAll ()
	{
        // Shows the console and then chooses its buttons from the meld state.
        m_consoleButton.SetActive(true);

		if (m_bDidGerd)
		{
			hideDummyActionButtonGerd();
			showDummyActionButtonLong();
			disableDummyActionButtonDarkKnock();
			
			// With one card left after melding, Pid replaces Ting; for example, 1 card shows Pid
			// and 2 cards show Ting.
			if (m_myCardListDisplay.cardList.numCard() == 1)
			{
				showDummyActionButtonPid();
				hideDummyActionButtonTing();
			}
			else
			{
				showDummyActionButtonTing();
				hideDummyActionButtonPid();
			}
		}
		else
		{
			hideDummyActionButtonLong();
			showDummyActionButtonGerd();

			if (!m_bTryingDarkKnock)
			{
				// Outside staging, the dark-knock button's active state is turned off.
				notActiveDummyActionButtonDarkKnock();
			}
		}
	}

	private void hideDummyActionButtonCancel ()
	{
	}

	private void showDummyActionButtonPid ()
	{
		m_buttonPid.gameObject.SetActive(true);
	}

	private void hideDummyActionButtonPid ()
	{
		m_buttonPid.gameObject.SetActive(false);
	}

	private void showDummyActionButtonEnd ()
	{
		// The whole console is shown before End is added to it.
		showDummyActionButtonAll();
		m_buttonEnd.gameObject.SetActive(true);
	}

	private void hideDummyActionButtonEnd ()
	{
        

		m_buttonEnd.gameObject.SetActive(false);
	}

	private void showDummyActionButtonTing ()
	{
		m_buttonTing.gameObject.SetActive(true);
	}

	private void hideDummyActionButtonTing ()
	{
        

		m_buttonTing.gameObject.SetActive(false);
	}

	private void showHua ()
	{
        

		m_animHuaMC.gameObject.SetActive(true);
	}

	private void hideHua ()
	{
        

		m_animHuaMC.gameObject.SetActive(false);

	}
	
	private int findAvailableSitIndex ()
	{
		// Returns the first empty seat in the order 1 to 4, or 0 when all four are taken; for
		// example, with seats 1 and 2 taken it returns 3.
		if (m_playerSlots[0].GetComponent<DummyPlayerSlot>().user == null)
		{
			return 1;
		}
		else if (m_playerSlots[1].GetComponent<DummyPlayerSlot>().user == null)
			{
			return 2;
		}
		else if (m_playerSlots[2].GetComponent<DummyPlayerSlot>().user == null)
		{
			return 3;
		}
		else if (m_playerSlots[3].GetComponent<DummyPlayerSlot>().user == null)
		{
			return 4;
		}
		
		return 0;
	}
	
	private void hideButtonReadyStartBackToLobby ()
	{
        m_buttonStartGame.gameObject.SetActive(false);
		m_buttonReady.gameObject.SetActive(false);
		m_buttonNotReady.gameObject.SetActive(false);
		
		// The back-to-lobby button is checked for null only here.
		if(m_buttonBackToLobby != null)	m_buttonBackToLobby.gameObject.SetActive(false);
	}

	private void showButtonReady ()
	{
		m_buttonStartGame.gameObject.SetActive(false);
		m_buttonReady.gameObject.SetActive(true);
		m_buttonNotReady.gameObject.SetActive(false);
		
		m_buttonBackToLobby.gameObject.SetActive(true);
	}

	private void showButtonUnready ()
	{
		m_buttonStartGame.gameObject.SetActive(false);
		m_buttonReady.gameObject.SetActive(false);
		m_buttonNotReady.gameObject.SetActive(true);
		
		m_buttonBackToLobby.gameObject.SetActive(false);
	}

	private void showButtonStart ()
	{
		m_buttonStartGame.gameObject.SetActive(true);
		// Start appears disabled at first; userReady or userStandup enable it when everyone is
		// ready.
		disableButtonStart();
		m_buttonReady.gameObject.SetActive(false);
		m_buttonNotReady.gameObject.SetActive(false);
		
		m_buttonBackToLobby.gameObject.SetActive(true);
	}
	
	private void enableButtonStart ()
	{
		// Only a visible Start button is enabled.
		if(m_buttonStartGame.gameObject.activeSelf)
		{
			m_buttonStartGame.SetIsDisable(false);
		}
	}
	
	private void disableButtonStart ()
	{
		// Start is disabled only while the waiting dialog is active.
		if(m_dialogWaitingPlay.gameObject.activeSelf)
		{
			m_buttonStartGame.SetIsDisable(true);
		}
		
	}
	
	private void enableButtonReady ()
	{
	}
	
	private void disableButtonReady ()
	{
	}

	private void enableButtonUnready ()
	{
	}
	
	private void disableButtonUnready ()
	{
	}
	
	private void enableButtonBackToLobby ()
	{
	}
	
	private void disableButtonBackToLobby ()
	{
	}
	
	private void onClickReady (FENRARIXButton button)
	{
		disableButtonReady();
		disableButtonBackToLobby();
		// Sends the ready request; the ready mark and buttons change in userReady.
		GameState.GetInstance().dummyReady();
		
		playSoundClickReadyStartButton();
	}
	
	private void onClickUnready (FENRARIXButton button)
	{
		disableButtonUnready();
		GameState.GetInstance().dummyUnready();
		
		playSoundClickButton();
	}
	
	private void onClickStart (FENRARIXButton button)
	{
		disableButtonStart();
		disableButtonReady();
		disableButtonUnready();
		disableButtonBackToLobby();
		// Sends the start request after locking the lobby buttons.
		GameState.GetInstance().dummyStart();
		
		playSoundClickReadyStartButton();
	}
	
	private void onClickDeckCardJua (FENRARIXButton button)
	{
        Debug.Log("------onClickDeckCardJua");
		// Staged geb cards are withdrawn before drawing.
		resetMockupGeb();
		
		// cheat !!
		if (m_bIsCheatShowMeCard)
		{
			GameState.GetInstance().showMeJuaCard();
		}
		else
		{
			GameState.GetInstance().SendDummyJua();
		}
		
		// The draw pile is disabled straight away so a second click does nothing.
		disableDeckCardJuaMC();
		
		
	}
	
	private void onClickTing (FENRARIXButton button)
	{
		playSoundClickButton();
        Debug.Log("----------------------- onClickting "  );
		if (m_bTryingDarkKnock)
		{
			processTingTryDarkKnock();
			return;
		}
		
		// Discarding needs ACTIVE_WAITTING, which dummyJua or dummyGerd set for the local player.
		if (m_dummyPlayerState != DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING)
		{
			m_dummyHint.show(DummyHint.PLEASE_JUA_OR_GEB);
			return;
		}
		
		FENRARIXCardList selectedCardList = m_myCardListDisplay.getSelectedCardList();
		if (selectedCardList == null)
		{
			m_dummyHint.show(DummyHint.PLEASE_SELECT_1_CARD_FOR_TING);
			return;
		}
		
		// Exactly one selected card can be discarded.
		if (selectedCardList.numCard() != 1)
		{
			m_dummyHint.show(DummyHint.PLEASE_SELECT_1_CARD_FOR_TING);
			return;
		}
		
		FENRARIXCard selectedCard = selectedCardList.getCardAt(0);
		
		GameState.GetInstance().dummyTing(selectedCard);
		// endTurn locks the local console straight after the discard is sent.
		endTurn();
	}
	
	private void onClickDarkKnock (FENRARIXButton button) {
                // Staging is allowed after a draw or meld, or while geb cards are staged.
                // Otherwise a hint shows and the button's active state is cleared.
                if ( m_dummyPlayerState == DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING || m_bDidGebCanGerd )
                {
            startTryingDarkKnock();
                }
                else
                {
                    m_dummyHint.show(DummyHint.PLEASE_JUA_OR_GEB);
                    notActiveDummyActionButtonDarkKnock();
                    return;
                }
		
		playSoundClickButton();
	}
	
	private void onClickGerd (FENRARIXButton button)
	{
		playSoundClickButton();
		
		if (m_bTryingDarkKnock)
		{
			processGerdTryDarkKnock();
			return;
		}
		
		bool isDiscardPhase = m_dummyPlayerState == DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING;
		
		// In ACTIVE_WAITTING the Gerd path is refused with a hint.
		if (isDiscardPhase)
		{
			m_dummyHint.show(DummyHint.CANNOT_LONG_BEFORE_GERD);
			return;
		}
		
		// Gerd needs staged geb cards.
		if (!isDiscardPhase && !m_bDidGebCanGerd)
		{
			m_dummyHint.show(DummyHint.PLEASE_JUA_OR_GEB);
			return;
		}
		
		DummyCardList selectedCardList = m_myCardListDisplay.getSelectedCardList() as DummyCardList;
		// A meld needs at least three selected cards.
		if (selectedCardList == null || selectedCardList.numCard() < 3)
		{
			m_dummyHint.show(DummyHint.PLEASE_SELECT_AT_LEAST_3_CARDS_FOR_LONG);
			return;
		}
		
		// Returns without a hint when no geb mockup is held.
		if (m_myCardListMockupForGeb == null) return;
		
		// Refused when every selected card came from the staged discard-row cards.
		if (m_myCardListMockupForGeb.isSuperSetOfCardList(selectedCardList))
		{
			m_dummyHint.show(DummyHint.CANNOT_GEB_TEM_TO_GERD);
			return;
		}
		
		// The first staged card must be part of the meld.
		FENRARIXCard cardGeb = m_myCardListMockupForGeb.getCardAt(0);
		if (!selectedCardList.hasCard(cardGeb))
		{
			
			m_dummyHint.show(DummyHint.CANNOT_LONG_AND_GERD);
			return;
		}
		
		// The hand list includes the staged cards, so selecting all of it would leave nothing to
		// discard and is refused.
		if (selectedCardList.numCard() == m_myCardListDisplay.cardList.numCard())
		{
			m_dummyHint.show(DummyHint.CANNOT_LONG_HAVE_TO_LEFT_1_CARD_FOR_TING);
			return;
		}
		
        
		bool canGerd = DummyLogic.canGerd(selectedCardList);
		
		if (canGerd)
		{
			// Geb is sent before gerd, and the mockup is cleared between the two calls.
			GameState.GetInstance().dummyGeb(cardGeb);
			m_myCardListMockupForGeb = null;
			
			GameState.GetInstance().dummyGerd(selectedCardList);
			showDummyActionButtonTing();
			hideDummyActionButtonEnd();
		}
		else
		{
			m_dummyHint.show(DummyHint.CANNOT_LONG_AND_GERD);
			return;
		}
	}
	
	private void onClickLong (FENRARIXButton button)
	{
		playSoundClickButton();
		
		if (m_bTryingDarkKnock)
		{
			processLongTryDarkKnock();
			return;
		}

		// Long needs a draw or a staged geb.
		if (!m_bDidGebCanGerd && m_dummyPlayerState != DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING)
		{
			m_dummyHint.show(DummyHint.PLEASE_JUA_OR_GEB);
			return;
		}
		
		// Long only adds melds after a first meld.
		if (!m_bDidGerd)
		{
			m_dummyHint.show(DummyHint.CANNOT_LONG_BEFORE_GERD);
			return;
		}
		
		DummyCardList selectedCardList = m_myCardListDisplay.getSelectedCardList() as DummyCardList;
		if (selectedCardList == null || selectedCardList.numCard() < 3)
		{
			m_dummyHint.show(DummyHint.PLEASE_SELECT_AT_LEAST_3_CARDS_FOR_LONG);
			return;
		}
		
		if (selectedCardList.numCard() == m_myCardListDisplay.cardList.numCard())
		{
			m_dummyHint.show(DummyHint.CANNOT_LONG_HAVE_TO_LEFT_1_CARD_FOR_TING);
			return;
		}
		
		bool canGerd = DummyLogic.canGerd(selectedCardList);
		
		if (canGerd)
		{
			// If a geb is staged, it is sent first, with the same superset check as in onClickGerd
			// but without the start-card check.
			if (m_myCardListMockupForGeb != null)
			{
				if (m_myCardListMockupForGeb.isSuperSetOfCardList(selectedCardList))
				{
					m_dummyHint.show(DummyHint.CANNOT_GEB_TEM_TO_GERD);
					return;
				}
				
				FENRARIXCard cardGeb = m_myCardListMockupForGeb.getCardAt(0);
				GameState.GetInstance().dummyGeb(cardGeb);
				m_myCardListMockupForGeb = null;
			}
			
			GameState.GetInstance().dummyGerd(selectedCardList);
			showDummyActionButtonTing();
			hideDummyActionButtonEnd();
		}
		else
		{
			m_dummyHint.show(DummyHint.CANNOT_LONG_AND_GERD);
			return;
		}
	}
	
	private void onClickPid (FENRARIXButton button)
	{
		// During staging one selected card is required before handing over to onClickTing, which
		// stages it as the pid card; outside staging Pid is the same as Ting.
		if (m_bTryingDarkKnock)
		{
			FENRARIXCardList selectedCardList = m_myCardListDisplay.getSelectedCardList();
			if (selectedCardList == null)
			{
				m_dummyHint.show(DummyHint.PLEASE_SELECT_1_CARD_FOR_PID_DARKKNOCK);
				return;
			}
			
			if (selectedCardList.numCard() != 1)
			{
				m_dummyHint.show(DummyHint.PLEASE_SELECT_1_CARD_FOR_PID_DARKKNOCK);
				return;
			}
		}
		
		onClickTing(null);
	}
	
	private void onClickEnd (FENRARIXButton button)
	{
		// Sends End and ends the turn locally.
		GameState.GetInstance().dummyEnd();
		endTurn();
	}

	private void onClickFaak (FENRARIXButton button)
	{
		playSoundClickButton();
		
		if (m_bTryingDarkKnock)
		{
			processFaakTryDarkKnock();
			return;
		}
		
		// Faak needs a draw or meld this turn and a meld of the player's own first.
		if (m_dummyPlayerState != DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING)
		{
			m_dummyHint.show(DummyHint.PLEASE_JUA_OR_GEB);
			return;
		}
		
		if (!m_bDidGerd)
		{
			m_dummyHint.show(DummyHint.CANNOT_FAAK_BEFORE_GERD);
			return;
		}
		
		startTryingFaak();
	}
	
	private List<DummyCardList> findAvailableCardListsToFaakFromTempDarkKnock (DummyCardList faakCardList)
	{
		Debug.Log("findAvailableCardListsToFaakFromTempDarkKnock");
		Debug.Log("faakCardList = " + faakCardList.getCardString());
		
		// Returns null, not an empty list, when no snapshot meld accepts the cards;
		// startTryingFaak tests for null.
		List<DummyCardList> returnArray = null;
		
		Debug.Log("m_allGerdCardListsOnTableTempDarkKnock.length = " + m_allGerdCardListsOnTableTempDarkKnock.Count);
		foreach (DummyCardList gerdedCardList in m_allGerdCardListsOnTableTempDarkKnock)
		{
			
			Debug.Log("  gerdedCardList = " + gerdedCardList.getCardString());
			
			if (DummyLogic.canFaak(gerdedCardList, faakCardList))
			{
				if (returnArray == null)
				{
					returnArray = new List<DummyCardList>();
				}
				
				returnArray.Add(gerdedCardList);
			}
		}
		
		return returnArray;
	}
	
	private List<DummyCardList> findAvailableCardListsToFaak (DummyCardList faakCardList)
	{
		List<DummyCardList> returnArray = null;
		
		// Scans the live meld areas in seat order and collects every meld that DummyLogic.canFaak
		// accepts.
		for (int key = 0; key < m_onTableGerdCardListDisplayAreas.Count; ++key)
		{
			GameObject 		hisAreaMC 				= m_onTableGerdCardListDisplayAreas[key];
			DummyGerdCardListDisplayArea displayArea = hisAreaMC.GetComponent<DummyGerdCardListDisplayArea>();
			
			foreach (DummyCardList gerdCardListDisplay in displayArea.gerdCardListDisplays)
			{
				if (DummyLogic.canFaak(gerdCardListDisplay, faakCardList))
				{
					if (returnArray == null)
					{
						returnArray = new List<DummyCardList>();
					}
					
					returnArray.Add(gerdCardListDisplay);
				}
			}
		}
		
		return returnArray;
	}
	
	private void startTryingFaak ()
	{
		
        
		DummyCardList selectedCardList = m_myCardListDisplay.getSelectedCardList() as DummyCardList;
		if (selectedCardList == null)
		{
			m_dummyHint.show(DummyHint.PLEASE_SELECT_CARD_FOR_FAAK);
			return;
		}
		
		List<DummyCardList> availableCardListsArray = null;
		
		// During staging the cards are matched against the snapshot, which already includes the
		// melds staged this turn.
		if (m_bTryingDarkKnock)
		{
			availableCardListsArray = findAvailableCardListsToFaakFromTempDarkKnock(selectedCardList);
		}
		else
		{
			availableCardListsArray = findAvailableCardListsToFaak(selectedCardList);
		}
		
		if (availableCardListsArray != null)
		{
			m_consoleFaak.gameObject.SetActive(true);
			
			StartCoroutine(m_consoleFaak.Show());
			m_consoleFaak.setAvailableGerdedCardList(availableCardListsArray);
			
			// While faak is open the console is hidden; cancelTryingFaak brings it back.
			m_bTryingFaak = true;
			
			disableDummyActionButtonAll();
			showDummyActionButtonCancel(1);
			enableDummyActionButtonCancel();
		}
		else
		{
			if (m_bTryingDarkKnock)
			{
				m_dummyHint.show(DummyHint.CANNOT_FAAK_YOURSELF_DARKKNOCK);
			}
			else
			{
				m_dummyHint.show(DummyHint.CANNOT_FAAK);
			}
			
			return;
		}

	}
	
	private void showDummyActionButtonCancel (int flag)
	{
		// Flags 1 and 2 are accepted, and any other value throws a UnityException.
		if (flag == 1)
		{
			
		}
		else if (flag == 2)
		{
			
		}
		else
		{
			throw new UnityException("Invalid flag.");
		}
	}
	
	private void processFaakClickCardListCallbackTryDarkKnock (DummyCardList cardList, DummyCardList faakCardList)
	{
		// The console records a clone of the target. The faak cards are appended, as a clone, to
		// every snapshot meld with the same content, which is then re-sorted by suit.
		m_consoleDarkKnock.faak(cardList.clone() as DummyCardList, faakCardList);

		foreach (FENRARIXCardList gerdedCardList in m_allGerdCardListsOnTableTempDarkKnock)
		{
			if (gerdedCardList.isContentSameAsCardList(cardList))
			{
				gerdedCardList.concat(faakCardList.clone());
				gerdedCardList.sortBySuit();
			}
		}
		// The faak cards leave the local hand; cancelTryingDarkKnock later adds them back from the
		// console's faak lists.
		m_myCardListDisplay.cardList.removeCardByCardList(faakCardList);
		
		cancelTryingFaak();
		
		// Outside the last turn, the dark-knock button is made active again after the faak is
		// staged.
		if (!m_isLastTurn)
		{
			activeDummyActionButtonDarkKnock();
		}
	}
	
	private void processLongTryDarkKnock ()
	{
		DummyCardList selectedCardList = m_myCardListDisplay.getSelectedCardList() as DummyCardList;
		
		bool canGerd = DummyLogic.canGerd(selectedCardList);
		
		if (canGerd)
		{
			// A staged geb is recorded once by its start card, and m_bDidGebCanGerd is then
			// cleared so later melds do not record it again.
			if (m_bDidGebCanGerd)
			{
				if (m_myCardListMockupForGeb.isSuperSetOfCardList(selectedCardList))
				{
					m_dummyHint.show(DummyHint.CANNOT_GEB_TEM_TO_GERD);
					return;
				}
				
				FENRARIXCard cardGeb = m_myCardListMockupForGeb.getCardAt(0);
				m_consoleDarkKnock.geb(cardGeb as DummyCard);
			}
			
			m_consoleDarkKnock.gerd(selectedCardList);
			// The staged meld is added to the snapshot so that later faaks in this staging can
			// target it.
			m_allGerdCardListsOnTableTempDarkKnock.Add(selectedCardList.clone());
			
			m_myCardListDisplay.cardList.removeCardByCardList(selectedCardList);
			
			m_bDidGebCanGerd = false;
		}
		else
		{
			m_dummyHint.show(DummyHint.CANNOT_LONG_AND_GERD);
			return;
		}
		
	}
	
	private void processGerdTryDarkKnock ()
	{
		DummyCardList selectedCardList = m_myCardListDisplay.getSelectedCardList() as DummyCardList;
		
		bool canGerd = DummyLogic.canGerd(selectedCardList);
		
		if (canGerd)
		{
			if (m_bDidGebCanGerd)
			{
				if (m_myCardListMockupForGeb.isSuperSetOfCardList(selectedCardList))
				{
					m_dummyHint.show(DummyHint.CANNOT_GEB_TEM_TO_GERD);
					return;
				}
				
				FENRARIXCard cardGeb = m_myCardListMockupForGeb.getCardAt(0);
				
				// Unlike Long, this path requires the meld to contain the geb start card.
				if (!selectedCardList.hasCard(cardGeb))
				{
					m_dummyHint.show(DummyHint.CANNOT_LONG_AND_GERD);
					return;
				}
				
				m_consoleDarkKnock.geb(cardGeb as DummyCard);
				m_myCardListDisplay.cardList.concat(m_myCardListMockupForGeb);
                enableDummyActionButtonSortCard();
				
				m_bDidGebCanGerd = false;
			}
			
			m_consoleDarkKnock.gerd(selectedCardList);
			m_allGerdCardListsOnTableTempDarkKnock.Add(selectedCardList.clone());
			m_myCardListDisplay.cardList.removeCardByCardList(selectedCardList);
		}
		else
		{
			m_dummyHint.show(DummyHint.CANNOT_LONG_AND_GERD);
			return;
		}
	}
	
	private void processFaakTryDarkKnock ()
	{
		// Faaking is refused while a staged geb has not been melded.
		if (m_bDidGebCanGerd)
		{
			m_dummyHint.show(DummyHint.CANNOT_FAAK_BEFORE_GERD);
			return;
		}
		
		startTryingFaak();
	}
	
	private void onConsoleDarkKnockConfirmCallback ()
	{
		// Confirm needs a hand emptied by staging and a chosen pid card. The staged steps are then
		// sent in a fixed order: dark knock (only if the player has not already melded), geb, each
		// meld, each faak with its console target, and finally the pid discard.
		if (m_myCardListDisplay.cardList.numCard() == 0)
		{
			if (m_consoleDarkKnock.pidCard == null)
			{
				m_dummyHint.show(DummyHint.PLEASE_SELECT_1_CARD_FOR_PID_DARKKNOCK);
				return;
			}
			
			if (!m_bDidGerd)
			{
				GameState.GetInstance().dummyDarkKnock();
			}
			
			if (m_consoleDarkKnock.gebStartCard != null)
			{
				GameState.GetInstance().dummyGeb(m_consoleDarkKnock.gebStartCard);
			}
			
			foreach (DummyCardList gerdedCardList in m_consoleDarkKnock.gerdCardLists)
			{
				GameState.GetInstance().dummyGerd(gerdedCardList);
			}
			
			foreach (DummyCardList faakCardList in m_consoleDarkKnock.faakCardLists)
			{
				GameState.GetInstance().dummyFaak(m_consoleDarkKnock.getCardListToFaakTo(faakCardList), faakCardList);
			}
			
			GameState.GetInstance().dummyTing(m_consoleDarkKnock.pidCard);
			
			// The trial is then reset through cancelTryingDarkKnock and the console locked.
			cancelTryingDarkKnock();
			disableDummyActionButtonAll();
		}
		else
		{
			m_dummyHint.show(DummyHint.CANNOT_DARK_KNOCK);
			return;
		}
	}
	
	private void onConsoleDarkKnockCancelCallback ()
	{
		cancelTryingDarkKnock();
		
		// On the last turn, where staging began from a discard-row pick, the staged geb is
		// withdrawn and the End layout restored.
		if (m_isLastTurn)
		{
			resetMockupGeb();
			hideDummyActionButtonTing();
			showDummyActionButtonEnd();
			disableDummyActionButtonDarkKnock();
		}
	}

	private void processTingTryDarkKnock ()
	{
		// Ignored while a geb is staged but not yet melded.
		if (m_bDidGebCanGerd)
		{
			return;
		}
		
		FENRARIXCardList selectedCardList = m_myCardListDisplay.getSelectedCardList();
		if (selectedCardList == null)
		{
			m_dummyHint.show(DummyHint.PLEASE_SELECT_1_CARD_FOR_TING);
			return;
		}
		
		if (selectedCardList.numCard() != 1)
		{
			m_dummyHint.show(DummyHint.PLEASE_SELECT_1_CARD_FOR_TING);
			return;
		}
		
		// Only one pid card can be staged.
		if (m_consoleDarkKnock.pidCard != null)
		{
			m_dummyHint.show(DummyHint.PLEASE_SELECT_1_CARD_FOR_PID_DARKKNOCK);
			return;
		}
		
		FENRARIXCard selectedCard = selectedCardList.getCardAt(0);
		
		m_consoleDarkKnock.pid(selectedCard as DummyCard);
		
		// manipulate local card.
		m_myCardListDisplay.cardList.removeCard(selectedCard);
        

		// Once the pid card is staged the console is hidden, leaving the confirm step to the
		// dark-knock console.
		disableDummyActionButtonAll();
	}
	
	private bool shouldOnTableCardResponseMouseEvent ()
	{

		// The discard row responds only before the local player draws or takes cards this turn.
		return m_dummyPlayerState == DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITGEBJUA;
	}
	
	private void resetMockupGeb ()
	{
		// Withdraws any staged cards and unpins the discard row.
		setupMockupGeb(null);
		m_onTableTingCardListDisplay.unpinAllCards();
	}
	
	private void setupMockupGeb (DummyCardList cardList)
	{
        Debug.Log("setupMockupGeb");
        Debug.Log("  cardList: " + cardList);
		
		// remove the current mockup geb cards from my card display
		if (m_myCardListMockupForGeb != null)
		{
			m_myCardListDisplay.cardList.removeCardByCardList(m_myCardListMockupForGeb);
		}
		
		// Passing null withdraws the staging: the flag is cleared and the method returns.
		m_myCardListMockupForGeb = cardList;
		if (m_myCardListMockupForGeb == null)
		{
			m_bDidGebCanGerd = false;
			enableDummyActionButtonSortCard();
			return;
		}
		else
		{
			m_bDidGebCanGerd = true;
			// The staged cards join the hand list so they can be selected for a meld.
			m_myCardListDisplay.cardList.concat(cardList); 
		}

		// Display objects for staged cards are made 70% opaque while keeping their colour. Only
		// the first one found is clicked, to select it.
		List<GameObject> displayList = m_myCardListDisplay.cardDisplays;
		bool theFirstClick = true;
		foreach (GameObject mcObj in displayList)
		{
			FENRARIXCardDisplay cardDisplay = mcObj.GetComponent<FENRARIXCardDisplay>();
			if (cardList.hasCard(cardDisplay.card))
			{
				if (theFirstClick)
				{
					cardDisplay.clickCard();

					theFirstClick = false;
				}
				
				float r = mcObj.GetComponent<Renderer>().material.color.r;
				float g = mcObj.GetComponent<Renderer>().material.color.g;
				float b = mcObj.GetComponent<Renderer>().material.color.b;
				
				mcObj.GetComponent<Renderer>().material.color = new Color(r, g, b, 0.7f);
			}
		}
		
        disableDummyActionButtonSortCard();
	}
	
    private void enableDummyActionButtonSortCard () {
    }
    
    private void disableDummyActionButtonSortCard () {
    }
	
	private void hideAllPlayerSlotReadyMC ()
	{
		foreach (GameObject playerSlotMC in m_playerSlots)
		{
			// Clears the ready flag on every slot.
			playerSlotMC.GetComponent<DummyPlayerSlot>().isReady = false;
		}
	}
	
	private void hideDummyActionButtonGerd ()
	{
        m_buttonGerd.gameObject.SetActive(false);
	}
	
	private void showDummyActionButtonGerd ()
	{
        m_buttonGerd.gameObject.SetActive(true);
	}
	
	private void hideDummyActionButtonLong ()
	{
        m_buttonLong.gameObject.SetActive(false);
	}
	
	private void showDummyActionButtonLong ()
	{
        m_buttonLong.gameObject.SetActive(true);
	}
	
	private void setDeckCardLeft (int numDeckCardLeft)
	{
        
		// A count of 0 blanks the text and hides the draw pile.
		if (numDeckCardLeft == 0)
		{
        
			m_textNumCardLeft.text = string.Empty;
			hideDeckCardJuaMC();
		}
		else
		{
        
			// Concatenating with string.Empty gives the decimal text, so 12 shows as 12.
			m_textNumCardLeft.text = string.Empty + numDeckCardLeft;
			showDeckCardJuaMC();
		}
	}
	
	private void hideAllTimerMC ()
	{
		// Safe to call with no timer; the reference is nulled so the next call does nothing.
		if (m_dummyTimer != null)
		{
			Destroy(m_dummyTimer);
			m_dummyTimer = null;
		}
	}
	
	private void hideChatBubbleMC (int index)
	{
	}
	
	private void showDeckCardJuaMC ()
	{
		m_buttonDeckCardJua.gameObject.SetActive(true);
	}
	
	private void hideDeckCardJuaMC ()
	{
		m_buttonDeckCardJua.gameObject.SetActive(false);
	}

	private void disableDeckCardJuaMC ()
	{
		m_buttonDeckCardJua.SetIsDisable(true);
	}

	private void enableDeckCardJuaMC ()
	{
		m_buttonDeckCardJua.SetIsDisable(false);
	}

	private void hidemDummyChat ()
	{	
		// Empties the chat list at round end.
		m_chatDisplay.clear();
	}

	private void disableButtonStickerAndButtonEmo()
	{
		m_buttonSticker.SetIsActive(true);
		m_buttonEmotion.SetIsActive(true);
	}
	
	private void enableButtonStickerAndButtonEmo()
	{
		m_buttonSticker.SetIsActive(false);
		m_buttonEmotion.SetIsActive(false);
	}
	
	private void hideButtonStickerAndButtonEmotion()
	{
		m_buttonSticker.gameObject.SetActive(false);
		m_buttonEmotion.gameObject.SetActive(false);
	}

    private void showButtonStickerAndButtonEmotion()
	{
		m_buttonSticker.gameObject.SetActive(true);
		m_buttonEmotion.gameObject.SetActive(true);
        // Also hides the ad background shown since initializeDummyTableUI.
        m_backgroundAds.SetActive(false);
	}
	
	private Color findPlayerColor (string name)
	{
		// Matches the name against seats 1 to 4 in order, skipping empty seats. The first match
		// wins, and no match gives opaque black.
		if (m_playerSlots[0].GetComponent<DummyPlayerSlot>().user != null && name == m_playerSlots[0].GetComponent<DummyPlayerSlot>().user.name)
		{
			return PLAYER_COLOR_1;
		}
		else if(m_playerSlots[1].GetComponent<DummyPlayerSlot>().user != null && name == m_playerSlots[1].GetComponent<DummyPlayerSlot>().user.name)
		{
			return PLAYER_COLOR_2;
		}
		else if(m_playerSlots[2].GetComponent<DummyPlayerSlot>().user != null && name == m_playerSlots[2].GetComponent<DummyPlayerSlot>().user.name)
		{
			return PLAYER_COLOR_3;
		}
		else if(m_playerSlots[3].GetComponent<DummyPlayerSlot>().user != null && name == m_playerSlots[3].GetComponent<DummyPlayerSlot>().user.name)
		{
			return PLAYER_COLOR_4;
		}
		
		return new Color32(0, 0, 0, 255);
	}
	
	private Color findPlayerColorChat (string name)
	{
		// Same lookup as findPlayerColor, but it returns the chat colours.
		if (m_playerSlots[0].GetComponent<DummyPlayerSlot>().user != null && name == m_playerSlots[0].GetComponent<DummyPlayerSlot>().user.name){
			return CHAT_COLOR_1;
		}else if(m_playerSlots[1].GetComponent<DummyPlayerSlot>().user != null && name == m_playerSlots[1].GetComponent<DummyPlayerSlot>().user.name)
		{
			return CHAT_COLOR_2;
		}else if(m_playerSlots[2].GetComponent<DummyPlayerSlot>().user != null && name == m_playerSlots[2].GetComponent<DummyPlayerSlot>().user.name)
		{
			return CHAT_COLOR_3;
		}else if(m_playerSlots[3].GetComponent<DummyPlayerSlot>().user != null && name == m_playerSlots[3].GetComponent<DummyPlayerSlot>().user.name)
		{
			return CHAT_COLOR_4;
		}
		
		return new Color32(0, 0, 0, 255);
	}
	
	private void setServerName (int server_id)
	{
		// Prefixes the server id with a fixed label.
		m_serverName.text = "เซิร์ฟเวอร์ " + server_id;
	}
	
	private void showDialogNotEnoughPlayer (int chip)
	{

	}

	private void dialogScoreResultEndRoundAutoCloseCallback ()
	{
		Debug.Log("dialogScoreResultEndRoundAutoCloseCallback()");
		
		enableButtonStickerAndButtonEmo();
		
		Debug.Log("m_thereIsNextRound = " + m_thereIsNextRound);
		// With a next round, the client readies itself automatically.
		if (m_thereIsNextRound)
		{
			GameState.GetInstance().dummyReady();
		}
		else
		{
			Debug.Log("m_data_for_all_score = " + m_data_for_all_score);
			// With no next round, the final score dialog opens only when dummyAllScore has stored
			// non-empty data.
			if(m_data_for_all_score.Count > 0){
				
				UnityEngine.Object prefab = Resources.Load<UnityEngine.Object>("Prefabs/Dialog/DialogScoreAll/DialogScoreAll");
				m_dialogScoreAll = (GameObject) Instantiate(prefab);
				m_dialogScoreAll.GetComponent<DummyDialogScoreAll>().showWithData(m_data_for_all_score);
			}
		}
	}
	
	
	private void onClickButtonSticker (FENRARIXButtonActive sender)
	{
        // Opens the sticker picker at the origin and hands it to the pop-up controller.
        Vector3 poiTranformation = new Vector3(0,0,0);
        GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/sticker/dialog_console_sticker");
		GameObject dialog = (GameObject) Instantiate(prefab,poiTranformation, Quaternion.identity);
		
		DummyDialogSticker dialogSticker = dialog.GetComponent<DummyDialogSticker>();
		FENRARIXPopUpController.GetInstance().add(dialogSticker);
	}
	private void onClickButtonEmo(FENRARIXButton sender)
	{
        // Opens the emoticon picker at the origin and hands it to the pop-up controller.
        Vector3 transformation = new Vector3(0, 0, 0);
        GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Emoticon/dialog_console_emoticon");
		
		GameObject dialog = (GameObject) Instantiate(prefab, transformation, Quaternion.identity);
		
		DummyDialogEmoticon dialogEmoticon = dialog.GetComponent<DummyDialogEmoticon>();
		FENRARIXPopUpController.GetInstance().add(dialogEmoticon);
	}
	
	private void playSoundClickButton ()
	{
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_MOUSE_CLICK_BUTTON, SoundType.EFFECT);
	}
	
	private void playSoundClickReadyStartButton ()
	{
		FENRARIXSoundManager.GetInstance().playSoundEffectByFileName(DummySound.SFX_MOUSE_CLICK_BUTTON_READY_START, SoundType.EFFECT);
	}
	
	public void startKickTimer (int time)
	{
		if (m_kickTimer != null)
		{
			// Any running countdown is stopped before a new one is created.
			m_kickTimer.stopTimeCount();
		}

		string prefab_Path;
		// The host sees the start-game countdown, and other players see the ready countdown.
		if (GameState.Instance.isHost) {
			prefab_Path = "Prefabs/Dialog/timeKick_startGame";
		}else{
			prefab_Path = "Prefabs/Dialog/timeKick_ready";
		}
		
        GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab(prefab_Path);
        GameObject kickTimerObject = (GameObject) Instantiate(prefab,  new Vector3(0,0,0), Quaternion.identity);
		
		m_kickTimer	= kickTimerObject.GetComponent<DummyKickTimer>();
		m_kickTimer.startTimeCount(time);
	}
	
	public void stopKickTimer ()
	{
		// Stops and forgets the countdown; calling it twice is harmless because the reference is
		// nulled.
		if (m_kickTimer != null)
		{
			m_kickTimer.stopTimeCount();
			m_kickTimer = null;
		}
	}
	
	private void changeTheme()
	{
        // The background prefab is instantiated only when the theme bundle has it.
        if (FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "table_bg"))
        {
            var prefabObj = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "table_bg");
            Instantiate(prefabObj);
        }

        // The change-seat list is filled only when the theme bundle contains this asset; its
        // children, in order, are seats 1 to 4.
        if (FENRARIXDownloadAssetBundleController.GetInstance().AssetBundleContain(DummyResources.THEME_BUNDLE.AssetBundleName, "table_ButtonChangeSeat"))
        {
            var prefabObj = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.THEME_BUNDLE.AssetBundleName, "table_ButtonChangeSeat");
            var newObj = Instantiate(prefabObj) as GameObject;
            // The seat buttons become children of this scene object.
            newObj.transform.parent = this.gameObject.transform;
            
			m_listButtonChangeSeat = new List<FENRARIXButton>();
            for (int i = 0; i < newObj.transform.childCount; i++)
			{
				m_listButtonChangeSeat.Add(newObj.transform.GetChild(i).GetComponent<FENRARIXButton>());
			}
		}
	}
	
	public void notify(IDGTSubject subject)
	{
		// Runs when the observed hand list changes. A single card in hand in either active state
		// swaps Ting for Pid, while any other count shows Ting and hides Pid. For example,
		// dropping to 1 card after a meld shows Pid, and 0 or 2+ cards show Ting.
		if (m_myCardListDisplay.cardList.numCard() == 1)
		{
			if (m_dummyPlayerState == DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITGEBJUA
			    || m_dummyPlayerState == DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING)
			{
				showDummyActionButtonPid();
				hideDummyActionButtonTing();
			}
		}
		else
		{
			hideDummyActionButtonPid();
			showDummyActionButtonTing();
		}
	}
}

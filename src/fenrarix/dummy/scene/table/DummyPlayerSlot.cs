using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using fenrarix.card;
using fenrarix.user;
using fenrarix.dummy.card;
using fenrarix.dummy.shop;
using ZalsaVia.Button;

namespace fenrarix.dummy.scene.table
{
	/// <summary>
	/// One seat of the table: the player's picture, name, level and rating frame, the host,
	/// ready and turn marks, the running score, the seat's cards face down, and the chat, sticker
	/// and emoticon bubbles. An empty seat has no user.
	/// </summary>
	public class DummyPlayerSlot : MonoBehaviour
	{
		private const float BUBBLE_SHOW_TIME = 3f;

		// The same colours as DummyTableScene's player colours, so a seat matches the cards its
		// player lays off.
		private static readonly Color[] SLOT_COLORS = {
			new Color32(255, 125, 125, 255),
			new Color32(146, 208, 237, 255),
			new Color32(252, 244, 150, 255),
			new Color32(155, 232, 160, 255)
		};

		public SpriteRenderer m_slotBackground;
		public SpriteRenderer m_picProfile;
		public FENRARIXButton m_buttonProfile;
		public tk2dTextMesh m_textName;
		public tk2dTextMesh m_textLevel;
		public tk2dTextMesh m_textScore;

		/// <summary>
		/// Rating frames 1, 2 and 3 of DummyUser.calculateRatingMCFrame.
		/// </summary>
		public GameObject m_ratingMCGood;
		public GameObject m_ratingMCMedium;
		public GameObject m_ratingMCBad;

		public GameObject m_hostSign;
		public GameObject m_readySign;
		public GameObject m_turnMC;
		public GameObject m_vipSign;
		public GameObject m_alphaTestSign;
		public GameObject m_kickButton;
		public GameObject m_botProfileMC;

		public GameObject m_specialGebHua;
		public GameObject m_specialSpeto2Club;
		public GameObject m_specialSpetoQSpades;

		public GameObject m_chatBubble;
		public tk2dTextMesh m_textChat;
		public GameObject m_stickerBubble;
		public SpriteRenderer m_sticker;
		public GameObject m_emoticonBubble;
		public SpriteRenderer m_emoticon;
		/// <summary>
		/// Indexed by emoticon id, in the order of DummyDialogEmoticon's buttons.
		/// </summary>
		public Sprite[] m_emoticonSprites;

		public DummyDialogLevelUp m_levelUpPrefab;

		private FENRARIXUser m_user;
		private GameAccountTypeID m_accountTypeID;
		private string m_profilePic;
		private bool m_isHost;
		private bool m_isReady;
		private bool m_isVIP;
		private bool m_isPlayedAlphaTest;
		private int m_level;
		private int m_ratingMCFrame;
		private int m_score;
		private FENRARIXCardList m_cardList;
		private FENRARIXCardListDisplay m_cardListDisplay;

		void Awake()
		{
			GameObject cardListDisplayObject = new GameObject("CardList");
			m_cardListDisplay = cardListDisplayObject.AddComponent<FENRARIXCardListDisplay>();
			m_cardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 11, 8f, 0.4f, 0.4f, FENRARIXCardListDisplay.MODE_SPRING);
			cardListDisplayObject.transform.parent = gameObject.transform;
			m_cardListDisplay.gameParent = cardListDisplayObject;
		}

		void Start()
		{
			m_buttonProfile.AddEventListener(this, "onClickProfile");
		}

		public FENRARIXUser user
		{
			get { return m_user; }
		}

		public GameAccountTypeID accountTypeID
		{
			set { m_accountTypeID = value; }
		}

		/// <summary>
		/// An avatar index for guests, the Facebook user id for Facebook accounts.
		/// </summary>
		public string profilePic
		{
			set { m_profilePic = value; }
		}

		public bool isHost
		{
			get { return m_isHost; }
			set {
				m_isHost = value;
				m_hostSign.SetActive(value);
			}
		}

		public bool isReady
		{
			get { return m_isReady; }
			set {
				m_isReady = value;
				m_readySign.SetActive(value);
			}
		}

		public bool isVIP
		{
			get { return m_isVIP; }
			set {
				m_isVIP = value;
				m_vipSign.SetActive(value);
			}
		}

		public bool isPlayedAlphaTest
		{
			get { return m_isPlayedAlphaTest; }
			set {
				m_isPlayedAlphaTest = value;
				m_alphaTestSign.SetActive(value);
			}
		}

		public bool isTurn
		{
			set { m_turnMC.SetActive(value); }
		}

		public bool isSpecialGebHua
		{
			set { m_specialGebHua.SetActive(value); }
		}

		public bool isSpecialSpeto2Club
		{
			set { m_specialSpeto2Club.SetActive(value); }
		}

		public bool isSpecialSpetoQSpades
		{
			set { m_specialSpetoQSpades.SetActive(value); }
		}

		/// <summary>
		/// The running score of the game, added to after each round.
		/// </summary>
		public int score
		{
			get { return m_score; }
			set {
				m_score = value;
				m_textScore.text = m_score.ToString();
			}
		}

		/// <summary>
		/// accountTypeID and profilePic must be set first, since the picture is shown here.
		/// </summary>
		public void setUser(FENRARIXUser user)
		{
			m_user = user;
			m_textName.text = user.name;
			showFacebookProfile();
		}

		/// <summary>
		/// Empties the seat: no user, no marks, no cards, score 0.
		/// </summary>
		public void reset()
		{
			m_user = null;
			m_textName.text = string.Empty;
			m_textLevel.text = string.Empty;
			m_picProfile.gameObject.SetActive(false);
			setRatingMCFrame(0);
			score = 0;
			isHost = false;
			isReady = false;
			isVIP = false;
			isPlayedAlphaTest = false;
			isTurn = false;
			isSpecialGebHua = false;
			isSpecialSpeto2Club = false;
			isSpecialSpetoQSpades = false;
			hideBotProfileMC();
			m_chatBubble.SetActive(false);
			m_stickerBubble.SetActive(false);
			m_emoticonBubble.SetActive(false);
			m_cardListDisplay.clearCardList();
			m_cardList = null;
		}

		public void setLevel(int level)
		{
			m_level = level;
			m_textLevel.text = level.ToString();
		}

		public int getLevel()
		{
			return m_level;
		}

		/// <summary>
		/// Frame 0 shows no rating.
		/// </summary>
		public void setRatingMCFrame(int frame)
		{
			m_ratingMCFrame = frame;
			m_ratingMCGood.SetActive(frame == 1);
			m_ratingMCMedium.SetActive(frame == 2);
			m_ratingMCBad.SetActive(frame == 3);
		}

		public int getRatingMCFrame()
		{
			return m_ratingMCFrame;
		}

		/// <summary>
		/// The seat shows the list face down and follows its changes.
		/// </summary>
		public void setCardList(FENRARIXCardList cardList)
		{
			m_cardList = cardList;
			m_cardListDisplay.displayForCardList(cardList, FENRARIXCardTypeID.BACK_CARD);
		}

		public FENRARIXCardList getCardList()
		{
			return m_cardList;
		}

		public FENRARIXCardListDisplay getCardListDisplay()
		{
			return m_cardListDisplay;
		}

		public void onChat(string msg)
		{
			m_textChat.text = msg;
			m_chatBubble.SetActive(true);
			// A new line restarts the bubble's time.
			StopCoroutine("hideChatBubble");
			StartCoroutine("hideChatBubble");
		}

		private IEnumerator hideChatBubble()
		{
			yield return new WaitForSeconds(BUBBLE_SHOW_TIME);
			m_chatBubble.SetActive(false);
		}

		/// <summary>
		/// The id is set position * 10 + sticker number (DummyDialogSticker.onClickStickerIcon),
		/// the set position being its place among the shop's sticker inventory items. The bubble
		/// belongs to this seat, so sitIndex is not needed.
		/// </summary>
		public IEnumerator showSticker(int stickerId, int sitIndex)
		{
			List<DummyInventoryItem> stickerSets = DummyItemShop.GetInstance().getInventoryItemsByItemTypeID(ItemTypeID.STICKER);
			string key = "sticker_inventory_id_" + stickerSets[stickerId / 10].itemId + "_" + (stickerId % 10);
			GameObject stickerObject = FENRARIXDownloadAssetBundleController.GetInstance().Load(DummyResources.STICKER_BUNDLE.AssetBundleName, key) as GameObject;
			m_sticker.sprite = stickerObject.GetComponent<SpriteRenderer>().sprite;

			m_stickerBubble.SetActive(true);
			yield return new WaitForSeconds(BUBBLE_SHOW_TIME);
			m_stickerBubble.SetActive(false);
		}

		public IEnumerator showEmotion(string uid, string name, int sitIndex, int emoticonID)
		{
			m_emoticon.sprite = m_emoticonSprites[emoticonID];

			m_emoticonBubble.SetActive(true);
			yield return new WaitForSeconds(BUBBLE_SHOW_TIME);
			m_emoticonBubble.SetActive(false);
		}

		/// <summary>
		/// The banner is placed at pos relative to the seat and destroys itself after its show.
		/// </summary>
		public void showLevelUp(int newLevel, int rewardChip, bool isMe, Vector3 pos)
		{
			DummyDialogLevelUp levelUp = Instantiate<DummyDialogLevelUp>(m_levelUpPrefab);
			levelUp.transform.parent = gameObject.transform;
			levelUp.transform.localPosition = pos;
			levelUp.StartCoroutine(levelUp.show(newLevel, rewardChip, isMe));
		}

		public void showSpecialGebHua()
		{
			isSpecialGebHua = true;
		}

		public void showSpecialSpeto2Club()
		{
			isSpecialSpeto2Club = true;
		}

		public void showSpecialSpetoQSpades()
		{
			isSpecialSpetoQSpades = true;
		}

		/// <summary>
		/// A bot plays for the seat's player: the bot picture covers the player's.
		/// </summary>
		public void showBotProfileMC(int sitIndex)
		{
			m_botProfileMC.SetActive(true);
			m_picProfile.gameObject.SetActive(false);
		}

		public void hideBotProfileMC()
		{
			m_botProfileMC.SetActive(false);
		}

		/// <summary>
		/// Shows the player's own picture: an avatar for guests, the Facebook photo for Facebook
		/// accounts.
		/// </summary>
		public void showFacebookProfile()
		{
			m_picProfile.gameObject.SetActive(true);
			if (m_accountTypeID != GameAccountTypeID.Facebook)
			{
				m_picProfile.sprite = DummyProfilePicSprite.Instance.getProfilePic(int.Parse(m_profilePic));
			}
			else
			{
				StartCoroutine(FENRARIXFacebookController.GetInstance().setFBPhotoForUID(m_profilePic, m_picProfile, 80, 80));
			}
		}

		/// <summary>
		/// Hides the mark only; the seat stays host, e.g. for a seat change.
		/// </summary>
		public void hideHostSign()
		{
			m_hostSign.SetActive(false);
		}

		public void hideKickButton()
		{
			m_kickButton.SetActive(false);
		}

		public void setSlotColor(int slotIndex)
		{
			m_slotBackground.color = SLOT_COLORS[slotIndex];
		}

		/// <summary>
		/// Tapping another player's seat asks the server for that player's profile; the dialog
		/// takes the name and picture from the seat, as DummyMenuBar does for one's own.
		/// </summary>
		private void onClickProfile(FENRARIXButton sender)
		{
			if (m_user != null && !GameState.GetInstance().isMe(m_user.uid))
			{
				DummyDialogUserProfile.tempUserProfileName = m_user.name;
				DummyDialogUserProfile.tempGuestProfileID = m_profilePic;
				DummyDialogUserProfile.tempGameAccountTypeID = m_accountTypeID;
				GameState.GetInstance().requestDummyUserProfileData(m_user.uid);
			}
		}
	}
}

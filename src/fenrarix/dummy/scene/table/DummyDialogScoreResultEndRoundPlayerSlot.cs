/*
 * Fills one player's row in the end-of-round score dialog: profile picture, seat background, name,
 * four score texts, two face-up card lists and a row of badges for special scoring events. Awake
 * runs initMember, which builds the two card-list children and the badge list, so setupDataDisplay
 * depends on Awake having run first. setupDataDisplay resets the badge slot index, then asks
 * getNextUnusedSpecialPointMC for each badge the player's flags and counts call for. That method
 * loads the matching prefab from Resources and places it in the next slot along x.
 */
using System.Collections.Generic;
using fenrarix.dummy.card;
using fenrarix.dummy.util;
using UnityEngine;

namespace fenrarix.dummy.scene.table
{
	public class DummyDialogScoreResultEndRoundPlayerSlot : MonoBehaviour
	{
		/// <summary>
		/// These strings serve only as keys for the switch in getNextUnusedSpecialPointMC, which
		/// maps each one to a prefab path.
		/// </summary>
		private const string SPECIAL_LABEL_KNOCK = "nok";
		
		private const string SPECIAL_LABEL_COLOR_KNOCK = "color nok";
		
		private const string SPECIAL_LABEL_DARK_KNOCK = "dark nok";
		
		private const string SPECIAL_LABEL_DARK_COLOR_KNOCK = "color dark nok";
		
		private const string SPECIAL_LABEL_PID_TUA_FAAK = "end with fak";
		
		private const string SPECIAL_LABEL_GEB_HUA = "keb hau";
		
		private const string SPECIAL_LABEL_TING_PEE = "ting Pii";
		
		private const string SPECIAL_LABEL_TING_TEM = "ting";
		
		private const string SPECIAL_LABEL_TING_PEE_HUA = "ting Pii hua";
		
		private const string SPECIAL_LABEL_TING_DUMMY = "ting dummy";
		
		private const string SPECIAL_LABEL_TING_NGO = "ting tua stupid";
		
		private const string SPECIAL_LABEL_FAAKED_SPETO = "deposited speto";
		
		private const string SPECIAL_LABEL_DARK = "dark";
		
		private const string SPECIAL_LABEL_PID_SPETO = "pid_speto";
		
		private const string SPECIAL_LABEL_TING_PEE_SPETO = "ting_speto";

		private GameObject m_pkDialogScoreResultSlot;
		
		/// <summary>
		/// Badges in the order they were created, which is also left-to-right on screen.
		/// </summary>
		private List<GameObject> m_specialPointMCs;
		
		/// <summary>
		/// Slot number for the next badge. It sets both the badge's x offset and its z depth.
		/// </summary>
		private int m_nextUnusedSpecialPointMCIndex;
		
		public SpriteRenderer m_picProfile;

		public tk2dTextMesh m_textPlayerName;

		public tk2dTextMesh m_textTotalScore;

		public tk2dTextMesh m_textGerdLongFaakScore;

		public tk2dTextMesh m_textOnHandScore;

		public tk2dTextMesh m_textSpecialScore;

		private DummyCardListDisplay m_gerdLongFaakCardListDisplay;

		private DummyCardListDisplay m_onHandCardListDisplay;
		
		public void show()
		{
			gameObject.SetActive(true);
		}

		public void hide()
		{
			gameObject.SetActive(false);
		}

		public void setupDataDisplay(DummyPlayer player, Sprite[] listGuestProfilePic)
		{
			// Resetting the index makes the first badge of this call start again at x = 19.
			m_nextUnusedSpecialPointMCIndex = 0;
			
			// For non-Facebook accounts, profileID must parse as an int, since it indexes the
			// built-in pictures; non-numeric text throws FormatException. The 0.32 scale applies
			// only on this path, while the Facebook photo is fetched asynchronously by a coroutine
			// at 40×40.
			if (player.accountTypeID != GameAccountTypeID.Facebook)
			{
				m_picProfile.sprite = DummyProfilePicSprite.Instance.getProfilePic(int.Parse(player.profileID));
				
				m_picProfile.transform.localScale = new Vector2(0.32f, 0.32f);
			}
			else
			{
				StartCoroutine(FENRARIXFacebookController.GetInstance().setFBPhotoForUID(player.profileID, m_picProfile, 40, 40));
			}
			
			// Seats are 1-based here, because setBackgroundColor subtracts 1.
			setBackgroundColor(player.sitIndex);
			
			m_textPlayerName.text = player.name;
			
			// Gerd/long/faak is always drawn in the positive color and on-hand in the negative
			// color. Both show the raw number plus "P", with no sign added.
			m_textGerdLongFaakScore.color = DummyHelper.getPositiveColor();
			
			m_textGerdLongFaakScore.text = player.scoreGerdLongFaak + "P";
			
			m_textOnHandScore.color = DummyHelper.getNegativeColor();
			
			m_textOnHandScore.text = player.scoreOnHand + "P";

			Color color;
			
			string scoreTextData = string.Empty;
			
			// Positive values get an explicit "+". Zero shows "0P" in the positive color. Negative
			// values keep the minus from number formatting. For example, 25 gives "+25P" and -30
			// gives "-30P" in the negative color.
			if (player.scoreSpecial > 0)
			{
				scoreTextData = "+" + player.scoreSpecial + "P";
				
				color = DummyHelper.getPositiveColor();
			}
			else if (player.scoreSpecial == 0)
			{
				scoreTextData = "0P";
				
				color = DummyHelper.getPositiveColor();
			}
			else
			{
				scoreTextData = player.scoreSpecial + "P";
				
				color = DummyHelper.getNegativeColor();
			}
			
			m_textSpecialScore.color = color;
			
			m_textSpecialScore.text = scoreTextData;

			// The total score uses the same sign and color rule as the special score.
			scoreTextData = string.Empty;
			
			if (player.scoreTotal > 0)
			{
				scoreTextData = "+" + player.scoreTotal + "P";
				
				color = DummyHelper.getPositiveColor();
			}
			else if (player.scoreTotal == 0)
			{
				scoreTextData = "0P";
				
				color = DummyHelper.getPositiveColor();
			}
			else
			{
				scoreTextData = player.scoreTotal + "P";
				
				color = DummyHelper.getNegativeColor();
			}
			
			m_textTotalScore.color = color;
			
			m_textTotalScore.text = scoreTextData;

			m_gerdLongFaakCardListDisplay.displayForCardList(player.gerdCardList, fenrarix.card.FENRARIXCardTypeID.FRONT_CARD);
			
			m_onHandCardListDisplay.displayForCardList(player.handCardList, fenrarix.card.FENRARIXCardTypeID.FRONT_CARD);
			
			// Moves the card renderers onto the "Popup" sorting layer so they draw with the
			// dialog. This must come after displayForCardList, which fills cardDisplays.
			setSortingLayer(m_gerdLongFaakCardListDisplay.cardDisplays);
			
			setSortingLayer(m_onHandCardListDisplay.cardDisplays);
			
			// The knock flags are exclusive: the first true one wins. Every knock variant adds the
			// plain knock badge first, then its own badge. The dark badge appears only when no
			// knock flag is set.
			if (player.isKnock)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_KNOCK));
			}
			else if (player.isColorKnock)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_KNOCK));
				
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_COLOR_KNOCK));
			}
			else if (player.isDarkKnock)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_KNOCK));
				
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_DARK_KNOCK));
			}
			else if (player.isDarkColorKnock)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_KNOCK));
				
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_DARK_COLOR_KNOCK));
			}
			else if (player.isDark)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_DARK));
			}

			// The checks from here on are independent, so several badges can be added, and their
			// order sets their left-to-right order.
			if (player.isGebHua)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_GEB_HUA));
			}
			
			if (player.isPidTuaFaak)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_PID_TUA_FAAK));
			}
			
			if (player.isPidSpeto)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_PID_SPETO));
			}
			
			GameObject specialPointMC;
			
			// Count-based badges write "-" + 50 × count into the prefab's child named "score"; for
			// example, numTingDummy = 2 gives "-100P". Each such prefab needs a "score" child with
			// a tk2dTextMesh, or Find returns null and this line throws.
			if (player.numTingPeeSpeto > 0)
			{
				specialPointMC = getNextUnusedSpecialPointMC(SPECIAL_LABEL_TING_PEE_SPETO);
				
				specialPointMC.transform.Find("score").GetComponent<tk2dTextMesh>().text = "-" + (50 * player.numTingPeeSpeto) + "P";
				
				m_specialPointMCs.Add(specialPointMC);
			}
			
			if (player.numTingPeeHua > 0)
			{
				specialPointMC = getNextUnusedSpecialPointMC(SPECIAL_LABEL_TING_PEE_HUA);
				
				specialPointMC.transform.Find("score").GetComponent<tk2dTextMesh>().text = "-" + (50 * player.numTingPeeHua) + "P";
				
				m_specialPointMCs.Add(specialPointMC);
			}
			
			if (player.numTingDummy > 0)
			{
				specialPointMC = getNextUnusedSpecialPointMC(SPECIAL_LABEL_TING_DUMMY);
				
				specialPointMC.transform.Find("score").GetComponent<tk2dTextMesh>().text = "-" + (50 * player.numTingDummy) + "P";
				
				m_specialPointMCs.Add(specialPointMC);
			}
			
			if (player.numTingTem > 0)
			{
				specialPointMC = getNextUnusedSpecialPointMC(SPECIAL_LABEL_TING_TEM);
				
				specialPointMC.transform.Find("score").GetComponent<tk2dTextMesh>().text = "-" + (50 * player.numTingTem) + "P";
				
				m_specialPointMCs.Add(specialPointMC);
			}
			
			if (player.numFaakedSpeto > 0)
			{
				specialPointMC = getNextUnusedSpecialPointMC(SPECIAL_LABEL_FAAKED_SPETO);
				
				specialPointMC.transform.Find("score").GetComponent<tk2dTextMesh>().text = "-" + (50 * player.numFaakedSpeto) + "P";
				
				m_specialPointMCs.Add(specialPointMC);
			}
			
			if (player.isTingNgo)
			{
				m_specialPointMCs.Add(getNextUnusedSpecialPointMC(SPECIAL_LABEL_TING_NGO));
			}
		}
		
		/// <summary>
		/// Each object in the list must carry a Renderer.
		/// </summary>
		private void setSortingLayer(List<GameObject> listGameObject)
		{
			foreach (GameObject item in listGameObject)
			{
				item.GetComponent<Renderer>().sortingLayerName = "Popup";
			}
		}
		
		private void setTextChip(tk2dTextMesh textChip, int chip)
		{

			if (chip >= 0)
			{
				textChip.color = DummyHelper.getPositiveColor();
			}
			else
			{
				textChip.color = DummyHelper.getNegativeColor();
			}

			// The "{0:0,0}" format adds group separators and pads to at least two digits: 1234
			// gives "1,234", -1234 gives "-1,234", 5 gives "05" and 0 gives "00".
			textChip.text = string.Format("{0:0,0}", chip);
		}

		private void initMember()
		{
			// Created once here and only added to afterwards.
			m_specialPointMCs = new List<GameObject>();
			
			// Card List
			GameObject gerdLongFaakCardListDisplayObject = new GameObject("GerdLongFaak");
			
			gerdLongFaakCardListDisplayObject.AddComponent<DummyCardListDisplay>();
			
			m_gerdLongFaakCardListDisplay = gerdLongFaakCardListDisplayObject.GetComponent<DummyCardListDisplay>();

			// Both card lists get identical init settings and differ only in their start Y, 190
			// here and 110 for the on-hand list.
			m_gerdLongFaakCardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 21, 20.0f, 0.48f, 0.48f, fenrarix.card.FENRARIXCardListDisplay.MODE_SPRING, 0f, fenrarix.card.FENRARIXCardListDisplay.DISTRIBUTE_VERTICAL_MODE_TOP_LEFT);
			
			// Parenting to the slot makes the card lists move and hide together with the row.
			gerdLongFaakCardListDisplayObject.transform.parent = gameObject.transform;
			
			m_gerdLongFaakCardListDisplay.gameParent = this.gameObject;
			
			m_gerdLongFaakCardListDisplay.startCardX = 19;
			
			m_gerdLongFaakCardListDisplay.startCardY = 190;
			
			GameObject onHandCardListDisplayObject = new GameObject("OnHandCard");
			
			onHandCardListDisplayObject.AddComponent<DummyCardListDisplay>();
			
			m_onHandCardListDisplay = onHandCardListDisplayObject.GetComponent<DummyCardListDisplay>();
			
			m_onHandCardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 21, 20.0f, 0.48f, 0.48f, fenrarix.card.FENRARIXCardListDisplay.MODE_SPRING, 0f, fenrarix.card.FENRARIXCardListDisplay.DISTRIBUTE_VERTICAL_MODE_TOP_LEFT);
			
			onHandCardListDisplayObject.transform.parent = gameObject.transform;
			
			m_onHandCardListDisplay.gameParent = this.gameObject;
			
			m_onHandCardListDisplay.startCardX = 19;
			
			m_onHandCardListDisplay.startCardY = 110;
		}
		
		private void setBackgroundColor(int sitIndex)
		{
			// Reloads the whole sprite set from Resources on each call.
			Sprite[] mySprites = Resources.LoadAll<Sprite>("SpriteCollectionData/Table_ScoreResult");

			// sitIndex 1 selects the first sprite. The slot object needs its own SpriteRenderer.
			this.gameObject.GetComponent<SpriteRenderer>().sprite = mySprites[sitIndex-1];
		}
		
		private GameObject getNextUnusedSpecialPointMC(string specialLabel)
		{
			// A label with no matching case leaves this null, and the Instantiate call below then
			// throws.
			Object specialPointPrefab = null;

			switch (specialLabel)
			{
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_KNOCK:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_Knock");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_COLOR_KNOCK:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_KnockColor");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_DARK_KNOCK:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_DarkKnock");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_DARK_COLOR_KNOCK:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_DarkKnockColor");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_PID_TUA_FAAK:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_PidTuaFak");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_GEB_HUA:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_KebHua");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_TING_PEE:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_TingPii");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_TING_TEM:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_TingTem");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_TING_PEE_HUA:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_TingPiiHua");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_TING_DUMMY:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_TingMii");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_TING_NGO:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_Stupid");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_FAAKED_SPETO:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_TookFakSpeto");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_DARK:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_Dark");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_PID_SPETO:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_PidSpeto");
					break;
				
				case DummyDialogScoreResultEndRoundPlayerSlot.SPECIAL_LABEL_TING_PEE_SPETO:
				
					specialPointPrefab = Resources.Load<Object>("Prefabs/Dialog/ScoreResult_Card/ScoreCard_TingPiiSpeto");
					break;
			}
			
			// Badges sit 55 units apart on one row at y = 10. Index 0 goes to x = 19, index 1 to x
			// = 74, index 2 to x = 129, with z values -0.001, -0.002 and -0.003.
			float startPlacedX = 19;
			
			float placedY = 10;
			
			GameObject specialPointMC = (GameObject) GameObject.Instantiate(specialPointPrefab);
			
			specialPointMC.transform.parent = this.gameObject.transform;
			
			// The shrinking z keeps later badges drawn in front of earlier ones.
			specialPointMC.transform.localPosition = new Vector3(startPlacedX + m_nextUnusedSpecialPointMCIndex * 55,
				placedY,
				(m_nextUnusedSpecialPointMCIndex + 1) * -0.001f);

			// The index advances only after placement, so each call takes the next free slot.
			m_nextUnusedSpecialPointMCIndex++;
			
			return specialPointMC;
		}

		void Awake()
		{
			// Runs before any setupDataDisplay call, so the badge list and card-list children
			// exist when data arrives.
			initMember();
		}

		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
		}
	}
}

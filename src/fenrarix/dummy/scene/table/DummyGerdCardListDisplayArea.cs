/*
 * Lays out gerd card lists in a grid of three per row, each shown by a DummyCardListDisplay on its
 * own child GameObject. addCardList places each new group by its index, and once a fourth row
 * exists resetCardListDisplay lifts the upper rows. reset clears every group, destroying its
 * object and emptying both lists, which Awake creates before any add.
 */
using UnityEngine;
using System.Collections.Generic;
using fenrarix.card;
using fenrarix.dummy.card;

namespace fenrarix.dummy.scene.table{
	
	public class DummyGerdCardListDisplayArea : MonoBehaviour
	{
		private const float START_POSITION_X 	= 12f;
		private const float START_POSITION_Y 	= 115f;
		private const float GAP_WIDTH 			= 105f;
		private const float GAP_HEIGHT 			= 58f;
		private const int GERD_CARD_LIST_CAPACITY = 3;
		/// <summary>
		/// Parallel to m_groupGerdCard: entry i here is the list shown by group i.
		/// </summary>
		private List<DummyCardList> m_gerdCardListDisplays;
		private List<GameObject> m_groupGerdCard;
		
		
		
		public List<DummyCardList> gerdCardListDisplays { get { return m_gerdCardListDisplays; } }
		
		public void reinitialize()
		{
			reset();
		}
		
		private void onRollOver()
		{
			
		}
		
		public void addCardList(DummyCardList cardList)
		{
			GameObject groupGerdCard = new GameObject("groupGerdCard");
			m_groupGerdCard.Add(groupGerdCard);
			
			DummyCardListDisplay groupGerdCardListDisplay = groupGerdCard.AddComponent<DummyCardListDisplay>();
			groupGerdCardListDisplay.init(DummyCardListDisplayDelegate.GetInstance(), 4, 20f,
							  0.48f, 0.48f, FENRARIXCardListDisplay.MODE_SPRING);
			
			
			
			
			groupGerdCard.transform.parent = this.gameObject.transform;
			groupGerdCardListDisplay.gameParent = groupGerdCard;
			
			m_gerdCardListDisplays.Add(cardList);
			
			int groupIndex = m_gerdCardListDisplays.Count-1;
			
			// groupIndex/3 is integer division, so this is the row, rounded down; index 4 gives
			// row 1 and column 1, placed at x 117, y 57.
			int multiplierY = Mathf.CeilToInt(groupIndex/GERD_CARD_LIST_CAPACITY);
			
			int gapX = groupIndex % GERD_CARD_LIST_CAPACITY; //kalo di divide 3 sisanya seberapa.
			float gapY = GAP_HEIGHT;
			
			// Each later group gets a z 0.001 lower, so overlapping groups keep a fixed depth
			// order.
			groupGerdCard.transform.localPosition = new Vector3(START_POSITION_X + (gapX*GAP_WIDTH), START_POSITION_Y - (multiplierY*gapY),-0.001f * groupIndex);
			
			groupGerdCardListDisplay.displayForCardList(cardList, FENRARIXCardTypeID.GERD_CARD);
			
			// From the tenth group (index 9, the fourth row) onward, every add lifts the rows above
			// row 0 to fit the fourth row.
			if(groupIndex >= 9)
			{
				resetCardListDisplay();
			}
			
		}
		
		public void resetCardListDisplay()
		{
			for(int i=0; i<m_groupGerdCard.Count; i++)
			{
				// Row r sits r*20 above its place from addCardList and row 0 stays put, so repeated
				// calls give the same places.
				float gapY = (i/GERD_CARD_LIST_CAPACITY)*20f;
				// For index 10, row 3: y = 115 - 174 + 60 = 1.
				m_groupGerdCard[i].transform.localPosition = new Vector3(m_groupGerdCard[i].transform.localPosition.x,START_POSITION_Y - (i/GERD_CARD_LIST_CAPACITY)*GAP_HEIGHT+gapY,m_groupGerdCard[i].transform.localPosition.z);
			}
		}
		
		public void reset()
		{
			foreach(GameObject groupGerdCard in m_groupGerdCard)
			{
				DummyCardListDisplay groupGerdCardListDisplay = groupGerdCard.GetComponent<DummyCardListDisplay>();
				// Clears the display's cards before its GameObject is destroyed.
				groupGerdCardListDisplay.clearCardList();
				
				Destroy(groupGerdCard);
				
			}
			
			m_groupGerdCard.Clear();
			m_gerdCardListDisplays.Clear();
		}
		
		void Awake()
		{
			m_groupGerdCard = new System.Collections.Generic.List<GameObject>();
			m_gerdCardListDisplays = new System.Collections.Generic.List<DummyCardList>();
		}
	}
}

/*
 * Holds the scene references for one player's row in a score dialog, whose only logic picks the
 * rank sprite.
 */
using UnityEngine;
using fenrarix.card;
using fenrarix.dummy.card;

namespace fenrarix.dummy.scene.table{
	public class DummyDialogScoreSlot : MonoBehaviour {

		
		public tk2dTextMesh m_textChipResult;
		public Sprite[] m_chipBG;
		public SpriteRenderer m_spriteChipBG;
		public tk2dTextMesh m_textName;
		public Sprite[] m_rank;
		public SpriteRenderer m_spriteRank;
		
		public tk2dTextMesh m_textScore_1;
		public tk2dTextMesh m_textScore_2;
		public tk2dTextMesh m_textScore_3;
		public tk2dTextMesh m_textScore_4;
		public tk2dTextMesh m_textScore_5;
		public tk2dTextMesh m_textScoreResult;
		public SpriteRenderer m_picProfile;
		
		
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
	
		}
		
		
		public void setRankBG(int id)
		{
			// id is 1-based: id 1 picks m_rank[0], so it must lie between 1 and m_rank.Length.
			m_spriteRank.sprite = m_rank[id-1];
		}
	}
}

/*
 * Shows the user's level, XP text and a scaled progress bar. In Awake it registers as an observer
 * of GameState's dummyUser and draws at once, and notify redraws the same way whenever that user
 * notifies. OnDestroy unregisters using the stored reference.
 */
using UnityEngine;
using fenrarix.dummy.scene;
using ZalsaVia.Patterns;

namespace fenrarix.dummy.scene
{
	public class DummyXPBar : MonoBehaviour, IDGTObserver
		
	{
		private float m_nOriginalLevelBarX;
		
		public tk2dTextMesh m_xpText;
		public tk2dTextMesh m_levelText;
		public SpriteRenderer m_progressBar;
		// The user outlives the bar, which stops observing it when destroyed.
		private DummyUser m_dummyUser;

		public void Awake()
		{
			DummyUser dummyUser = GameState.GetInstance().dummyUser;
			dummyUser.addObserver(this);
			m_dummyUser = dummyUser;
			setupWithDummyUser(dummyUser);

			Debug.Log("DummyXPBar Awake");
		}

		private void OnDestroy()
		{
			m_dummyUser.removeObserver(this);
		}
		
		private void setupWithDummyUser(DummyUser dummyUser)
		{
			m_levelText.text = string.Empty + dummyUser.level;
			m_xpText.text = dummyUser.currentXP + "/" + dummyUser.requireXP;
			// The XP text is set to a fixed yellow on every redraw.
			m_xpText.color = new Color(240f / 255f, 223f / 255f, 0f, 1.0f);

			setupLevelBarMC(dummyUser.currentXP, dummyUser.requireXP);
		}
		
		private void setupLevelBarMC(int currentXP, int requireXP)
		{
			// Ratio of current to required XP. At 30 of 120 this gives 0.25, so the bar is scaled
			// to a quarter of its width along x.
			float progress = (float)currentXP/(float)requireXP;
			
			// The progress bar is optional; the texts update even when it is unassigned.
			if(m_progressBar != null)
			{
				m_progressBar.transform.localScale = new Vector3(progress, 1f, 1f);
			}
		}

		#region IDGTObserver implementation

		public void notify (IDGTSubject o)
		{	
			// Redraws from the subject passed in rather than from the stored m_dummyUser.
			DummyUser dummyUser = o as DummyUser;
			this.setupWithDummyUser(dummyUser);
		}

		#endregion

	}
}

using UnityEngine;
using System.Collections;

namespace fenrarix.dummy.scene.table
{
	/// <summary>
	/// The turn countdown on the Ani_Timer prefab, shown on the active seat. When it runs out
	/// during the player's own turn, the table locks the player's input.
	/// </summary>
	public class DummyTimer : MonoBehaviour
	{
		public tk2dTextMesh m_TimeCount;

		private int timeLeft;

		public void showWithTime(int seconds)
		{
			timeLeft = seconds;
			StartCoroutine(timerCoroutine());
		}

		/// <summary>
		/// The running count goes on from the new value, e.g. the time left after a reconnect.
		/// </summary>
		public void setTimeLeft(int seconds)
		{
			timeLeft = seconds;
			m_TimeCount.text = timeLeft + "";
		}

		/// <summary>
		/// Counts down once a second. At zero the own turn is timed out; the table is in an active
		/// state only on the player's own turn.
		/// </summary>
		IEnumerator timerCoroutine()
		{
			while (timeLeft > 0)
			{
				m_TimeCount.text = timeLeft + "";
				yield return new WaitForSeconds(1);
				--timeLeft;
			}
			m_TimeCount.text = "0";

			DummyTableScene table = DummyTableScene.GetInstance();
			int state = table.getDummyPlayerState();
			if (state == DummyTableScene.DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITGEBJUA
			    || state == DummyTableScene.DUMMY_PLAYER_STATE_PLAYING_ACTIVE_WAITTING)
			{
				table.myTurnTimeOut();
			}
		}
	}
}

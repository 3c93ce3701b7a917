/*
 * Shows a whole-second countdown on m_TimeCount; startTimeCount seeds it and runs the coroutine,
 * named by string so stopTimeCount can stop it.
 */
using UnityEngine;
using System.Collections;

	public class DummyKickTimer : MonoBehaviour {

	public tk2dTextMesh m_TimeCount;

	private int timeLeft;


	public void startTimeCount(int timeCount)
	{
		timeLeft=timeCount;
		StartCoroutine("timerCoroutine");
	}

	public void stopTimeCount()
	{
		StopCoroutine("timerCoroutine");
		Destroy(gameObject);
	}

	public void destroyTime()
	{
		Destroy(gameObject);
	}
	
	IEnumerator timerCoroutine()
	{
		while(true)
		{
			// Stops before showing 0; starting at 3 shows 3, 2, 1.
			if(timeLeft == 0)
			{
				yield break;
			}
			m_TimeCount.text = timeLeft+"";
			yield return new WaitForSeconds(1);
			--timeLeft;
		}
	}
}

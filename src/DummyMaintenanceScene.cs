/*
 * Waits 30 seconds, calls Game.ClearRemote and then loads LoginScene. OnDestroy stops the
 * coroutine by name, so leaving the scene first cancels the retry.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class DummyMaintenanceScene : MonoBehaviour
{
	public void Awake() 
	{
		StartCoroutine("onRetryToConnect");
	}

	public void OnDestroy()
	{
		StopCoroutine("onRetryToConnect");
	}

	private IEnumerator onRetryToConnect()
	{

		yield return new WaitForSeconds(30f);
		Game.GetInstance().ClearRemote();
		StartCoroutine(FENRARIXSceneController.Instance.ChangeGameScene("LoginScene"));
	}
}

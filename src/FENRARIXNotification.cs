using UnityEngine;
using System.Collections;

/// <summary>
/// The announcement banner that FENRARIXNotificationController queues. Show puts the message up
/// for showTime seconds; then the banner calls callbackWhenClose with itself and is destroyed.
/// </summary>
public class FENRARIXNotification : MonoBehaviour {

	public tk2dTextMesh m_messageText;

	public FENRARIXSelector callbackWhenClose { get; set; }

	public string message { get; set; }

	public int showTime { get; set; }

	public bool isDontDestroyOnLoad {
		set {
			if (value) {
				DontDestroyOnLoad (gameObject);
			}
		}
	}

	public void Show () {
		m_messageText.text = message;
		StartCoroutine (closeAfterShowTime ());
	}

	private IEnumerator closeAfterShowTime () {
		yield return new WaitForSeconds (showTime);
		// Runs before Destroy, like FENRARIXPopUp, so the queue can show the next banner.
		if (callbackWhenClose != null) {
			callbackWhenClose.performSelector (this);
		}
		Destroy (gameObject);
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using fenrarix.dummy.util;

/// <summary>
/// Persistent scene switcher. It also keeps the shop tab the next ShopScene opens on.
/// </summary>
public class FENRARIXSceneController : MonoBehaviour {

	static FENRARIXSceneController m_singleton;

	public static FENRARIXSceneController Instance {
		get {
			if (m_singleton == null) {
				GameObject go = new GameObject ("FENRARIXSceneController");
				m_singleton = go.AddComponent<FENRARIXSceneController> ();
				DontDestroyOnLoad (go);
			}
			return m_singleton;
		}
	}

	/// <summary>
	/// The name of the current scene.
	/// </summary>
	public string GameScene {
		get { return SceneManager.GetActiveScene ().name; }
	}

	public int moveToTabAtIndex { get; set; }

	/// <summary>
	/// The engine loads the scene in the next frame, so the coroutine finishes a frame later,
	/// once the new scene's behaviours are awake and started. What the network brings meanwhile
	/// waits for the new scene, or a popup made now would go with the old one.
	/// </summary>
	public IEnumerator ChangeGameScene (string sceneName) {
		SceneManager.LoadScene (sceneName);
		if (!DummyNetworkProcessing.GetInstance ().disableNetwork) {
			DummyNetworkProcessing.GetInstance ().disableNetwork = true;
			StartCoroutine (enableNetworkNextFrame ());
		}
		yield return null;
	}

	private IEnumerator enableNetworkNextFrame () {
		yield return null;
		DummyNetworkProcessing.GetInstance ().disableNetwork = false;
	}

	public IEnumerator ChangeGameSceneWithDelay (string sceneName, float delay) {
		yield return new WaitForSeconds (delay);
		yield return ChangeGameScene (sceneName);
	}
}

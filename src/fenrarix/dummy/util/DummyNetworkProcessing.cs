using UnityEngine;

namespace fenrarix.dummy.util
{
	/// <summary>
	/// Lazily created singleton that survives scene loads and pumps the server connection once a
	/// frame, so replies reach GameState on the player loop's thread. disableNetwork holds them back.
	/// </summary>
	public class DummyNetworkProcessing : MonoBehaviour
	{
		private static DummyNetworkProcessing m_singleton;

		public static DummyNetworkProcessing GetInstance()
		{
			if (m_singleton == null) {
				GameObject go = new GameObject("DummyNetworkProcessing");
				m_singleton = go.AddComponent<DummyNetworkProcessing>();
				DontDestroyOnLoad(go);
			}

			return m_singleton;
		}

		public bool disableNetwork;

		public bool isLoggedIn;

		public ReachabilityStatusTypeID reachabilityStatus;

		private void Update()
		{
			if (!disableNetwork) {
				Game.GetInstance().ProcessNetworkEvents();
			}
		}
	}
}

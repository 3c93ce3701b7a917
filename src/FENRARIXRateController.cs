/*
 * Keeps one persistent controller that remembers whether the player has rated the current client
 * version and, if not, opens the rating dialog. Awake keeps the first instance alive across
 * scenes, destroys later copies, and loads the flag from PlayerPrefs. promptRatePopup builds the
 * dialog from a prefab and hands it to the popup controller. The dialog later sets isRated through
 * Instance.
 */
using UnityEngine;

using ZalsaVia.PopUp;

public class FENRARIXRateController : MonoBehaviour {

	const string KEYISRATED = "ISRATED";
	const string KEYRATEDVERSION = "RATEDVERSION";

	/// <summary>
	/// Set only in Awake, so Instance is null until a controller has woken.
	/// </summary>
	private static FENRARIXRateController instance;

	private bool m_isRated;

	[SerializeField]
	private int m_allowRateAtStar;
	[SerializeField]
	private string m_AppleStoreID;
	[SerializeField]
	private string m_GoogleStoreID;

	static FENRARIXRateController GetInstance () {
		return instance;
	}

	public static FENRARIXRateController Instance {
		get { return GetInstance (); }
	}

	public void Awake () {
		if ( instance ){
			DestroyImmediate (gameObject);
			return;
		}

		DontDestroyOnLoad (this);
		instance = this;

		m_isRated = false;
		if ( PlayerPrefs.HasKey(KEYISRATED) ) {
			m_isRated = PlayerPrefs.GetInt (KEYISRATED) == 1;
			// A flag saved under another client version is reset. Going through the setter also
			// rewrites both keys with the current version, so the reset sticks on the next launch.
			if ( !( PlayerPrefs.GetString (KEYRATEDVERSION).Equals (Game.GAME_CLIENT_VERSION) ) ){
				isRated = false;
			}
		}
	}

	public bool isRated {
		get { 
			return m_isRated; 
		}
		set { 
			m_isRated = value;
			PlayerPrefs.SetInt (KEYISRATED, m_isRated ? 1 : 0);
			PlayerPrefs.SetString (KEYRATEDVERSION, Game.GAME_CLIENT_VERSION);
		}
	}

	public int allowRateAtStar {
		get {
			return m_allowRateAtStar;
		}
	}

	public string appleStoreID {
		get { 
			return m_AppleStoreID;
		}
	}

	public string googleStoreID {
		get { 
			return m_GoogleStoreID;
		}
	}

	public void promptRatePopup () {
		if ( !m_isRated )
		{
			FENRARIXRatePopup popup = createRatePopup ();
			FENRARIXPopUpController.GetInstance ().add (popup);
		}
	}

	private FENRARIXRatePopup createRatePopup () {
		Vector3 position = new Vector3 (0.0f, 0.0f, 0.0f);
		GameObject prefab = FENRARIXResourcesManager.GetInstance().GetPrefab("Prefabs/Dialog/dialog_ratingApp");
		GameObject dialogGameObject = Instantiate (prefab, position, Quaternion.identity);

		return dialogGameObject.GetComponent<FENRARIXRatePopup> ();
	}
}

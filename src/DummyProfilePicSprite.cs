/*
 * Lazily created holder of the profile picture sprites. The first access loads the ProfilePic
 * prefab from the theme asset bundle, instantiates it, keeps its component and marks it to survive
 * scene loads. Later accesses reuse that instance.
 */
using UnityEngine;

public class DummyProfilePicSprite : MonoBehaviour {

	[SerializeField]
	private Sprite[] m_profilePic;

	private static DummyProfilePicSprite instance = null;
	private static DummyProfilePicSprite GetInstance () {
		if (instance == null) {
			Object prefab = FENRARIXDownloadAssetBundleController.GetInstance ().Load (DummyResources.THEME_BUNDLE.AssetBundleName, "ProfilePic");
			GameObject profilePicObject = Instantiate (prefab) as GameObject;
			instance = profilePicObject.GetComponent <DummyProfilePicSprite> ();
			DontDestroyOnLoad (profilePicObject);
		}
		return instance;
	}
	public static DummyProfilePicSprite Instance {
		get {
			return GetInstance ();
		}
	}
    
    public Sprite getProfilePic(int index)
    {
        // Indexes past the end fall back to the first sprite. With five sprites, index 7 returns
        // sprite 0.
        if (index > m_profilePic.Length - 1)
        {
            return m_profilePic[0];
        }
        else
        {
            return m_profilePic[index];
        }
    }
}

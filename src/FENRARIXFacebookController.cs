/*
 * Wraps the Facebook SDK in one lazily created singleton that survives scene loads. It handles
 * init, read-permission login, logout, a Graph request for the user's first name and link sharing,
 * plus coroutines that load a user's picture or first name into a renderer or text mesh. Login,
 * user-data and share calls all store their caller's selector in one shared field, so a new call
 * replaces the target of any callback still pending. After a login, the result is reported only
 * once the name request has come back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook;
using Facebook.Unity;
using Facebook.MiniJSON;

public class FENRARIXFacebookController : MonoBehaviour 
{
	static FENRARIXFacebookController instance;
	private FENRARIXSelector 	selector;
	private string			m_userName = null;

	public string	keyHash;
	public bool 	isInitComplete = false;
	/// <summary>
	/// Set true only after the user-data callback has run; logOut clears it.
	/// </summary>
	private bool 	isFinish = false;
	public bool 	isTryToLogin = false;

	/// <summary>
	/// The first call creates a GameObject holding this component and marks it DontDestroyOnLoad.
	/// Later calls return that same instance.
	/// </summary>
	public static FENRARIXFacebookController GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("FENRARIXFacebookController");
			instance = go.AddComponent<FENRARIXFacebookController>();
			DontDestroyOnLoad(go);
		}
		
		return instance;
	}

	public static FENRARIXFacebookController Instance
	{
		get { return GetInstance(); }
	}
	                            
	public void Initialize(InitDelegate onInitComplete,
		                         string appID = null)
	{
		FB.Init(onInitComplete, null, null);
	}
		
	public bool isFBGetDataFinish()
	{
		return isFinish;
	}
	
	public bool isLoggedIn() 
	{
        return FB.IsLoggedIn;
    }
	
    public AccessToken getFacebookAccessToken()
	{
        return AccessToken.CurrentAccessToken;
    }

	public string getFBAccessToken()
	{
		return AccessToken.CurrentAccessToken.TokenString;
	}

    public void logIn(List<string> permission, System.Object target, string func ) 
	{
		isTryToLogin = true;
		selector = new FENRARIXSelector (target, func);
        FB.LogInWithReadPermissions( permission, AuthCallback);
    }

    public void logOut() 
	{
		isFinish = false;
        FB.LogOut();
    }

	public string userUID
	{
		get { return AccessToken.CurrentAccessToken.UserId; }
	}

	public string userName
	{
		get { return m_userName; }
	}

	/// <summary>
	/// Polls once per second, so the sprite can appear up to a second after the download ends. The
	/// rect spans width by height from the texture's origin, with a bottom-left pivot at 1 pixel
	/// per unit, so a 100x100 request gives a sprite 100 units wide.
	/// </summary>
	public IEnumerator setFBPhotoForUID(string uid ,SpriteRenderer renderer, int width, int height)
	{
		WWW www = new WWW(string.Format ("https://graph.facebook.com/{0}/picture?width={1}&height={2}", uid, width, height));

		while ( ! www.isDone) yield return new WaitForSeconds(1);

		Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, width, height), new Vector2(0,0), 1.0f);

		renderer.sprite = sprite;
	}

	public IEnumerator setUserNameForUID(string uid ,tk2dTextMesh textUsername)
	{
		// The user's own name is already cached by getUserDataCallBack, so no request is made for
		// it.
		if(uid == userUID)
		{
			textUsername.text = userName;
			yield break;
		}

		// For other ids the whole Graph object is fetched with the current access token, and only
		// first_name is shown.
		WWW www = new WWW("https://graph.facebook.com/" + uid + "?access_token=" + getFBAccessToken());	

		while ( ! www.isDone) yield return new WaitForSeconds(1);

		var dict = Json.Deserialize (www.text) as Dictionary<string, object>;
		textUsername.text = (string)dict ["first_name"];
	}

	public void getUserData(FENRARIXSelector selector)
	{
		this.selector = selector;

        FB.API("me?fields=id,first_name", HttpMethod.GET,getUserDataCallBack);   
	}

	public void shareWithParameter(string name, string caption, string description, string linkUrl, string picUrl, string actionName, FENRARIXSelector selector) 
	{
		this.selector = selector;

		FB.ShareLink(new Uri(linkUrl), caption, description,new Uri (picUrl),OnShareCallBack);
	}

	void OnShareCallBack(IShareResult result)
	{
		Debug.Log("OnShareCallBack : " + result.PostId);

		selector.performSelector (null);
	}

	/// <summary>
	/// Success is judged by a non-null access token and chains into getUserData with the same
	/// selector. The login caller is therefore notified after the name request, not here.
	/// </summary>
	void AuthCallback(ILoginResult result) 
	{
        if (result.AccessToken != null) 
		{
			getUserData(selector);
        } 
		else 
		{
            Debug.Log("log in fail");

            selector.performSelector (null);
        }
    }

    /// <summary>
    /// Every path passes null to the selector. Callers read the outcome through userName and
    /// isFBGetDataFinish instead.
    /// </summary>
    private void getUserDataCallBack(IGraphResult result) 
	{  
		isTryToLogin = false;

		if (result.ResultDictionary != null)
		{
			m_userName = result.ResultDictionary["first_name"].ToString();
		}

		isFinish = true;
		selector.performSelector (null);
    }
}

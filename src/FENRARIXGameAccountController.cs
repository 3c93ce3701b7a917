using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which account the player logs in with, kept across runs, and that account's id, name and
/// picture: from Facebook for Facebook accounts, from DummyGuestAccount for guests.
/// </summary>
public class FENRARIXGameAccountController
{
	const string KEYGAMEACCOUNTTYPEID = "GAMEACCOUNTTYPEID";

	private static FENRARIXGameAccountController instance;

	private GameAccountTypeID m_userGameAccountTypeID;
	private bool m_isWaitFacebook;

	public static FENRARIXGameAccountController Instance
	{
		get {
			if (instance == null)
			{
				instance = new FENRARIXGameAccountController();
			}
			return instance;
		}
	}

	/// <summary>
	/// The type saved by the last run comes back here; a first run has None.
	/// </summary>
	private FENRARIXGameAccountController()
	{
		m_userGameAccountTypeID = GameAccountTypeID.None;
		if (PlayerPrefs.HasKey(KEYGAMEACCOUNTTYPEID))
		{
			m_userGameAccountTypeID = (GameAccountTypeID)PlayerPrefs.GetInt(KEYGAMEACCOUNTTYPEID);
		}
	}

	public GameAccountTypeID userGameAccountTypeID
	{
		get { return m_userGameAccountTypeID; }
	}

	public void changeUserGameAccountTypeID(GameAccountTypeID gameAccountTypeID)
	{
		m_userGameAccountTypeID = gameAccountTypeID;
		PlayerPrefs.SetInt(KEYGAMEACCOUNTTYPEID, (int)gameAccountTypeID);
	}

	private bool isGuest()
	{
		return m_userGameAccountTypeID == GameAccountTypeID.GuestIOS || m_userGameAccountTypeID == GameAccountTypeID.GuestAndroid;
	}

	/// <summary>
	/// Gives the account's id to onResult, or null when there is none: a guest who has not signed
	/// up, a failed Facebook login, or an account type without a provider here. Facebook is
	/// initialised and logged in first when it is not yet.
	/// </summary>
	public IEnumerator gameAccountID(Action<string> onResult)
	{
		if (m_userGameAccountTypeID == GameAccountTypeID.Facebook)
		{
			FENRARIXFacebookController facebook = FENRARIXFacebookController.GetInstance();
			if (!facebook.isInitComplete)
			{
				facebook.Initialize(delegate() { facebook.isInitComplete = true; });
				yield return new WaitUntil(() => facebook.isInitComplete);
			}
			if (!facebook.isLoggedIn() || !facebook.isFBGetDataFinish())
			{
				m_isWaitFacebook = true;
				facebook.logIn(new List<string>() { "public_profile" }, this, "onFacebookLogIn");
				yield return new WaitUntil(() => !m_isWaitFacebook);
			}
			onResult(facebook.isLoggedIn() ? facebook.userUID : null);
		}
		else if (isGuest())
		{
			onResult(DummyGuestAccount.Instance.guestAccountID);
		}
		else
		{
			onResult(null);
		}
	}

	private void onFacebookLogIn()
	{
		m_isWaitFacebook = false;
	}

	public string gameAccountName()
	{
		if (m_userGameAccountTypeID == GameAccountTypeID.Facebook)
		{
			return FENRARIXFacebookController.GetInstance().userName;
		}
		else if (isGuest())
		{
			return DummyGuestAccount.Instance.guestAccountName;
		}
		return null;
	}

	/// <summary>
	/// A guest's picture is the index of one of the seven avatars; a Facebook account's picture
	/// is its Facebook user id.
	/// </summary>
	public string gameAccountProfilePicID()
	{
		if (m_userGameAccountTypeID == GameAccountTypeID.Facebook)
		{
			return FENRARIXFacebookController.GetInstance().userUID;
		}
		else if (isGuest())
		{
			return DummyGuestAccount.Instance.guestAccountProfilePicID;
		}
		return null;
	}

	/// <summary>
	/// Only a guest's name and picture are kept on the device; other accounts keep theirs with
	/// their provider.
	/// </summary>
	public void editNameAndProfilePic(string name, string profilePicID)
	{
		if (isGuest())
		{
			DummyGuestAccount.Instance.guestAccountName = name;
			DummyGuestAccount.Instance.guestAccountProfilePicID = profilePicID;
		}
	}
}

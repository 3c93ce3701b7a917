using System;
using UnityEngine;

/// <summary>
/// The guest identity kept on the device: an id made once when the guest signs up, with the
/// name and picture chosen then. An empty id means there is no guest account.
/// </summary>
public class DummyGuestAccount
{
	const string KEYGUESTID = "GUESTACCOUNTID";
	const string KEYGUESTNAME = "GUESTACCOUNTNAME";
	const string KEYGUESTPROFILEPIC = "GUESTACCOUNTPROFILEPIC";

	private static readonly DummyGuestAccount _Instance = new DummyGuestAccount();

	public static DummyGuestAccount Instance
	{
		get { return _Instance; }
	}

	/// <summary>
	/// Each sign-up gets a new GUID, so no two guests share an id.
	/// </summary>
	public void createGuestAccount(string name, int profilePicIndex)
	{
		PlayerPrefs.SetString(KEYGUESTID, Guid.NewGuid().ToString("N"));
		PlayerPrefs.SetString(KEYGUESTNAME, name);
		PlayerPrefs.SetString(KEYGUESTPROFILEPIC, profilePicIndex.ToString());
	}

	public bool isGuestUser()
	{
		return !string.IsNullOrEmpty(guestAccountID);
	}

	/// <summary>
	/// Null when the device has no guest account.
	/// </summary>
	public string guestAccountID
	{
		get { return getString(KEYGUESTID); }
	}

	public string guestAccountName
	{
		get { return getString(KEYGUESTNAME); }
		set { PlayerPrefs.SetString(KEYGUESTNAME, value); }
	}

	public string guestAccountProfilePicID
	{
		get { return getString(KEYGUESTPROFILEPIC); }
		set { PlayerPrefs.SetString(KEYGUESTPROFILEPIC, value); }
	}

	/// <summary>
	/// Called once the server has moved the guest onto another account.
	/// </summary>
	public void removeGuestAccount()
	{
		PlayerPrefs.SetString(KEYGUESTID, string.Empty);
		PlayerPrefs.SetString(KEYGUESTNAME, string.Empty);
		PlayerPrefs.SetString(KEYGUESTPROFILEPIC, string.Empty);
	}

	/// <summary>
	/// The player logs in with Facebook next; the guest id stays on the device, so the login
	/// reports a guest user and the server has it upgraded (ForceUpgradeGuestScene) until
	/// removeGuestAccount.
	/// </summary>
	public void startUpgradeGuestAccount()
	{
		FENRARIXGameAccountController.Instance.changeUserGameAccountTypeID(GameAccountTypeID.Facebook);
	}

	private string getString(string key)
	{
		if (PlayerPrefs.HasKey(key) && PlayerPrefs.GetString(key) != string.Empty)
		{
			return PlayerPrefs.GetString(key);
		}
		return null;
	}
}

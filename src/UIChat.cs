using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// The users of a chat, on the main camera beside UILogin; GameState adds and removes them.
/// </summary>
public class UIChat : MonoBehaviour {

	private Dictionary<int, string> m_users = new Dictionary<int, string>();

	public void AddUser (int uid, string name) {
		m_users[uid] = name;
	}

	public void RemoveUser (int uid) {
		m_users.Remove(uid);
	}
}

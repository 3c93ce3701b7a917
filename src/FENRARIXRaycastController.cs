using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Input blocking for the buttons and the card clicks. While raycasts are off for all objects,
/// only the excepted object and its children take clicks; single objects can be turned off too.
/// Clicks turned off belong to the objects there at that moment (in Unity, their colliders): an
/// object made afterwards, such as a banner or the next scene's buttons, takes clicks.
/// </summary>
public static class FENRARIXRaycastController {

	private static bool m_isDisableAll;
	private static GameObject m_exceptObject;
	private static HashSet<GameObject> m_disabledAllObjects = new HashSet<GameObject> ();
	// A set, since a slot may be turned off again at each round end before it is turned back on.
	private static HashSet<GameObject> m_disabledObjects = new HashSet<GameObject> ();

	/// <summary>
	/// except may be null, which blocks every object.
	/// </summary>
	public static void DisableRaycastAllObjectExcept (GameObject except) {
		m_isDisableAll = true;
		m_exceptObject = except;
		m_disabledAllObjects = new HashSet<GameObject> (Object.FindObjectsOfType<GameObject> ());
	}

	public static void EnableRaycastAllObject () {
		m_isDisableAll = false;
		m_exceptObject = null;
	}

	public static void DisableRaycastForObject (GameObject go) {
		m_disabledObjects.Add (go);
		foreach (Transform child in go.transform) {
			DisableRaycastForObject (child.gameObject);
		}
	}

	public static void EnableRaycastForObject (GameObject go) {
		m_disabledObjects.Remove (go);
		foreach (Transform child in go.transform) {
			EnableRaycastForObject (child.gameObject);
		}
	}

	/// <summary>
	/// Whether a click on go goes through: it is not turned off, and while all are off, it was
	/// made afterwards or it or a parent is the excepted object.
	/// </summary>
	public static bool IsRaycastEnable (GameObject go) {
		if (m_disabledObjects.Contains (go)) {
			return false;
		}
		bool isEnable = !m_isDisableAll || !m_disabledAllObjects.Contains (go);
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (t.gameObject == m_exceptObject) {
				isEnable = true;
			}
		}
		return isEnable;
	}
}

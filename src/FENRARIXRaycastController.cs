using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Input blocking for the buttons and the card clicks. While raycasts are off for all objects,
/// only the excepted object and its children take clicks; single objects can be turned off too.
/// </summary>
public static class FENRARIXRaycastController {

	private static bool m_isDisableAll;
	private static GameObject m_exceptObject;
	// A set, since a slot may be turned off again at each round end before it is turned back on.
	private static HashSet<GameObject> m_disabledObjects = new HashSet<GameObject> ();

	/// <summary>
	/// except may be null, which blocks every object.
	/// </summary>
	public static void DisableRaycastAllObjectExcept (GameObject except) {
		m_isDisableAll = true;
		m_exceptObject = except;
	}

	public static void EnableRaycastAllObject () {
		m_isDisableAll = false;
		m_exceptObject = null;
	}

	public static void DisableRaycastForObject (GameObject go) {
		m_disabledObjects.Add (go);
	}

	public static void EnableRaycastForObject (GameObject go) {
		m_disabledObjects.Remove (go);
	}

	/// <summary>
	/// Whether a click on go goes through: neither it nor a parent is turned off, and while all
	/// are off, it or a parent is the excepted object.
	/// </summary>
	public static bool IsRaycastEnable (GameObject go) {
		bool isEnable = !m_isDisableAll;
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (m_disabledObjects.Contains (t.gameObject)) {
				return false;
			}
			if (t.gameObject == m_exceptObject) {
				isEnable = true;
			}
		}
		return isEnable;
	}
}

using UnityEngine;
using System.Collections;

namespace ZalsaVia.animate {
	/// <summary>
	/// Plays animation prefabs. The AutoDestroy forms run as the caller's coroutine: they destroy
	/// the animation once its clip has played, then call onFinish.
	/// </summary>
	public class FENRARIXAnimateController {

		static FENRARIXAnimateController m_singleton;

		public static FENRARIXAnimateController GetInstance () {
			if (m_singleton == null) {
				m_singleton = new FENRARIXAnimateController ();
			}
			return m_singleton;
		}

		public GameObject playAnimator (string prefabPath) {
			return Object.Instantiate (FENRARIXResourcesManager.GetInstance ().GetPrefab (prefabPath));
		}

		/// <summary>
		/// onFinish may be null.
		/// </summary>
		public IEnumerator playAnimatorAtPositionAutoDestroy (string prefabPath, Vector3 position, FENRARIXSelector onFinish) {
			return autoDestroy (playAnimatorAtPosition (prefabPath, position), onFinish);
		}

		/// <summary>
		/// The same, with text shown on the animation's text mesh (the round label).
		/// </summary>
		public IEnumerator playAnimatorAtPositionAutoDestroy (string prefabPath, string text, Vector3 position, FENRARIXSelector onFinish) {
			GameObject animation = playAnimatorAtPosition (prefabPath, position);
			animation.GetComponent<tk2dTextMesh> ().text = text;
			return autoDestroy (animation, onFinish);
		}

		private GameObject playAnimatorAtPosition (string prefabPath, Vector3 position) {
			GameObject animation = playAnimator (prefabPath);
			animation.transform.position = position;
			return animation;
		}

		private IEnumerator autoDestroy (GameObject animation, FENRARIXSelector onFinish) {
			yield return new WaitForSeconds (animation.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).length);
			Object.Destroy (animation);
			if (onFinish != null) {
				onFinish.performSelector (null);
			}
		}
	}
}

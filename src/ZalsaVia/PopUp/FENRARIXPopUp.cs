/*
 * Base class for popups that start hidden and are shown or hidden by coroutines. Show and Hide
 * toggle the GameObject and call the raycast controller's DisableRaycastAllObjectExcept or
 * EnableRaycastAllObject. When autoHide is on, a mouse press that misses the popup's own
 * Collider2D starts Hide. DestoryGameObject re-enables raycasts, runs the close callback with the
 * popup, then destroys it.
 */
using UnityEngine;
using System.Collections;

namespace ZalsaVia.PopUp {
	public class FENRARIXPopUp : MonoBehaviour {

		private bool m_isShow;
		/// <summary>
		/// The backdrop reads this value once, in Awake; later changes do not reach it.
		/// </summary>
		private int m_sortingOrder = -1;
		private bool m_isDontDestroyOnLoad;

		public Sprite backgroungDark;

		public bool autoHide {
			get;
			set;
		}

		public FENRARIXSelector callbackWhenClose {
			get;
			set;
		}

		public int sortingOrder {
			get { return m_sortingOrder; }
			set { m_sortingOrder = value; }
		}

		public bool isDontDestroyOnLoad {
			get { return m_isDontDestroyOnLoad; }
			set { 
				m_isDontDestroyOnLoad = value;
				if ( m_isDontDestroyOnLoad ) { 
					DontDestroyOnLoad (gameObject);
				}
			}
		}

		public virtual void Awake(){
			m_isShow = false;
			autoHide = true;

			if(backgroungDark != null){
				GameObject go = new GameObject ();
				SpriteRenderer backdrop = go.AddComponent<SpriteRenderer> ();
				backdrop.sprite = backgroungDark;
				// Black at 0.6 alpha dims the sprite into a dark overlay. Its scale and position
				// come from the world point of the screen's top-right corner, with 500 added to
				// the scale.
				backdrop.color = new Color (0, 0, 0, 0.6f);
				backdrop.sortingLayerName = "Popup";
				backdrop.sortingOrder = sortingOrder;

				go.transform.parent = transform;
				Vector3 p = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width, Screen.height));
				go.transform.localScale = new Vector3 (p.x + 500, p.y + 500);
				go.transform.localPosition = new Vector3 (p.x/2, p.y/2);
			}

			// Deactivating here means Update, and so the outside-press check, runs only after
			// Show.
			gameObject.SetActive (false);

			m_isShow = false;
		}

		public virtual void Start () {
			
		}

		public virtual void Update () {
			if ( autoHide ) {
				if ( Input.GetMouseButtonDown(0) ) {

					Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					Vector2 p2 = new Vector2 (p.x, p.y);

					Collider2D[] hits = Physics2D.OverlapPointAll (p2);

					bool isInside = false;
					foreach ( Collider2D hit in hits){
						// If the popup has no Collider2D, no hit matches and every press hides it.
						if ( GetComponent<Collider2D> () == hit)
							isInside = true;
					}

					if (isInside) {
						Debug.Log ("inside");
					} else {
						Debug.Log ("Outside");
						TriggerMouseUp ();
					}
				}
			}
		}

		public bool IsShow () {
			return m_isShow;
		}
		
		public virtual IEnumerator Show () {
			DisableRaycast();
			gameObject.SetActive (true);
			m_isShow = true;
			onShow ();
			yield break;
		}

		public virtual IEnumerator Hide () {
			EnableRaycast();
			gameObject.SetActive (false);
			m_isShow = false;
			onHide ();
			yield break;
		}

		public virtual void DestoryGameObject () {
			EnableRaycast();
			if (callbackWhenClose != null) {
				// Runs before Destroy, while the popup object still exists.
				callbackWhenClose.performSelector (this);
			}
			if (gameObject != null) {
				Destroy (gameObject);
			}
		}

		protected virtual void onShow () {
		}

		protected virtual void onHide () {
		}

		protected virtual void DisableRaycast () {
			FENRARIXRaycastController.DisableRaycastAllObjectExcept(gameObject);
		}

		protected virtual void EnableRaycast () {
			FENRARIXRaycastController.EnableRaycastAllObject();
		}

		protected virtual void TriggerMouseDown () {

		}

		protected virtual void TriggerMouseUp () {
			StartCoroutine (Hide ());
		}

	}
}

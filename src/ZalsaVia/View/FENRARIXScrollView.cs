/*
 * Scrolls a child content transform inside a fixed view by drag, with inertia after release. A
 * mouse responder added in Awake feeds presses, moves and releases. Moves shift m_contentOffset by
 * the pointer delta, clamp it to caps computed from the view and content sizes, and record speed.
 * A release that ends a real drag starts a coroutine that keeps moving while friction slows it.
 * Update copies the offset to the content's local position, and each stop calls endMoveCallBack.
 */
using UnityEngine;
using System.Collections;

namespace ZalsaVia.View{
	public class FENRARIXScrollView : MonoBehaviour {

		public float m_scrollViewWidth;
		public float m_scrollViewHeight;
		public float m_contentViewWidth;
		public float m_contentViewHeight;

		public bool isVertical = true;

		public Transform m_content;

		private Vector3 m_contentOffset;
		
		private FENRARIXMouseResponder m_mouseResponder;
		private Vector3 m_moveSpeed;
		
		/// <summary>
		/// Deceleration speed.
		/// </summary>
		private float m_friction;

		public FENRARIXSelector endMoveCallBack;
		
		const float CONTENT_OFFSET_Z = -1;
		
		private float m_capMinX;
		private float m_capMaxX;
		private float m_capMinY;
		private float m_capMaxY;
		
		public virtual void Awake () {
			m_mouseResponder = gameObject.AddComponent<FENRARIXMouseResponder> ();
			// The area is fixed from the transform position at Awake; moving the view later does
			// not move it.
			Rect respondingArea = new Rect (transform.position.x, transform.position.y, m_scrollViewWidth, m_scrollViewHeight);
			m_mouseResponder.Init (respondingArea, OnMouseBegan, OnMouseMoved, OnMouseEnded);
			m_mouseResponder.m_moveThreshold = 0.2f;
			m_moveSpeed = Vector3.zero;
			m_friction = 200;			
			if (m_content != null) {
				SetContent (m_content.gameObject);
			}
		}
		
		public Vector2 GetContentOffset ()
		{
			return m_contentOffset;
		}

		public float capMinY {
			get { return m_capMinY; }
		}

		public float capMinX {
			get { return m_capMinX; }
		}
		
		public void SetContentOffset (Vector2 contentOffset)
		{
			m_contentOffset = new Vector3 (contentOffset.x, contentOffset.y, CONTENT_OFFSET_Z);
			UpdateContentOffsetByCurrentOffset ();
		}
		
		public void SetContent (GameObject content)
		{
			m_content = content.transform;
			m_content.parent = gameObject.transform;
			CalcCap ();
			InitializePosition ();
		}
		
		private void CalcCap ()
		{
			m_capMaxY = m_contentViewHeight;
			if (m_capMaxY < m_scrollViewHeight) {
				m_capMaxY = m_scrollViewHeight;
			}
			m_capMinX = m_scrollViewWidth - m_contentViewWidth;
			if (m_capMinX > 0) {
				m_capMinX = 0;
			}
			
			m_capMinY = m_scrollViewHeight;
			m_capMaxX = 0;
			if (m_capMaxX < m_capMinX) {
				m_capMaxX = m_capMinX;
			}
		}
		
		private void InitializePosition ()
		{
			m_content.position = new Vector3 (m_capMaxX, m_capMinY, CONTENT_OFFSET_Z);
			m_contentOffset = new Vector3 (m_capMaxX, m_capMinY, CONTENT_OFFSET_Z);
		}
		
		public void Update ()
		{
			if (m_content != null) {
				UpdateContentOffsetByCurrentOffset ();
			}
		}
		
		private void UpdateContentOffsetByCurrentOffset ()
		{
			if (m_content.localPosition == m_contentOffset) {
				return;
			}
			UpdateContentOffset ();
		}
		
		protected virtual void UpdateContentOffset ()
		{
			m_content.localPosition = m_contentOffset;
		}
		
		Vector3 m_origin;
		bool m_isDrag;

		public virtual void OnMouseBegan (Vector3 mousePosition)
		{
			m_origin = mousePosition;
			// A new touch is no drag until a move leaves the box.
			m_isDrag = false;
			// Stops any inertia so the new touch takes over; this also calls endMoveCallBack.
			EndMoveInertia ();
		}
		
		public virtual void OnMouseMoved (Vector3 mousePosition, Vector3 lastMousePosition)
		{
			// Recomputed on each move, so the flag reflects only where the pointer is now relative
			// to the press point.
			m_isDrag = FENRARIXMouseDragWatcher.GetSingleton ().IsDragMouse (m_origin);
			
			CalcContentOffset (mousePosition, lastMousePosition);
			CalcMoveSpeed (mousePosition, lastMousePosition);
		}
		
		public virtual void OnMouseEnded (Vector3 mousePosition, Vector3 lastMousePosition)
		{
			CalcMoveSpeed (mousePosition, lastMousePosition);
			BeginMoveInertia ();
		}

		private void CalcContentOffset (Vector3 mousePosition, Vector3 lastMousePosition)
		{
			Vector3 diff = mousePosition - lastMousePosition;
			m_contentOffset = new Vector3 (m_contentOffset.x + diff.x, m_contentOffset.y + diff.y, CONTENT_OFFSET_Z);
			CapContentOffset ();
		}

		public float capMaxY {
			get {
				return m_capMaxY;
			}
			set {
				m_capMaxY = value;
			}
		}

		private void CapContentOffset ()
		{
			bool isXCap = false;
			bool isYCap = false;
			
			float newX = m_contentOffset.x;
			if (m_contentOffset.x < m_capMinX) {
				newX = m_capMinX;
				isXCap = true;
			}
			if (newX > m_capMaxX) {	
				newX = m_capMaxX;
				isXCap = true;
			}
			
			float newY = m_contentOffset.y;
			if (m_contentOffset.y < m_capMinY) {
				newY = m_capMinY;
				isYCap = true;
			}
			if (newY > m_capMaxY) {
				newY = m_capMaxY;
				isYCap = true;
			}
			
			m_contentOffset = new Vector3 (newX, newY, CONTENT_OFFSET_Z);
				
			// Only the axis that matches the scroll direction stops motion when clamped; clamping
			// the other axis does not.
			if ( ! isVertical && isXCap ) {
				StopMove ();
			}
			if ( isVertical && isYCap ) {
				StopMove ();
			}
		}
		
		private void CalcMoveSpeed (Vector3 mousePosition, Vector3 lastMousePosition)
		{
			Vector3 diff = mousePosition - lastMousePosition;
			// Speed is the delta since the last reported position divided by this frame's time, so
			// on release it reflects only the final step.
			float time = Time.deltaTime;
			m_moveSpeed = diff / time;
		}
		
		private void BeginMoveInertia ()
		{
			// Inertia needs nonzero speed and a last move that was outside the drag box; otherwise
			// motion stops at once.
			if (m_moveSpeed.magnitude != 0 && m_isDrag) {
				// Started by name so that StopCoroutine with the same name in StopMove can stop
				// it.
				StartCoroutine ("ProcessMoveInertia");
			} else {
				EndMoveInertia ();
			}
		}
		
		private IEnumerator ProcessMoveInertia ()
		{			
			while (m_moveSpeed.magnitude > 0) {
				Vector3 moveThisFrame = m_moveSpeed * Time.deltaTime;
				// The z written here is 0, but CapContentOffset rewrites the offset with
				// CONTENT_OFFSET_Z.
				m_contentOffset = new Vector3 (m_contentOffset.x + moveThisFrame.x, m_contentOffset.y + moveThisFrame.y, 0);
				CapContentOffset ();
				// Each speed component moves toward zero by friction times frame time and stops
				// there. At 200 per second with 0.1 s frames, a speed of 100 reaches 0 after five
				// frames.
				float frictionThisFrame = m_friction * Time.deltaTime;
				if (m_moveSpeed.x > 0) {
					m_moveSpeed.x -= frictionThisFrame;
					m_moveSpeed.x = (m_moveSpeed.x < 0) ? 0 : m_moveSpeed.x;
				} else {
					m_moveSpeed.x += frictionThisFrame;
					m_moveSpeed.x = (m_moveSpeed.x > 0) ? 0 : m_moveSpeed.x;
				}

				if (m_moveSpeed.y > 0) {
					m_moveSpeed.y -= frictionThisFrame;
					m_moveSpeed.y = (m_moveSpeed.y < 0) ? 0 : m_moveSpeed.y;
				} else {
					m_moveSpeed.y += frictionThisFrame;
					m_moveSpeed.y = (m_moveSpeed.y > 0) ? 0 : m_moveSpeed.y;
				}
				yield return null;
			}
			StopMove ();
		}
		
		private void EndMoveInertia ()
		{
			StopMove ();
		}
		
		private void StopMove () {
			StopCoroutine ("ProcessMoveInertia");
			
			if ( endMoveCallBack != null ) {
				endMoveCallBack.performSelector (null);
			}
		}
	}
}

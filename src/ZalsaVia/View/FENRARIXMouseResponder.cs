/*
 * Polls mouse button 0 each frame and reports presses, moves and releases, in world coordinates,
 * to the three delegates given to Init. A press counts only inside the responding area. After it,
 * moves and the release are reported wherever the pointer goes, until the release clears the
 * pressed state.
 */
using UnityEngine;

namespace ZalsaVia.View{
	public class FENRARIXMouseResponder : MonoBehaviour
	{
		private bool m_isMouseDown;
		private Vector3 m_lastMousePosition;
		private Rect m_respondingArea;
		private GameObject m_respondingGameObject;
		private float m_resolutionScaleX;
		private float m_resolutionScaleY;
		
		/// <summary>
		/// Minimum world distance from the last reported position before a move is reported.
		/// </summary>
		public float m_moveThreshold = 1f;
		
		public delegate void MouseBegan(Vector3 mousePosition);
		public delegate void MouseMoved(Vector3 mousePosition, Vector3 lastMousePoisition);
		public delegate void MouseEnded(Vector3 mousePosition, Vector3 lastMousePosition);
		private MouseBegan m_delegateMouseBegan;
		private MouseMoved m_delegateMouseMoved;
		private MouseEnded m_delegateMouseEnded;
		
		public void Init (Rect respondingArea, MouseBegan mouseBegan, MouseMoved mouseMoved, MouseEnded mouseEnded)
		{
			m_respondingArea = respondingArea;
			m_delegateMouseBegan = mouseBegan;
			m_delegateMouseMoved = mouseMoved;
			m_delegateMouseEnded = mouseEnded;
		}
		
		public void Update ()
		{
			// Release is handled before move, so in the frame the button goes up no move follows
			// the end event.
			HandleMouseDown ();
			HandleMouseUp ();
			HandleMouseMove ();
		}
		
		private bool IsMouseInRespondingArea ()
		{
			Vector3 currentPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Rect.Contains uses only the x and y of the point, so the area is read as a
			// world-space rectangle.
			return m_respondingArea.Contains (currentPosition);
		}
		
		private void HandleMouseDown ()
		{
			if (Input.GetMouseButtonDown (0) && IsMouseInRespondingArea ()) {
				OnMouseButtonDown (Camera.main.ScreenToWorldPoint (Input.mousePosition));
			}
		}
		
		private void HandleMouseMove ()
		{
			if (m_isMouseDown) {
				Vector3 currentPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// Smaller steps add up, because the last position changes only when a move is
				// reported: with threshold 1 and steps of 0.4, the third frame reports a move of
				// 1.2.
				if (Vector3.Distance (m_lastMousePosition, currentPosition) >= m_moveThreshold) {
					OnMouseMove (currentPosition);
				}
			}
		}
		
		private void HandleMouseUp ()
		{
			if (m_isMouseDown && Input.GetMouseButtonUp (0)) {
				OnMouseButtonUp (Camera.main.ScreenToWorldPoint (Input.mousePosition));
			}
		}
		
		private void OnMouseButtonDown (Vector3 currentPosition)
		{
			m_isMouseDown = true;
			if (m_delegateMouseBegan != null) {
				m_delegateMouseBegan (currentPosition);
			}
			m_lastMousePosition = currentPosition;
		}
		
		private void OnMouseMove (Vector3 currentPosition)
		{
			if (m_delegateMouseMoved != null) {
				m_delegateMouseMoved (currentPosition, m_lastMousePosition);
			}
			m_lastMousePosition = currentPosition;
		}
		
		private void OnMouseButtonUp (Vector3 currentPosition)
		{
			m_isMouseDown = false;
			if (m_delegateMouseEnded != null) {
				m_delegateMouseEnded (currentPosition, m_lastMousePosition);
			}
		}
	}
}

/*
 * Lazy singleton that tells whether the world-space pointer has left a 10-unit box around a start
 * point.
 */
using UnityEngine;

namespace ZalsaVia.View{
	public class FENRARIXMouseDragWatcher {

		static FENRARIXMouseDragWatcher m_singleton;

		public static FENRARIXMouseDragWatcher GetSingleton () {

			if (m_singleton == null) {
				m_singleton = new FENRARIXMouseDragWatcher ();
			}
			
			return m_singleton;
		}

		public bool IsDragMouse (Vector3 origin) {
			float threshold = 10;

			Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			// Inclusive on each axis: from origin (0,0), a pointer at (10,3) is no drag, but at
			// (10.5,0) it is.
			if ( ( (p.x + threshold >= origin.x) && ( p.x - threshold <= origin.x ) ) && 
			    ( ( p.y + threshold >= origin.y) && ( p.y - threshold <= origin.y ) ) ) {
				return false;
			}

			return true;
		}
	}
}

/*
 * An observer that reacts to nothing, since its constructor and notify are both empty.
 */
using UnityEngine;

namespace fenrarix.card {
	public class FENRARIXTest : MonoBehaviour, ZalsaVia.Patterns.IDGTObserver {
        public FENRARIXTest() {
		}

		#region Implement IDGTObserver

		public void notify(ZalsaVia.Patterns.IDGTSubject o) {
			
		}

		#endregion
	}
}

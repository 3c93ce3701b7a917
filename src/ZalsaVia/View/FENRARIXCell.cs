/*
 * Component that holds the section and row index path a cell was given through SetIndexPath.
 */
using UnityEngine;

namespace ZalsaVia.View{
	public class FENRARIXCell : MonoBehaviour {

		private FENRARIXTableIndexPath m_indexPath;
	
		public void Awake () {
		}

		public void SetIndexPath (FENRARIXTableIndexPath indexPath) {
			m_indexPath = indexPath;
		}

		public FENRARIXTableIndexPath GetIndexPath () {
			return m_indexPath;
		}
	}
}

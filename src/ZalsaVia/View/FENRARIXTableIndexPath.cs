/*
 * Value pair of section and row, which ToString prints as "section: 1, row: 2".
 */
using UnityEngine;

namespace ZalsaVia.View{
	public struct FENRARIXTableIndexPath {

		public int section;
		public int row;

		public FENRARIXTableIndexPath ( int section, int row ) {
			this.section = section;
			this.row = row;
		}

		public override string ToString ()
		{
			return "section: "+section+", row: "+row;
		}
	}
}

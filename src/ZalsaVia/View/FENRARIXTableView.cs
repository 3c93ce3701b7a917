using UnityEngine;
using System;
using System.Collections.Generic;

namespace ZalsaVia.View{
	/// <summary>
	/// A table on the scroll view. ReloadData asks the data source for every row and lays the
	/// cells out under the content, top to bottom (left to right when not vertical); the cells of
	/// the previous load wait to be reused by name.
	/// </summary>
	public class FENRARIXTableView : FENRARIXScrollView {

		private float m_startOffset;
		private Func<FENRARIXTableIndexPath, float> m_heightForRow;
		private Func<int> m_numberOfSections;
		private Func<int, int> m_numberOfRowsInSection;
		private Func<FENRARIXTableIndexPath, GameObject> m_cellForRow;
		private Func<FENRARIXTableIndexPath, float> m_positionXForRow;

		private List<GameObject> m_cells = new List<GameObject> ();
		private List<GameObject> m_reusableCells = new List<GameObject> ();
		private List<FENRARIXTableIndexPath> m_indexPaths = new List<FENRARIXTableIndexPath> ();
		/// <summary>
		/// Where each row starts along the scroll axis, plus the end of the last row.
		/// </summary>
		private List<float> m_rowOffsets = new List<float> ();

		/// <summary>
		/// startOffset is the space before the first row. didSelectRow is never called: the
		/// handlers of every table are empty.
		/// </summary>
		public void Init (float startOffset, Func<FENRARIXTableIndexPath, float> heightForRow, Func<int> numberOfSections, Func<int, int> numberOfRowsInSection, Func<FENRARIXTableIndexPath, GameObject> cellForRow, Func<FENRARIXTableIndexPath, float> positionXForRow, Action<FENRARIXTableIndexPath> didSelectRow) {
			m_startOffset = startOffset;
			m_heightForRow = heightForRow;
			m_numberOfSections = numberOfSections;
			m_numberOfRowsInSection = numberOfRowsInSection;
			m_cellForRow = cellForRow;
			m_positionXForRow = positionXForRow;
		}

		/// <summary>
		/// Builds every row again and scrolls back to the start.
		/// </summary>
		public void ReloadData () {
			foreach (GameObject cell in m_cells) {
				cell.SetActive (false);
				m_reusableCells.Add (cell);
			}
			m_cells.Clear ();
			m_indexPaths.Clear ();
			m_rowOffsets.Clear ();

			float offset = m_startOffset;
			int numberOfSections = m_numberOfSections ();
			for (int section = 0; section < numberOfSections; section++) {
				int numberOfRows = m_numberOfRowsInSection (section);
				for (int row = 0; row < numberOfRows; row++) {
					FENRARIXTableIndexPath indexPath = new FENRARIXTableIndexPath (section, row);
					GameObject cell = m_cellForRow (indexPath);
					cell.transform.parent = m_content;
					// Vertical rows hang down from the content's top edge.
					cell.transform.localPosition = isVertical ? new Vector3 (m_positionXForRow (indexPath), -offset) : new Vector3 (offset + m_positionXForRow (indexPath), 0);
					cell.SetActive (true);
					m_cells.Add (cell);
					m_indexPaths.Add (indexPath);
					m_rowOffsets.Add (offset);
					offset += m_heightForRow (indexPath);
				}
			}
			m_rowOffsets.Add (offset);

			if (isVertical) {
				m_contentViewHeight = offset;
			} else {
				m_contentViewWidth = offset;
			}
			// Sets the scroll limits for the new size.
			SetContent (m_content.gameObject);
		}

		/// <summary>
		/// A cell of the previous load with that name, active again (its coroutines can start), or
		/// null when there is none left.
		/// </summary>
		public GameObject DequeueReusableCellWithName (string cellName) {
			GameObject cell = m_reusableCells.Find (c => c.name == cellName);
			if (cell != null) {
				m_reusableCells.Remove (cell);
				cell.SetActive (true);
			}
			return cell;
		}

		/// <summary>
		/// Scrolls so the row ends at the bottom (right) edge of the view, within the limits. An
		/// index path past the rows scrolls to the end.
		/// </summary>
		public void TableScrollToIndexPath (FENRARIXTableIndexPath indexPath) {
			int index = m_indexPaths.IndexOf (indexPath);
			float end = m_rowOffsets[index < 0 ? m_indexPaths.Count : index + 1];
			Vector2 contentOffset = GetContentOffset ();
			if (isVertical) {
				SetContentOffset (new Vector2 (contentOffset.x, Mathf.Clamp (end, capMinY, capMaxY)));
			} else {
				SetContentOffset (new Vector2 (Mathf.Clamp (m_scrollViewWidth - end, capMinX, 0), contentOffset.y));
			}
		}

		/// <summary>
		/// Snaps the content so the row whose start is nearest the view's top (left) edge starts
		/// there, and returns that row.
		/// </summary>
		public FENRARIXTableIndexPath TableViewScrollToNesrestIndexPath () {
			Vector2 contentOffset = GetContentOffset ();
			float scrolled = isVertical ? contentOffset.y - m_scrollViewHeight : -contentOffset.x;
			int nearest = 0;
			for (int i = 1; i < m_indexPaths.Count; i++) {
				if (Mathf.Abs (m_rowOffsets[i] - scrolled) < Mathf.Abs (m_rowOffsets[nearest] - scrolled)) {
					nearest = i;
				}
			}
			if (isVertical) {
				SetContentOffset (new Vector2 (contentOffset.x, m_rowOffsets[nearest] + m_scrollViewHeight));
			} else {
				SetContentOffset (new Vector2 (-m_rowOffsets[nearest], contentOffset.y));
			}
			return m_indexPaths[nearest];
		}
	}
}

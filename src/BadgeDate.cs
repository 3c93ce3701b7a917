/*
 * Writes a date string into its text mesh, then activates the badge.
 */
using UnityEngine;

public class BadgeDate : Badge {

	public tk2dTextMesh textDate;

	public void setText(string txt)
	{
		this.textDate.text = txt;
		show();

	}

}

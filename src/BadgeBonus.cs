/*
 * Writes a bonus label into its text mesh, then activates the badge.
 */
using UnityEngine;

public class BadgeBonus : Badge {

	public tk2dTextMesh textBonus;
	
	public void setText(string txt)
	{
		this.textBonus.text = txt;
		show();
	}
}

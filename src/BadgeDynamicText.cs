/*
 * Writes free-form text into its text mesh, then activates the badge.
 */
using UnityEngine;

public class BadgeDynamicText : Badge {

	public tk2dTextMesh textDynamic;

	public void setText(string txt)
	{
		this.textDynamic.text = txt;
		show();
		
	}
}

/*
 * Writes a sale-price text into its mesh, then activates the badge.
 */
using UnityEngine;

public class BadgeBubble : Badge {
	
	public tk2dTextMesh textPriceSale;	

	public void setText(string txt)
	{
		this.textPriceSale.text = txt;
		show();
	}
}

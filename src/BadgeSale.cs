/*
 * Fills the old and sale price texts, or hides the price bubble instead, then activates the badge.
 */
using UnityEngine;

public class BadgeSale : Badge {
	
	public tk2dTextMesh textOldPrice;

	public tk2dTextMesh textSale;

	public GameObject priceBubble;
	public void setText(string oldPrice, string salePrice, bool isHidePriceBubble = false)
	{
		// When the bubble is hidden, both price texts keep whatever they held before.
		if(isHidePriceBubble){
			priceBubble.SetActive(false);
		}else{
			this.textOldPrice.text = oldPrice;
			this.textSale.text = salePrice;
		}
		show();
	}
}

/*
 * Shows the monthly chip offer either as a price with a buy icon or, once the user has bought it,
 * as days remaining with a bought icon. setDataForCell stores price and days and draws the cell;
 * Update compares the stored days with the user's current value every frame and redraws when they
 * differ.
 */
using UnityEngine;

public class DummyShopMonthlyChipCell : MonoBehaviour {
	 
	[SerializeField]
	private tk2dTextMesh	m_titleText;
	[SerializeField]
	private tk2dTextMesh	m_priceText;
	[SerializeField]
	private tk2dTextMesh	m_daysLeftText;
	[SerializeField]
	private GameObject	buy_icon;
	[SerializeField]
	private GameObject	already_buy_icon;
	
	private string		m_price;
	private string		m_days_left;


	private void Update () {
		// m_days_left is null until setDataForCell runs, so that call must come before the first
		// Update.
		if(!m_days_left.Equals(GameState.GetInstance().dummyUser.monthlyDaysLeft.ToString(), System.StringComparison.OrdinalIgnoreCase)){
			m_days_left = GameState.GetInstance().dummyUser.monthlyDaysLeft.ToString();
			initCell(GameState.GetInstance().dummyUser.isAlreadyBuyMonthlyChipItem);
		}
	}

	public void setTitleText(string title)
	{
		this.m_titleText.text = title;
	}

	public void setDataForCell(string price, string days_left)
	{
		this.m_price = price;
		this.m_days_left = days_left;
		initCell(GameState.GetInstance().dummyUser.isAlreadyBuyMonthlyChipItem);
	}
	
	public void initCell(bool isAlreadyBuy)
	{
		this.setIcon(isAlreadyBuy);
		if(isAlreadyBuy){
			// Only the text matching the current state is written; the other keeps its earlier
			// value.
			this.m_daysLeftText.text = this.m_days_left + "";
		} else {
			this.m_priceText.text = this.m_price;
		}
	}

	private void setIcon(bool isAlreadyBuy)
	{
		this.buy_icon.SetActive(!isAlreadyBuy);
		this.already_buy_icon.SetActive(isAlreadyBuy);
	}
}

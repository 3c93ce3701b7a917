/*
 * Popup for buying the monthly chip item: Buy closes the popup and then calls the selector from
 * setCallBack with null, while Close only closes it.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummyShopMonthlyBuyPopup : FENRARIXPopUp {
	
	public FENRARIXButton	m_closeButton;
	public FENRARIXButton	m_buyButton;

	private FENRARIXSelector m_selector;

	private void Start () {

		autoHide	= false;
		
		this.m_closeButton.AddEventListener(this, "onCloseButton");
		this.m_buyButton.AddEventListener(this, "onBuyButton");

	}

	public void setCallBack(FENRARIXSelector selector)
	{
		this.m_selector = selector;
	}

	private void onBuyButton(FENRARIXButton button)
	{
		FENRARIXPopUpController.GetInstance().close(this);
		// No item is passed; setCallBack must have been called before Buy is pressed.
		this.m_selector.performSelector(null);
	}
	
	void onCloseButton(FENRARIXButton button)
	{
		FENRARIXPopUpController.GetInstance().close(this);
	}
}

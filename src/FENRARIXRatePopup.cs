/*
 * Runs the rating dialog. Five star buttons pick a score from one to five, and the close button
 * just closes. The rate button closes and, if the score reaches the controller's allowRateAtStar,
 * opens the Google Play listing and marks the app as rated. Every button reports to a handler
 * named by string in Start.
 */
using UnityEngine;

using ZalsaVia.Button;
using ZalsaVia.PopUp;

public class FENRARIXRatePopup : FENRARIXPopUp {

	public FENRARIXButtonActive m_buttonRate;
	public FENRARIXButton m_buttonClose;

	public FENRARIXButtonActive m_buttonStar1;
	public FENRARIXButtonActive m_buttonStar2;
	public FENRARIXButtonActive m_buttonStar3;
	public FENRARIXButtonActive m_buttonStar4;
	public FENRARIXButtonActive m_buttonStar5;

	int m_rateStar;

	// Use this for initialization
	public override void Start () {
		// Start runs after the base Awake, which turned autoHide on, so this dialog no longer
		// hides on a press outside its collider.
		autoHide = false;

		m_buttonClose.AddEventListener (this, "onClickButtonClose");
		m_buttonRate.AddEventListener (this, "onClickButtonRate");
		m_buttonStar1.AddEventListener (this, "onClickButtonStar");
		m_buttonStar2.AddEventListener (this, "onClickButtonStar");
		m_buttonStar3.AddEventListener (this, "onClickButtonStar");
		m_buttonStar4.AddEventListener (this, "onClickButtonStar");
		m_buttonStar5.AddEventListener (this, "onClickButtonStar");
	}

	void onClickButtonClose (FENRARIXButton button) {
		FENRARIXPopUpController.GetInstance ().close (this);
	}

	void onClickButtonRate (FENRARIXButton button) {
		FENRARIXPopUpController.GetInstance ().close (this);

		// m_rateStar stays 0 until a star is clicked. With allowRateAtStar 4, a score of 3 only
		// closes the dialog, while 4 or 5 opens the store page and stores isRated.
		if ( m_rateStar >= FENRARIXRateController.Instance.allowRateAtStar) {
			Application.OpenURL ("market://details?id="+FENRARIXRateController.Instance.googleStoreID);

			FENRARIXRateController.Instance.isRated = true;
		}
	}

	void onClickButtonStar (FENRARIXButton button) {

		if ( button.Equals (m_buttonStar1) ) {
			setRateStar (1);
		} else if ( button.Equals(m_buttonStar2) ) {
			setRateStar (2);
		} else if ( button.Equals(m_buttonStar3) ) {
			setRateStar (3);
		} else if ( button.Equals(m_buttonStar4) ) {
			setRateStar (4);
		} else {
			setRateStar (5);
		}
	}

	void setRateStar (int rateStar) {
		
		// Every star is reset first, then those numbered above the score are switched off; for a
		// score of 2, stars three to five get SetIsActive(false).
		m_buttonStar1.SetIsActive (true);
		m_buttonStar2.SetIsActive (true);
		m_buttonStar3.SetIsActive (true);
		m_buttonStar4.SetIsActive (true);
		m_buttonStar5.SetIsActive (true);

		m_rateStar = rateStar;

		switch (rateStar){
		case 0:
			m_buttonStar1.SetIsActive (false);
			m_buttonStar2.SetIsActive (false);
			m_buttonStar3.SetIsActive (false);
			m_buttonStar4.SetIsActive (false);
			m_buttonStar5.SetIsActive (false);
			break;
		case 1:			
			m_buttonStar2.SetIsActive (false);
			m_buttonStar3.SetIsActive (false);
			m_buttonStar4.SetIsActive (false);
			m_buttonStar5.SetIsActive (false);
			break;
		case 2:			
			m_buttonStar3.SetIsActive (false);
			m_buttonStar4.SetIsActive (false);
			m_buttonStar5.SetIsActive (false);
			break;
		case 3:			
			m_buttonStar4.SetIsActive (false);
			m_buttonStar5.SetIsActive (false);
			break;
		case 4:			
			m_buttonStar5.SetIsActive (false);
			break;
		}

		if ( m_rateStar > 0 ) {
			m_buttonRate.SetIsActive (false);
		} else {
			m_buttonRate.SetIsActive (true);
		}
	}
}

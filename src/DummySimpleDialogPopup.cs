/*
 * Shared dialog component behind the alert, confirm, not-enough and video-ad wrappers. Its
 * properties forward the title and message to the text meshes and expose the two buttons. It hides
 * the ad banner while shown and restores it on hide.
 */
using UnityEngine;
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummySimpleDialogPopup : FENRARIXPopUp {
	public tk2dTextMesh m_title;
	public tk2dTextMesh m_message;
	public FENRARIXButton m_buttonOK;
	public FENRARIXButton m_buttonCancel;	
	private GameObject dialog;

	public string title {
		get { return m_title.text; }
		set { m_title.text = value; }
	}
	public string message {
		get { return m_message.text; }
		set { m_message.text = value; }
	}
	public FENRARIXButton buttonOK {
		get { return m_buttonOK; }
		set { m_buttonOK = value; }
	}
	public FENRARIXButton buttonCancel {
		get { return m_buttonCancel; }
		set { m_buttonCancel = value; }
	}
	public void messageColor (Color newColor) {
		m_message.color = newColor;
	}
	public override void Awake () {
		base.Awake ();
		// Cleared after base.Awake has run, so this value replaces whatever the base set.
		autoHide = false;
	}
	protected override void onShow () {
		FENRARIXAdsController.GetInstance ().showOrHideBanner (false, null);
	}
	protected override void onHide () {
		FENRARIXAdsController.GetInstance ().showOrHideBanner (true, null);
	}
}

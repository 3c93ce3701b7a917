/*
 * Popup listing past lotto results. Awake turns autoHide off and wires the close button. Start
 * fills slot i of m_lottoHistoryDateAndNumber with history entry i.
 */
using UnityEngine;
using System.Collections.Generic;

public class DummyLottoHistoryPopup : ZalsaVia.PopUp.FENRARIXPopUp {
	
	public ZalsaVia.Button.FENRARIXButton m_closeButton;
	public DummyLottoHistoryDateAndNumber[] m_lottoHistoryDateAndNumber;
	
	public override void Awake ()
	{
		base.Awake ();
		autoHide = false;
		m_closeButton.AddEventListener (this, "onClickCloseButton");
	}
	
	public override void Start ()
	{
		base.Start ();
		// Filled in Start, so the history is read from the manager when the popup starts, not when
		// it is built.
		setLottoHistoryData ();
	}
	
	private void setLottoHistoryData()
	{
		List<DummyLottoObject> lottoHistoryList = DummyLottoManager.Instance.getLottoHistory ();
		for (int i = 0; i < lottoHistoryList.Count; i++)
		{
			m_lottoHistoryDateAndNumber[i].lottoObject = lottoHistoryList[i];
		}
	}
	
	private void onClickCloseButton(ZalsaVia.Button.FENRARIXButton sender)
	{
		FENRARIXPopUpController.GetInstance().close(this);
	}
}

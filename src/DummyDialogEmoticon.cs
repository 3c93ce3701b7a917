/*
 * Emoticon picker popup: each button is named after its index, and a click sends that index to the
 * game state and to analytics.
 */
using ZalsaVia.PopUp;
using ZalsaVia.Button;

public class DummyDialogEmoticon : FENRARIXPopUp
{
	public FENRARIXButton[] m_EmoticonButton;
	public FENRARIXButton  m_buttonClose;
	
	public override void Awake()
	{
		base.Awake();
		
	}
	
	public override void Start()
	{
		base.Start();
		initButton();
		autoHide = false;		
	}

	private void initButton()
	{
		int i=0;

		foreach (FENRARIXButton button in m_EmoticonButton) 
		{
			// The index stored in the name is read back by sendEmoticon, so button order in the
			// array decides which emoticon id each button sends.
			button.name = i.ToString();
			button.AddEventListener(this, "sendEmoticon");
			i++;
		}

		m_buttonClose.AddEventListener (this, "onClickButtonClose");
	}
	private void sendEmoticon(FENRARIXButton sender)
	{
		DummyAnalytic.UserUseEmoticon (sender.name);
		// int.Parse relies on the name set in initButton staying a plain number.
		GameState.GetInstance().SendEmoticon(int.Parse(sender.name));
	}

	private void onClickButtonClose(FENRARIXButton sender){
		FENRARIXPopUpController.GetInstance().close(this);
	}


}

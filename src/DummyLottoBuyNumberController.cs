/*
 * Drives the lotto buy form: a two-digit number field and a chip price field, each with a numbers
 * keyboard. Input is filtered while typing, formatted when editing is done, and checked when buy
 * is pressed. When either field begins editing, it hides the other field's input. A valid order
 * goes to GameState and the form resets. Every frame the open or closed view is switched from the
 * lotto manager's status.
 */
using UnityEngine;

public class DummyLottoBuyNumberController : MonoBehaviour
{
	/// <summary>
	/// Bets must fall between BET_MIN and BET_MAX chips, inclusive at both ends.
	/// </summary>
	private const int BET_MAX = 150000000;
	private const int BET_MIN = 100;

	public FENRARIXTextInput m_buyNumberText;
	public FENRARIXTextInput m_buyPriceText;
	public ZalsaVia.Button.FENRARIXButton m_buyButton;

	public GameObject m_LottoOpenView;
	public GameObject m_LottoCloseView;
	
	private void Awake()
	{
		m_buyButton.AddEventListener (this, "onClickBuyLottoButton");
		
		m_buyNumberText.touchScreenKeyboardType (TouchScreenKeyboardType.NumbersAndPunctuation);
		m_buyNumberText.setKeyboardEvent (new FENRARIXSelector (this, "buyNumberTextBeginEvent"), 
										  new FENRARIXSelector (this, "buyNumberTextInputEvent"),
										  new FENRARIXSelector (this, "buyNumberTextDoneEvent"));

		m_buyPriceText.touchScreenKeyboardType (TouchScreenKeyboardType.NumbersAndPunctuation);
		m_buyPriceText.setKeyboardEvent (new FENRARIXSelector (this, "buyPriceTextBeginEvent"),
										 new FENRARIXSelector (this, "buyPriceTextInputEvent"),
										 new FENRARIXSelector (this, "buyPriceTextDoneEvent"));
	}

	private void Start()
	{
		clearAllLottoBet ();
	}
	
	private void Update() 
	{
		if (DummyLottoManager.Instance.isLottoStatusOpen())
		{
			m_LottoOpenView.SetActive(true);
			m_LottoCloseView.SetActive(false);
		}
		else
		{
			m_LottoOpenView.SetActive(false);
			m_LottoCloseView.SetActive(true);
		}
	}
	
	private void clearAllLottoBet()
	{
		m_buyNumberText.clearAllText ();
		m_buyPriceText.clearAllText ();
		// The reset price of 100 equals BET_MIN, so a reset form passes the minimum check.
		m_buyPriceText.textMesh.text = "100";
	}

	private void buyNumberTextBeginEvent(FENRARIXTextInput input)
	{
		m_buyPriceText.hideInput ();
	}

	private void buyNumberTextInputEvent(FENRARIXTextInput input)
	{
		// A character that makes the text non-numeric is removed. So is a third digit, which keeps
		// the number to two digits.
		if (fenrarix.dummy.util.DummyHelper.IsNumeric (input.inputText))
		{
			if (input.inputText.Length > 2)
				input.removeLastInput();
		}
		else
			input.removeLastInput ();
	}

	private void buyNumberTextDoneEvent(FENRARIXTextInput input)
	{
		if (input.inputText.Length == 1)
		{
			// An int plus a string concatenates, so "7" becomes "07" and passes the two-character
			// check on buy.
			input.inputText = 0 + input.inputText;
		}
		input.acceptInput ();
	}
	
	private void buyPriceTextBeginEvent(FENRARIXTextInput input)
	{
		m_buyNumberText.hideInput ();
	}
	
	private void buyPriceTextInputEvent(FENRARIXTextInput input)
	{
		if (!fenrarix.dummy.util.DummyHelper.IsNumeric (input.inputText))
			input.removeLastInput ();
	}
	
	private void buyPriceTextDoneEvent(FENRARIXTextInput input)
	{
		try
		{
			// An empty price falls back to "100"; otherwise the text is reformatted by the money
			// helper.
			if (input.inputText.Length > 0)
				input.inputText = fenrarix.dummy.util.DummyHelper.getTextMoney (input.inputText);
			else
				input.inputText = "100";
			input.acceptInput ();
		}
		catch (System.OverflowException)
		{
			input.forceCloseKeyboard();
			showLottoAboveBetMaxPopup ();
		}
		
	}

	private void onClickBuyLottoButton(ZalsaVia.Button.FENRARIXButton sender)
	{
		// Both checks run before the && test, so a bad number and a bad price each show their own
		// popup.
		bool isVerificationNumberTrue = verificationNumber ();
		bool isVerificationChipTrue = verificationChip ();
		if (isVerificationNumberTrue && isVerificationChipTrue)
		{
			string strbetNumber = m_buyNumberText.textMesh.text;
			// The formatted price text is turned back into an int before it is sent.
			int intbetPrice = fenrarix.dummy.util.DummyHelper.getIntMoney (m_buyPriceText.textMesh.text);
			GameState.Instance.sendLottoOrder(strbetNumber, intbetPrice);
			clearAllLottoBet ();
		}
	}

	private bool verificationNumber()
	{
		bool isVerificationNumberTrue = true;
		
		// Any length other than two, including an empty field, shows the no-number popup.
		if (m_buyNumberText.textMesh.text.Length != 2)
		{
			isVerificationNumberTrue = false;
			DummyLottoNoNumberPopup lottoNoNumberPopup = new DummyLottoNoNumberPopup();
			FENRARIXPopUpController.GetInstance ().add (lottoNoNumberPopup.getFENRARIXPopUp());
		}
		
		return isVerificationNumberTrue;
	}
	
	private bool verificationChip()
	{
		bool isVerificationChipTrue = true;

		int betChip = fenrarix.dummy.util.DummyHelper.getIntMoney (m_buyPriceText.textMesh.text);
		
		// Only the first failing rule shows a popup, checked in order: more than the user's chips,
		// then above BET_MAX, then below BET_MIN. A 200,000,000 bet with 300,000,000 chips gets
		// the above-maximum popup.
		if ( betChip > GameState.Instance.dummyUser.currentChip)
		{
			isVerificationChipTrue = false;
			DummyLottoNotEnoughChipPopup lottoNotEnoughChipPopup = new DummyLottoNotEnoughChipPopup();
			FENRARIXPopUpController.GetInstance ().add (lottoNotEnoughChipPopup.getFENRARIXPopUp());
			return isVerificationChipTrue;
		}
		else if ( betChip > BET_MAX)
		{
			isVerificationChipTrue = false;
			showLottoAboveBetMaxPopup();
			return isVerificationChipTrue;
		}
		else if ( betChip < BET_MIN )
		{
			isVerificationChipTrue = false;
			DummyLottoBelowBetMinPopup lottoBelowBetMinPopup = new DummyLottoBelowBetMinPopup();
			FENRARIXPopUpController.GetInstance ().add (lottoBelowBetMinPopup.getFENRARIXPopUp());
			return isVerificationChipTrue;
		}

		return isVerificationChipTrue;
	}
	
	private void showLottoAboveBetMaxPopup()
	{
		DummyLottoAboveBetMaxPopup lottoAboveBetMaxPopup = new DummyLottoAboveBetMaxPopup ();
		FENRARIXPopUpController.GetInstance ().add(lottoAboveBetMaxPopup.getFENRARIXPopUp());
	}
}

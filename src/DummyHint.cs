/*
 * Shows one hint image chosen by an integer label and hides it after a countdown or a tap. show
 * resets the counter, activates the object, swaps the sprite and starts a coroutine that ticks
 * once per second. The coroutine restarts itself until the counter reaches zero, then hides the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using ZalsaVia.Button;
using UnityEngine;

public class DummyHint : MonoBehaviour 
{
    // Display Label
    public const int PLEASE_JUA_OR_GEB                          =   0 ;
    public const int CANNOT_LONG_BEFORE_GERD                    =   1;
    public const int CANNOT_FAAK_BEFORE_GERD                    =   2;
    public const int PLEASE_SELECT_1_CARD_FOR_TING              =   3;
    public const int PLEASE_SELECT_AT_LEAST_3_CARDS_FOR_LONG    =   4;
    public const int CANNOT_LONG_AND_GERD                       =   5;
    public const int PLEASE_SELECT_CARD_FOR_FAAK                =   6;
    public const int CANNOT_FAAK                                =   7;
    public const int CANNOT_DARK_KNOCK                          =   8;
    public const int CANNOT_FAAK_YOURSELF_DARKKNOCK             =   9;
    public const int PLEASE_SELECT_1_CARD_FOR_PID_DARKKNOCK    =   10;
    public const int CANNOT_GEB_TEM_TO_GERD    =   11;
    public const int CANNOT_LONG_HAVE_TO_LEFT_1_CARD_FOR_TING   =   12;
    public const int HINT_SPECIAL_ROUND =   13;
    public const int HINT_PEE_HUA = 14;
    public const int HINT_PEE_SPETO = 15;
    
	public Animator m_anim;
	
	public Sprite[] m_listImageText;
	
	public SpriteRenderer m_imageText;
	
	/// <summary>
	/// Countdown length in whole seconds. For example, 3 gives three one-second ticks before
	/// autoClose.
	/// </summary>
	public int SHOW_TIME;
	
	private int m_runTime;

	public void reinitialize()
	{
		hide();
	}

	public void show(int label)
	{
		Debug.Log("---------------------------------- Hint_label_id : " + label);
		
		m_runTime = SHOW_TIME;
		
		gameObject.SetActive(true);
		
		// An out-of-range label throws here, after the object has already been activated.
		m_imageText.sprite = m_listImageText[label];
		
		StartCoroutine(onAutoClosedTimer());
	}

	public void hide()
	{
		// Deactivating the object also stops its running coroutines in Unity, so a tap also ends
		// the timer.
		gameObject.SetActive(false);
	}
	
	void Awake()
	{
		// Needs a FENRARIXButton on the same object, so tapping anywhere on the hint closes it. The
		// handler is bound by name, so renaming onClickButtonClose breaks it.
		gameObject.GetComponent<FENRARIXButton>().AddEventListener(this, "onClickButtonClose");
	}

	private IEnumerator onAutoClosedTimer()
	{
		yield return new WaitForSeconds(1.0f);

		m_runTime--;

		updateTextTime();

		if (m_runTime == 0)
		{
			autoClose();

			yield break;
		}
		else
		{
			// The next tick runs as a fresh coroutine rather than as a loop.
			StartCoroutine(onAutoClosedTimer());
		}
	}

	private void updateTextTime()
	{
	}

	private void autoClose()
	{
		hide();
	}

	private void onClickButtonClose(FENRARIXButton button)
	{
		hide();
	}
}

/*
 * Opens the touch-screen keyboard when the object is clicked and copies its text into a buffer
 * each frame. Progress is reported through begin, input and done selectors, which setKeyboardEvent
 * must set before the first click because each is called directly. acceptInput moves the buffered
 * text into the tk2d text mesh and empties the buffer. Closing the keyboard drops its reference
 * and clears the open flag, so the next click opens a fresh one.
 */
using UnityEngine;
using System;

public class FENRARIXTextInput : MonoBehaviour
{
	private const int TextInputLength = 0;

	public tk2dTextMesh textMesh;

	private FENRARIXSelector m_eventKeyboardBegin;		// void foo(Object sender)
	private FENRARIXSelector m_eventKeyboardInput;		// void foo(Object sender)
	private FENRARIXSelector m_eventKeyboardDone;		// void foo(Object sender)

	private TouchScreenKeyboard m_touchScreenKeyboard = null;	//keyboard iOS 4.+
	private TouchScreenKeyboardType m_touchScreenKeyboardType;	//keyboard iOS 4.+
	private bool m_keyboardIsOpen;
	private string m_inputText;

	public void Awake()
	{
		//For iOS
		m_touchScreenKeyboardType = TouchScreenKeyboardType.Default;
		m_keyboardIsOpen = false;
	}

	public void Update()
	{
		//For iOS
		if (m_touchScreenKeyboard != null)
		{
			if (m_touchScreenKeyboard.active)
			{
				// Empty keyboard text is not copied, so deleting every character leaves the last
				// non-empty text in the buffer.
				if (m_touchScreenKeyboard.text.Length > 0)
				{
				    m_inputText = m_touchScreenKeyboard.text;
					m_eventKeyboardInput.performSelector(this);
				}
			}
			
			// hideTouchScreenKeyboard nulls the keyboard, so done fires once per keyboard.
			if (m_touchScreenKeyboard.done)
			{
				m_eventKeyboardDone.performSelector (this);
				
				hideTouchScreenKeyboard();
			}
		}
	}

	public string inputText
	{	
		get { return m_inputText; }
		set
		{
			m_inputText = value;
			// Writing through to the keyboard stops the next Update from copying its older text
			// back over the new value.
			m_touchScreenKeyboard.text = m_inputText;
		}
	}

	public void clearAllText()
	{
		textMesh.text = string.Empty;
	}

	public void setKeyboardEvent(FENRARIXSelector beginEvent, FENRARIXSelector inputEvent, FENRARIXSelector doneEvent)
	{
		m_eventKeyboardBegin = beginEvent;
		m_eventKeyboardInput = inputEvent;
		m_eventKeyboardDone = doneEvent;
	}

	public void removeLastInput()
	{
		if (string.IsNullOrEmpty(m_inputText))
			return;

		// Trims the keyboard's text and reads it back, so "abc" becomes "ab" in both places.
		m_touchScreenKeyboard.text = m_inputText.Substring(0, m_inputText.Length - 1);
		m_inputText = m_touchScreenKeyboard.text;
	}

	public void acceptInput()
	{ 
		textMesh.text = m_inputText;
		m_inputText = string.Empty;
	}

	public void hideInput()
	{
		// Fires done only for a keyboard opened by a click. forceCloseKeyboard closes without
		// firing it.
		if (m_keyboardIsOpen)
		{
			m_eventKeyboardDone.performSelector(this);
			
			hideTouchScreenKeyboard();
		}
	}

	//For android
	public void forceCloseKeyboard()
	{
		hideTouchScreenKeyboard();
	}

	public void touchScreenKeyboardType(TouchScreenKeyboardType keyboardType)
	{
		m_touchScreenKeyboardType = keyboardType;
	}

	public void OnMouseUpAsButton()
	{
		onTriggerMouseAsClick();
	}
	
	protected virtual void onTriggerMouseAsClick()
	{
		//For iOS
		if (!m_keyboardIsOpen)
		{
			m_eventKeyboardBegin.performSelector(this);

            m_inputText = string.Empty;
 
			m_touchScreenKeyboard = TouchScreenKeyboard.Open(string.Empty, m_touchScreenKeyboardType, false, false);
			
			m_keyboardIsOpen = true;
		}
	}

	private void hideTouchScreenKeyboard()
	{
		if (m_touchScreenKeyboard != null)
		{
			m_touchScreenKeyboard.active = false;
		}

		m_touchScreenKeyboard = null;
		m_keyboardIsOpen = false;
	}
}

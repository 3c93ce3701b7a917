/*
 * Draws an IMGUI text field over the screen area covered by this object's collider and offers
 * checks on the entered text. A coroutine recomputes size and position every frame, so the field
 * follows the object and screen changes. OnGUI then draws it at that rect.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;

public class FENRARIXTextBox : MonoBehaviour
{
	private	const float NATIVE_WIDTH = 640;
	private const float NATIVE_HEIGHT = 960;

	private GUIStyle m_style;
	public GUISkin m_skin;
	public string m_text;
	private Vector2 m_size;
	private Vector2 m_position;
	private FENRARIXSelector onTypeEnter;

	void Start()
	{
		StartCoroutine(updateScale());
	}
	
	IEnumerator updateScale()
	{
		while (true)
		{
			Init();
			
			yield return 0;
		}
	}
	
	public void Update()
	{
		
	}

	private void Init()
	{
		Vector3 screenSizePosition = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
		
		//Scalling the textbox into the device screen
		float widthRatio = Screen.width / NATIVE_WIDTH;
		float heightRatio = Screen.height / NATIVE_HEIGHT;
		// Taking the smaller ratio keeps the collider's shape. On 1280x960 the ratios are 2 and 1,
		// so the box is scaled by 1.
		float min = Mathf.Min(widthRatio, heightRatio);
		
		m_size = new Vector2 ((this.gameObject.GetComponent<Collider>().bounds.size.x * min), (this.gameObject.GetComponent<Collider>().bounds.size.y * min));
		m_position = new Vector2(screenSizePosition.x - m_size.x/2, screenSizePosition.y - m_size.y/2);
		// GUI coordinates grow downward from the top, so screen y is flipped and moved to the
		// rect's top edge.
		m_position.y = Screen.height - m_position.y - m_size.y; 
	}
	
	void OnGUI()
	{
		// Uses the GameObject's name as the control name, so focus can be set to this field by
		// that name.
		GUI.SetNextControlName (name);
		TextBoxRender();
	}
	
	void TextBoxRender() 
    {
		if (m_skin != null)
		    GUI.skin = m_skin;
		
		m_style = new GUIStyle(GUI.skin.textField);
		// Font size is the box height divided by 1.4, so a 56-pixel box gets size 40.
		m_style.fontSize = (int)(m_size.y / 1.4);

		m_text = GUI.TextField(new Rect(m_position.x, m_position.y, m_size.x, m_size.y),m_text, m_style);
    }
	
	bool isAlphaNumeric(string strToCheck)
	{
		// The empty string matches too, which is why IsEngAndNumber also checks IsNull.
		Regex rg = new Regex(@"^[a-zA-Z0-9\s,]*$");
		return rg.IsMatch(strToCheck);
	}
	
	bool isNumber(string strToCheck)
	{
		// Allows any number of leading minus signs, then one or more digits, commas or dots.
		// "-1,5" matches and "" does not.
		Regex rg = new Regex(@"^-*[0-9,\.]+$");
		return rg.IsMatch(strToCheck);
	}

	public void setSelector(FENRARIXSelector selector)
	{
		onTypeEnter = selector;
	}

	public bool IsEngAndNumber()
	{
		return isAlphaNumeric(m_text) && !IsNull();
	}

	public bool IsHasOnlyNumber()
	{
		return isNumber(m_text);
	}
	
	public bool IsNull()
	{
		return m_text == null || m_text == "";
	}

	public int GetCountText()
	{
		return m_text.Length;
	}

	public void SetText(string text)
	{
		m_text = text;
	}

	public bool IsEmail()
	{
		// Only checks that both characters appear somewhere, in any order.
		return m_text.Contains("@") && m_text.Contains(".");
	}

	public string GetText()
	{
		return m_text.Trim();
	}
}

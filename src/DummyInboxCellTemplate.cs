/*
 * Shows one inbox message in a cell. Assigning dummyInbox loads the 68 by 68 profile photo in a
 * coroutine and sets the title, description and background. The OK button passes the stored
 * message to the selector set through setInboxCellCallBack, so that must be set before the OK
 * click.
 */
using UnityEngine;
using System.Collections.Generic;

public class DummyInboxCellTemplate : MonoBehaviour
{
	public SpriteRenderer m_background;
	public SpriteRenderer m_profile;
	public tk2dTextMesh m_textTitle;
	public tk2dTextMesh m_textDescription;
	public ZalsaVia.Button.FENRARIXButton m_buttonOK;
	
	public List<Sprite> m_backgroundList;
	
	private FENRARIXSelector m_selector;
	
	private DummyInbox m_dummyInbox;
	
	private void Start()
	{
		m_buttonOK.AddEventListener (this, "onClickButtonOK");
	}
	
	private void Update () 
	{

	}
	
	public DummyInbox dummyInbox
	{
		get
		{
			return m_dummyInbox;
		}
		
		set
		{
			m_dummyInbox = value;
			
			//set profile picture
			StartCoroutine(FENRARIXFacebookController.GetInstance ().setFBPhotoForUID(m_dummyInbox.profile_pic_uid, m_profile, 68, 68));
			
			// set title
			m_textTitle.text = dummyInbox.title;
			
			// set description
			m_textDescription.text = dummyInbox.description;
			
			// set background
			m_background.sprite = m_backgroundList[dummyInbox.bg_type - 1];
		}
	}
	
	public void setInboxCellCallBack(FENRARIXSelector selector)
	{
		m_selector = selector;
	}
	
	private void onClickButtonOK(ZalsaVia.Button.FENRARIXButton sender)
	{   
		// The whole DummyInbox is passed on, so the receiver can tell which message was confirmed.
		m_selector.performSelector(m_dummyInbox);
	}
}

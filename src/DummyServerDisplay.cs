/*
 * Drives one entry in a server list. Setting serverID writes the ID into both the button's object
 * name and the visible label. updateDisplay then shows or hides the selection marker and picks one
 * of four status sprites from the server's userCCU, taken as a percentage of
 * Game.MAX_NUM_USER_IN_CHANNEL. It looks the server up in GameState's serverList by serverID, so
 * the ID must be set first.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalsaVia.Button;

public class DummyServerDisplay : MonoBehaviour 
{
	public SpriteRenderer m_imageServerStatus;
	public FENRARIXButton m_buttonSelectServer;
	public tk2dTextMesh m_textServerName;
	public GameObject m_infoServerSelect;
	public List<Sprite> m_imagesStatusList;
	private bool m_select; 
	private int m_serverID;
	
	//constructor  
	public DummyServerDisplay()
	{
	}
	  
	public void setButtonSelectServer(Object target, string func)
	{
		m_buttonSelectServer.AddEventListener(target, func);
	}

	public bool select
	{
		get
		{
			return m_select;
		}
		set
		{
			m_select = value;
		}
	}

	public int serverID
	{
		get
		{
			return m_serverID;
		}
		set
		{
			m_serverID = value;
			// The ID string becomes the button's GameObject name as well as its label.
			m_buttonSelectServer.name = m_serverID.ToString();
			m_textServerName.text = m_serverID.ToString();
		}
	}
	
	public void updateDisplay()
	{
		m_infoServerSelect.SetActive(select);
		
		int max = Game.MAX_NUM_USER_IN_CHANNEL;
		DummyServer server = GameState.GetInstance().serverList[serverID];
		int currentCCU = server.userCCU; //User count in server
		// Integer division drops the fraction. With max 40 and 25 users, 2500/40 gives 62, which
		// picks sprite 2.
		int percentCCU = (currentCCU*100)/max;
		
		// Four bands map to list indices 3, 2, 1 and 0, so m_imagesStatusList needs at least four
		// entries.
		if(percentCCU >= 100)
		{
			m_imageServerStatus.sprite = m_imagesStatusList[3];
		}
		else if(percentCCU >= 61 && percentCCU <= 99)
		{
			m_imageServerStatus.sprite = m_imagesStatusList[2];
		}
		else if(percentCCU >= 31 && percentCCU <= 60)
		{
			m_imageServerStatus.sprite = m_imagesStatusList[1];
		}
		else
		{
			m_imageServerStatus.sprite = m_imagesStatusList[0];
		}
	}
}

/*
 * Keeps the player's special-campaign state in one shared object that is created on first request
 * and read and written through plain properties. The expiry is set from separate date parts and
 * reported as a day count and an hours:minutes string, both measured against the current time from
 * the helper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using fenrarix.dummy.util;

public class FENRARIXSpecialCampaignData
{
	public const string SPECIAL_EVENT_PREFAB_THEME = "lobby_special_event_bg";
	
	public const string SPECIAL_EVENT_REGISTER_POPUP = "special_event_register_popup";
	public const string SPECIAL_EVENT_MAIN_POPUP = "special_event_main_popup";
	public const string SPECIAL_EVENT_RULE_POPUP= "special_event_rule_popup";
	
	private static FENRARIXSpecialCampaignData instance;
	private bool m_isOpenSpecialCampaign;

	private bool m_isUserRegisterSpecialCampaign;
	private string m_userSpecialCampaignPoint;
	private string m_userSpecialCampaignGamePlay;
	private List<FENRARIXSpecialCampaignTopRankData> m_topRankList;
	
	private DateTime m_dateAtExpireSpecialCampaign;	// 이벤트가 끝나는 시간을 Date 로 저장
		
	public FENRARIXSpecialCampaignData()
	{
		this.m_isUserRegisterSpecialCampaign = false;
		// The top-rank list stays null until assigned; a player not registered has no points or plays.
		this.m_userSpecialCampaignPoint = "0";
		this.m_userSpecialCampaignGamePlay = "0";
	}

	/// <summary>
	/// Creates the instance on the first call; later calls return that same object.
	/// </summary>
	public static FENRARIXSpecialCampaignData GetInstance()
	{
		if( instance == null )
		{
			instance = new FENRARIXSpecialCampaignData();
		}
		
		return instance;
	}

	public bool isOpenSpecialCampaign
	{
		get{ return this.m_isOpenSpecialCampaign; }
		set{ this.m_isOpenSpecialCampaign = value; }
	}

	public bool isUserRegisterSpecialCampaign
	{
		get{ return this.m_isUserRegisterSpecialCampaign; }
		set{ this.m_isUserRegisterSpecialCampaign = value; }
	}

	public string userSpecialCampaignPoint
	{
		get{ return this.m_userSpecialCampaignPoint; }
		set{ this.m_userSpecialCampaignPoint = value; }
	}

	public string userSpecialCampaignGamePlay
	{
		get{ return this.m_userSpecialCampaignGamePlay; }
		set{ this.m_userSpecialCampaignGamePlay = value; }
	}
	public List<FENRARIXSpecialCampaignTopRankData> topRankList
	{
		get{ return this.m_topRankList; }
		set{ this.m_topRankList = value; }
	}

	/// <summary>
	/// Only asks the game state to request the point value; no field here is changed by this call.
	/// </summary>
	public void refreshUserSpecialCampaignPoint()
	{
		GameState.GetInstance().requestSpecialCampaignPoint();
	}
	
	public void setSpecialCampaignExpireDate(int year, int month, int day, int hour, int minute)
	{
		// Seconds are fixed at zero; out-of-range parts make the DateTime constructor throw.
		this.m_dateAtExpireSpecialCampaign = new DateTime(year, month, day, hour, minute, 0);
	}
	
	public string getSpecialCampaignExpireDay()
	{
		DateTime currentTimeDate = DummyHelper.getDateTimeFromCurrentTime();
		// Duration makes the span positive, so an expiry already past still gives a count of
		// elapsed days. Example: 2 days 3 hours 5 minutes left gives "2".
		return this.m_dateAtExpireSpecialCampaign.Subtract(currentTimeDate).Duration().Days.ToString();
	}
	
	public string getSpecialCampaignExpireTime()
	{
		DateTime currentTimeDate = DummyHelper.getDateTimeFromCurrentTime();
		TimeSpan timeSpanResult = this.m_dateAtExpireSpecialCampaign.Subtract(currentTimeDate).Duration();
		// Whole days are left out, so the same span of 2 days 3 hours 5 minutes gives "03:05";
		// hours stay within 0 to 23.
		return String.Format("{0:00}:{1:00}", timeSpanResult.Hours, timeSpanResult.Minutes);
	}
}

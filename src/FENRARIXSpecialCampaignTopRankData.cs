/*
 * Read-only pair of a ranked player's uid and point total, both kept as the strings given.
 */
using UnityEngine;

public class FENRARIXSpecialCampaignTopRankData {
	
	private string m_uid;
	private string m_point;
	
	public FENRARIXSpecialCampaignTopRankData(string uid, string point) {
		m_uid = uid;
		m_point = point;
	}
	
	public string getUid() {
		return m_uid;
	}
	
	public string getPoint() {
		return m_point;
	} 	
}

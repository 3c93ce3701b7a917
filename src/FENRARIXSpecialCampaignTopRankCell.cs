/*
 * References to the photo, rank, name and point displays of one top-rank row, which the main popup
 * fills for each row.
 */
using UnityEngine;
using System.Collections;
using ZalsaVia.PopUp;
using ZalsaVia.View;
using Hashtable = System.Collections.Hashtable;
using ZalsaVia.Button;

public class FENRARIXSpecialCampaignTopRankCell : MonoBehaviour 
{
	public SpriteRenderer m_rankPhoto;
	public tk2dTextMesh m_rankNumber;
	public tk2dTextMesh m_rankName;
	public tk2dTextMesh m_rankPoint;
}

/*
 * Describes a VIP card tier. The constructor maps type ids 1 to 4 to a display name, and the
 * remaining properties hold chip amounts, remaining use counts and a purchase time that callers
 * set.
 */
using System.Net.Sockets;

using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

namespace fenrarix.dummy.vip 
{
	public class DummyVIPCard 
	{	
		// VIP CARD
		public const int VIP_CARD_TYPE_STANDARD = 1;
		public const int VIP_CARD_TYPE_BRONZE = 2;
		public const int VIP_CARD_TYPE_SILVER = 3;
		public const int VIP_CARD_TYPE_GOLD = 4; 
		
		public DummyVIPCard(int vipCardTypeID) 
		{			
			this.vipCardTypeID = vipCardTypeID;
			
			// An id outside 1 to 4 leaves vipCardTypeName null.
			if(this.vipCardTypeID == VIP_CARD_TYPE_STANDARD) 
			{
				vipCardTypeName = "Standard Card";
			}
			else if(this.vipCardTypeID == VIP_CARD_TYPE_BRONZE) 
			{
				vipCardTypeName = "Bronze Card";
			}
			else if(this.vipCardTypeID == VIP_CARD_TYPE_SILVER) 
			{
				vipCardTypeName = "Silver Card";
			}
			else if(this.vipCardTypeID == VIP_CARD_TYPE_GOLD) 
			{
				vipCardTypeName = "Gold Card";
			}
		}

			public int vipCardTypeID { get; set; }			
		
			public string vipCardTypeName { get; set; }
		
			/// <summary>
			/// Chip amounts are unsigned, so they cannot hold negative values.
			/// </summary>
			public uint instantRewardChip { get; set; }
		
			public uint reserveChip { get; set; }
		
			public int reserveChipNumRemain { get; set; }
		
			public int kickPlayerNumRemain { get; set; }
		
			public int loginChipNumRemain { get; set; }

			public string purchasedDatetime { get; set; }
	}
}

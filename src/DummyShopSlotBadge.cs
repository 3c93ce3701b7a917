/*
 * Chooses which badges to show on a shop slot from a sale item's fields. updateDisplayBadge shows
 * at most one primary badge, in fixed priority: sale, bonus, new, limited, dynamic text, plus the
 * date badge whenever an end time is set. Stickers are matched by first inventory id against every
 * sticker sale item, and each match is applied in turn. Gold entries only get the first-bonus
 * badge. Badges are only ever shown here, never hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using fenrarix.dummy.shop;

public class DummyShopSlotBadge : MonoBehaviour {

	public BadgeDynamicText m_dynamicText;
	public Badge	m_badgeLimited;
	public BadgeSale m_badgeSale;
	public Badge	m_badgeNew;
	public BadgeBonus m_badgeBonus;
	public Badge	m_badgeFirstBonus;
	public BadgeDate 	m_badgeDate;


	public void initItem(DummySaleItem saleItem){

		// Every sticker sale item sharing the first mapping's inventory id is applied, so badges
		// from several matches can add up; each sticker needs at least one mapping.
		if(saleItem.itemTypeId == ItemTypeID.STICKER){
			List<DummySaleItem> vSaleItem = new List<DummySaleItem>(DummyItemShop.GetInstance().getAllSaleItemByItemTypeId(ItemTypeID.STICKER));
			foreach (var item in vSaleItem)
			{
				if(saleItem.vMapping[0].inventoryItemId == item.vMapping[0].inventoryItemId){
					updateDisplayBadge(item);
				}
			}

		} else {
			updateDisplayBadge(saleItem);
		}
	}

	public void initGoldItem(DummyGold gold)
	{
		if(gold.hasBonus){
			this.m_badgeFirstBonus.show();
		}
	}

	private void updateDisplayBadge(DummySaleItem saleItem)
	{
		string priceUnit = string.Empty;
		if(saleItem.priceUnitId == PriceUnitID.GOLD){
			priceUnit =	"โกลด์";
		} else {
			priceUnit = "ชิป";
		}

		// Example: oldPrice 100 with price 80 shows only the sale badge, even if bonusPrice or
		// isNew are also set.
		if(saleItem.oldPrice > 0){
			string salePrice = priceUnit + " " + fenrarix.dummy.util.DummyHelper.getTextMoney(saleItem.price) ;
			string oldPrice = priceUnit + " " + fenrarix.dummy.util.DummyHelper.getTextMoney(saleItem.oldPrice) ;

			// Stickers show the sale badge without its price bubble.
			if(saleItem.itemTypeId == ItemTypeID.STICKER){
				m_badgeSale.setText(oldPrice, salePrice, isHidePriceBubble:true);
			}else{
				m_badgeSale.setText(oldPrice, salePrice);
			}
		} else if(saleItem.bonusPrice > 0){
			m_badgeBonus.setText("+"+fenrarix.dummy.util.DummyHelper.getTextMoney(saleItem.bonusPrice));
		} else if(saleItem.isNew){
			m_badgeNew.show();
		} else if(saleItem.isLimited){
			m_badgeLimited.show();
		} else if( saleItem.dynamicText != string.Empty){
			m_dynamicText.setText(saleItem.dynamicText);
		}

		// The date badge is decided apart from the primary chain above.
		if(saleItem.endEventTime != string.Empty){
			this.m_badgeDate.setText(saleItem.endEventTime);
		}
	}
}

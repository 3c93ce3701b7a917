/*
 * Exercises single components with no server: the shop's filters and badges, inventory lookup, the
 * popup queue, a seat's marks, and how melds are laid out on the table. The popup, seat and meld
 * tests reset PlayerLoop first and step frames by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalsaVia.PopUp;
using fenrarix.dummy.scene.table;
using fenrarix.dummy.shop;
using Xunit;

public class RulesTests
{
	/// <summary>
	/// Only the id, type and new flag vary; every item costs 10 gold and has no inventory mappings.
	/// </summary>
	static DummySaleItem Item(int id, ItemTypeID type, bool isNew = false)
	{
		return new DummySaleItem(id, type, "item" + id, "10", PriceUnitID.GOLD, "prefab", isNew, false, 0, true, false, 0, "", "",
			new List<DummySaleItemInventoryItemMapping>());
	}

	[Fact]
	public void ShopTabListsItsOwnItemTypeWithItsBadge()
	{
		DummyItemShop shop = DummyItemShop.GetInstance();
		shop.setSaleItems(new List<DummySaleItem> { Item(1, ItemTypeID.CHIP), Item(2, ItemTypeID.STICKER, true), Item(3, ItemTypeID.CHIP) });
		// Filtering by type keeps the order the items were set in.
		Assert.Equal(new[] { 1, 3 }, shop.getAllSaleItemByItemTypeId(ItemTypeID.CHIP).ConvertAll(i => i.itemId));
		Assert.Equal(BadgeTypeID.NEW_BADGE, shop.getBadgeTypeIDByItemTypeID(ItemTypeID.STICKER));
		Assert.Equal(BadgeTypeID.NO_BADGE, shop.getBadgeTypeIDByItemTypeID(ItemTypeID.CHIP));
		// Each call builds a new item, so two calls for the same id are not the same object.
		Assert.NotSame(shop.createSaleItemByItemId(2), shop.createSaleItemByItemId(2));
	}

	[Fact]
	public void OwnedStickerPackIsFoundInTheInventory()
	{
		DummyInventory inventory = new DummyInventory();
		inventory.add(new DummyInventoryItem(7, ItemTypeID.STICKER, "pack", "0", "sticker_7", 1));
		Assert.True(inventory.hasItem(7));
		Assert.False(inventory.hasItem(8));
		Assert.Equal("pack", inventory.getItemById(7).itemName);
	}

	[Fact]
	public void PopupsShowOneAtATimeAndSeatMarksFollowTheTable()
	{
		PlayerLoop.Reset();
		FENRARIXPopUp first = new GameObject("first").AddComponent<FENRARIXPopUp>();
		FENRARIXPopUp second = new GameObject("second").AddComponent<FENRARIXPopUp>();
		FENRARIXPopUpController popups = new FENRARIXPopUpController();
		popups.add(first);
		popups.add(second);
		// A popup shows only after a frame has run, and only the first one queued.
		PlayerLoop.RunFrame();
		Assert.True(first.IsShow());
		Assert.False(second.IsShow());
		popups.close(first);
		PlayerLoop.RunFrame();
		Assert.True(second.IsShow());
		popups.close(second);

		DummyPlayerSlot seat = new GameObject("seat").AddComponent<DummyPlayerSlot>();
		seat.isHost = true;
		seat.score = 120;
		// Setting isHost and score updates the seat's host mark and score text at once.
		Assert.True(seat.m_hostSign.activeSelf);
		Assert.Equal("120", seat.m_textScore.text);
		seat.hideHostSign();
		Assert.False(seat.m_hostSign.activeSelf);
	}

	[Fact]
	public void MeldsOnTheTableKeepTheirRowsLevelAsAFourthRowIsAdded()
	{
		PlayerLoop.Reset();
		DummyGerdCardListDisplayArea area = new GameObject("area").AddComponent<DummyGerdCardListDisplayArea>();
		for (int i = 0; i < 12; i++) {
			fenrarix.dummy.card.DummyCardList meld = new fenrarix.dummy.card.DummyCardList();
			meld.addCardByValue(i * 4 + 1);
			area.addCardList(meld);
		}
		// row r: 115 - 58r, lifted 20r to fit the fourth row
		for (int i = 0; i < 12; i++) {
			// Melds fill rows of three, so i / 3 is the row: meld 9 is in row 3, at 115 - 38·3 =
			// 1, to three decimal places.
			Assert.Equal(115f - 38f * (i / 3), area.transform.GetChild(i).localPosition.y, 3);
		}
	}
}

/*
 * Tests for the player's small UI widgets and item-name formatting, each driven through the
 * session's text commands. A test opens a prefab with `run("open …")`, sets it up either by
 * sending it a message or by calling its controller found through `opened<T>()`, and then asserts
 * on the lines of the `screen` dump. Those lines have the form name, type, quoted text, state, and
 * material with offset. Game state such as gold or gem lives in JDGameData, so widgets only show a
 * change after they are told to update or the scene starts again.
 */
using System;
using obritia.Shop;
using TorchItemDef;
using UnityEngine;
using Xunit;

// J14 (widgets): gold/gem/BP, price, reward, class icon, set item and random box popups, item names by grade,
// opened and driven through the player's commands as the program joins them.
[Collection("Engine")]
public class UiWidgetTests : PlayerSession
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from a booted session in
	/// English; a theory that switches the language affects only its own case.
	/// </summary>
	public UiWidgetTests()
	{
		boot();
		TorchStringTable.SetLangId(TorchStringTable.LangID.e_English);
	}

	/// <summary>
	/// Reads the params array in pairs of item type and count, so ("Set", Gold, 1000,
	/// RareRandomBox, 2) yields two items; an odd-length array makes the last read go past the end
	/// and throw.
	/// </summary>
	private static ProductInfo product(string name, params uint[] typeAndCount)
	{
		ProductInfo product = new ProductInfo { name = name };
		for (int i = 0; i < typeAndCount.Length; i += 2)
			product.items.Add(new ItemInfo { itemType = typeAndCount[i], stackCount = typeAndCount[i + 1] });
		return product;
	}

	[Fact]
	public void GoldGemBPWidgetShowsTheSavedValuesAtTheNextStart()
	{
		PridaRix.JDGameData.Gold = 1500;
		PridaRix.JDGameData.Gem = 42;
		PridaRix.JDGameData.BP = 300;
		// Flushed before the start so the scene that `start` loads finds the saved values instead
		// of the session's defaults.
		PridaRix.JDGameData.Flush();

		// The start script is newline-separated player commands run in order, and it ends with a
		// screen dump.
		string screen = start("", "scene JawDropper_Menu\nopen UI_GoldGemBP\nscreen\n");

		Assert.Contains("_textGold  SpriteText  \"1500\"", screen);
		Assert.Contains("_textGem  SpriteText  \"42\"", screen);
		Assert.Contains("_textBP  SpriteText  \"300\"", screen);
	}

	[Fact]
	public void GoldGemBPWidgetUpdatesWhenTold()
	{
		run("open UI_GoldGemBP");
		// This session starts with no gold, so adding 250 must read "250" once UpdateUI is called;
		// nothing refreshes the widget without that call.
		PridaRix.JDGameData.Gold += 250;
		GoldGemBPController.Instance.UpdateUI();

		Assert.Contains("_textGold  SpriteText  \"250\"", run("screen"));
	}

	/// <summary>
	/// Gold, gem and BP share the GoldGemBP material and differ only in the unit button's state
	/// (NORMAL, OVER, ACTIVE); pieces swap in their own material.
	/// </summary>
	[Theory]
	[InlineData("SetPrice_Gold 1200", "\"1200\"", "NORMAL  material GoldGemBP ")]
	[InlineData("SetPrice_Gem 30", "\"30\"", "OVER  material GoldGemBP ")]
	[InlineData("SetPrice_BP 75", "\"75\"", "ACTIVE  material GoldGemBP ")]
	[InlineData("SetPrice_Piece 5", "\"5\"", "NORMAL  material _pieceMat ")]
	public void PriceWidgetShowsThePriceWithItsUnit(string set, string text, string unit)
	{
		string screen = run("open UI_Price", "send UI_Price(Clone) " + set, "screen");

		Assert.Contains("_textPrice  SpriteText  " + text, screen);
		Assert.Contains("img_unit  UIButton  \"\"  " + unit, screen);
	}

	[Fact]
	public void PriceWidgetShowsCashWithoutUnitAndGoldAgainAfterPiece()
	{
		run("open UI_Price", "send UI_Price(Clone) SetPrice_Piece 5");

		// Cash has no unit image at all, and the gold price that follows must bring back the
		// shared material that the piece price replaced.
		string cash = run("send UI_Price(Clone) SetPrice_Cash $0.99", "screen");
		string gold = run("send UI_Price(Clone) SetPrice_Gold 10", "screen");

		Assert.Contains("_textPrice  SpriteText  \"$0.99\"", cash);
		Assert.DoesNotContain("img_unit", cash);
		Assert.Contains("img_unit  UIButton  \"\"  NORMAL  material GoldGemBP ", gold);

		// pieces twice, then gem: the unit is the gold, gem and BP sheet again
		string gem = run("send UI_Price(Clone) SetPrice_Piece 5", "send UI_Price(Clone) SetPrice_Piece 5", "send UI_Price(Clone) SetPrice_Gem 3", "screen");
		Assert.Contains("img_unit  UIButton  \"\"  OVER  material GoldGemBP ", gem);
	}

	[Theory]
	[InlineData(ItemType.Gold, 500u, "icon_gold  UIButton  \"\"  NORMAL  material _matGold ")]
	[InlineData(ItemType.RareRandomBox, 1u, "icon_box_rare  UIButton  \"\"  NORMAL")]
	public void RewardWidgetShowsTheItemIconAndCount(ItemType item, uint count, string icon)
	{
		run("open UI_Reward");

		// SetReward takes the raw uint type; GetItemType must give back the same enum, and the
		// count is the text on the widget's root object.
		opened<RewardController>().SetReward((uint)item, count);
		string screen = run("screen");

		Assert.Contains(icon, screen);
		Assert.Contains("UI_Reward(Clone)  SpriteText  \"" + count + "\"", screen);
		Assert.Equal(item, opened<RewardController>().GetItemType());
	}

	[Fact]
	public void RewardWidgetOfAnItemNotInTheTableShowsItsCount()
	{
		run("open UI_Reward");

		// A type missing from the item table still shows its count instead of failing.
		opened<RewardController>().SetReward(999999, 3);

		Assert.Contains("UI_Reward(Clone)  SpriteText  \"3\"", run("screen"));
	}

	[Theory]
	[InlineData(TorchRaceContext.eRaceID.e_Sorceress, "0, 0")]
	[InlineData(TorchRaceContext.eRaceID.e_Berserker, "0.25, 0")]
	[InlineData(TorchRaceContext.eRaceID.e_Archer, "0.5, 0")]
	[InlineData(TorchRaceContext.eRaceID.e_Assassin, "0.75, 0")]
	public void ClassIconShowsTheIconOfTheClass(TorchRaceContext.eRaceID race, string offset)
	{
		string screen = run("open UI_ClassIcon", "send UI_ClassIcon(Clone) Show " + (int)race, "screen");

		// One shared ClassIcon material is shifted a quarter along x per class, from 0 for the
		// sorceress to 0.75 for the assassin.
		Assert.Contains("UI_ClassIcon(Clone)  UIButton  \"\"  NORMAL  material ClassIcon (Instance) offset (" + offset + ")", screen);
	}

	[Fact]
	public void SetItemDetailShowsItsItemsAndTheirDetail()
	{
		run("open Menu_Inven", "open Dialog_SetItemDetail");
		opened<SetItemDetailDialog>().Init(product("Starter Set", (uint)ItemType.Gold, 1000, (uint)ItemType.RareRandomBox, 2));

		string screen = run("screen");
		string detail = run("tap lens_mark", "screen");

		Assert.Contains("_textTitle  SpriteText  \"[#F0F0F0]Starter Set[#FFFFFF]\"", screen);
		Assert.Contains("item_0  UIButton  \"1000 [#F0F0F0]Gold[#FFFFFF]\"", screen);
		// With a count above one the name is plural ("Rare Chests"), while the detail opened by
		// the lens mark uses the singular.
		Assert.Contains("item_1  UIButton  \"2 [#FADF46]Rare Chests[#FFFFFF]\"", screen);
		Assert.DoesNotContain("item_2", screen);
		Assert.Contains("_btnBackground  UIButton  \"[#FADF46]Rare Chest[#FFFFFF]\"", detail);
		Assert.Contains("_textMessage  SpriteText  \"Holds a random item of Rare grade or higher.\"", detail);
		Assert.Contains("icon_box_rare  UIButton", detail);
	}

	[Fact]
	public void SetItemDetailClosesOnBackButton()
	{
		run("open Menu_Inven", "open Dialog_SetItemDetail");
		opened<SetItemDetailDialog>().Init(product("Starter Set", (uint)ItemType.Gem, 10));

		// The escape key closes the dialog, and the screen is read only after 0.1 seconds have
		// run.
		run("key Escape", "wait 0.1");

		Assert.DoesNotContain("item_0", run("screen"));
	}

	[Fact]
	public void RandomBoxDetailShowsAndCloses()
	{
		run("open Dialog_RandomBoxDetail");
		opened<RandomBoxDetailPopupDialog>().Show(product("Growth Package", (uint)ItemType.RANDOMBOX_GROWTH, 1));

		string screen = run("screen");
		string closed = run("tap _btnCancel", "screen");

		Assert.Contains("_textSummaryTitle  SpriteText  \"Growth Package\"", screen);
		Assert.DoesNotContain("_textTitle", closed);
	}

	[Theory]
	[InlineData(ItemType.Gold, 1u, TorchStringTable.LangID.e_English, "[#F0F0F0]Gold[#FFFFFF]")]
	[InlineData(ItemType.WeaponRandomBox, 3u, TorchStringTable.LangID.e_English, "3 [#49C5FE]Weapon Chests[#FFFFFF]")]
	[InlineData(ItemType.LegendRandomBox, 1u, TorchStringTable.LangID.e_Korean, "[#FFA500]레전드 상자[#FFFFFF]")]
	[InlineData(ItemType.AncientRandomBox, 2u, TorchStringTable.LangID.e_Korean, "[#FF00FF]고대 상자[#FFFFFF] 2개")]
	public void ItemNameIsColouredByGradeInTheGameLanguage(ItemType item, uint count, TorchStringTable.LangID lang, string expected)
	{
		TorchStringTable.SetLangId(lang);
		// A count of 1 leaves the number out in English; Korean puts the count after the name with
		// its counter word.
		ItemData data = PridaRix.JDItemTable.GetItemData(item);

		Assert.Equal(expected, TorchColorTag.ColoredItemName(data.grade, data.displayName, count, data.IsGemGoldBP()));
	}

	[Fact]
	public void SkillLevelTableAnswersFromItsDataFiles()
	{
		Assert.Equal(500, TorchSkillLevelTable.GetSkillLevelData(TorchRaceContext.eRaceID.e_Archer, 1, 2).Gold);
		// Level 9 has no row in the data, so the lookup gives null rather than a default.
		Assert.Null(TorchSkillLevelTable.GetSkillLevelData(TorchRaceContext.eRaceID.e_Archer, 1, 9));
		Assert.Equal(1, TorchSkillLevelTable.GetDefaultSkillIndex(TorchRaceContext.eRaceID.e_Assassin, 1));
		// A slot with no default skill answers -1.
		Assert.Equal(-1, TorchSkillLevelTable.GetDefaultSkillIndex(TorchRaceContext.eRaceID.e_Assassin, 2));
		Assert.Equal(100, TorchSkillLevelTable.GetPassiveSkillLevelData(1004, 2).AddHp);
	}
}

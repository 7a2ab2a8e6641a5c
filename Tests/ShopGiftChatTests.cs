using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using obritia.Game;
using obritia.Shop;
using PridaRix;
using StandIn;
using TorchItemDef;
using TorchPlayer;
using Xunit;
using ProtocolNumber = obritia.MessageId.MessageId;

// J5: the shop (products, buying, random boxes, the item jobs), gifts, the notice, chat and the shop connection, from the
// player's first scene against the server stand-in in-process (the client's login and shop ports led there). The player is
// an archer (charNo 1) of a save file from before, so the title logs in by the device.
[Collection("Engine")]
public class ShopGiftChatTests : ServerSession
{
	// the archer's save file, the title, the device's login, the main menu
	private void login(uint gold = 1000, uint classType = 1)
	{
		Engine.DataPath = _data;
		// Cleared first so no character or gold from an earlier test stays in the save.
		JDGameData.ResetGameData();
		JDGameData.GetSaveData().chars.Add(new JDSaveData_v1.PerCharData { charNo = 1, name = "Robin", classType = classType, level = 5 });
		JDGameData.GetSaveData().curCharNo = 1;
		JDGameData.Gold = gold;
		// Written out before boot, since the title reads the save file.
		JDGameData.Flush();
		boot("en", null, Program.FIRST_SCENE);
		waitFor("\"Touch the screen\"");
		run("open Dialog_ServerSelect", "tap _rdoAsia", "tap _btnOK", "tap _gameLogo");
		// Later steps send to the shop server, so they wait until its login is done.
		RunUntil(() => ShopClient.Instance.IsLogined());
	}

	// the shop menu, once the shop server's list (and its gem count) is in
	private string shop(uint gold = 1000, uint classType = 1)
	{
		login(gold, classType);
		run("send MenuManager ChangeMenu shop");
		// 30 is the server's starting gem count, so reaching it means the list has arrived.
		RunUntil(() => 30 == JDGameData.Gem);
		return run("screen");
	}

	private string buy(uint productCode, string until)
	{
		// A row tap then the confirm; the caller's text shows when the answer is in.
		run("tap product_" + productCode, "tap _btnOK");
		return waitFor(until);
	}

	private static int itemCount()
	{
		return JDGameData.GetSelectedCharData().items.Count;
	}

	private static ShopItemController row(uint productCode)
	{
		return UnityEngine.GameObject.Find("product_" + productCode).GetComponent<ShopItemController>();
	}

	// a row added as the shop adds one, for a product of those items
	private static ShopItemController addRow(uint productCode, params uint[] itemTypes)
	{
		ProductInfo product = new ProductInfo { productCode = productCode, name = "Odd Pack", goldPrice = 10 };
		foreach (uint itemType in itemTypes)
			product.items.Add(new ItemInfo { itemType = itemType, stackCount = 1 });
		UIListItemContainer listItem = InvenMenuController.Instance._shopList.AddItem(InvenMenuController.Instance._prefabShopItem);
		listItem.name = "product_" + productCode;
		listItem.Data = product;
		// Given an empty list, as a row with nothing else attached.
		listItem.GetComponent<ShopItemController>().Init(listItem, new System.Collections.Generic.List<UnityEngine.GameObject>());
		return listItem.GetComponent<ShopItemController>();
	}

	[Fact]
	public void ShopBuysWithGoldAndGemAndOpensTheRandomBoxItSold()
	{
		string screen = shop();
		Assert.Contains("_textItemName  SpriteText  \"Short Bow\"", screen);
		Assert.Contains("_textEnchantLevel  SpriteText  \"Max 5\"", screen);
		Assert.Contains("_textMainStat  SpriteText  \"25\"", screen);
		Assert.Contains("_textPrice  SpriteText  \"200\"", screen);
		Assert.Contains("_textGem  SpriteText  \"30\"", screen);

		// gold: the short bow goes to the inventory, the gold bar shows what is left
		screen = buy(1006, "_text  SpriteText  \"[#F0F0F0]Short Bow[#FFFFFF] 20~30\"");
		Assert.Contains("\"You bought Short Bow.\"", screen);
		// 1000 - 200 for the bow = 800.
		Assert.Contains("_textGold  SpriteText  \"800\"", screen);

		// gem: the rare chest opens at once, the opened box shows what it held, buy more buys another
		screen = buy(1003, "_btnOpen  UIButton  \"Open\"");
		Assert.Contains("_textTitle  SpriteText  \"Rare Chest Result\"", screen);
		// 30 - 10 for the chest = 20.
		Assert.Contains("_textGem  SpriteText  \"20\"", screen);
		run("tap _btnOpen");
		screen = waitFor("_btnBuyMore  UIButton  \"Buy More\"");
		Assert.Matches("_textNotice  SpriteText  \"Congratulations! You got \\[#(FADF46|FFA500|FF00FF)\\](Long Bow|Dragon Bow|Ancient Bow|Chain Armor)", screen);
		// The bow and the chest's item; the chest itself is used up.
		Assert.Equal(2, itemCount());
		Assert.Null(JDGameData.GetSelCharItem(ItemType.RareRandomBox));
		run("tap _btnBuyMore");
		waitFor("_btnOpen  UIButton  \"Open\"");
		// 20 - 10 for the second chest = 10.
		Assert.Equal(10u, JDGameData.Gem);
	}

	// every class has items of a chest's grade: a sorceress's rare chest opens to her class's staff
	[Fact]
	public void ASorceresssRareChestOpensToAnItemOfHerClass()
	{
		shop(1000, 3);
		buy(1003, "_btnOpen  UIButton  \"Open\"");
		run("tap _btnOpen");
		Assert.Contains("Archmage Staff", waitFor("_btnBuyMore  UIButton  \"Buy More\""));
		Assert.NotNull(JDGameData.GetSelCharItem(ItemType.ArchmageStaff));
	}

	[Fact]
	public void TwoExpBoostersBoughtStackAndOneIsUsedFromTheInventoryTheOtherRefusedWhileItRuns()
	{
		Assert.Contains("_textOwns  SpriteText  \"Owned 0/10\"", shop());
		buy(1009, "[#FADF46]EXP Booster[#FFFFFF]");
		buy(1009, "2 [#FADF46]EXP Boosters[#FFFFFF]");

		// used: the widget shows it at once, one is left
		string screen = run("tap inven_0", "tap _btnUseBooster", "screen");
		// Only the prefix is matched, so the timer may have run from 0:59:59 down to 0:59:50.
		Assert.Contains("_imgExpBooster  UIButton  \"0:59:5", screen);
		Assert.Contains("_textDesc  SpriteText  \"EXP booster in use\"", screen);
		Assert.Contains("_text  SpriteText  \"[#FADF46]EXP Booster[#FFFFFF]\"", screen);

		// the second: refused while the first runs, still one
		screen = run("tap inven_0", "tap _btnUseBooster", "screen");
		Assert.Contains("NoticeMessage  UIButton  \"EXP booster in use\"", screen);
		// The refused use takes nothing from the stack.
		Assert.Equal(1u, JDGameData.GetSelCharItem(ItemType.ExpBooster).stackCount);
	}

	[Fact]
	public void NotEnoughGemOffersGemsThatTheUnpaidStoreDoesNotGrant()
	{
		shop();
		buy(1003, "_btnOpen");
		run("tap _btnOK");

		// 20 gems left: the 30-gem legend chest is refused, and gems are offered
		string screen = buy(1005, "_desc  SpriteText");
		Assert.Contains("_desc  SpriteText  \"Not enough Gems. Go to the shop?\"", screen);
		Assert.Contains("_gemName  SpriteText  \"7 [#F0F0F0]Gem[#FFFFFF]\"", screen);
		Assert.Contains("_gemPrice  SpriteText  \"$0.99\"", screen);

		// yes: the shop server hands the purchase to the store, which answers unpaid
		run("tap _btnYes");
		// Waits until the store is done and the dialog is gone, then gives any late answer a
		// second.
		RunUntil(() => !IAPManager.Instance.IsInProcess_IAP() && !run("screen").Contains("_desc  SpriteText"));
		run("wait 1");
		Assert.Equal(20u, JDGameData.Gem);
		// Neither the gems in play nor the saved ones change.
		Assert.Equal(20u, JDGameData.GetSaveData().gem);
	}

	[Fact]
	public void ItemsAreEnchantedComposedSoldAndBrokenByTheShopServer()
	{
		shop();
		buy(1006, "Short Bow[#FFFFFF] 20~30");
		// The text the earlier buy waited for is already on screen, so this buy waits on the item
		// count instead.
		run("tap product_1006", "tap _btnOK");
		RunUntil(() => 2 == itemCount());

		// enchant: 100 gold for +1, its stats up 10%
		run("tap inven_0", "tap _btnEnchant");
		// 20~30 up 10% is 22~33.
		string screen = waitFor("Short Bow[#FFFFFF] +1 22~33");
		// 1000 - 200 - 200 - 100 = 500.
		Assert.Contains("_textGold  SpriteText  \"500\"", screen);

		// compose: two short bows make a long bow
		run("tap inven_0", "tap _btnCompose");
		screen = waitFor("Long Bow");
		Assert.Contains("_text  SpriteText  \"[#FADF46]Long Bow[#FFFFFF] 45~60\"", screen);
		Assert.Equal(1, itemCount());

		// sell: its price in gold
		run("tap inven_0", "tap _btnSell");
		// 500 before, so the long bow sold for 300.
		Assert.Equal(800u, JDGameData.Gold);
		Assert.DoesNotContain("inven_0", run("screen"));

		// break: the leather armor breaks into a piece, shown in the break result
		buy(1007, "Leather Armor[#FFFFFF] 10~10");
		run("tap inven_0", "tap _btnBreak");
		screen = waitFor("_textMessage  SpriteText  \"You got [#F0F0F0]Piece[#FFFFFF]!\"");
		Assert.Contains("_text  SpriteText  \"[#F0F0F0]Piece[#FFFFFF]\"", screen);
		Assert.Equal(1u, JDGameData.GetSelCharItem(ItemType.PIECE).stackCount);
	}

	[Fact]
	public void OpGiftIsReceivedOnceAndTheCpiGiftIsPaidOnce()
	{
		login();
		string udid = JDGameData.GetUUID();

		// the operator's gift (asked for after the login, back to the main menu: the title's ask may go before it under load):
		// its popup, receiving it adds its items; the server has no more for this account
		run("send MenuManager ChangeMenu shop", "send MenuManager MenuBack");
		string screen = waitFor("_btnRecvGift  UIButton  \"Receive Gift\"");
		Assert.Contains("_textDesc  SpriteText  \"Welcome gift\"", screen);
		Assert.Contains("_itemObj0  UIButton  \"5 [#F0F0F0]Gem[#FFFFFF]\"", screen);
		Assert.Contains("_itemObj1  UIButton  \"3 [#F0F0F0]Small Health Potions[#FFFFFF]\"", screen);
		Assert.DoesNotContain("_itemObj2", screen);
		uint gem = JDGameData.Gem;
		run("tap _btnRecvGift");
		RunUntil(() => !run("screen").Contains("_btnRecvGift"));
		Assert.Equal(gem + 5, JDGameData.Gem);
		Assert.Equal(3u, JDGameData.GetSelCharItem(ItemType.HealthPotion_Small).stackCount);
		// Asked again after receiving, no popup comes back.
		ShopClient.Instance.SendCheckOpGiftReq();
		Assert.DoesNotContain("_btnRecvGift", run("wait 1", "screen"));

		// the CPI gift of this device: paid the first time it is asked for
		_server.CpiGifts[udid] = 10;
		Assert.True(ShopClient.Instance.SendCheckGiftReq("{\"udid\":\"" + udid + "\"}"));
		Assert.Contains("\"You got 10 Gem!\"", waitFor("You got 10"));
		// The second ask is still sent but pays nothing: 5 from the gift + 10 = 15 in all.
		Assert.True(ShopClient.Instance.SendCheckGiftReq("{\"udid\":\"" + udid + "\"}"));
		run("wait 1");
		Assert.Equal(gem + 15, JDGameData.Gem);
	}

	[Fact]
	public void NoticeDialogShowsTheServersNotice()
	{
		// The flag is static and stays set for the whole process once any earlier test showed the
		// notice, so it is cleared here or the dialog would not show.
		typeof(GameNoticeDialog).GetField("_showed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		_server.Notices[obritia.Common.NoticeType.e_LocMain] = new System.Collections.Generic.List<string> { "Maintenance at 10:00\\nPlease log out before." };
		login();

		string screen = waitFor("Maintenance");
		Assert.Contains("_textMessage  SpriteText  \"Maintenance at 10:00\\nPlease log out before.\"", screen);
		run("tap _btnClose");
		Assert.DoesNotContain("Maintenance", run("screen"));
	}

	[Fact]
	public void ChatSendsALineAndShowsAnothersOnTheRecentStrip()
	{
		shop();
		SEPNetClient other = chatter();
		try {
			// The other's login is not answered before its line goes out, so the server is given
			// time to take it first.
			Thread.Sleep(200);

			// another's line while the chat window is closed: the recent-message strip shows it
			send(other, ProtocolNumber.ChatReq, new ChatReq { charName = "Marian", message = "hello", chnlNo = GameServer.Server.ChatRoomNo, classType = 3,
				lang = Lang.en, category = ChatReq.Category.NORMAL });
			string screen = waitFor("_btnRecentChatMessage  UIButton  \"Marian: hello\"");

			// the strip opens the window, which shows the line; a line typed goes to the others
			run("tap _btnRecentChatMessage", "type _chatInput hi all");
			screen = run("screen");
			// The other's line, then the window's welcome, then the player's own line.
			Assert.Contains("_textLog  SpriteText  \"Marian: hello\\nWelcome to global chat. Please be polite to other players.\\nRobin: hi all\"", screen);
			ushort type = 0;
			MemoryStream s = null;
			// Other packets may reach the other client first, so only a ChatReq ends the wait.
			RunUntil(() => null != (s = other.RecvPacket(ref type)) && ProtocolNumber.ChatReq == (ProtocolNumber)type);
			Assert.Equal("hi all", ((ChatReq)new MessageSerializer().Deserialize(s, null, typeof(ChatReq))).message);
		}
		finally {
			other.Close();
		}
	}

	// another player on the shop server, in its chat room
	private SEPNetClient chatter()
	{
		SEPNetClient other = new SEPNetClient();
		Assert.True(other.Connect("127.0.0.1", (ushort)_server.ShopPort, null));
		send(other, ProtocolNumber.ShopLoginReq, new ShopLoginReq { udid = "device-2", id = "device-2", charNo = 1, charName = "Marian", classType = 3, level = 9,
			logined = true, lang = Lang.en, phoneNumber = "", phoneModel = "", appVersion = "1.2.6", deviceId = "device-2" });
		return other;
	}

	// the other's line, through the server before what comes next (its answer to a chat switch is waited for)
	private static void say(SEPNetClient other, string line)
	{
		send(other, ProtocolNumber.ChatReq, new ChatReq { charName = "Marian", message = line, chnlNo = GameServer.Server.ChatRoomNo, classType = 3,
			lang = Lang.en, category = ChatReq.Category.NORMAL });
		// Both go over one connection, so once the switch answer is in, the line sent before it
		// has been handled.
		send(other, ProtocolNumber.SwitchChatReq, new SwitchChatReq { onOff = true });
		ushort type = 0;
		RunUntil(() => null != other.RecvPacket(ref type) && ProtocolNumber.SwitchChatAns == (ProtocolNumber)type);
	}

	[Fact]
	public void SettingsSwitchChatAndSoundAndSaveTheLanguageAndRegion()
	{
		login();
		SEPNetClient other = chatter();
		try {
			// chat off: the server takes the player out of its chat room, the chat button goes; the other's line does not come
			run("tap _btnOption", "tap _btnShowChat");
			waitFor("_btnShowChat  UIButton  \"Chat Off\"");
			// The trailing space matches only _btnChat itself and no longer name that starts with
			// it.
			Assert.DoesNotContain("_btnChat ", run("send MenuManager ChangeMenu shop", "screen"));
			say(other, "while off");

			// on again: the button is back, its new-message mark only once a line came in while the chat was closed
			run("send MenuManager MenuBack", "tap _btnOption", "tap _btnShowChat");
			waitFor("\"Chat On\"");
			string screen = run("send MenuManager MenuBack", "send MenuManager ChangeMenu shop", "screen");
			Assert.Contains("_btnChat  UIButton", screen);
			// The only line came while the chat was off, so it sets no mark.
			Assert.DoesNotContain("UI_NewAnim", screen);
			say(other, "while on");
			Assert.Contains("UI_NewAnim  UIButton", waitFor("\"Marian: while on\""));
			Assert.DoesNotContain("while off", run("tap _btnRecentChatMessage", "screen"));
		}
		finally {
			other.Close();
		}

		// background sound off and on: the playing background music follows
		UnityEngine.AudioSource bgm = new UnityEngine.GameObject("BGM").AddComponent<UnityEngine.AudioSource>();
		bgm.gameObject.AddComponent<TorchAudioAutoPlayer>();
		run("send MenuManager ChangeMenu settings", "tap _btnBgSound");
		Assert.False(bgm.isPlaying);
		// The choice is written to the settings file at once.
		Assert.Contains("bgsound=0", File.ReadAllText(Path.Combine(_data, "settings.jd")));
		run("tap _btnBgSound");
		Assert.True(bgm.isPlaying);

		// region Europe; Korean: the texts change and stay for the next start; then English
		run("tap _btnRegion", "tap _rdoEurope", "tap _btnOK", "tap _rdoLang2");
		Assert.Contains("_btnBgSound  UIButton  \"배경음 켬\"", run("screen"));
		// The Europe region is saved as 2.
		Assert.Equal(2, JDGameData.Settings_Server);
		// A fresh start reads the saved language back.
		Assert.Contains("_matBI_Korean", start("", "wait 4\nscreen\n"));
		// Back to English so the next check reads English texts.
		run("tap _rdoLang1");
		Assert.Contains("_singleBtn  UIButton  \"Single Play\"", run("send MenuManager ChangeMenu main", "screen"));
	}

	[Fact]
	public void AGiftWhosePopupIsUpIsNotShownAgain()
	{
		// back to the main menu the gifts are asked (the title's ask may have gone before the login); again while the popup is up
		// (answered before the chat switch that follows)
		login();
		run("send MenuManager ChangeMenu shop", "send MenuManager MenuBack");
		waitFor("_btnRecvGift");
		// The second ask goes out while the first popup is still up.
		run("send MenuManager ChangeMenu shop", "send MenuManager MenuBack");
		bool answered = false;
		// Answered after the gift answer, so once this returns the second gift answer has been
		// handled.
		ShopClient.Instance.SendSwitchChatReq(true, delegate(SwitchChatAns ans) { answered = true; });
		RunUntil(() => answered);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(run("screen"), "_btnRecvGift"));
	}

	private static void send(SEPNetClient sock, ProtocolNumber id, object msg)
	{
		MemoryStream s = new MemoryStream();
		new MessageSerializer().Serialize(s, msg);
		// GetBuffer may hold more bytes than were written, so the length is passed separately; a
		// message must fit in a ushort length.
		Assert.True(sock.SendPacket((ushort)id, 0, s.GetBuffer(), (ushort)s.Length, false));
	}

	[Fact]
	public void KeepAliveHoldsTheShopConnectionAndALostOneShowsTheNotice()
	{
		shop();
		// One idle second is enough for the server to close a quiet session.
		_server.ShopIdleSeconds = 1;

		// frames go on: the keep-alive (every 5 s of game time) keeps the otherwise quiet session all along
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.ElapsedMilliseconds < 2500) {
			Engine.Frame();
			Assert.True(ShopClient.Instance.IsConnected());
		}

		// no frames, nothing sent: the server closes it
		Thread.Sleep(2000);
		RunUntil(() => !ShopClient.Instance.IsConnected());

		// the servers are gone: buying shows the shop-disconnected notice
		_server.Stop();
		buy(1006, "_textMessage  SpriteText  \"Disconnected from the shop server.");
		// Gold is unchanged, so a failed buy takes nothing.
		Assert.Equal(1000u, JDGameData.Gold);
	}

	//---------------------------------
	// the rules the shop rests on

	[Fact]
	public void AShopRowShowsEachPriceKindGradeAndLevel()
	{
		shop();

		// gold, gem, BP by the unit's state; the store's price of a cash product; pieces by their material
		Assert.Equal(new object[] { PriceController.PriceType.e_Gold, 200u }, new object[] { row(1006)._itemPrice.GetPriceType(), row(1006)._itemPrice.GetPrice() });
		Assert.Equal(new object[] { PriceController.PriceType.e_Gem, 10u }, new object[] { row(1003)._itemPrice.GetPriceType(), row(1003)._itemPrice.GetPrice() });
		Assert.Equal(new object[] { PriceController.PriceType.e_BP, 100u }, new object[] { row(1004)._itemPrice.GetPriceType(), row(1004)._itemPrice.GetPrice() });
		Assert.Equal(new object[] { PriceController.PriceType.e_Cash, "$1" }, new object[] { row(2001)._itemPrice.GetPriceType(), row(2001)._itemPrice.GetCashPrice() });
		Assert.Equal(new object[] { PriceController.PriceType.e_Piece, 10u }, new object[] { row(1008)._itemPrice.GetPriceType(), row(1008)._itemPrice.GetPrice() });

		// the ancient bow: the ancient slot, its level above the archer's, its attack; armor shows defense
		Assert.Equal("_matAcient", row(1008)._btnItem.renderer.sharedMaterial.name);
		Assert.Equal("Req. Lv. 30", row(1008)._textLevelReq.Text);
		Assert.True(row(1008)._textLevelReq.gameObject.active);
		Assert.False(row(1006)._textLevelReq.gameObject.active);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, row(1008)._imgAttDef.controlState);
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, row(1007)._imgAttDef.controlState);
		Assert.Equal("Owned 0/20", row(1001)._textOwns.Text);

		// a hidden product is not listed; a sorceress does not see the archer's
		Assert.Null(UnityEngine.GameObject.Find("product_1099"));
		// Class changed in place, then the shop is left and entered again to reload its list.
		JDGameData.GetSelectedCharData().classType = (uint)TorchRaceContext.eRaceID.e_Sorceress;
		run("send MenuManager ChangeMenu main", "send MenuManager ChangeMenu shop", "wait 0.5");
		Assert.NotNull(UnityEngine.GameObject.Find("product_1003"));
		Assert.Null(UnityEngine.GameObject.Find("product_1006"));
	}

	[Fact]
	public void ProductDetailIsTheItemTheSetOrTheBoxPopup()
	{
		shop();
		Assert.Contains("_textMessage  SpriteText  \"A light bow for a new archer.\"", run("tap product_1006/_btnLens", "screen"));
		Assert.Contains("item_1  UIButton  \"3 [#F0F0F0]Small Health Potions[#FFFFFF]\"", run("tap product_1005/_btnLens", "screen"));
		string box = run("tap product_1003/_btnLens", "screen");
		Assert.Contains("_textTitle  SpriteText  \"[#FADF46]Rare Chest[#FFFFFF]\"", box);
		Assert.Contains("_textSummary  SpriteText  \"Holds a random item of Rare grade or higher.\"", box);
		string asked = run("tap _btnBuy", "screen");
		Assert.Contains("_textMessage  SpriteText  \"Do you want to buy Rare Chest?\"", asked);
		// The buy question replaces the box popup.
		Assert.DoesNotContain("_textSummary", asked);

		// a product of an item that the item table lacks: its row shows its name; a set's detail shows the items it knows
		Assert.Equal("Odd Pack", addRow(9001, 999999)._textItemName.Text);
		addRow(9002, 999999, (uint)ItemType.ShortBow);
		Assert.Contains("item_1  UIButton  \"[#F0F0F0]Short Bow[#FFFFFF]\"", run("tap product_9002/_btnLens", "screen"));
	}

	[Fact]
	public void ShortMoneyAndTheEnchantLimitAreRefused()
	{
		// 100 gold, short of the bow's 200.
		shop(100);

		// gold is the player's own: refused before the server is asked
		Assert.Contains("\"Not enough Gold.\"", buy(1006, "Not enough"));
		run("tap _btnOK");
		// BP: the server refuses
		Assert.Contains("\"Not enough BP.\"", buy(1004, "Not enough BP"));
		run("tap _btnOK");
		// pieces: the server refuses
		Assert.Contains("\"Not enough Pieces.\"", buy(1008, "Not enough Pieces"));
		run("tap _btnOK");

		// an item at its highest enchant level is not sent
		JDSaveData_v1.PerItemInfo bow = new JDSaveData_v1.PerItemInfo { itemType = (uint)ItemType.ShortBow, stackCount = 1, enchantLevel = 5, iid = 99 };
		JDGameData.AddSelCharItem(bow, false);
		InvenMenuController.Instance.RefreshInven();
		Assert.Contains("This item cannot be enchanted any further.", run("tap inven_0", "tap _btnEnchant", "screen"));
		// Still 100: no enchant request was paid for.
		Assert.Equal(100u, JDGameData.Gold);
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using obritia.Game;
using obritia.Shop;
using PridaRix;
using StandIn;
using TorchPlayer;
using UnityEngine;
using Xunit;

// J4 (the main menu), J8 (skills) and J6 (in-app purchase), from the title's touch on, against the server
// stand-in in-process on free ports (the client's ports led there).
[Collection("Engine")]
public class MainMenuSkillIapTests : ServerSession
{
	/// <summary>
	/// The gold each saveFile writes; expected balances are computed from it, e.g. 1000 - 500 = 500
	/// after buying Fireball Lv.2.
	/// </summary>
	private const uint GOLD = 1000;

	public MainMenuSkillIapTests()
	{
		SEPNetClient.PortMap[9996] = (ushort)_server.GamePort;
	}

	// a device-based player's save file (its server chosen before): a sorceress of that level who knows skill 1 (equipped)
	private void saveFile(uint level, uint gem = GameServer.Server.StartGem, uint bp = 0)
	{
		Engine.DataPath = _data;
		// Resetting first keeps characters, gold or gems from an earlier test out of this save
		// file.
		JDGameData.ResetGameData();
		// Level 0 writes no character at all, the case WithoutACharacterEachModeAsksForOneFirst
		// needs.
		if (level > 0) {
			JDSaveData_v1.PerCharData sorceress = new JDSaveData_v1.PerCharData { charNo = 1, slotNo = 1, name = "mina", level = level,
				classType = (uint)TorchRaceContext.eRaceID.e_Sorceress };
			sorceress.skills.Add(new JDSaveData_v1.PerSkillInfo { skillIndex = 1, skillLevel = 1, equiped = true });
			JDGameData.GetSaveData().chars.Add(sorceress);
			JDGameData.GetSaveData().curCharNo = 1;
		}
		JDGameData.Gold = GOLD;
		JDGameData.Gem = gem;
		JDGameData.BP = bp;
		JDGameData.Flush();
		// Storing a chosen server in the settings keeps the title from asking for one, so login
		// only has to touch the logo.
		JDGameData.Settings_Server = 0;
		JDGameData.FlushSettings();
	}

	// the player's start: the title, a touch on it, the main menu, logged in to the shop server
	private void login(string account = null)
	{
		boot("en", account, Program.FIRST_SCENE);
		// Polls the screen every 0.1 s because the title text appears only after the boot has run
		// for a while.
		RunUntil(() => run("wait 0.1", "screen").Contains("\"Touch the screen\""));
		run("tap _gameLogo");
		// A device-based login is done once the shop server accepts it; an account login also
		// waits for the main menu, which it reaches later.
		RunUntil(() => ShopClient.Instance.IsLogined() && (null == account || (null != MenuManager.Instance && MenuManager.Instance.IsInMainMenu())));
		Assert.True(MenuManager.Instance.IsInMainMenu());
	}

	private static bool shown(string name)
	{
		// Returns false when no object of that name is found.
		GameObject go = GameObject.Find(name);
		return null != go && go.activeInHierarchy;
	}

	//---------------------------------
	// J4: the main menu

	[Fact]
	public void MainMenuChecksTheOperatorsGiftsAndItsButtonsOpenWhatTheyName()
	{
		OpGiftNoti.GiftInfo gift = new OpGiftNoti.GiftInfo { giftId = 80, desc = "Skill book" };
		gift.items.Add(new ItemInfo { itemType = (uint)TorchItemDef.ItemType.Gem, stackCount = 3 });
		// Inserted at index 0 so this gift is the first one the server offers.
		_server.Gifts.Insert(0, gift);
		saveFile(5);
		login();

		// the gift check goes after the login (back to the main menu: the title's ask may go before it under load); the
		// server's gift pops up
		run("send MenuManager ChangeMenu shop", "send MenuManager MenuBack");
		Assert.Contains("\"Skill book\"", waitFor("_btnRecvGift"));
		string menu = run("screen");
		Assert.Contains("_singleBtn  UIButton  \"Single Play\"  NORMAL", menu);
		Assert.Contains("_saveDataBtn  UIButton", menu);
		Assert.DoesNotContain("img_lock", menu);

		run("tap _btnSkill");
		Assert.Equal("skill", JDConfig.Instance._menuName);
		Assert.True(shown("Menu_Skill") && !shown("Menu_Main"));
		run("send MenuManager MenuBack", "tap _charBtn");
		Assert.Equal("char", JDConfig.Instance._menuName);
		run("send MenuManager MenuBack", "tap _btnHelp", "tap _saveDataBtn");
		Assert.True(MenuManager.Instance.IsInMainMenu());
		Assert.True(shown("Dialog_Help(Clone)") && opened<SaveDataMgmtDialog>().gameObject.activeInHierarchy);

		// The tap only logs the opened URL to the console, so the output is captured and the
		// console restored before the log is checked.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		run("tap _homepage");
		Console.SetOut(console);
		Assert.Contains("[OpenURL] http://www.facebook.com/ralratia", printed.ToString());
	}

	[Fact]
	public void ADragOverTheCharacterOnTheMainMenuTurnsIt()
	{
		_server.Gifts.Clear();
		_server.Notices.Clear();		// no popup in front of it
		saveFile(5);
		login();
		Transform pc = ObjectManager.Instance.GetLocalPC();
		float facing = pc.eulerAngles.y;

		run("drag 400 240 100 0 0.1");		// 3 drags to the right: 0.4 rad each the other way
		// Adding 360 before the modulo keeps the turn in 0..360 even when the angle wraps past
		// zero.
		Assert.InRange((pc.eulerAngles.y - facing + 360f) % 360f, 291f, 292f);
	}

	[Fact]
	public void WithoutACharacterEachModeAsksForOneFirst()
	{
		saveFile(0);
		login();
		// Setting the room type first lets the last assert show that none of the refused buttons
		// changed it.
		JDConfig.Instance._roomType = RoomType.Normal;

		foreach (string button in new[] { "_singleBtn", "_unlimitedTowerBtn", "_deathMatchBtn", "_bossRaidBtn", "_btnSkill" }) {
			Assert.Contains("\"Please create a character first.\"", run("tap " + button, "screen"));
			run("tap _btnOK");
			Assert.True(MenuManager.Instance.IsInMainMenu());
		}
		Assert.Equal(RoomType.Normal, JDConfig.Instance._roomType);
	}

	[Fact]
	public void TheCharacterMenuCreatesACharacterThroughTheShopServerAndSelectsOne()
	{
		login("alice");		// a new user: account-based, no character
		Assert.True(JDGameData.IsAccountBased());
		run("tap _charBtn");
		Assert.DoesNotContain("_btnChar1", run("screen"));
		run("tap _btnCreate");		// no class, no name: nothing is asked
		Assert.Equal("char", JDConfig.Instance._menuName);

		run("tap _rdoClass3", "type _editName Mina", "tap _btnCreate");
		RunUntil(() => MenuManager.Instance.IsInMainMenu());
		run("tap _charBtn", "tap _rdoClass1", "type _editName Robin", "tap _btnCreate");
		RunUntil(() => JDGameData.GetCharCount() == 2);
		Assert.Equal("Robin", JDGameData.Name);
		run("tap _charBtn");
		Assert.Contains("_btnChar1  UIButton  \"Mina Level 1\"", run("screen"));
		run("tap _btnChar1", "wait 0.5");

		// the next start has them from the account's save data
		quit();
		// With the local save file gone, the characters can only come back from the account's save
		// data on the server.
		File.Delete(Path.Combine(_data, "savedata.jd"));
		login("alice");
		RunUntil(() => JDGameData.GetCharCount() == 2);
		// Mina is selected because _btnChar1 was tapped before quitting, and that choice came back
		// with the account's data.
		Assert.Equal(new object[] { "Mina", (uint)TorchRaceContext.eRaceID.e_Sorceress, 1u, "Robin" },
			new object[] { JDGameData.Name, JDGameData.GetSelCharClassType(), JDGameData.GetSelectedCharData().charNo, JDGameData.GetCharData(2).name });
		run("tap _singleBtn");
		Assert.Equal("stage", JDConfig.Instance._menuName);
	}

	[Fact]
	public void TheCharacterMenuDeletesTheSelectedCharacterOnceAskedAndSelectsTheOther()
	{
		login("alice");
		run("tap _charBtn", "tap _rdoClass3", "type _editName Mina", "tap _btnCreate");
		RunUntil(() => MenuManager.Instance.IsInMainMenu());
		run("tap _charBtn", "tap _rdoClass1", "type _editName Robin", "tap _btnCreate");
		RunUntil(() => JDGameData.GetCharCount() == 2);

		// asked first: no deletes nothing; yes deletes Robin through the shop server, Mina is selected
		Assert.Contains("_textMessage  SpriteText  \"Do you want to delete Robin?\"", run("tap _charBtn", "tap _btnDelete", "screen"));
		// Cancel must leave both characters; only OK sends the delete.
		run("tap _btnCancel", "wait 0.5");
		Assert.Equal(2, JDGameData.GetCharCount());
		run("tap _btnDelete", "tap _btnOK");
		RunUntil(() => JDGameData.GetCharCount() == 1);
		string screen = run("wait 0.5", "screen");
		Assert.Contains("_btnChar1  UIButton  \"Mina Level 1\"", screen);
		Assert.DoesNotContain("_btnChar2", screen);
		Assert.Equal("Mina", JDGameData.Name);

		// the next start has Mina only, from the account's save data
		quit();
		File.Delete(Path.Combine(_data, "savedata.jd"));
		login("alice");
		RunUntil(() => JDGameData.GetCharCount() == 1);
		Assert.Equal(new object[] { "Mina", null }, new object[] { JDGameData.Name, JDGameData.GetCharData(2) });
	}

	[Fact]
	public void ADeletedCharactersExpBoosterDoesNotPassToTheNextNewCharacter()
	{
		login("alice");
		run("tap _charBtn", "tap _rdoClass1", "type _editName Robin", "tap _btnCreate");
		RunUntil(() => MenuManager.Instance.IsInMainMenu());
		// Starts the booster on Robin, so the next check shows it stays with the deleted
		// character.
		Assert.True(BoosterManager.Instance.StartUseExpBooster());

		run("tap _charBtn", "tap _btnDelete", "tap _btnOK");
		RunUntil(() => JDGameData.GetCharCount() == 0);
		run("tap _rdoClass1", "type _editName Mina", "tap _btnCreate");
		RunUntil(() => MenuManager.Instance.IsInMainMenu());
		Assert.Equal(1u, JDGameData.GetSelectedCharData().charNo);	// Robin's number
		Assert.False(BoosterManager.Instance.IsUsingExpBooster());
		Assert.Contains("_imgExpBooster  UIButton  \"\"  DISABLED", run("screen"));
	}

	[Theory]
	[InlineData("_singleBtn", RoomType.Normal, 0u, false)]
	[InlineData("_unlimitedTowerBtn", RoomType.Tower, 901u, false)]
	[InlineData("_deathMatchBtn", RoomType.DeathMatch, 301u, true)]
	[InlineData("_bossRaidBtn", RoomType.BossRaid, 902u, true)]
	public void EachModeSetsThePlayItStartsForItsMenu(string button, RoomType room, uint level, bool networkPlay)
	{
		saveFile(5);
		login();
		// Both values are reset so what is read after the tap comes from the button alone.
		JDConfig.Instance._roomType = RoomType.Normal;
		JDConfig.Instance._levelIndex = 0;

		run("tap " + button);
		Assert.Equal(new object[] { room, level, networkPlay, !networkPlay, true },
			new object[] { JDConfig.Instance._roomType, JDConfig.Instance._levelIndex, JDConfig.Instance._isNetworkPlay, Network.Instance._offlineMode, MenuManager.Instance._showModeNotice });
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EventMarksFollowTheFlagsAndTheAccountButtonsGoByTheLogin(bool accountBased)
	{
		saveFile(5);
		login();
		if (accountBased)
			JDGameData.SetAccountBased(true);
		run("tap _btnSkill", "send MenuManager MenuBack");	// the main menu comes up again

		Assert.DoesNotContain("img_event", run("screen"));
		MenuManager.Instance._eventTower = true;
		MenuManager.Instance._eventBossRaid = true;
		string marks = run("wait 0.1", "screen");
		// Splitting on the mark name and subtracting one counts its occurrences: one mark per
		// event flag set.
		Assert.Equal(2, marks.Split("img_event").Length - 1);
		// The save-data button shows only for a device-based player.
		Assert.NotEqual(accountBased, marks.Contains("_saveDataBtn"));

		// Counts the platform pages shown so far; the account button adds one only for an account
		// player, and a device player gets the move-data dialog.
		int pages = Ralratia.RalratiaPlatform.Shown.Count;
		run("tap _accountBtn");
		Assert.Equal(accountBased, Ralratia.RalratiaPlatform.Shown.Count > pages);
		Assert.Equal(!accountBased, shown("Dialog_RalratiaLiveMoveData(Clone)"));
	}

	//---------------------------------
	// J8: skills

	private SkillMenuController skillMenu()
	{
		run("tap _btnSkill");
		return SkillMenuController.Instance;
	}

	private static bool marked(UIButton button)
	{
		// A button counts as marked when its UI_NewAnim child exists and is active.
		Transform mark = UnityUtil.FindChild(button.transform, "UI_NewAnim");
		return null != mark && mark.gameObject.activeInHierarchy;
	}

	[Fact]
	public void SkillMenuLearnsTheNextLevelWithGoldThroughTheShopServer()
	{
		saveFile(5);
		login();
		SkillMenuController menu = skillMenu();
		Assert.Contains("_activeSkillTitle_Sorceress", run("screen"));

		string chosen = run("tap Btn_Skill12", "screen");
		Assert.Contains("_skillDesc  SpriteText  \"Fireball Lv.2\"", chosen);
		Assert.Contains("_textPrice  SpriteText  \"500\"", chosen);
		// Skill 1 is at level 1 and the level 5 character may learn its next level, so its button
		// carries the mark before buying.
		Assert.True(marked(menu._skills[12]));

		run("tap _btnBuyGold");
		RunUntil(() => 2 == JDGameData.GetSelCharSkill(1).skillLevel);
		Assert.Contains("_textGold  SpriteText  \"500\"", run("screen"));
		Assert.Equal(GOLD - 500, JDGameData.Gold);
		// After the purchase the mark goes and the gold button is disabled.
		Assert.False(marked(menu._skills[12]));
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, menu._btnBuyGold.controlState);
	}

	[Fact]
	public void GemAndBPLearnOnTheServerWhichTellsTheMoneyLeftOrRefuses()
	{
		saveFile(5, GameServer.Server.StartGem, 40);	// the server has given this player no BP
		login();
		skillMenu();

		run("tap Btn_Skill21", "tap _btnBuyGem");
		RunUntil(() => null != JDGameData.GetSelCharSkill(2));
		// The gem balance shown is the one the server sent back after the gem purchase.
		Assert.Contains("_textGem  SpriteText  \"20\"", run("screen"));

		run("tap _btnTabBP", "tap Btn_Skill61", "tap _btnBuyGold");
		// The refusal comes from the server: the local save says 40 BP, so the client's own check
		// lets the request through.
		Assert.Contains("\"Not enough BP.\"", waitFor("Not enough BP."));
		Assert.Null(JDGameData.GetSelCharSkill(6));
		// The refused answer also sets the local BP to the server's 0.
		Assert.Equal(0u, JDGameData.BP);
	}

	// a passive's level text is its column's number (SkillMenuController.getPassiveSkillDesc: 1004 the HP added); gold learns it
	[Fact]
	public void APassivesLevelTextShowsItsNumberAndGoldLearnsIt()
	{
		saveFile(5);
		login();
		skillMenu();

		string chosen = run("tap _btnTabPassive", "tap Btn_Passive1004", "screen");
		Assert.Contains("_skillDesc  SpriteText  \"Vitality\"", chosen);
		Assert.Contains("Next Lv.1: Max HP +50\"", chosen);
		Assert.Contains("_textPrice  SpriteText  \"300\"", chosen);

		run("tap _btnBuyGold");
		RunUntil(() => null != JDGameData.GetSelCharSkill(1004));
		Assert.Contains("Current Lv.1: Max HP +50\r\\nNext Lv.2: Max HP +100\"", run("screen"));
		Assert.Equal(GOLD - 300, JDGameData.Gold);
	}

	[Theory]
	[InlineData("Btn_Skill12", "_btnBuyGold", 100u, 30u, "Not enough Gold.")]
	[InlineData("Btn_Skill12", "_btnBuyGem", GOLD, 4u, "Not enough Gems.")]
	[InlineData("Btn_Skill61", "_btnBuyGold", GOLD, 30u, "Not enough BP.")]
	public void LearningWithTooLittleMoneyIsRefusedBeforeAsking(string skill, string buy, uint gold, uint gem, string message)
	{
		saveFile(5, gem);
		login();
		skillMenu();
		JDGameData.Gold = gold;

		// The BP skill's button is on the BP tab, which must be opened first.
		if ("Btn_Skill61" == skill)
			run("tap _btnTabBP");
		Assert.Contains("_textMessage  SpriteText  \"" + message + "\"", run("tap " + skill, "tap " + buy, "screen"));
		// The request never reaches the server: the skill stays at level 1 and the gold at what
		// was set.
		Assert.Equal(1u, JDGameData.GetSelCharSkill(1).skillLevel);
		Assert.Equal(gold, JDGameData.Gold);
	}

	[Theory]
	[InlineData(1u, false, false, true)]
	[InlineData(5u, true, true, true)]
	public void ExclamationMarksFollowWhatTheLevelAllowsToLearn(uint level, bool active, bool bp, bool passive)
	{
		saveFile(level);
		login();
		// The static check run at the main menu must agree with the tab marks the menu shows.
		Assert.Equal(active || bp || passive, SkillMenuController.CheckNotLearnedRest());

		SkillMenuController menu = skillMenu();
		Assert.Equal(new[] { active, bp, passive, false },
			new[] { marked(menu._btnTabActive), marked(menu._btnTabBP), marked(menu._btnTabPassive), marked(menu._btnTabRelocation) });
		// The test expects skill 21's mark at level 5 and not at level 1.
		Assert.Equal(level >= 3, marked(menu._skills[21]));
	}

	[Fact]
	public void ALearnedSkillOfAnEquippedGroupIsRelocatedToItsSlotAndSaved()
	{
		saveFile(5);
		login();
		SkillMenuController menu = skillMenu();

		// the BP skill 6 is of skill 1's group: once learned, the slot tab asks for a relocation
		run("tap _btnTabBP", "tap Btn_Skill61", "tap _btnBuyGem");
		RunUntil(() => null != JDGameData.GetSelCharSkill(6));
		Assert.True(marked(menu._btnTabRelocation));

		run("tap _btnTabRelocation");
		Assert.True(marked(GameObject.Find("Btn_Reloc6").GetComponent<UIButton>()));
		string chosen = run("tap Btn_Reloc6", "screen");
		Assert.Contains("_btnSkillTitle  SpriteText  \"Blaze Lv.1\"", chosen);
		Assert.Contains("_btnEquipSkill  UIButton  \"Equip\"  NORMAL", chosen);
		Assert.False(marked(menu._btnTabRelocation));

		run("tap _btnEquipSkill");
		Assert.True(JDGameData.GetSelCharSkill(6).equiped);
		Assert.False(JDGameData.GetSelCharSkill(1).equiped);
		Assert.True(AutoSaveManager.Instance.IsDirty());
		// Loading the save file again from disk shows the equip was written, not only held in
		// memory.
		string id = null;
		JDGameData.LoadGameData(ref id);
		Assert.True(JDGameData.GetSelCharSkill(6).equiped);
	}

	//---------------------------------
	// J6: in-app purchase

	// the gem product bought as the player does when gems run short: the not-enough-gem dialog's yes
	private void buyGems()
	{
		// Opens the not-enough-gem dialog directly; its yes starts the gem product's purchase.
		run("open Dialog_NotEnoughGemBuy", "tap _btnYes");
		// Waits for the purchase to begin first, so the next wait cannot pass before it has even
		// started.
		RunUntil(() => IAPManager.Instance.IsInProcess_IAP());
		RunUntil(() => !IAPManager.Instance.IsInProcess_IAP());
	}

	[Fact]
	public void ACashPurchaseAnswersUnpaidShowsTheFailureAndGrantsNothing()
	{
		saveFile(5);
		login();

		buyGems();
		// With no paid answer queued, the purchase comes back canceled: nothing is saved for later
		// and no gems are added.
		Assert.Contains("\"Purchase canceled by the user (response: -1005:User canceled)\"", run("screen"));
		Assert.Equal(Transaction.State.s_notyet, IAPManager.Instance.GetTransactionState());
		Assert.Empty(IAPManager.Instance.GetSavedTransactions());
		Assert.Equal(GameServer.Server.StartGem, JDGameData.Gem);
	}

	[Fact]
	public void APaidPurchaseIsVerifiedByTheServerAndGrantsItsGemsOnce()
	{
		saveFile(5);
		login();
		List<GooglePurchase> paid = new List<GooglePurchase>();
		// The handler keeps the paid purchase so its order can be offered again below.
		Action<GooglePurchase> onPaid = p => paid.Add(p);
		GoogleIABManager.purchaseSucceededEvent += onPaid;
		try {
			GoogleIAB.AnswerNextPurchasePaid();
			buyGems();
		}
		finally {
			// Removed in finally so the handler does not stay attached to the static event for
			// later tests.
			GoogleIABManager.purchaseSucceededEvent -= onPaid;
		}
		Assert.Contains("_textMessage  SpriteText  \"You bought 7 Gems.\"", run("screen"));
		Assert.Contains("_textGem  SpriteText  \"37\"", run("screen"));
		Assert.Empty(IAPManager.Instance.GetSavedTransactions());

		// the same order offered again: the server has paid it, nothing more comes
		Transaction again = new Transaction { _state = Transaction.State.s_verification_sending, _productId = paid[0].productId, _orderId = paid[0].orderId,
			_developerPayload = paid[0].developerPayload, _signature = paid[0].signature, _originalJson = paid[0].originalJson };
		IAPManager.Instance.FinishUncompletedPurchaseTransaction(again, "7 Gems");
		RunUntil(() => !IAPManager.Instance.IsInProcess_IAP());
		// Still StartGem + 7: the repeated order added no gems.
		Assert.Equal(GameServer.Server.StartGem + 7, JDGameData.Gem);
	}

	[Fact]
	public void APaidPurchaseNotVerifiedIsSavedAndVerifiedAgainAtTheNextStart()
	{
		saveFile(5);
		login();
		// Dropping the shop connection as soon as the payment succeeds makes verification fail, so
		// the transaction is saved for the next start.
		Action<GooglePurchase> connectionLost = p => ShopClient.Instance.Disconnect();
		GoogleIABManager.purchaseSucceededEvent += connectionLost;
		try {
			GoogleIAB.AnswerNextPurchasePaid();
			buyGems();
		}
		finally {
			GoogleIABManager.purchaseSucceededEvent -= connectionLost;
		}
		Assert.Contains("It will be processed again the next time", run("screen"));
		Assert.Single(IAPManager.Instance.GetSavedTransactions());
		Assert.Equal(GameServer.Server.StartGem, JDGameData.Gem);

		// the next start: the saved transaction (tr.jd) is verified once the shop server is logged in
		quit();
		// A fresh start with the same data directory loads the saved transaction and verifies it
		// after the shop login.
		login();
		RunUntil(() => 0 == IAPManager.Instance.GetSavedTransactions().Count && !IAPManager.Instance.IsInProcess_IAP());
		Assert.Equal(GameServer.Server.StartGem + 7, JDGameData.Gem);

		quit();
		login();
		// A third start with nothing saved: after 3 s of running, the gems are still StartGem + 7,
		// so the order was granted only once.
		Engine.Run(3f);
		Assert.Equal(GameServer.Server.StartGem + 7, JDGameData.Gem);
	}
}

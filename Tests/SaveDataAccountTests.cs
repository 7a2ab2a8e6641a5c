using System;
using System.IO;
using obritia.Game;
using obritia.Shop;
using PridaRix;
using StandIn;
using TorchPlayer;
using Xunit;
using ProtocolNumber = obritia.MessageId.MessageId;

// J7 (save data and account) from the title of a device-based player (a save file from before), against
// the server stand-in in-process on free ports: the backup to the server and its restore (SaveDataMgmtDialog),
// the move of the save data to a Ralratia account (RalratiaLiveMoveDataDialog), the support page (SupportDialog).
[Collection("Engine")]
public class SaveDataAccountTests : ServerSession
{
	private static JDSaveData_v1.PerCharData character(uint charNo, string name, TorchRaceContext.eRaceID race, uint level)
	{
		return new JDSaveData_v1.PerCharData { charNo = charNo, slotNo = charNo, name = name, classType = (uint)race, level = level };
	}

	// the device's save file from before, holding these characters (the first one selected); its install id
	private string saveFile(string folder, params JDSaveData_v1.PerCharData[] chars)
	{
		// Engine.DataPath stays changed for everything after, so the last saveFile decides which
		// folder the player uses.
		Engine.DataPath = folder;
		JDGameData.ResetGameData();
		JDGameData.GetSaveData().chars.AddRange(chars);
		// Index 0: the first character given is the selected one.
		JDGameData.SelectChar(0);
		JDGameData.Flush();
		// The install id also serves as the device's udid in the tests below.
		return JDGameData.GetInstallId();
	}

	// from the title (the region chosen) to the main menu, logged in to the shop server
	private void toMainMenu(string login = null, string folder = null)
	{
		// FIRST_SCENE starts at the title, unlike boot's default Config.
		Program.Boot(new Options { Data = folder ?? _data, Lang = "en", Login = login }, Program.FIRST_SCENE);
		waitFor("\"Touch the screen\"");
		// A region is chosen before the logo is tapped.
		run("open Dialog_ServerSelect", "tap _rdoAsia", "tap _btnOK", "tap _gameLogo");
		RunUntil(() => MenuManager.Instance.IsInMainMenu() && ShopClient.Instance.IsLogined());
	}

	// the device's backup made by another (newer) client: it logs in to the shop server as the device and saves
	private void saveFromAnotherClient(string udid, uint dataVer)
	{
		MessageSerializer serializer = new MessageSerializer();
		SEPNetClient sock = new SEPNetClient();
		Assert.True(sock.Connect("127.0.0.1", (ushort)_server.ShopPort, null));
		// Sends one request and waits for an answer with the expected id; the answer's body is not
		// read.
		Action<ProtocolNumber, object, ProtocolNumber> ask = (id, req, answer) => {
			MemoryStream s = new MemoryStream();
			serializer.Serialize(s, req);
			// GetBuffer returns the stream's whole internal buffer, which can be longer than what
			// was written, so the length argument bounds it.
			Assert.True(sock.SendPacket((ushort)id, 0, s.GetBuffer(), (ushort)s.Length, false));
			ushort type = 0;
			RunUntil(() => sock.RecvPacket(ref type) != null);
			Assert.Equal(answer, (ProtocolNumber)type);
		};
		ask(ProtocolNumber.ShopLoginReq, new ShopLoginReq { udid = udid, id = udid, charNo = 1, charName = "Hana", classType = 1, level = 3, logined = true,
			lang = Lang.en, phoneNumber = "", phoneModel = "", appVersion = "1.3.0", deviceId = udid }, ProtocolNumber.ShopLoginAns);
		CharSyncData data = new CharSyncData { ver = dataVer, curCharNo = 1, curChar = new CharSyncData.PerCharData { charNo = 1, name = "Hana", classType = 1, level = 3 } };
		data.existCharNos.Add(1);
		// The backup carries dataVer 2, which the player treats as a version it does not support.
		ask(ProtocolNumber.SaveCharDataReq, new SaveCharDataReq { id = udid, ver = "1.3.0", dataVer = dataVer, data = data }, ProtocolNumber.SaveCharDataAns);
		sock.Close();
	}

	// the backup: warning, saved; the restore: the date and the characters, confirmed twice, then the menus again
	[Fact]
	public void SaveDataBacksUpToTheServerAndRestoresOnceADay()
	{
		saveFile(_data, character(1, "Hana", TorchRaceContext.eRaceID.e_Archer, 3));
		toMainMenu();

		Assert.Contains("_textTitle  SpriteText  \"Save Data\"", run("tap _saveDataBtn", "screen"));
		Assert.Contains("\"Your current data will overwrite the previous backup.\\nDo you want to back up?\"", run("tap _btnSave", "screen"));
		run("tap _btnOK");
		waitFor("\"Your data has been backed up.\"");
		Assert.DoesNotContain("_btnSave", run("tap _btnOK", "screen"));

		// the server's data comes back; the character played on since then is replaced by it
		JDGameData.GetCharData(1).level = 4;
		run("tap _saveDataBtn", "tap _btnLoad");
		string warning = waitFor("Backup date: ");
		// The date is today in local time, formatted as the dialog shows it.
		Assert.Contains("Backup date: " + DateTime.Now.ToString("yyyy/MM/dd"), warning);
		Assert.Contains("Lv.3 / Hana\\n", warning);
		Assert.Contains("\"Your current data will be lost.\\nDo you really want to restore?\"", run("tap _btnOK", "screen"));
		run("tap _btnOK");
		RunUntil(() => null != MenuManager.Instance && MenuManager.Instance.IsInMainMenu());
		Assert.Equal(3u, JDGameData.GetCharData(1).level);

		// once a day
		run("tap _saveDataBtn", "tap _btnLoad");
		waitFor("\"Data can only be restored once a day.\\nPlease try again tomorrow.\"");
	}

	[Fact]
	public void RestoreIsRefusedForABackupOfANewerVersionOrACorruptedOneAndWhenThereIsNone()
	{
		string udid = saveFile(_data, character(1, "Hana", TorchRaceContext.eRaceID.e_Archer, 3));
		toMainMenu();
		run("tap _saveDataBtn", "tap _btnLoad");
		waitFor("\"There is no backup data.\"");
		// The player's shop session ends before another client logs in as the same device;
		// toMainMenu logs in again.
		ShopClient.Instance.Uninit();

		saveFromAnotherClient(udid, 2);
		toMainMenu();
		run("tap _saveDataBtn", "tap _btnLoad");
		waitFor("\"The backup data version is not supported.\"");

		// a character of no class goes to the server, and does not come back
		JDGameData.GetCharData(1).classType = 9;
		run("tap _btnOK", "tap _saveDataBtn", "tap _btnSave", "tap _btnOK");
		waitFor("\"Your data has been backed up.\"");
		run("tap _btnOK", "tap _saveDataBtn", "tap _btnLoad");
		waitFor("\"The backup data is corrupted.\"");
	}

	// without a live login the move button is disabled; the login names the account; the move saves every
	// character, registers them to the account, deletes the save file and ends the game; the next start logs in
	// with the account and finds them
	[Fact]
	public void SaveDataMovesToTheLiveAccountAndTheNextStartLogsInWithIt()
	{
		saveFile(_data, character(1, "Hana", TorchRaceContext.eRaceID.e_Archer, 3), character(2, "Dul", TorchRaceContext.eRaceID.e_Sorceress, 2));
		toMainMenu("alice");

		string screen = run("tap _accountBtn", "tap _btnMoveData", "screen");
		Assert.Contains("_textLiveLogin  SpriteText  \"Please log in to your Ralratia account.\"", screen);
		Assert.Contains("_btnMoveData  UIButton  \"Move Data\"  DISABLED", screen);
		screen = run("tap _btnLogin", "screen");
		Assert.Contains("_textLiveLogin  SpriteText  \"Current account: alice\"", screen);
		Assert.Contains("_btnMoveData  UIButton  \"Move Data\"  NORMAL", screen);

		Assert.Contains("\"Move your data to the account alice?\"", run("tap _btnMoveData", "screen"));
		run("tap _btnOK");
		waitFor("\"Your data has been moved.\\nPlease restart the game.\"");
		// The save file stays until the final OK ends the game.
		Assert.True(JDGameData.SaveFileExists());
		run("tap _btnOK");
		RunUntil(() => Engine.QuitRequested);
		Assert.False(JDGameData.SaveFileExists());

		// After the game ends, the next toMainMenu starts again on the same folder.
		quit();
		toMainMenu("alice");
		Assert.True(JDGameData.IsAccountBased());
		Assert.Equal(new[] { "Hana", "Dul" }, JDGameData.GetSaveData().chars.ConvertAll(c => c.name));
	}

	// a device the login server has seen before (it answers "save data exist" for it) has none once it moved them:
	// the next start is account-based all the same
	[Fact]
	public void ADeviceSeenBeforeStartsAccountBasedAfterTheMove()
	{
		string udid = saveFile(_data, character(1, "Hana", TorchRaceContext.eRaceID.e_Archer, 3));
		SEPNetClient sock = new SEPNetClient();
		Assert.True(sock.Connect("127.0.0.1", (ushort)_server.LoginPort, null));
		MemoryStream s = new MemoryStream();
		// The login server sees the device through a device check; its answer is only waited for.
		new MessageSerializer().Serialize(s, new obritia.Login.CheckDeviceLoginReq { cscode = udid });
		Assert.True(sock.SendPacket((ushort)ProtocolNumber.CheckDeviceLoginReq, 0, s.GetBuffer(), (ushort)s.Length, false));
		ushort type = 0;
		RunUntil(() => sock.RecvPacket(ref type) != null);
		sock.Close();

		toMainMenu("alice");
		run("tap _accountBtn", "tap _btnLogin", "tap _btnMoveData", "tap _btnOK");
		waitFor("\"Your data has been moved.\\nPlease restart the game.\"");
		run("tap _btnOK");
		RunUntil(() => Engine.QuitRequested);

		quit();
		toMainMenu("alice");
		Assert.True(JDGameData.IsAccountBased());
		Assert.Equal(new[] { "Hana" }, JDGameData.GetSaveData().chars.ConvertAll(c => c.name));
	}

	[Fact]
	public void WithoutALiveLoginTheMoveStaysDisabled()
	{
		saveFile(_data, character(1, "Hana", TorchRaceContext.eRaceID.e_Archer, 3));
		toMainMenu();
		string screen = run("tap _accountBtn", "tap _btnLogin", "screen");
		Assert.Contains("_textLiveLogin  SpriteText  \"Please log in to your Ralratia account.\"", screen);
		Assert.Contains("_btnMoveData  UIButton  \"Move Data\"  DISABLED", screen);
	}

	// each refusal of the move that the server answers, with its message; the dialog stays for another try
	[Theory]
	[InlineData("bob", "", "\"The account name length is invalid.\"")]
	[InlineData("alice", "none", "\"Move Data - ERROR 9\"")]
	[InlineData("alice", "item", "\"You cannot enter because of an invalid item.\\n(Hana/")]
	[InlineData("alice", "skill", "\"You cannot enter because of an invalid skill.\\n(Dul/Skill: ")]
	[InlineData("alice", "taken", "\"A server error occurred.\\nPlease try again later.\"")]
	public void EachRefusedMoveShowsItsMessage(string login, string input, string message)
	{
		JDSaveData_v1.PerCharData hana = character(1, "Hana", TorchRaceContext.eRaceID.e_Archer, 3);
		JDSaveData_v1.PerCharData dul = character(2, "Dul", TorchRaceContext.eRaceID.e_Sorceress, 2);
		if ("item" == input)		// a Dragon Bow (level 20 to equip) in a level-3 hand
			hana.items.Add(new JDSaveData_v1.PerItemInfo { itemType = (uint)TorchItemDef.ItemType.DragonBow, equiped = true, stackCount = 1 });
		if ("skill" == input)		// a skill of level 7 learned at level 2
			dul.skills.Add(new JDSaveData_v1.PerSkillInfo { skillIndex = 4, skillLevel = 1 });
		// The other device uses its own folder under _data, so its save file stays apart from this
		// one.
		if ("taken" == input) {		// another device moved its data to the account before
			saveFile(Path.Combine(_data, "other"), character(1, "Other", TorchRaceContext.eRaceID.e_Berserker, 5));
			toMainMenu(login, Path.Combine(_data, "other"));
			run("tap _accountBtn", "tap _btnLogin", "tap _btnMoveData", "tap _btnOK");
			waitFor("\"Your data has been moved.\\nPlease restart the game.\"");
			ShopClient.Instance.Uninit();
		}
		// An empty save file for "none". For "skill", Dul goes first and so is the selected
		// character.
		if ("none" == input)
			saveFile(_data);
		else if ("skill" == input)
			saveFile(_data, dul, hana);
		else
			saveFile(_data, hana, dul);

		toMainMenu(login);
		run("tap _accountBtn", "tap _btnLogin", "tap _btnMoveData", "tap _btnOK");
		waitFor(message);
		// A refused move keeps the save file.
		Assert.True(JDGameData.SaveFileExists());
		// The OK closes the message and leaves the move enabled for another try.
		Assert.Contains("_btnMoveData  UIButton  \"Move Data\"  NORMAL", run("tap _btnOK", "screen"));
	}

	// the skill menu sells a skill above the character's level for gem: the move takes it along
	[Fact]
	public void ASkillLearnedWithGemAboveTheLevelMovesToTheAccount()
	{
		saveFile(_data, character(1, "Dul", TorchRaceContext.eRaceID.e_Sorceress, 1));
		toMainMenu("alice");
		JDGameData.Gem = GameServer.Server.StartGem;
		run("tap _btnSkill", "tap Btn_Skill21", "tap _btnBuyGem");		// Fire Wall, from level 3
		// Waits until skill 2 exists on the selected character, that is, until the purchase is
		// answered.
		RunUntil(() => null != JDGameData.GetSelCharSkill(2));

		// Level 1 holding a level-3 skill: unlike the skill refusal above, a skill bought with gem
		// does not stop the move.
		run("send MenuManager ChangeMenu main", "tap _accountBtn", "tap _btnLogin", "tap _btnMoveData", "tap _btnOK");
		waitFor("\"Your data has been moved.\\nPlease restart the game.\"");
	}

	// the support page: the version, the device's CS code and the user number (the account's id when account-based)
	[Fact]
	public void SupportShowsTheVersionAndTheDevicesCodeAndUserNumber()
	{
		saveFile(_data, character(1, "Hana", TorchRaceContext.eRaceID.e_Archer, 3));
		toMainMenu();
		string screen = run("tap _btnHelp", "screen");
		Assert.Contains("_title  SpriteText  \"[Contact Us]\"", screen);
		Assert.Contains("_head  SpriteText  \"Dark Avenger v 1.2.6\\nRalratia\\nwww.ralratia.com\"", screen);
		Assert.Contains("_csCode  SpriteText  \"CS code: " + JDGameData.GetUUID() + "\\n[#FFFF00]User No. " + AccountManager.Instance.USN + "\"", screen);
		Assert.NotEqual(0u, AccountManager.Instance.USN);
		// Escape closes the support page.
		Assert.DoesNotContain("_csCode", run("key Escape", "screen"));
	}
}

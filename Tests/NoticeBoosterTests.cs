/*
 * Plays the exp booster and several UI elements through PlayerSession. Scenes are booted in
 * English, commands are run, and the text dump from "screen" is checked, with lines of the form
 * name, widget type, quoted text and state. Engine.Run advances game time, so timers are tested by
 * seconds. boot restarts the player over the same data folder, so state that must survive a
 * restart is checked after a second boot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using obritia.Game;
using obritia.Shop;
using PridaRix;
using StandIn;
using UnityEngine;
using Xunit;

// J9 (the exp booster) and J14 (second part: notice message, title message, server select,
// Ralratia live dialog), run as the player joins them.
[Collection("Engine")]
public class NoticeBoosterTests : PlayerSession
{
	private void boot(string login = null)
	{
		// Always boots in English, optionally with a platform login name.
		boot("en", login);
	}

	// the player's next start, past the title to the menu scene
	private string start(string commands)
	{
		// Opens the menu scene before the given commands, for a later start in the same data
		// folder.
		return start("--lang en", "scene JawDropper_Menu\n" + commands);
	}

	[Fact]
	public void ExpBoosterCountsDownSurvivesARestartAndStopsAtZero()
	{
		boot();
		// a character with an exp booster, as SaveDataMgmtDialog puts the loaded ones in
		JDSaveData_v1.PerCharData charData = new JDSaveData_v1.PerCharData();
		charData.charNo = 1;
		charData.items.Add(new JDSaveData_v1.PerItemInfo { itemType = (uint)TorchItemDef.ItemType.ExpBooster, stackCount = 1 });
		JDGameData.GetSaveData().chars.Add(charData);
		JDGameData.GetSaveData().curCharNo = 1;
		// Before use, the booster button has no text and is disabled.
		Assert.Contains("_imgExpBooster  UIButton  \"\"  DISABLED", run("screen"));

		run("send MenuManager ChangeMenu inven", "tap inven_0", "tap _btnUseBooster");
		Engine.Run(3f);
		string started = run("screen");
		// After 3 seconds of a one-hour booster, the timer reads 0:59:5x.
		Assert.Contains("_imgExpBooster  UIButton  \"0:59:5", started);
		Assert.Contains("NORMAL", started);
		Assert.Contains("_textDesc  SpriteText  \"EXP booster in use\"", started);
		Engine.Run(60f);
		Assert.Contains("_imgExpBooster  UIButton  \"0:58:", run("screen"));

		// kept encrypted: the file is not the booster data as protobuf, and decrypts to it
		byte[] file = File.ReadAllBytes(Path.Combine(_data, "b.jd"));
		int length = 0;
		// The install id is the key. The decrypted length comes back through the ref argument, and
		// only that prefix of plain is protobuf.
		byte[] plain = AESCrypto.DecryptString(file, JDGameData.GetInstallId(), ref length);
		BoosterData saved = new MessageSerializer().Deserialize(new MemoryStream(plain, 0, length), null, typeof(BoosterData)) as BoosterData;
		Assert.Equal(1u, saved.expBoosterInfos[0].charNo);
		Assert.NotEqual(plain, file);

		// saved every 10 seconds: at the restart the rest time is the one saved at 60 seconds
		boot();
		// Elapsed time was 63 seconds, but the last save was at 60, so the restart shows 3600 − 60
		// = 3540 seconds, or 0:59:00.
		Assert.Contains("_imgExpBooster  UIButton  \"0:59:0", run("screen"));

		// Running a full hour after the restart passes zero; the button is disabled again and the
		// description cleared.
		Engine.Run(3600f);
		string stopped = run("screen");
		Assert.Contains("_imgExpBooster  UIButton  \"\"  DISABLED", stopped);
		Assert.Contains("_textDesc  SpriteText  \"\"", stopped);
	}

	[Fact]
	public void NoticeMessageShowsItsTextAndHidesAfterItsDuration()
	{
		boot();
		Engine.Frame();
		Assert.DoesNotContain("NoticeMessage", run("screen"));

		// as OpGiftNoticeDialog calls it on the back button
		NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("cannot_use_back_button"), 1.0f);
		Assert.Contains("NoticeMessage  UIButton  \"The back button cannot be used now.\"", run("screen"));
		// The message is still shown 2.5 s after a 1.0 s show and gone by 3.5 s, so it hides
		// somewhere between those times.
		Engine.Run(2.5f);
		Assert.Contains("NoticeMessage  UIButton", run("screen"));
		Engine.Run(1.0f);
		Assert.DoesNotContain("NoticeMessage", run("screen"));
	}

	[Fact]
	public void TitleMessagesShowOneAfterAnother()
	{
		boot();
		// as DeathMatchContext queues the end of a match
		TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("game_set"), TorchTitleMessage.BackColor.e_Blue, 1.0f);
		TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("win"), TorchTitleMessage.BackColor.e_Red, 1.0f, true);
		Engine.Frame();

		string first = run("screen");
		// Only the first queued message shows at first; the second waits.
		Assert.Contains("UI_TitleMessage(Clone)  UIButton  \"Game Set\"  NORMAL", first);
		Assert.DoesNotContain("\"Win\"", first);
		Engine.Run(1.6f);
		string second = run("screen");
		// After 1.6 s the second message replaces the first and shows in the OVER state. After
		// another 1.6 s both are gone.
		Assert.Contains("UI_TitleMessage(Clone)  UIButton  \"Win\"  OVER", second);
		Assert.DoesNotContain("Game Set", second);
		Engine.Run(1.6f);
		Assert.DoesNotContain("UI_TitleMessage", run("screen"));
	}

	[Fact]
	public void ServerSelectStoresTheRegionAndOKClosesAndCallsBack()
	{
		boot();
		List<string> calls = new List<string>();
		GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Dialog_ServerSelect"));
		dialogObj.GetComponent<ServerSelectMenuController>().Show(() => calls.Add("set"));

		Assert.Contains("_rdoEurope  UIRadioBtn  \"Europe\"  on", run("tap _rdoEurope", "screen"));
		run("tap _btnOK");

		// OK invokes the Show callback exactly once and closes the dialog.
		Assert.Equal(new[] { "set" }, calls);
		Assert.DoesNotContain("_rdoEurope", run("screen"));
		string next = start("open Dialog_ServerSelect\nscreen\n");
		// A restarted player opening the dialog sees Europe still chosen, so the region is stored
		// across starts.
		Assert.Contains("_rdoEurope  UIRadioBtn  \"Europe\"  on", next);
		Assert.Contains("_rdoAsia  UIRadioBtn  \"Asia\"  off", next);
	}

	[Theory]
	[InlineData("alice", "Current account: alice")]
	[InlineData(null, "Please log in to your Ralratia account.")]
	public void RalratiaLiveDialogShowsTheLoginStateAndLogsInWithTheLoginGiven(string login, string afterLogin)
	{
		boot(login);
		string before = run("open Dialog_RalratiaLive", "screen");
		// Before tapping login, both cases show the logged-out text and a greyed, disabled info
		// button.
		Assert.Contains("_textLiveLogin  SpriteText  \"Please log in to your Ralratia account.\"", before);
		Assert.Contains("_btnLiveInfo  UIButton  \"[#999999]Account Info[#FFFFFF]\"  DISABLED", before);

		string after = run("tap _btnLogin", "tap _btnLiveInfo", "screen");

		Assert.Contains("_textLiveLogin  SpriteText  \"" + afterLogin + "\"", after);
		Assert.Equal(login != null, after.Contains("_btnLiveInfo  UIButton  \"Account Info\"  NORMAL"));
		// Shown counts platform dialogs. It is one only when a login was given, since the info tap
		// opens nothing while logged out.
		Assert.Equal(login != null ? 1 : 0, Ralratia.RalratiaPlatform.Shown.Count);
	}
}

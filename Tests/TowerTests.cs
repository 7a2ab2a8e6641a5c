using System;
using System.IO;
using obritia.Game;
using obritia.Login;
using PridaRix;
using StandIn;
using TorchPlayer;
using UnityEngine;
using Xunit;
using Network = obritia.Game.Network;
using ProtocolNumber = obritia.MessageId.MessageId;

// J11: the unlimited tower from the main menu against the server stand-in in-process (the client's ports led there):
// the tower menu (keys, best floor, ranking pages, rewards), the start dialog's floors, a run with a key into the
// stage and its result, buying keys with gem, the ranking reward paid once. The player is a sorceress "mina" of a
// save file from before (the title logs in by the device); other players, and the player on another device, are
// clients of the protocol.
[Collection("Engine")]
public class TowerTests : ServerSession
{
	private static string line(string name, string type, string text)
	{
		return name + "  " + type + "  \"" + text + "\"";
	}

	// mina's save file with that much gem; the title, the device's login, the main menu
	private void login(uint gem = 30)
	{
		Engine.DataPath = _data;
		JDGameData.ResetGameData();
		// A level-5 sorceress of class 3; classType 3 must match the class the Climber sends.
		JDGameData.GetSaveData().chars.Add(new JDSaveData_v1.PerCharData { charNo = 1, name = "mina", classType = 3, level = 5 });
		JDGameData.GetSaveData().curCharNo = 1;
		JDGameData.Gem = gem;
		JDGameData.Flush();
		boot("en", null, Program.FIRST_SCENE);
		waitFor("\"Touch the screen\"");
		run("open Dialog_ServerSelect", "tap _rdoAsia", "tap _btnOK", "tap _gameLogo");
		RunUntil(() => ShopClient.Instance.IsLogined());
	}

	// the tower button: the tower's game server, then its menu with the keys it holds
	private string towerMenu(uint keys)
	{
		run("tap _unlimitedTowerBtn");
		// Waits for the tower menu to show the given key count.
		return waitFor(line("_textRestTryCount", "SpriteText", "x " + keys));
	}

	//---------------------------------
	// J11

	[Fact]
	public void ARunTakesAKeyIntoTheStageAndItsClearedFloorRanksWithItsRewardOnReturn()
	{
		login();
		string menu = towerMenu(3);
		Assert.Contains(line("_myRank", "SpriteText", "My Rank: 0  Floor 0"), menu);
		Assert.Contains(line("_rankPageInfo", "SpriteText", "1/1"), menu);
		Assert.Contains(line("_rankingReward0", "SpriteText", "1st"), menu);
		Assert.Contains(line("UI_Price", "SpriteText", "100"), menu);

		// new game: a key, the tower's level in the stage; it fails on its floor and leaves no record
		Assert.Contains(line("_btnContinueGame", "UIButton", "Continue (Floor 1)"), run("tap _startBtn", "screen"));
		run("tap _btnNewGame");
		waitFor("[JawDropper_Game]");
		Assert.Equal(new object[] { RoomType.Tower, 901u, 1u, 1u },
			new object[] { JDConfig.Instance._roomType, JDConfig.Instance._levelIndex, JDGameData.GetSelectedCharData().towerLevel, JDGameData.GetStatistics().towerStartCount });
		// Forces a defeat without fighting.
		opened<TorchGameResult>().NoticeGameEnd(false, 0f);
		waitFor("You were defeated on floor 1");
		run("tap _btnOK");
		waitFor(line("_textRestTryCount", "SpriteText", "x 2"));
		// A failed run leaves no record.
		waitFor(line("_myRank", "SpriteText", "My Rank: 0  Floor 0"));

		// continue: floor 1 again; cleared, it is the best floor, first in the ranking, whose reward shows
		run("tap _startBtn", "tap _btnContinueGame");
		waitFor("[JawDropper_Game]");
		// Forces a win on floor 1.
		opened<TorchGameResult>().NoticeGameEnd(true, 0f);
		waitFor(line("_textTitle", "SpriteText", "Win"));
		Assert.True(opened<TorchPCLocalController>()._currHP > 0);
		run("tap _gameResultMenu/_btnOK");
		menu = waitFor("You ranked #1 last season.");
		Assert.Contains(line("_myRank", "SpriteText", "My Rank: 1  Floor 1"), menu);
		Assert.Contains(line("_rankingName", "SpriteText", "mina"), menu);
		// A score of 1000 is floor 1; Result sends floors x 1000.
		Assert.Contains(line("_rankingScore", "SpriteText", "1000"), menu);
		Assert.Contains(line("_itemObj0", "UIButton", "100 [#F0F0F0]Gem[#FFFFFF]"), menu);

		// Continue used the second key: 2 to 1.
		waitFor(line("_textRestTryCount", "SpriteText", "x 1"));

		run("tap Dialog_RankingReward(Clone)/_btnOK");
		waitFor("A new season has started.");
		// 30 + the first rank's reward of 100 = 130.
		Assert.Equal(130u, JDGameData.Gem);
	}

	[Fact]
	public void StartFloorsAreThoseTheBestFloorReachesAndTheElevatorTakesAKeyMoreForEach30Floors()
	{
		login();
		using (Climber me = new Climber(_server, JDGameData.GetUUID())) {
			// the player on another device: two keys more (5); floor 2 before any record, a result twice, one without a run
			me.BuyKey();
			me.BuyKey();
			Assert.Equal(TowerStartAns.Error.REQUEST_DENY, me.Start(2, false).errorCode);
			uint keyNo = me.Start(1, false).keyNo;
			// Only the first result of a run counts. The second result for the same key and the
			// result for a key with no run are ignored, so the best floor is 35.
			me.Result(keyNo, 35);
			me.Result(keyNo, 50);
			me.Result(keyNo + 1, 60);
		}
		towerMenu(4);
		waitFor(line("_myRank", "SpriteText", "My Rank: 1  Floor 35"));

		// floor 61 is above the record; floor 31 takes two keys
		Assert.Contains(line("_btnContinueGame", "UIButton", "Continue (Floor 36)"), run("tap _startBtn", "screen"));
		run("tap _btnFloor61");
		Assert.Contains("The request failed.", waitFor("_textMessage"));
		run("tap Dialog_SimpleModal(Clone)/_btnOK", "tap _btnFloor31");
		waitFor("[JawDropper_Game]");
		// Floor 31 took two keys: 4 - 2 = 2.
		Assert.Equal(31u, JDGameData.GetSelectedCharData().towerLevel);
		using (Climber me = new Climber(_server, JDGameData.GetUUID()))
			Assert.Equal(2u, me.Info().keyCount);
	}

	[Fact]
	public void AnAccountsCharacterWithAFullBagMayNotStart()
	{
		login();
		towerMenu(3);
		JDGameData.SetAccountBased(true);
		for (uint i = 0; i < 30; i++)
			JDGameData.GetSelectedCharData().items.Add(new JDSaveData_v1.PerItemInfo { itemType = 101, stackCount = 1, serial = i + 1 });

		string screen = run("tap _startBtn", "screen");
		Assert.Contains(line("_textMessage", "SpriteText", "Your inventory is full."), screen);
		Assert.DoesNotContain("_btnNewGame", screen);
	}

	[Fact]
	public void WithoutKeysStartOffersOneForGemWhichTheServerTakesOrFindsShort()
	{
		login(40);
		using (Climber me = new Climber(_server, JDGameData.GetUUID())) {
			for (int i = 0; i < 3; i++)
				me.Start(1, false);
		}
		towerMenu(0);

		// no key: the offer; bought, the server's gem pays (30 -> 20) and the menu counts it
		string screen = run("tap _startBtn", "screen");
		Assert.Contains(line("_textMessage", "SpriteText", "Do you want to buy Tower Key?"), screen);
		Assert.Contains(line("_textPrice", "SpriteText", "10"), screen);
		run("tap _btnOK");
		waitFor(line("_textRestTryCount", "SpriteText", "x 1"));
		// The player's gem: 40 - 10 = 30.
		Assert.Equal(30u, JDGameData.Gem);

		// the key went on the other device: the server refuses the start, and the offer comes again
		using (Climber me = new Climber(_server, JDGameData.GetUUID()))
			me.Start(1, false);
		run("tap _startBtn", "tap _btnNewGame");
		waitFor("Do you want to buy Tower Key?");
		run("tap Dialog_BuyTowerKey(Clone)/_btnOK");
		// The second purchase takes the player's gem to 20.
		waitFor("You bought Tower Key.");

		// the server's gem runs out before the player's (its last 10 spent on the other device)
		using (Climber me = new Climber(_server, JDGameData.GetUUID())) {
			// Spent on the other device, leaving the server short for the next purchase.
			Assert.Equal(TowerBuyKeyAns.Error.E_OK, me.BuyKey().errorCode);
			me.Start(1, false);
			me.Start(1, false);
		}
		run("tap _startBtn", "tap _btnNewGame");
		waitFor("Do you want to buy Tower Key?");
		run("tap Dialog_BuyTowerKey(Clone)/_btnOK");
		Assert.Contains(line("_textMessage", "SpriteText", "Not enough Gems."), waitFor("\"Error\""));
		// A purchase the server refuses charges the player nothing.
		Assert.Equal(20u, JDGameData.Gem);

		// the player's gem short: no request
		JDGameData.Gem = 5;
		run("tap Dialog_SimpleModal(Clone)/_btnOK", "tap _startBtn", "tap _btnNewGame");
		waitFor("Do you want to buy Tower Key?");
		run("tap Dialog_BuyTowerKey(Clone)/_btnOK");
		waitFor("Not enough Gems. Go to the shop?");
		using (Climber me = new Climber(_server, JDGameData.GetUUID()))
			Assert.Equal(0u, me.Info().keyCount);
	}

	[Fact]
	public void RankingShowsSixAPageWithTheirFloorsAndARankRewardIsPaidOnce()
	{
		login();
		// Climbers 1..8 at floors 10..80. The player's floor 5 ranks ninth: nine entries at six a
		// page is 2 pages.
		for (uint i = 1; i <= 8; i++) {
			using (Climber other = new Climber(_server, "device-" + i, "climber" + i))
				other.Result(other.Start(1, false).keyNo, 10 * i);
		}
		using (Climber me = new Climber(_server, JDGameData.GetUUID()))
			me.Result(me.Start(1, false).keyNo, 5);

		towerMenu(2);
		string menu = waitFor("You ranked #9 last season.");
		Assert.Contains(line("_myRank", "SpriteText", "My Rank: 9  Floor 5"), menu);
		Assert.Contains(line("_rankPageInfo", "SpriteText", "1/2"), menu);
		Assert.Contains(line("_rankingName", "SpriteText", "climber8"), menu);
		Assert.Contains(line("_rankingFloor", "SpriteText", "80"), menu);
		// Climber 2 is ranked eighth, so it is on the second page.
		Assert.DoesNotContain("\"climber2\"", menu);
		Assert.Contains(line("_itemObj0", "UIButton", "50 [#F0F0F0]Gem[#FFFFFF]"), menu);

		// the menu again while the popup waits: a second popup; the first claim pays, the other is told it was paid
		run("send MenuManager MenuBack", "tap _unlimitedTowerBtn");
		// The popup's text appearing twice splits the dump into 3 parts, which means two popups
		// are open.
		RunUntil(() => 3 == run("wait 0.1", "screen").Split("You ranked #9").Length);
		run("tap Dialog_RankingReward(Clone)/_btnOK");
		waitFor("A new season has started.");
		// 30 + the ninth rank's reward of 50 = 80.
		Assert.Equal(80u, JDGameData.Gem);
		run("tap Dialog_SimpleModal(Clone)/_btnOK", "tap Dialog_RankingReward(Clone)/_btnOK");
		waitFor("You have already received this reward.");
		Assert.Equal(80u, JDGameData.Gem);

		// the second page (mina's new season: not ranked), and back to the first
		run("tap _nextRankPageBtn");
		menu = waitFor(line("_rankPageInfo", "SpriteText", "2/2"));
		Assert.Contains(line("_rankingName", "SpriteText", "climber2"), menu);
		Assert.DoesNotContain("\"mina\"", menu);
		Assert.DoesNotContain("\"climber8\"", menu);
		menu = run("tap _prevRankPageBtn", "screen");
		Assert.Contains(line("_rankPageInfo", "SpriteText", "1/2"), menu);
		Assert.Contains("\"climber8\"", menu);

		// five climbers more, the menu again: three pages, the second as the server has it now; two taps
		// on next before its answer go to the second page, whose list stays when the third and back
		for (uint i = 9; i <= 13; i++) {
			// Thirteen climbers at floors 10..130: three pages. Page 2 starts with rank 7, climber
			// 7 at floor 70.
			using (Climber other = new Climber(_server, "device-" + i, "climber" + i))
				other.Result(other.Start(1, false).keyNo, 10 * i);
		}
		run("send MenuManager MenuBack", "tap _unlimitedTowerBtn");
		waitFor(line("_rankPageInfo", "SpriteText", "1/3"));
		// Both taps come before the answer and only reach page 2, not page 3.
		run("tap _nextRankPageBtn", "tap _nextRankPageBtn");
		Assert.Contains("\"climber7\"", waitFor(line("_rankPageInfo", "SpriteText", "2/3")));
		run("tap _nextRankPageBtn");
		waitFor(line("_rankPageInfo", "SpriteText", "3/3"));
		menu = run("tap _prevRankPageBtn", "screen");
		Assert.Contains(line("_rankPageInfo", "SpriteText", "2/3"), menu);
		Assert.Contains("\"climber7\"", menu);
	}

	[Fact]
	public void AClaimedRewardStartsANewSeasonFromFloor1()
	{
		login();
		using (Climber me = new Climber(_server, JDGameData.GetUUID()))
			me.Result(me.Start(1, false).keyNo, 5);
		towerMenu(2);
		waitFor("You ranked #1 last season.");
		run("tap Dialog_RankingReward(Clone)/_btnOK");
		waitFor("A new season has started.");
		run("tap Dialog_SimpleModal(Clone)/_btnOK");
		waitFor(line("_myRank", "SpriteText", "My Rank: 0  Floor 0"));
		Assert.Contains(line("_btnContinueGame", "UIButton", "Continue (Floor 1)"), run("tap _startBtn", "screen"));

		// the menu again: no reward due
		run("tap _btnClose", "send MenuManager MenuBack", "tap _unlimitedTowerBtn");
		Assert.DoesNotContain("last season", waitFor(line("_myRank", "SpriteText", "My Rank: 0  Floor 0")));
	}

	//---------------------------------
	// a player on another device, or another player: a client of the protocol with its own device's account

	private class Climber : IDisposable
	{
		private static readonly MessageSerializer Serializer = new MessageSerializer();
		private readonly SEPNetClient _sock = new SEPNetClient();
		private readonly string _name;

		public Climber(GameServer.Server server, string device, string name = "mina")
		{
			_name = name;
			Assert.True(_sock.Connect("127.0.0.1", (ushort)server.GamePort, null));
			// Logs in by device only; given the player's UUID, it shares the player's account.
			Send(ProtocolNumber.LoginReq, new LoginReq { id = string.Empty, pw = string.Empty, udid = device, appVersion = "1.2.6", idBased = false });
			Assert.Equal(LoginAns.Error.E_OK, Next<LoginAns>(ProtocolNumber.LoginAns).errorCode);
		}

		public void Dispose()
		{
			_sock.Close();
		}

		private void Send(ProtocolNumber id, object msg)
		{
			MemoryStream s = new MemoryStream();
			Serializer.Serialize(s, msg);
			// GetBuffer returns the whole backing array, so only s.Length bytes are sent. The
			// ushort cast limits a message to 65535 bytes.
			Assert.True(_sock.SendPacket((ushort)id, 0, s.GetBuffer(), (ushort)s.Length, false));
		}

		private T Next<T>(ProtocolNumber id) where T : class
		{
			ushort type = 0;
			MemoryStream r = null;
			// Packets of other types received while waiting are dropped.
			RunUntil(() => (r = _sock.RecvPacket(ref type)) != null && (ProtocolNumber)type == id);
			return (T)Serializer.Deserialize(r, null, typeof(T));
		}

		private static obritia.Shop.Lang lang()
		{
			// Relies on the shop's Lang sharing the string table's numbering.
			return (obritia.Shop.Lang)TorchStringTable.LangID.e_English;
		}

		public TowerInfoAns Info()
		{
			Send(ProtocolNumber.TowerInfoReq, new TowerInfoReq { charNo = 1, charName = _name, classType = 3, langId = lang() });
			return Next<TowerInfoAns>(ProtocolNumber.TowerInfoAns);
		}

		public TowerStartAns Start(uint floor, bool elevator)
		{
			Send(ProtocolNumber.TowerStartReq, new TowerStartReq { startLevel = floor, charNo = 1, charName = _name, classType = 3, langId = lang(), useElevator = elevator });
			return Next<TowerStartAns>(ProtocolNumber.TowerStartAns);
		}

		public void Result(uint keyNo, uint floors)
		{
			// The server's point is floors x 1000.
			Send(ProtocolNumber.TowerResultReq, new TowerResultReq { charNo = 1, charName = _name, classType = 3, point = floors * 1000, langId = lang(), keyNo = keyNo });
			Next<TowerResultAns>(ProtocolNumber.TowerResultAns);
		}

		public TowerBuyKeyAns BuyKey()
		{
			Send(ProtocolNumber.TowerBuyKeyReq, new TowerBuyKeyReq { useGem = JDConfig.TowerKeyPriceGem });
			return Next<TowerBuyKeyAns>(ProtocolNumber.TowerBuyKeyAns);
		}
	}
}

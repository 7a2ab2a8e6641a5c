using System;
using System.IO;
using System.Linq;
using obritia.Game;
using obritia.Login;
using PridaRix;
using StandIn;
using TorchPlayer;
using Xunit;
using Network = obritia.Game.Network;
using ProtocolNumber = obritia.MessageId.MessageId;

// J10: the death match from the main menu against the server stand-in in-process (the client's ports led there): the
// room list, the enter-room and friendly-match dialogs, the lobby with the server's players, the match (hits, kills,
// points, the time, the end) and back to the lobby; then the rules and the errors they rest on. The player is an archer
// (charNo 1) of a save file from before, so the title logs in by the device; other players are clients of the protocol.
[Collection("Engine")]
public class DeathMatchTests : ServerSession
{
	// the archer's save file (unless there is one), the title, the device's login, the main menu; then the death match's room list
	private string roomList()
	{
		// The save file is written only when there is none or it has no character, so a run that
		// finds the archer's file reuses it as it is.
		Engine.DataPath = _data;
		if (!Directory.Exists(_data) || 0 == JDGameData.GetCharCount()) {
			JDGameData.ResetGameData();
			JDGameData.GetSaveData().chars.Add(new JDSaveData_v1.PerCharData { charNo = 1, name = "Robin", classType = 1, level = 5 });
			JDGameData.GetSaveData().curCharNo = 1;
			JDGameData.Flush();
		}
		boot("en", null, Program.FIRST_SCENE);
		waitFor("\"Touch the screen\"");
		// Asia is chosen and confirmed before the logo is tapped, so the title does not stop at
		// the server choice.
		run("open Dialog_ServerSelect", "tap _rdoAsia", "tap _btnOK", "tap _gameLogo");
		// The device's login to the shop server comes first; the death match button is pressed
		// only after it.
		RunUntil(() => ShopClient.Instance.IsLogined());
		run("tap _deathMatchBtn");
		RunUntil(() => null != RoomListMenuController.Instance);		// the game server took the login
		RunUntil(() => RoomListMenuController.Instance.IsInited());
		return waitFor("_textWelcome  SpriteText  \"Players online:");
	}

	// a room of mine from the enter-room dialog's create page (that mode), its target score that much; the lobby
	private string createRoom(uint targetScore, string mode = "_btnOptionDeathMatch")
	{
		// The target score is set on the controller before the create page opens, so the room is
		// asked for with it.
		RoomListMenuController.Instance._targetScore = targetScore;
		run("tap _startBtn", "tap _btnEnterRoomRootCreateRoom", "tap " + mode, "tap _btnStartGame");
		return waitFor("_btnReadyOrStart");
	}

	// start, the start timer's count, the stage; the match as the server tells it
	private string startMatch()
	{
		run("tap _btnReadyOrStart");
		// Half a second past the 9 s start timer.
		Engine.Run(9.5f);
		// The context alone is not enough: an ended match's context would pass too.
		RunUntil(() => null != DeathMatchContext.Instance && !DeathMatchContext.Instance.IsGameEnded());
		return run("screen");
	}

	/// <summary>
	/// The screen dump writes a widget as its name, type and quoted text, two spaces apart.
	/// </summary>
	private static string line(string name, string type, string text)
	{
		// For example, line("_textRoomNo", "SpriteText", "Room No. 1") gives _textRoomNo
		// SpriteText  "Room No. 1".
		return name + "  " + type + "  \"" + text + "\"";
	}

	// hits on the server's player until it is down
	private string killTheBot()
	{
		string screen = null;
		// At most 30 attacks 0.6 s apart. It returns the last screen read, which holds "killed"
		// unless every try missed.
		for (int i = 0; i < 30 && !(screen = run("screen")).Contains("act  SpriteText  \"killed"); i++)
			run("tap _btnAttack", "wait 0.6");
		return screen;
	}

	[Fact]
	public void DeathMatchFromTheRoomListThroughTheLobbyAndTheMatchToTheResultAndBack()
	{
		string screen = roomList();
		Assert.Contains(line("_textMyLevel", "SpriteText", "My Level: Lv.5 (Novice)"), screen);
		Assert.Contains(line("_textMyRank", "SpriteText", "Unranked"), screen);
		Assert.Contains(line("_textBonusReward", "SpriteText", "Bonus reward for ranks 1-3"), screen);
		Assert.Contains(line("_rankingReward0", "SpriteText", "1st"), screen);
		Assert.Contains(line("_rankPageInfo", "SpriteText", "1/1"), screen);

		// the create page: the first map and death match; the lobby: me the red host, the server's player blue and ready
		screen = run("tap _startBtn", "tap _btnEnterRoomRootCreateRoom", "screen");
		Assert.Contains(line("_optionName", "SpriteText", "Arena"), screen);
		Assert.Contains(line("_btnStartGame", "UIButton", "Create") + "  NORMAL", screen);
		run("tap _btnClosePopUp", "tap _btnExit");
		screen = createRoom(100);
		Assert.Contains(line("_textRoomNo", "SpriteText", "Room No. 1"), screen);
		Assert.Contains(line("_textStage", "SpriteText", "Arena"), screen);
		Assert.Contains(line("_textName", "SpriteText", "Grunt"), screen);
		Assert.Contains(line("_textState", "SpriteText", "[#CD000E]Host"), screen);
		Assert.Contains(line("_textState", "SpriteText", "[#0F8294]Ready"), screen);
		Assert.Contains(line("_btnReadyOrStart", "UIButton", "[#FFFFFF]Start Game"), screen);

		// start: the timer counts, then the match; my hits take the server's player down
		Assert.Contains(line("_textNotice", "SpriteText", "The game starts in 9 sec."), run("tap _btnReadyOrStart", "screen"));
		Engine.Run(9.5f);
		waitFor(line("_textGoalScore", "SpriteText", "100"));
		screen = killTheBot();
		Assert.Contains(line("actor", "SpriteText", "[#00FF00]Robin"), screen);
		Assert.Contains(line("target", "SpriteText", "[#FF0000]Grunt"), screen);

		// the target reached: the result, then OK goes back to the lobby with the kill; back again: the room list, my rank and its reward
		Engine.Run(5.5f);
		screen = run("screen");
		Assert.Contains(line("_textRedScore", "SpriteText", "100"), screen);
		Assert.Contains(line("_textResult", "SpriteText", "Win"), screen);
		Assert.Contains(line("_textBP", "SpriteText", "BP +32"), screen);
		screen = run("tap _btnOK", "wait 0.5", "screen");
		Assert.Contains(line("_textKD", "SpriteText", "1"), screen);
		Assert.Contains(line("_textBP", "SpriteText", "32"), screen);
		Assert.Contains(line("_btnReadyOrStart", "UIButton", "[#FFFFFF]Start Game"), screen);
		// Escape leaves the lobby for the room list, where the season's ranking is shown again.
		run("key Escape");
		screen = waitFor(line("_textDesc", "SpriteText", "You ranked #1 last season.\\nHere is your reward."));
		Assert.Contains(line("_rankingName", "SpriteText", "Robin"), screen);
		Assert.Contains(line("_textMyScore", "SpriteText", "100"), screen);
		Assert.Contains(line("_textMyKD", "SpriteText", "1/0"), screen);
		Assert.Contains("\"50 [#F0F0F0]Gem[#FFFFFF]\"", screen);
	}

	[Fact]
	public void FriendlyMatchCreatesItsOwnRoomAndEntersAnotherByNumber()
	{
		roomList();
		run("tap _btnOption", "tap _btnCreateFriendlyRoom", "tap _btnStartGame");
		string screen = waitFor("_btnReadyOrStart");
		Assert.Contains(line("_textGameType", "SpriteText", "Friendly Match"), screen);
		Assert.DoesNotContain("Grunt", screen);
		// Alone in a friendly room, the host cannot start.
		Assert.Contains(line("_btnReadyOrStart", "UIButton", "[#444444]Start Game") + "  DISABLED", screen);

		// back: out of the room; a number of no room, then the room of another player
		run("key Escape");
		// Wait until the client has no room before opening the next dialog, or the enter would be
		// asked from inside the old room.
		RunUntil(() => 0 == Network.Instance._roomContext.roomNo_);
		run("tap _btnOption", "tap _btnEnterFriendlyRoom", "type _editRoomNo 42", "tap _btnConfirmEnterFriendlyRoom");
		waitFor(line("_textMessage", "SpriteText", "The room could not be found."));
		run("tap _btnOK", "tap _btnExit");
		using (Rival rival = new Rival(_server, "rival")) {
			// The rival makes the friendly room, so its number comes from the answer.
			EnterRoomAns room = rival.Enter(true);
			run("tap _btnOption", "tap _btnEnterFriendlyRoom", "type _editRoomNo " + room.roomNo, "tap _btnConfirmEnterFriendlyRoom");
			screen = waitFor("_btnReadyOrStart");
			Assert.Contains(line("_textName", "SpriteText", "Rival"), screen);
			Assert.Contains(line("_btnReadyOrStart", "UIButton", "[#444444]Waiting") + "  DISABLED", screen);
			// Next drops every message before the wanted one, so calls must follow the order the
			// server sends in.
			RunUntil(() => rival.Next<ReadyGameReq>(ProtocolNumber.ReadyGameReq).ready);	// my lobby said I am ready

			// the host's start timer reaches me
			rival.Send(ProtocolNumber.StartGameReq, new StartGameReq { timer = true });
			waitFor(line("_textNotice", "SpriteText", "The game starts in 9 sec."));
		}
	}

	[Fact]
	public void AfterAFriendlyMatchItsLobbyIsStillTheFriendlyMatch()
	{
		roomList();
		using (Rival rival = new Rival(_server, "rival")) {
			EnterRoomAns room = rival.Enter(true);
			run("tap _btnOption", "tap _btnEnterFriendlyRoom", "type _editRoomNo " + room.roomNo, "tap _btnConfirmEnterFriendlyRoom");
			RunUntil(() => rival.Next<ReadyGameReq>(ProtocolNumber.ReadyGameReq).ready);
			rival.Send(ProtocolNumber.StartGameReq, new StartGameReq());
			RunUntil(() => null != DeathMatchContext.Instance && !DeathMatchContext.Instance.IsGameEnded());
			rival.Kill(ObjectManager.Instance.GetLocalPCObjectId(), GameServer.Server.DeathMatchHp);
			waitFor(line("_textResult", "SpriteText", "Lose"));
			run("tap _btnOK");
			string screen = waitFor("_btnReadyOrStart");
			Assert.Contains(line("_textGameType", "SpriteText", "Friendly Match"), screen);
			Assert.Contains(line("_textRoomCat", "SpriteText", ""), screen);
		}
	}

	[Fact]
	public void EachPlayerStandsAtTheStartPlaceTheRoomGaveItOnEveryScreen()
	{
		roomList();
		using (Rival rival = new Rival(_server, "rival")) {
			EnterRoomAns room = rival.Enter(true);
			// The start place the room gave the rival, from its own answer.
			MoveCommand rivals = room.players.Single(p => p.instanceInfo.objectId == rival.ObjectId).instanceInfo.move;
			run("tap _btnOption", "tap _btnEnterFriendlyRoom", "type _editRoomNo " + room.roomNo, "tap _btnConfirmEnterFriendlyRoom");
			MoveCommand mine = rival.Next<EnterRoomNoti>(ProtocolNumber.EnterRoomNoti).player.instanceInfo.move;	// where the rival's screen stands me
			RunUntil(() => rival.Next<ReadyGameReq>(ProtocolNumber.ReadyGameReq).ready);
			rival.Send(ProtocolNumber.StartGameReq, new StartGameReq());
			RunUntil(() => null != DeathMatchContext.Instance && !DeathMatchContext.Instance.IsGameEnded());

			UnityEngine.Transform me = ObjectManager.Instance.GetLocalPC(), other = ObjectManager.Instance.FindObject(rival.ObjectId);
			// Different places, so the check below cannot pass with both players on one spot.
			Assert.NotEqual(Network.ToVector(rivals.curPos), Network.ToVector(mine.curPos));
			// The angles are rounded because eulerAngles gives floats that need not match the sent
			// rot_y exactly.
			Assert.Equal(new object[] { Network.ToVector(mine.curPos), mine.rot_y, Network.ToVector(rivals.curPos), rivals.rot_y },
				new object[] { me.position, UnityEngine.Mathf.Round(me.rotation.eulerAngles.y), other.position, UnityEngine.Mathf.Round(other.rotation.eulerAngles.y) });
		}
	}

	[Fact]
	public void FastEnterWithoutARoomOffersToCreateOneAndJoinsARoomThereIs()
	{
		roomList();
		run("tap _startBtn", "tap _btnEnterRoomRootJoinRoom");
		waitFor(line("_textMessage", "SpriteText", "There is no room available.\\nDo you want to create a room?"));
		run("tap _btnOK");
		string screen = waitFor("_btnReadyOrStart");
		Assert.Contains(line("_textState", "SpriteText", "[#CD000E]Host"), screen);
		Assert.Contains(line("_textTime", "SpriteText", "3 min"), screen);

		// another player's fast enter finds my room, on the team the server's player is not
		using (Rival rival = new Rival(_server, "rival")) {
			// A fast enter and no friendly flag. My room is the only open one, so it must be
			// found.
			EnterRoomAns room = rival.Enter(false, true);
			Assert.Equal(EnterRoomAns.Error.E_OK, room.errorCode);
			Assert.Equal(Network.Instance._roomContext.roomNo_, room.roomNo);
			Assert.Contains(line("_textName", "SpriteText", "Rival"), waitFor("Rival"));
		}
	}

	[Fact]
	public void ServerRefusalsShowTheirPopups()
	{
		// an old client
		_server.MinClientVersion = "2.0";
		roomList();
		run("tap _startBtn", "tap _btnEnterRoomRootCreateRoom", "tap _btnStartGame");
		waitFor(line("_textMessage", "SpriteText", "A new version is available.\\nPlease update the game."));

		// running away from a match (the game closed): the next time the room list says so, and no room is entered for a while
		_server.MinClientVersion = "1.0";
		run("tap _btnOK");
		createRoom(800);
		startMatch();
		// Quitting while the match runs counts as leaving it.
		quit();
		roomList();
		waitFor(line("_textMessage", "SpriteText", "You left a match in progress.\\nYou cannot enter for a while."));
		run("tap _btnOK");
		// The block shows on the next enter too, not only as the popup.
		run("tap _startBtn", "tap _btnEnterRoomRootCreateRoom", "tap _btnStartGame");
		waitFor(line("_textMessage", "SpriteText", "You cannot enter this room."));

		// a full bag of an account's character does not go in
		JDGameData.SetAccountBased(true);
		// 30 items fill the bag.
		for (int i = 0; i < 30; i++)
			JDGameData.GetSelectedCharData().items.Add(new JDSaveData_v1.PerItemInfo { itemType = 101, stackCount = 1 });
		run("tap _btnOK", "tap _startBtn");
		Assert.Contains(line("_textMessage", "SpriteText", "Your inventory is full."), run("screen"));
	}

	[Fact]
	public void RankingPagesGoForwardAndBack()
	{
		// Each rival plays and wins its own match, so each gets onto the ranking with 1/0.
		for (int i = 0; i < 6; i++) {
			using (Rival rival = new Rival(_server, "rival" + i))
				rival.PlayAMatch();
		}
		roomList();
		string screen = waitFor(line("_rankPageInfo", "SpriteText", "1/2"));
		Assert.Contains(line("_rankingName", "SpriteText", "Rival0"), screen);
		Assert.Contains(line("_rankingKillDeath", "SpriteText", "1/0"), screen);
		run("tap _nextRankPageBtn");
		screen = waitFor(line("_rankPageInfo", "SpriteText", "2/2"));
		Assert.Contains(line("_rankingName", "SpriteText", "Rival5"), screen);
		Assert.Contains(line("_rankPageInfo", "SpriteText", "1/2"), run("tap _prevRankPageBtn", "screen"));

		// back to the main menu, another rival's match, and in again: the pages are the server's of now
		run("send MenuManager MenuBack");
		// A seventh rival is ranked while the client is away from the room list.
		using (Rival rival = new Rival(_server, "rival6"))
			rival.PlayAMatch();
		run("tap _deathMatchBtn");
		waitFor(line("_rankPageInfo", "SpriteText", "1/2"));
		run("tap _nextRankPageBtn");
		waitFor(line("_rankingName", "SpriteText", "Rival6"));
	}

	//---------------------------------
	// the match's rules

	[Fact]
	public void KillsInARowScoreTheStreakAndTheTimeUpEndsTheMatch()
	{
		_server.ResurrectSeconds = 0.5;
		_server.DeathMatchMinuteSeconds = 3;		// a minute of 3 s: the room's 3 minutes are 9 s
		roomList();
		createRoom(800);
		startMatch();
		ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>()._attackPower = 500;	// a hit takes all the HP
		killTheBot();
		Engine.Run(5.5f);		// the notice goes; the server's player is back
		string screen = killTheBot();
		Assert.Contains(line("act", "SpriteText", "killed [#FFE400](2 Kill Streak +50)"), screen);
		// 100 for each of the two kills plus the streak's 50: 250.
		Assert.Contains(line("_textRedScore", "SpriteText", "250"), screen);

		// Up to 15 s of waiting for the 9 s limit.
		for (int i = 0; i < 15 && !DeathMatchContext.Instance.IsGameEnded(); i++)
			run("wait 1");
		Assert.Contains(line("UI_TitleMessage(Clone)", "UIButton", "Time Over"), run("screen"));
		Engine.Run(5.5f);
		Assert.Contains(line("_textResult", "SpriteText", "Win"), run("screen"));
	}

	[Fact]
	public void AMatchWithoutPointsIsNoContest()
	{
		// With a one-second minute, the 3 minutes are 3 s and nobody scores.
		_server.DeathMatchMinuteSeconds = 1;
		roomList();
		createRoom(800);
		startMatch();
		waitFor(line("UI_TitleMessage(Clone)", "UIButton", "Time Over"));
		Engine.Run(5.5f);
		Assert.Contains(line("_textResult", "SpriteText", "No Contest"), run("screen"));
	}

	[Fact]
	public void JuggernautRoomHasThreePlayersAndTheHostStartsAsTheJuggernaut()
	{
		roomList();
		string screen = createRoom(800, "_btnOptionJuggernaut");
		Assert.Contains(line("_textGameType", "SpriteText", "Juggernaut"), screen);
		// The juggernaut room is entered with three players.
		Assert.Equal(3, Network.Instance._roomContext.players_.Count);
		Assert.Equal(RoomType.DeathMatch_Juggernaut, JDConfig.Instance._roomType);

		screen = startMatch();
		Assert.Contains(line("_textJuggernautGoalScore", "SpriteText", "800"), screen);
		Assert.True(ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>().IsJuggernautState());
		// Besides me, the host and juggernaut, the two others are on the blue team.
		Assert.Equal(2, Network.Instance._roomContext.players_.Count(p => !p.redTeam));
	}

	[Fact]
	public void TheJuggernautsKillerIsTheNewJuggernautOnBothScreens()
	{
		roomList();
		createRoom(800, "_btnOptionJuggernaut");
		using (Rival rival = new Rival(_server, "rival")) {
			// The rival enters my room by its number, neither friendly nor a fast enter.
			rival.Enter(false, false, Network.Instance._roomContext.roomNo_);
			rival.Send(ProtocolNumber.ReadyGameReq, new ReadyGameReq { ready = true });
			waitFor("Rival");
			startMatch();
			// A hit of the juggernaut's full HP from the rival takes me, the juggernaut, down.
			rival.Kill(ObjectManager.Instance.GetLocalPCObjectId(), GameServer.Server.JuggernautHp);

			// the rival hears it is the juggernaut with its HP; my screen: the juggernaut's kill, the notice, the state handed on
			JuggernautChangeNoti change = rival.Next<JuggernautChangeNoti>(ProtocolNumber.JuggernautChangeNoti);
			// The rival becomes the juggernaut with the juggernaut's full HP.
			Assert.Equal(new uint[] { rival.ObjectId, GameServer.Server.JuggernautHp }, new uint[] { change.objectId, change.curHp });
			string screen = waitFor("Rival is the Juggernaut!");
			Assert.Contains(line("act", "SpriteText", "Juggernaut Killed (200+100)"), screen);
			waitFor(line("_mobHP", "UIButton", "Rival 1500/1500"));
			Assert.False(ObjectManager.Instance.GetLocalPC().GetComponent<TorchCharacterController>().IsJuggernautState());
			Assert.True(ObjectManager.Instance.FindObject(rival.ObjectId).GetComponent<TorchCharacterController>().IsJuggernautState());
		}
	}

	[Fact]
	public void AnAccountKeepsItsRankRewardAndTheMatchsBpAtTheNextShopLogin()
	{
		accountMenu();
		run("tap _deathMatchBtn");
		waitFor("_textWelcome");
		createRoom(100);
		startMatch();
		killTheBot();
		Engine.Run(5.5f);
		Assert.Contains(line("_textBP", "SpriteText", "BP +32"), run("screen"));
		run("tap _btnOK", "wait 0.5", "key Escape");
		waitFor("You ranked #1 last season.");
		run("tap Dialog_RankingReward(Clone)/_btnOK");
		// The reward dialog's OK brings the 50 gems.
		RunUntil(() => 50 == JDGameData.Gem);

		// a new install of the account: its shop has the BP and the gem (a new account's 30 and the 50)
		quit();
		// Engine reset and data folder deleted: nothing of the account is left on the device.
		Engine.Reset();
		Directory.Delete(_data, true);
		accountMenu();
		// Before the shop opens, the new install has no BP.
		Assert.Equal(0u, JDGameData.BP);
		run("send MenuManager ChangeMenu shop");
		// Both come from the server at the shop login, not from any local file.
		RunUntil(() => 32 == JDGameData.BP && GameServer.Server.StartGem + 50 == JDGameData.Gem);
	}

	// the account ace at the main menu with its archer (making one is the character menu's job)
	private void accountMenu()
	{
		boot("en", "ace", Program.FIRST_SCENE);
		waitFor("\"Touch the screen\"");
		run("tap _gameLogo");
		waitFor("_deathMatchBtn  UIButton");
		// The archer is added to the local save only after the main menu is up.
		JDGameData.GetSaveData().chars.Add(new JDSaveData_v1.PerCharData { charNo = 1, name = "Ace", classType = 1, level = 5 });
		JDGameData.SelectChar(0);
	}

	[Fact]
	public void AFriendlyRoomsTeamsAreEvenedOutWhenAPlayerLeaves()
	{
		roomList();
		run("tap _btnOption", "tap _btnCreateFriendlyRoom", "tap _btnStartGame");
		waitFor("_btnReadyOrStart");
		using (Rival blue = new Rival(_server, "blue"))
		using (Rival red = new Rival(_server, "red")) {
			// Both rivals enter my friendly room by number. The second one fills the red side next
			// to me.
			blue.Enter(true, false, Network.Instance._roomContext.roomNo_);
			red.Enter(true, false, Network.Instance._roomContext.roomNo_);
			waitFor("\"Red\"");
			Assert.True(Network.Instance._roomContext.players_.Single(p => p.simpleInfo.name == "Red").redTeam);
			blue.Send(ProtocolNumber.LeaveRoomReq, new LeaveRoomReq());
			// With blue gone, the server moves Red to blue to even the teams out.
			RunUntil(() => !Network.Instance._roomContext.players_.Single(p => p.simpleInfo.name == "Red").redTeam);
			// Even teams let the host start again.
			Assert.Contains(line("_btnReadyOrStart", "UIButton", "[#FFFFFF]Start Game"), run("wait 0.2", "screen"));
		}
	}

	[Fact]
	public void MyRunGoesToTheOtherPlayersAndTheirsRunsTheirPCHere()
	{
		roomList();
		createRoom(100);
		using (Rival rival = new Rival(_server, "rival")) {
			rival.Enter(false, true);
			rival.Send(ProtocolNumber.ReadyGameReq, new ReadyGameReq { ready = true });
			waitFor(line("_textName", "SpriteText", "Rival"));
			startMatch();

			// my drag: the server passes where I run to on to the rival
			UnityEngine.Vector3 start = ObjectManager.Instance.GetLocalPC().position;
			// An upward drag of 60 over 0.3 s.
			run("drag 100 200 0 -60 0.3");
			MoveNoti move = rival.Next<MoveNoti>(ProtocolNumber.MoveNoti);
			Assert.Equal(Network.Instance._roomContext.objectId_, move.objectId);
			// The server's coordinates are the world's times 100, so the start is scaled before it
			// is compared.
			Assert.True(move.destPos.x < start.x * 100f && move.destPos.z < start.z * 100f);

			// the rival's run: its PC here runs to the point
			TorchPCSimulatedController other = ObjectManager.Instance.FindObject(rival.ObjectId).GetComponent<TorchPCSimulatedController>();
			UnityEngine.Vector3 goal = other.transform.position + new UnityEngine.Vector3(2f, 0f, 0f);
			// Only destPos is used here. curPos is left at the default vector.
			rival.Send(ProtocolNumber.MoveReq, new MoveReq { objectId = rival.ObjectId, curPos = new Vector(), destPos = Network.ToServerVector(goal) });
			// The simulated PC first goes into the sync move state, then reaches the goal.
			RunUntil(() => TorchCharacterController.eCharState.e_Move_Sync == other.GetCharState());
			RunUntil(() => UnityEngine.Vector3.Distance(goal, other.transform.position) < 0.01f);
		}
	}

	// a player's equipped items go with it: the rival hears my bow, and the rival's axe is on its PC here, its max HP by the level rule
	[Fact]
	public void APlayersEquippedWeaponIsOnItsPCAtTheOtherPlayers()
	{
		roomList();
		// The bow is equipped before the room is made, so my entry into the room carries it.
		JDGameData.GetSelectedCharData().items.Add(new JDSaveData_v1.PerItemInfo { itemType = (uint)TorchItemDef.ItemType.ShortBow, stackCount = 1, equiped = true, enchantLevel = 2 });
		createRoom(100);
		using (Rival rival = new Rival(_server, "rival")) {
			// The bow is my only equipped item, so Single finds it.
			EquipedItemInfo mine = rival.Enter(false, true, 0, TorchItemDef.ItemType.BattleAxe).players.Single(p => p.simpleInfo.name == "Robin").items.Single();
			Assert.Equal(new uint[] { (uint)TorchItemDef.ItemType.ShortBow, 2 }, new uint[] { mine.itemType, mine.enchantLevel });
			rival.Send(ProtocolNumber.ReadyGameReq, new ReadyGameReq { ready = true });
			waitFor(line("_textName", "SpriteText", "Rival"));
			startMatch();

			TorchPCSimulatedController other = ObjectManager.Instance.FindObject(rival.ObjectId).GetComponent<TorchPCSimulatedController>();
			Assert.Equal("BattleAxe_EquipMesh(Clone)", other._rightWeapon.name);
			// The rival enters at level 10: 500 plus 20 for each of the 9 levels above the first
			// is 680.
			Assert.Equal(500f + 9 * 20, other._MaxHP);
		}
	}

	//---------------------------------
	// another player: a client of the protocol (the client's framing and serializer) with its own device's account

	private class Rival : IDisposable
	{
		private static readonly MessageSerializer Serializer = new MessageSerializer();
		private readonly SEPNetClient _sock = new SEPNetClient();
		private readonly string _name;
		public uint ObjectId;

		public Rival(GameServer.Server server, string name)
		{
			// The first letter is made upper case, as the name shows on screen ("rival" becomes
			// "Rival").
			_name = char.ToUpperInvariant(name[0]) + name.Substring(1);
			Assert.True(_sock.Connect("127.0.0.1", (ushort)server.GamePort, null));
			// A device login: empty id and password, with the given name as the device's udid.
			Send(ProtocolNumber.LoginReq, new LoginReq { id = string.Empty, pw = string.Empty, udid = name, appVersion = "1.2.6", idBased = false });
			Assert.Equal(LoginAns.Error.E_OK, Next<LoginAns>(ProtocolNumber.LoginAns).errorCode);
		}

		public void Dispose()
		{
			_sock.Close();
		}

		public void Send(ProtocolNumber id, object msg)
		{
			MemoryStream s = new MemoryStream();
			Serializer.Serialize(s, msg);
			// GetBuffer can be longer than what was written, so only s.Length bytes are sent. A
			// message must fit in a ushort length.
			Assert.True(_sock.SendPacket((ushort)id, 0, s.GetBuffer(), (ushort)s.Length, false));
		}

		// the next message of that id (the others before it pass)
		public T Next<T>(ProtocolNumber id) where T : class
		{
			ushort type = 0;
			MemoryStream r = null;
			// RecvPacket returns null while nothing has come. Messages of other ids are read and
			// dropped.
			RunUntil(() => (r = _sock.RecvPacket(ref type)) != null && (ProtocolNumber)type == id);
			return (T)Serializer.Deserialize(r, null, typeof(T));
		}

		// a new death match room (a friendly one), or a fast enter, or the room of that number; a target of one kill; wearing those items
		public EnterRoomAns Enter(bool friendly, bool fastEnter = false, uint roomNo = 0, params TorchItemDef.ItemType[] equipped)
		{
			CharacterTotalInfo me = new CharacterTotalInfo {
				simpleInfo = new CharacterSimpleInfo { name = _name, objectType = 2, level = 10, langId = obritia.Shop.Lang.en, udid = _name },
				instanceInfo = new CharacterInstanceInfo() };
			me.items.AddRange(equipped.Select(item => new EquipedItemInfo { itemType = (uint)item }));
			Send(ProtocolNumber.EnterRoomReq, new EnterRoomReq { roomNo = roomNo, fastEnter = fastEnter, type = RoomType.DeathMatch, maxUser = 6,
				timeLimitMin = 3, targetScore = 100, friendlyMatch = friendly, mapLevelIndex = fastEnter ? 0u : 301u, randomDeathMatchType = fastEnter, player = me });
			EnterRoomAns ans = Next<EnterRoomAns>(ProtocolNumber.EnterRoomAns);
			CharacterTotalInfo mine = ans.players.FirstOrDefault(p => p.simpleInfo.name == _name);
			// ObjectId stays 0 when the answer has no player of this name, as in a refusal.
			ObjectId = null == mine ? 0 : mine.instanceInfo.objectId;
			return ans;
		}

		// a hit of that much on that player
		public void Kill(uint objectId, uint damage)
		{
			HitReq hit = new HitReq { objectId = ObjectId, attackPos = new Vector() };
			hit.targets.Add(new HitReq.TargetInfo { objectId = objectId, damage = (int)damage, pos = new Vector() });
			Send(ProtocolNumber.HitReq, hit);
		}

		// a room of its own against the server's player: started, one hit of all its HP, the end
		public void PlayAMatch()
		{
			EnterRoomAns room = Enter(false);
			// Only the rival and the server's player are in the room; Single throws otherwise.
			CharacterTotalInfo bot = room.players.Single(p => p.instanceInfo.objectId != ObjectId);
			// The start comes first, then the scene-loaded message, and only then the match's
			// info.
			Send(ProtocolNumber.StartGameReq, new StartGameReq { objectId = ObjectId });
			Assert.True(Next<StartGameNoti>(ProtocolNumber.StartGameNoti).success);
			Send(ProtocolNumber.LoadSceneCompleteReq, new LoadSceneCompleteReq { objectId = ObjectId });
			Next<DeathMatchInfoNoti>(ProtocolNumber.DeathMatchInfoNoti);
			Kill(bot.instanceInfo.objectId, GameServer.Server.DeathMatchHp);
			// The rival hosts, so it is red.
			Assert.Equal(DeathMatchEndNoti.Winner.E_RED, Next<DeathMatchEndNoti>(ProtocolNumber.DeathMatchEndNoti).winner);
		}
	}
}

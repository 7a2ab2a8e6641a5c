using System.Collections.Generic;
using System.IO;
using System.Linq;
using obritia.Common;
using obritia.Game;
using obritia.Login;
using PridaRix;
using StandIn;
using TorchPlayer;
using UnityEngine;
using Xunit;
using ProtocolNumber = obritia.MessageId.MessageId;

// J12 (the boss raid), from the main menu the player logs in to, against the server stand-in in-process: the raid's
// info, a room of the character's channel, the points of the hits on the boss, the end (time up, or the boss down with
// the result and its rewards), resurrect for gem, the ranking reward paid once; then the rules they rest on.
[Collection("Engine")]
public class BossRaidTests : ServerSession
{
	public BossRaidTests()
	{
		// Long timers keep the raid's end and the boss's attacks out of the tests that don't set
		// them lower.
		_server.BossRaidSeconds = 60;
		_server.BossAttackSeconds = 60;
		_server.Log = s => System.Console.WriteLine("SERVER " + s);
	}

	// a new account at the main menu, with a character of that level (making one is the character menu's job),
	// then the boss raid menu
	private string bossRaidMenu(uint level = 5)
	{
		boot("en", "raider", Program.FIRST_SCENE);
		Engine.Run(3f);
		waitFor("\"Touch the screen\"");
		run("tap _gameLogo");
		waitFor("_bossRaidBtn  UIButton  \"Boss Raid\"  NORMAL");
		// The character goes straight into the save data at index 0 and is selected before the
		// menu opens.
		JDGameData.GetSaveData().chars.Add(new JDSaveData_v1.PerCharData { charNo = 1, name = "raider", classType = 3, level = level });
		JDGameData.SelectChar(0);
		run("tap _bossRaidBtn");
		return waitFor("_textRestKey  SpriteText  \"Raid Keys x");
	}

	// the start: a room of my channel, its lobby (with the server's raider on the other team); the host starts the raid, the game scene comes
	private TorchPCLocalController startRaid()
	{
		run("tap _btnStart");
		// A room number other than 0 means the server put the player in a room.
		RunUntil(() => 0 != Network.Instance._roomContext.roomNo_);
		Assert.True(Network.Instance.SendStartGameReq());
		RunUntil(() => MenuManager.GAME_SCENE == Application.loadedLevelName && null != ObjectManager.Instance.GetLocalPC());
		return ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
	}

	// the server's boss, come into the stage
	private static TorchMobAIController boss()
	{
		TorchMobAIController boss = null;
		RunUntil(() => null != (boss = opened<TorchMobAIController>()));
		return boss;
	}

	private static void hit(TorchPCLocalController pc, TorchMobAIController boss, int damage)
	{
		Assert.True(Network.Instance.SendHitReq(pc.GetObjectId(), 0, 0, 0, pc.transform.position, new List<TorchCharacterController> { boss }, damage, false));
	}

	// another player on its own connection (the server's framing): logged in, then in a room of stage 902
	private static readonly MessageSerializer Serializer = new MessageSerializer();

	private static void send(SEPNetClient sock, ProtocolNumber id, object msg)
	{
		MemoryStream s = new MemoryStream();
		Serializer.Serialize(s, msg);
		// GetBuffer can be longer than what was written, so the written length, not the buffer's
		// size, bounds what is sent.
		Assert.True(sock.SendPacket((ushort)id, 0, s.GetBuffer(), (ushort)s.Length, false));
	}

	private static T recv<T>(SEPNetClient sock, ProtocolNumber id) where T : class
	{
		ushort type = 0;
		MemoryStream s = null;
		// Packets of any other type that arrive first are read and dropped, so only the first
		// packet of the wanted id is deserialized.
		RunUntil(() => null != (s = sock.RecvPacket(ref type)) && (ProtocolNumber)type == id);
		return (T)Serializer.Deserialize(s, null, typeof(T));
	}

	private SEPNetClient otherPlayer(string name)
	{
		SEPNetClient sock = new SEPNetClient();
		Assert.True(sock.Connect("127.0.0.1", (ushort)_server.LoginPort, null));
		send(sock, ProtocolNumber.LoginReq, new LoginReq { id = name, pw = "key", udid = name, appVersion = "1.2.6", idBased = true });
		LoginAns login = recv<LoginAns>(sock, ProtocolNumber.LoginAns);
		// The login connection gives only the key. The game port takes that key with the same id
		// and usn on a new connection, so this order can't change.
		sock.Close();
		sock = new SEPNetClient();
		Assert.True(sock.Connect("127.0.0.1", (ushort)_server.GamePort, null));
		send(sock, ProtocolNumber.LoginByKeyReq, new LoginByKeyReq { id = name, key = login.key, usn = login.usn, udid = name, appVersion = "1.2.6", idBased = true });
		recv<LoginAns>(sock, ProtocolNumber.LoginAns);
		send(sock, ProtocolNumber.EnterRoomReq, new EnterRoomReq { fastEnter = true, type = RoomType.BossRaid, maxUser = 4, mapLevelIndex = 902,
			player = new CharacterTotalInfo { simpleInfo = new CharacterSimpleInfo { name = name, objectType = 1, level = 3, udid = name },
				instanceInfo = new CharacterInstanceInfo() } });
		Assert.Equal(EnterRoomAns.Error.E_OK, recv<EnterRoomAns>(sock, ProtocolNumber.EnterRoomAns).errorCode);
		return sock;
	}

	private static BossRaidRecord myRecord()
	{
		return BossRaidContext.Instance.GetPlayerRecords()[Network.Instance._roomContext.objectId_];
	}

	[Fact]
	public void BossRaidShowsTheRaidThenThePointsAndTheTimeoutThenTheRankingRewardPaidOnce()
	{
		// With 2 seconds, the raid times out soon after the single hit.
		_server.BossRaidSeconds = 2;
		string screen = bossRaidMenu();
		Assert.Contains("_textChannel1  SpriteText  \"Stage 902 (Lv.1-30)  Players 0  Boss 1/3\"", screen);
		Assert.Contains("_textChannel2  SpriteText  \"Stage 903 (Lv.31-99)  Players 0  Boss 1/3\"", screen);
		Assert.Contains("_textRestKey  SpriteText  \"Raid Keys x 3\"", screen);
		Assert.Contains("_rankingReward1  SpriteText  \"1  ", screen);
		Assert.Contains("_textMyRank  SpriteText  \"My Rank: Unranked  \"", waitFor("Unranked"));

		// a room of stage 902 (a key goes); the hits on the boss are my points
		TorchPCLocalController pc = startRaid();
		Assert.Equal(902u, JDConfig.Instance._levelIndex);
		Assert.Equal(2u, BossRaidContext.Instance.GetBossRaidInfo().restKey);
		Assert.Equal(Network.Instance._roomContext.objectId_, pc.GetObjectId());
		TorchMobAIController target = boss();
		hit(pc, target, 120);
		RunUntil(() => 120u == myRecord().point);

		// the time is up: back to the boss raid menu, where the last ranking's reward waits
		waitFor("\"Time Over\"");
		screen = waitFor("_textDesc  SpriteText  \"You ranked #1 last season.\\nHere is your reward.\"");
		Assert.Contains("_btnImgIcon  UIButton  \"", screen);
		uint gem = JDGameData.Gem;
		run("tap _btnOK");
		// The rank-1 reward shown here is 30 gem.
		RunUntil(() => gem + 30 == JDGameData.Gem);
		Assert.Contains("My Rank: 1 (120)", waitFor("My Rank: 1"));

		// a second claim: refused by name
		GameObject dialog = (GameObject)Object.Instantiate(Resources.Load("Dialog_BossRaidRankingReward"));
		// This shows the same rank-1 reward again, so the second claim is the one the server
		// refuses.
		dialog.GetComponent<BossRaidRankingRewardDialog>().Show(BossRaidMenuController.RANK_TABLE, 1, TorchItemDef.ItemType.Gem, 30);
		run("tap _btnOK");
		waitFor("_textMessage  SpriteText  \"You have already received this reward.\"");
		Assert.Equal(gem + 30, JDGameData.Gem);
	}

	[Fact]
	public void ARoomTakesAKeyOfTheCharactersChannelAndIsRefusedByNameWithoutOne()
	{
		// a level 40 character: the channel of stage 903
		bossRaidMenu(40);
		// Each room takes one of the 3 keys, so the first room leaves 2. The loop leaves the room
		// after 2 and after 1, and breaks while still in the room at 0.
		for (uint keys = 2; ; --keys) {
			BossRaidMenuController.Instance.OnBtnStart();
			RunUntil(() => 0 != Network.Instance._roomContext.roomNo_);
			Assert.Equal(903u, JDConfig.Instance._levelIndex);
			Assert.Equal(keys, BossRaidContext.Instance.GetBossRaidInfo().restKey);
			if (0 == keys)
				break;
			Network.Instance.SendLeaveRoom();
		}
		// This leaves the last room, so the next start has no key and no room to keep.
		Network.Instance.SendLeaveRoom();
		BossRaidMenuController.Instance.OnBtnStart();
		waitFor("_textMessage  SpriteText  \"You need a boss raid key.\"");
		Assert.Equal(0u, Network.Instance._roomContext.roomNo_);
	}

	[Fact]
	public void ARankingRewardNotEarnedIsRefusedByName()
	{
		bossRaidMenu();
		GameObject dialog = (GameObject)Object.Instantiate(Resources.Load("Dialog_BossRaidRankingReward"));
		dialog.GetComponent<BossRaidRankingRewardDialog>().Show(BossRaidMenuController.RANK_TABLE, 1, TorchItemDef.ItemType.Gem, 30);
		Assert.Contains("_btnImgIcon  UIButton  \"", run("screen"));
		uint gem = JDGameData.Gem;
		run("tap _btnOK");
		waitFor("_textMessage  SpriteText  \"There is no reward to receive.\"");
		Assert.Equal(gem, JDGameData.Gem);
	}

	[Fact]
	public void ARankingRewardOfAnItemThatDoesNotStackGoesToTheInventory()
	{
		bossRaidMenu();
		TorchPCLocalController pc = startRaid();
		// the boss down: my points go to the ranking, whose reward the server pays
		hit(pc, boss(), 600);
		waitFor("_textMyReward");
		GameObject dialog = (GameObject)Object.Instantiate(Resources.Load("Dialog_BossRaidRankingReward"));
		dialog.GetComponent<BossRaidRankingRewardDialog>().Show(BossRaidMenuController.RANK_TABLE, 1, TorchItemDef.ItemType.HandAxe, 1);
		// The dialog's OK handler is called directly, since this dialog is not tapped.
		dialog.SendMessage("OnBtnOK");
		RunUntil(() => JDGameData.GetSelectedCharData().items.Any(i => (uint)TorchItemDef.ItemType.HandAxe == i.itemType));
	}

	[Fact]
	public void TheBossKillsThePCWhoResurrectsForGemUntilTheServerRefusesThenLeaves()
	{
		_server.BossAttackSeconds = 0.1;
		bossRaidMenu();
		TorchPCLocalController pc = startRaid();
		boss();

		// the server's 30 gem: six resurrects of 5, then refused
		for (uint gem = GameServer.Server.StartGem; gem >= BossRaidCommonMenuController.RESURRECT_PRICE_GEM; gem -= BossRaidCommonMenuController.RESURRECT_PRICE_GEM) {
			RunUntil(() => pc.IsDeadReserved());
			Assert.Contains("_textResurrect  SpriteText  \"Resurrect for 5 Gems?\"", run("screen"));
			run("tap _btnResurrect");
			RunUntil(() => !pc.IsDeadReserved());
			Assert.Equal(gem - BossRaidCommonMenuController.RESURRECT_PRICE_GEM, JDGameData.Gem);
			// Paying closes the resurrect menu, so it shows again only at the next death.
			Assert.DoesNotContain("_btnResurrect", run("screen"));
		}
		RunUntil(() => pc.IsDeadReserved());
		run("tap _btnResurrect");
		string screen = waitFor("_textMessage  SpriteText  \"Not enough Gems.\"");
		// A refused resurrect leaves the PC dead, with only the leave button to go on.
		Assert.True(pc.IsDeadReserved());
		Assert.Contains("_btnGiveUp  UIButton  \"Leave Raid\"", screen);

		// the shop server out of reach: the request failed, then the resurrect menu again
		run("tap _btnOK");
		// With the shop client shut down, the resurrect request can't reach the shop server and
		// has to fail.
		ShopClient.Instance.Uninit();
		screen = run("tap _btnResurrect", "screen");
		Assert.Contains("_textMessage  SpriteText  \"The request failed.\\nPlease try again later.\"", screen);
		Assert.DoesNotContain("_btnResurrect", screen);
		Assert.Contains("_textResurrect  SpriteText  \"Resurrect for 5 Gems?\"", run("tap _btnOK", "screen"));

		run("tap _btnGiveUp");
		waitFor("_textRestKey  SpriteText  \"Raid Keys x 2\"");
	}

	[Fact]
	public void TheBossDownEndsTheRaidWithTheResultAddingTheRewardsLessTheResurrectPenalty()
	{
		bossRaidMenu();
		TorchPCLocalController pc = startRaid();
		TorchMobAIController target = boss();

		// a resurrect in the raid: a tenth of the reward goes
		pc.Kill(null, pc.transform.position);
		run("tap _btnResurrect");
		RunUntil(() => !pc.IsDeadReserved());

		// the boss's 500 HP: 300, then the 200 left
		uint gold = JDGameData.Gold, bp = JDGameData.BP, exp = JDGameData.GetSelectedCharData().exp;
		hit(pc, target, 300);
		RunUntil(() => 300u == myRecord().point);
		// Only 200 HP is left, so this 300 hit counts as 200: 300 + 200 gives the 500 points in
		// the records.
		hit(pc, target, 300);
		// With the 10% penalty, 450 gold is a full 500 less a tenth, 45 BP is 50 less 5, and 90
		// EXP is 100 less 10.
		string screen = waitFor("_textMyReward  SpriteText  \"BP +45  EXP +90  Gold +450  (Penalty 10%)\"");
		Assert.True(target.IsDeadReserved());
		Assert.Contains("_textRecords  SpriteText  \"1. raider  500\\n2. Grunt  0\"", screen);
		Assert.Equal(new uint[] { gold + 450, bp + 45, exp + 90 }, new uint[] { JDGameData.Gold, JDGameData.BP, JDGameData.GetSelectedCharData().exp });

		// OK: the boss raid menu, the channel's next boss up
		run("tap _btnOK");
		waitFor("_textChannel1  SpriteText  \"Stage 902 (Lv.1-30)  Players 0  Boss 2/3\"");
	}

	[Fact]
	public void AnotherPlayersRecordComesWithHimHisPointsWithHisHitsAndGoesWithHim()
	{
		bossRaidMenu();
		TorchPCLocalController pc = startRaid();
		TorchMobAIController target = boss();
		SEPNetClient other = otherPlayer("second");
		// the server's raider (the lone raider's other team) came with the room; he comes after
		RunUntil(() => 3 == BossRaidContext.Instance.GetPlayerRecords().Count);
		uint otherId = Network.Instance._roomContext.players_.Single(p => "second" == p.simpleInfo.name).instanceInfo.objectId;

		// his hit on the boss, then mine: the pause menu ranks us
		send(other, ProtocolNumber.HitReq, new HitReq { objectId = otherId, attackPos = new Vector(), targets = { new HitReq.TargetInfo { objectId = target.GetObjectId(), damage = 80, pos = new Vector() } } });
		RunUntil(() => 80u == BossRaidContext.Instance.GetPlayerRecords()[otherId].point);
		hit(pc, target, 50);
		RunUntil(() => 50u == myRecord().point);
		run("tap _btnPause");
		Assert.Contains("_textRecords  SpriteText  \"1. second  80\\n2. raider  50\\n3. Grunt  0\"", run("screen"));
		run("tap _btnResume");
		Assert.DoesNotContain("_textRecords", run("screen"));

		// he goes: his record too
		other.Close();
		// His record goes only when his connection closes, with no leave request sent.
		RunUntil(() => !BossRaidContext.Instance.GetPlayerRecords().ContainsKey(otherId));
	}
}

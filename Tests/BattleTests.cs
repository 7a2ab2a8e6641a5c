using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using obritia.Game;
using StandIn;
using UnityEngine;
using Xunit;
using ProtocolNumber = obritia.MessageId.MessageId;

// J13 (the fight): in the game scene the player loads, the local PC's melee combo, projectile and ground
// skills against the stage's monsters, the time and dead triggers and the game result; a death match's
// notices, kills and points from the server; then the damage and hit-state rules they rest on.
[Collection("Engine")]
public class BattleTests : PlayerSession
{
	private static readonly MessageSerializer Serializer = new MessageSerializer();

	public BattleTests()
	{
		// Network play is off so the stage runs wholly local, with no server to answer hits. Level
		// 1 is the stage every single-player test expects.
		JDConfig.Instance._roomType = RoomType.Normal;
		JDConfig.Instance._levelIndex = 1;
		JDConfig.Instance._isNetworkPlay = false;
		boot("en");
	}

	public override void Dispose()
	{
		// The tests share one engine, so the config goes back to its defaults and the network
		// singleton is closed before the next test boots.
		JDConfig.Instance._roomType = RoomType.Normal;
		JDConfig.Instance._levelIndex = 0;
		JDConfig.Instance._isNetworkPlay = false;
		obritia.Game.Network.Instance.GracefulClose();
		base.Dispose();
	}

	// the stage (level 1 of the level scene), no critical hits; the monsters stand still unless told to look around
	private TorchPCLocalController enterStage(bool monstersLook = false)
	{
		run("scene " + MenuManager.GAME_SCENE);
		Engine.Frame();		// the level's first trigger spawns the goblin
		TorchPCLocalController pc = opened<TorchPCLocalController>();
		// With no critical hits, every damage number the tests assert comes out the same on each
		// run.
		pc._criticalProb = 0f;
		if (!monstersLook)
			mob("Goblin")._sightRange = 0f;
		Engine.Frame();
		return pc;
	}

	private static TorchMobAIController mob(string name)
	{
		return GameObject.Find(name).GetComponent<TorchMobAIController>();
	}

	// the orc, come early: its spawn area (the level's second trigger) shown, the orc put where it would stand still
	private static TorchMobAIController orc(Vector3 position)
	{
		// GameObject.Find sees only active objects, so the inactive spawn area is looked up among
		// all live objects. Its parent "1" is what tells the second trigger's area from others of
		// the same name.
		Engine.LiveObjects().First(o => o.name == "SpawnArea_0_1" && o.transform.parent.name == "1").SetActiveRecursively(true);
		TorchMobAIController orc = GameObject.Find("Orc").GetComponent<TorchMobAIController>();
		orc._sightRange = 0f;
		orc.transform.position = position;
		return orc;
	}

	private static int hp(TorchCharacterController c)
	{
		// Rounds up, so a monster left with 0.4 HP still shows 1 and only reads 0 once its HP is
		// at or below 0.
		return Mathf.CeilToInt(c._currHP);
	}

	// its HP each time it changes, over that much time
	private static int[] hpSteps(TorchCharacterController c, float seconds)
	{
		System.Collections.Generic.List<int> steps = new System.Collections.Generic.List<int>();
		// Only changes are recorded, so the array length is the number of hits, not the number of
		// frames.
		for (float t = 0f; t < seconds; t += Engine.FixedDeltaTime) {
			int before = hp(c);
			Engine.Frame();
			if (hp(c) != before)
				steps.Add(hp(c));
		}
		return steps.ToArray();
	}

	[Fact]
	public void ComboHitsTheGoblinPushesItBackAndKillsItAndTheOrcComes()
	{
		enterStage();
		TorchMobAIController goblin = mob("Goblin");
		uint goblinId = goblin.GetObjectId();
		float startZ = goblin.transform.position.z;

		// 50 attack, 100 %: (50 - 2 defense) x 0.9 (10 % resistance) = 43
		run("tap _btnAttack", "tap _btnAttack");
		Engine.Run(0.25f);
		Assert.Equal(TorchCharacterController.eCharState.e_Hit_Standing, goblin.GetCharState());
		string screen = run("screen");
		Assert.Contains("_mobHP  UIButton  \"Goblin 57/100\"", screen);
		Assert.Contains("_hitDamage  SpriteText  \"43\"", screen);
		Engine.Run(0.25f);
		Assert.True(goblin.transform.position.z > startZ + 0.4f, "pushed back");

		// the second press went on to the next combo
		Engine.Run(0.5f);
		// 57 - 43 = 14.
		Assert.Contains("_mobHP  UIButton  \"Goblin 14/100\"", run("screen"));

		// it comes back at the PC; the next combo kills it, and it leaves the stage
		goblin._sightRange = 6f;
		// Capped at 10 taps so a combo that keeps missing fails the test instead of looping
		// forever.
		for (int i = 0; i < 10 && hp(goblin) > 0; i++) {
			run("tap _btnAttack");
			Engine.Run(1f);
		}
		Assert.Equal(TorchCharacterController.eCharState.e_Dead, goblin.GetCharState());
		Assert.Contains("_mobHP  UIButton  \"Goblin 0/100\"", run("screen"));
		// The object manager drops the goblin as soon as it dies. Its GameObject stays for about 2
		// more seconds.
		Assert.Null(ObjectManager.Instance.FindObject(goblinId));
		Engine.Run(2.1f);
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
		// see.
		Assert.True(goblin == null);

		// its death cleared the first trigger: the second one brought the orc
		Assert.NotNull(GameObject.Find("Orc"));
	}

	[Fact]
	public void FireballFliesHitsBurnsAndItsBurstReachesTheOrc()
	{
		enterStage();
		TorchMobAIController goblin = mob("Goblin");
		TorchMobAIController orc = BattleTests.orc(new Vector3(1.5f, 0f, 3.5f));

		run("tap _btnSkill1");
		Engine.Run(0.35f);
		Assert.NotNull(GameObject.Find("FX_Fireball(Clone)"));
		Engine.Run(0.25f);
		// 120 % of 50: (60 - 2) x 0.9 = 52; the burst around it: (60 - 5) x 0.8 = 44
		Assert.Equal(48, hp(goblin));
		Engine.Run(0.5f);
		Assert.Equal(256, hp(orc));

		// then it burns: 5 a tick, past defense and resistance
		int burning = hp(goblin);
		int[] burns = hpSteps(goblin, 2.5f);
		Assert.True(burns.Length >= 2);
		// Each change must be exactly 5 lower than the last: burning - 5, burning - 10, and so on.
		Assert.Equal(Enumerable.Range(1, burns.Length).Select(i => burning - 5 * i), burns);
		Assert.Null(GameObject.Find("FX_Fireball(Clone)"));
	}

	[Fact]
	public void TheFireballsBurstPassesOverAColliderWithoutACharacterAndReachesTheOrcComingIn()
	{
		enterStage();
		GameObject shield = new GameObject("Shield");	// the goblin's, on its layer, with no controller of its own
		shield.layer = TorchCharacterController.charMobLayer;
		shield.AddComponent<BoxCollider>();
		shield.transform.parent = mob("Goblin").transform;
		shield.transform.localPosition = Vector3.up;
		TorchMobAIController orc = BattleTests.orc(new Vector3(1.5f, 0f, 9f));

		run("tap _btnSkill1");
		// At z = 9 the orc is outside the burst, so its HP proves the burst did not reach that
		// far.
		Engine.Run(1f);		// burst, out of the orc's reach
		Assert.Equal(300, hp(orc));
		orc.transform.position = new Vector3(1.5f, 0f, 3.5f);
		Engine.Run(0.2f);
		Assert.Equal(256, hp(orc));
	}

	// the selected character: a level 7 sorceress who learned these skills (level 1; equipped: the first of a group)
	private static void mage(params uint[] skills)
	{
		JDSaveData_v1.PerCharData sorceress = new JDSaveData_v1.PerCharData { charNo = 1, classType = 3, name = "Mage", level = 7 };
		foreach (uint skill in skills)
			sorceress.skills.Add(new JDSaveData_v1.PerSkillInfo { skillIndex = skill, skillLevel = 1, equiped = skill == skills[0] });
		PridaRix.JDGameData.GetSaveData().chars.Add(sorceress);
		PridaRix.JDGameData.GetSaveData().curCharNo = 1;
	}

	[Fact]
	public void ASlotHoldsTheSkillOfItsGroupTheCharacterEquippedOrLearned()
	{
		mage(6, 1, 3);		// group 1: Blaze (6) equipped over the fireball; group 3: the trap; group 2 not learned
		enterStage();

		run("tap _btnSkill2");
		Engine.Run(0.5f);
		// Slot 2's group was not learned, so tapping it casts nothing.
		Assert.Null(GameObject.Find("FX_FirePillar(Clone)"));
		// Blaze: 180 % of 50 + 6 levels x 2, (112 - 2) x 0.9 = 99
		run("tap _btnSkill1");
		Engine.Run(0.6f);
		// 100 - 99 = 1.
		Assert.Equal(1, hp(mob("Goblin")));
	}

	[Fact]
	public void WallTrapAndPoisonPoolHurtTheOrcOverTime()
	{
		mage(2, 3, 4);
		enterStage();
		UnityEngine.Object.Destroy(GameObject.Find("Goblin"));
		UnityEngine.Object.Destroy(GameObject.Find("Barrel"));
		TorchMobAIController orc = BattleTests.orc(new Vector3(2f, 0f, 5f));
		// Unity destroys objects at the end of the frame, so this frame clears the goblin and
		// barrel before any skill looks for a target.
		Engine.Frame();

		// the wall of fire pillars toward it: a pillar burns it again and again
		run("tap _btnSkill2");
		int[] wall = hpSteps(orc, 3f);
		Assert.True(GameObject.Find("FX_FirePillar(Clone)") == null);
		Assert.True(wall.Length >= 2, "the wall hits " + wall.Length + " times");

		// the trap at it: 60 % of 62, (37 - 5) x 0.8 = 26 every 0.8 s after half a second
		orc._currHP = 300f;
		int before = hp(orc);
		run("tap _btnSkill3");
		int[] trap = hpSteps(orc, 2.8f);
		// Hits at 0.5, 1.3 and 2.1 s. The next, at 2.9 s, falls outside the 2.8 s window.
		Assert.Equal(new[] { before - 26, before - 52, before - 78 }, trap);

		// the poison pool at the PC's feet: the orc comes into it, is hit once, (50 - 5) x 0.8 = 36, and poisoned 4 a tick
		orc._sightRange = 10f;
		orc._currHP = 300f;
		before = hp(orc);
		run("tap _btnSkill4");
		int[] poison = hpSteps(orc, 4f);
		// The first change is the pool's single hit. A 4-point poison tick must follow it.
		Assert.Equal(before - 36, poison[0]);
		Assert.Contains(poison[0] - 4, poison);
	}

	// the selected character: a level 7 archer who learned these skills (level 1)
	private static void archer(params uint[] skills)
	{
		JDSaveData_v1.PerCharData archer = new JDSaveData_v1.PerCharData { charNo = 1, classType = 1, name = "Hana", level = 7 };
		foreach (uint skill in skills)
			archer.skills.Add(new JDSaveData_v1.PerSkillInfo { skillIndex = skill, skillLevel = 1 });
		PridaRix.JDGameData.GetSaveData().chars.Add(archer);
		PridaRix.JDGameData.GetSaveData().curCharNo = 1;
	}

	[Fact]
	public void TheArchersAttackShootsAnArrowAtTheGoblin()
	{
		archer();
		enterStage();

		run("tap _btnAttack");
		Engine.Run(0.25f);
		Assert.NotNull(GameObject.Find("FX_Arrow(Clone)"));
		Engine.Run(0.5f);
		Assert.Equal(46, hp(mob("Goblin")));	// (62 - 2) x 0.9: a level 7 archer's attack (the level rule)
	}

	[Fact]
	public void ALongHitBoxTellsOnlyOfWhatItTouches()
	{
		enterStage();
		Collider goblin = mob("Goblin").collider;
		GameObject hitBox = new GameObject("LongHitBox");
		hitBox.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 6f);
		System.Collections.Generic.List<Collider> told = new System.Collections.Generic.List<Collider>();
		hitBox.AddComponent<TriggerDetector>().EvtCollisionTrigger += other => told.Add(other);

		// The box is 0.2 wide, so 1.5 to the side leaves it clear of the goblin's collider.
		hitBox.transform.position = goblin.transform.position + new Vector3(1.5f, 1f, 0f);	// a metre off its side
		Engine.Frame();
		Assert.DoesNotContain(goblin, told);
		hitBox.transform.position = goblin.transform.position + new Vector3(0.3f, 1f, 0f);
		Engine.Frame();
		Assert.Contains(goblin, told);
	}

	[Fact]
	public void TheArchersSlotsTwoToFourEachDoTheirSkill()
	{
		archer(2, 3, 4);
		TorchPCLocalController pc = enterStage();
		UnityEngine.Object.Destroy(GameObject.Find("Goblin"));
		UnityEngine.Object.Destroy(GameObject.Find("Barrel"));
		TorchMobAIController orc = BattleTests.orc(new Vector3(2f, 0f, 5f));
		Engine.Frame();

		// the arrow rain's traps, the frost arrow, the heavy shot
		int[] hurt = new int[3];
		for (int slot = 2; slot <= 4; slot++) {
			// HP and mana are reset for each slot, so each skill is measured on its own and no
			// cast fails for lack of mana.
			orc._currHP = 300f;
			pc._currMana = 100f;
			run("tap _btnSkill" + slot);
			Engine.Run(2f);
			hurt[slot - 2] = 300 - hp(orc);
		}
		Assert.All(hurt, h => Assert.True(h > 0, "hurt " + string.Join(",", hurt)));
	}

	[Fact]
	public void OrcsDeathClearsTheStageAndTheResultShows()
	{
		TorchPCLocalController pc = enterStage();
		UnityEngine.Object.Destroy(GameObject.Find("Goblin"));
		TorchMobAIController orc = BattleTests.orc(new Vector3(1f, 0f, 1.5f));
		// One combo hit, (50 - 5) x 0.8 = 36, is more than 30, so a single tap kills the orc.
		orc._currHP = 30f;
		Engine.Frame();

		run("tap _btnAttack");
		Engine.Run(0.3f);
		Assert.Contains("_stageClear  UIButton", run("screen"));
		Engine.Run(3.2f);

		string screen = run("screen");
		Assert.Contains("_textTitle  SpriteText  \"Win\"", screen);
		Assert.Contains("_textScore  SpriteText  \"Score 30\"", screen);
		Assert.DoesNotContain("_btnTimer", screen);
		Assert.True(pc._gameResult.isGameEnd);
	}

	[Fact]
	public void TimeLimitRunsOutAndTheStageFails()
	{
		enterStage();
		Engine.Run(29.5f);
		// 29.5 s in with 0:30 left: the stage's limit is one minute.
		Assert.Contains("_btnTimer  UIButton  \"Time Left 0:30\"", run("screen"));

		// At 60.5 s the time is up, but the result screen follows only after the failure notice.
		Engine.Run(31f);
		Assert.DoesNotContain("_textTitle", run("screen"));
		Engine.Run(2f);
		Assert.Contains("_notice  SpriteText  \"Stage Failed. Returning in 1 sec.\"", run("screen"));
		Engine.Run(1.5f);
		string screen = run("screen");
		Assert.Contains("_textTitle  SpriteText  \"Failed\"", screen);
		Assert.Contains("_textTime  SpriteText  \"Time 1:00\"", screen);
		Assert.DoesNotContain("_btnAttack", screen);
		Assert.DoesNotContain("_btnTimer", screen);
	}

	//---------------------------------
	// the death match: the test is the server

	private static void send(SEPNetClient sock, ProtocolNumber id, object msg)
	{
		MemoryStream s = new MemoryStream();
		Serializer.Serialize(s, msg);
		// GetBuffer returns the whole backing array, which can be longer than what was written, so
		// only Length bytes are sent. The ushort cast limits a message to 65535 bytes.
		sock.SendPacket((ushort)id, 0, s.GetBuffer(), (ushort)s.Length);
	}

	private static T recv<T>(SEPNetClient sock, ProtocolNumber expected) where T : class
	{
		ushort type = 0;
		MemoryStream s = null;
		// RecvPacket returns null until a whole packet has arrived, so the engine keeps running
		// until one does.
		RunUntil(() => (s = sock.RecvPacket(ref type)) != null);
		Assert.Equal(expected, (ProtocolNumber)type);
		return (T)Serializer.Deserialize(s, null, typeof(T));
	}

	private static CharacterTotalInfo player(uint usn, uint objectId, string name, uint classType, bool redTeam)
	{
		return new CharacterTotalInfo {
			simpleInfo = new CharacterSimpleInfo { usn = usn, name = name, objectType = classType, level = 10, langId = obritia.Shop.Lang.en },
			instanceInfo = new CharacterInstanceInfo { objectId = objectId, curHp = 300, curMp = 100,
				move = new MoveCommand { curPos = new Vector { x = (int)objectId * 200 }, destPos = new Vector() } },
			redTeam = redTeam };
	}

	private static DeathMatchInfoNoti.PerUserInfo user(uint objectId, uint point, uint kills)
	{
		return new DeathMatchInfoNoti.PerUserInfo { objectId = objectId, point = point, killCount = kills, curStreakCount = kills };
	}

	[Fact]
	public void DeathMatchNoticesKillsAndPointsReachTheBoardAndTheLeaderboard()
	{
		// Port 0 lets the OS pick a free port, which is then read back for the client.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		obritia.Game.Network net = obritia.Game.Network.Instance;
		Assert.True(net.AsyncConnectLoginServer("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port));
		// The connect is asynchronous, so the accept can wait here for it.
		SEPNetClient server = new SEPNetClient(listener.AcceptSocket());
		RunUntil(() => net.GetSocket().IsConnected());

		// the room: me (blue) and a rival (red), the juggernaut mode in the death match arena
		JDConfig.Instance._roomType = RoomType.DeathMatch_Juggernaut;
		JDConfig.Instance._levelIndex = 301;
		JDConfig.Instance._isNetworkPlay = true;
		Assert.True(net.SendEnterRoomReq(0, false, RoomType.DeathMatch_Juggernaut, 4, 5, 20, false, 1, false));
		// The request is only drained and its type checked. The test answers with its own room.
		recv<EnterRoomReq>(server, ProtocolNumber.EnterRoomReq);
		EnterRoomAns ans = new EnterRoomAns { roomNo = 1, hostObjectId = 7, type = RoomType.DeathMatch_Juggernaut };
		ans.players.Add(player(0, 7, "Me", 3, false));
		ans.players.Add(player(99, 8, "Rival", 2, true));
		send(server, ProtocolNumber.EnterRoomAns, ans);
		// The room is entered once the client has taken its own object id, 7, from the answer.
		RunUntil(() => net._roomContext.objectId_ == 7);

		// the stage: the rival comes in as another player; the server hears the scene is loaded and starts
		run("scene " + MenuManager.GAME_SCENE);
		opened<TorchPCLocalController>()._criticalProb = 0f;
		Assert.Equal(7u, recv<LoadSceneCompleteReq>(server, ProtocolNumber.LoadSceneCompleteReq).objectId);
		TorchPCSimulatedController rival = GameObject.Find("PC_Rival").GetComponent<TorchPCSimulatedController>();
		// Class type 2 in the room answer makes the rival a berserker.
		Assert.Equal(TorchRaceContext.eRaceID.e_Berserker, rival.GetObjectType());

		DeathMatchInfoNoti start = new DeathMatchInfoNoti { restTime = 300f, goalPoint = 20,
			redTeam = new DeathMatchInfoNoti.PerTeamInfo(), blueTeam = new DeathMatchInfoNoti.PerTeamInfo(), juggernautInfo = new JuggernautChangeNoti() };
		start.redTeam.userInfos.Add(user(8, 0, 0));
		start.blueTeam.userInfos.Add(user(7, 0, 0));
		send(server, ProtocolNumber.DeathMatchInfoNoti, start);
		// Waits until the start notice has been applied before the board is read.
		RunUntil(() => !DeathMatchContext.Instance.IsGameEnded());
		Assert.Contains("_textJuggernautGoalScore  SpriteText  \"20\"", run("screen"));

		// my hit goes to the server, which answers the damage and the kill
		run("tap _btnAttack");
		Engine.Run(0.3f);
		HitReq hit = recv<HitReq>(server, ProtocolNumber.HitReq);
		// In network play the raw 50 is sent with no defense taken off. The server decides the
		// damage.
		Assert.Equal(new object[] { 7u, 0u, 8u, 50 }, new object[] { hit.objectId, hit.skillIndex, hit.targets.Single().objectId, hit.targets.Single().damage });

		DamageNoti damage = new DamageNoti { objectId = 7, attackPos = new Vector(), skillIndex = 0, comboIndex = 0, hitDetectIndex = 0 };
		// A delta of -300 is the rival's whole HP, and dead is set along with it.
		damage.targets.Add(new DamageNoti.TargetInfo { objectId = 8, hpDelta = -300, dead = true, pos = new Vector { z = 200 }, resultPos = new Vector { z = 200 } });
		send(server, ProtocolNumber.DamageNoti, damage);
		DeathMatchKillNoti kill = new DeathMatchKillNoti { restTime = 290f, blueTeamPoint = 3, redTeamPoint = 0, redTeamAttack = false,
			attacker = user(7, 3, 1), victim = user(8, 0, 0), pointTable = new DeathMatchKillPointTable(), juggernaut = new JuggernautChangeNoti() };
		send(server, ProtocolNumber.DeathMatchKillNoti, kill);
		RunUntil(() => DeathMatchContext.Instance.BlueScore == 3);

		Assert.Equal(TorchCharacterController.eCharState.e_Dead, rival.GetCharState());
		string screen = run("screen");
		Assert.Contains("actor  SpriteText  \"[#00FF00]Me\"", screen);
		Assert.Contains("act  SpriteText  \"killed\"", screen);
		Assert.Contains("target  SpriteText  \"[#FF0000]Rival\"", screen);
		Assert.Contains("_gainedPoint  SpriteText  \"+3\"", screen);
		Assert.Contains("_imgRanker0  UIButton  \"Me [3]\"", screen);
		Assert.Contains("_imgRanker1  UIButton  \"Rival [0]\"", screen);
		Engine.Run(1.5f);
		Assert.Contains("_myScoreText  SpriteText  \"My Score 3\"", run("screen"));

		// the end: the result comes after a while, my place and score (the juggernaut mode has no team win)
		send(server, ProtocolNumber.DeathMatchEndNoti, new DeathMatchEndNoti { endType = DeathMatchEndNoti.EndType.E_POINT, winner = DeathMatchEndNoti.Winner.E_BLUE, blueBp = 30 });
		RunUntil(() => DeathMatchContext.Instance.IsGameEnded());
		Engine.Run(5.2f);
		screen = run("screen");
		Assert.Contains("_textResult  SpriteText  \"My Rank: 1\"", screen);
		Assert.Contains("_textRedScore  SpriteText  \"My Score 3\"", screen);
		Assert.Contains("_textBP  SpriteText  \"BP +30\"", screen);

		server.Close();
		listener.Stop();
	}

	//---------------------------------
	// the rules

	// a hit of that damage on the goblin, as the PC's
	private static int takeHit(TorchPCLocalController pc, TorchMobAIController target, uint skillIndex, int damage, bool critical, TorchCharacterController.HitStatusAttr attr)
	{
		int before = hp(target);
		// The call must accept the hit. It still returns true even when no damage results.
		Assert.True(target.ProcessHit_Local(pc.transform, skillIndex, 0, 0, damage, attr, false, critical, pc.transform.position, 0f));
		return before - hp(target);
	}

	[Theory]
	[InlineData(50, false, 0f, 0f, false, 50)]
	[InlineData(50, true, 0f, 0f, false, 100)]		// a critical doubles it
	[InlineData(50, false, 10f, 0f, false, 40)]		// the defense comes off
	[InlineData(50, false, 10f, 0.5f, false, 20)]	// the resistance takes its part of the rest
	[InlineData(5, false, 10f, 0.5f, false, 1)]		// at least 1
	[InlineData(5, true, 10f, 0.5f, true, 5)]		// an elemental tick goes around both
	public void DamageIsTheHitLessDefenseAndResistance(int damage, bool critical, float defense, float resist, bool elementalTick, int taken)
	{
		TorchPCLocalController pc = enterStage();
		TorchMobAIController goblin = mob("Goblin");
		goblin._defense = defense;
		goblin._damageResist = resist;
		TorchCharacterController.HitStatusAttr attr = TorchPlayer.PrefabTable.Hit(false, false, 0f);
		if (elementalTick) {
			attr._elementalType = TorchCharacterController.ElementalType.Elemental_Poison;
			attr._isStartElemental = false;
			attr._elementalContext._elementalDuration = 3f;
		}
		Assert.Equal(taken, takeHit(pc, goblin, 0, damage, critical, attr));
	}

	[Fact]
	public void AHitShowsItsOneEffectAndOneWithoutAttributesHurtsNothing()
	{
		TorchPCLocalController pc = enterStage();
		TorchMobAIController goblin = mob("Goblin");
		goblin._hitEffects = new[] { new GameObject("HitEffect1").transform, new GameObject("HitEffect2").transform };
		foreach (Transform effect in goblin._hitEffects)
			effect.gameObject.SetActiveRecursively(false);
		TorchCharacterController.HitStatusAttr attr = TorchPlayer.PrefabTable.Hit(false, false, 0f);
		// -1 means no second effect, so only the first one may turn on.
		attr.idxEffect2 = -1;		// no second effect

		Assert.Equal(43, takeHit(pc, goblin, 0, 50, false, attr));
		Engine.Frame();
		Assert.True(goblin._hitEffects[0].gameObject.activeSelf);
		Assert.False(goblin._hitEffects[1].gameObject.activeSelf);

		// A hit with no attributes is still taken but does no damage.
		Assert.Equal(0, takeHit(pc, goblin, 0, 50, false, null));
	}

	[Fact]
	public void LearnedSkillLevelRaisesTheDamageRate()
	{
		JDSaveData_v1.PerCharData sorceress = new JDSaveData_v1.PerCharData { charNo = 1, classType = 3, name = "Mage", level = 5 };
		sorceress.skills.Add(new JDSaveData_v1.PerSkillInfo { skillIndex = 1, skillLevel = 2 });
		PridaRix.JDGameData.GetSaveData().chars.Add(sorceress);
		PridaRix.JDGameData.GetSaveData().curCharNo = 1;

		TorchPCLocalController pc = enterStage();
		// The PC takes the selected character's name as its owner id.
		Assert.Equal("Mage", pc._OwnerNetId);
		// level 2: 140 % of 50 + 4 levels x 2 = 81, (81 - 2) x 0.9 = 71 (level 1 would be 61)
		run("tap _btnSkill1");
		Engine.Run(0.6f);
		// 100 - 71 = 29.
		Assert.Equal(29, hp(mob("Goblin")));
	}

	[Theory]
	[InlineData("stand", 0, 0u, TorchCharacterController.eCharState.e_Hit_Standing, true)]
	[InlineData("knockdown", 0, 0u, TorchCharacterController.eCharState.e_Hit_Knockdowned, true)]
	[InlineData("stun", 0, 0u, TorchCharacterController.eCharState.e_Stunned, false)]
	[InlineData("stand", 2, 0u, TorchCharacterController.eCharState.e_Idle, false)]			// its priority 2 holds against the PC's 1
	[InlineData("stand", 2, 1u, TorchCharacterController.eCharState.e_Hit_Standing, true)]	// skill 1's level adds 1: it no longer holds
	[InlineData("force", 2, 0u, TorchCharacterController.eCharState.e_Idle, true)]			// a forced push pushes all the same
	public void HitStateFollowsTheHitUnlessTheResistPriorityHolds(string kind, int priority, uint skillIndex, TorchCharacterController.eCharState state, bool pushed)
	{
		TorchPCLocalController pc = enterStage();
		TorchMobAIController goblin = mob("Goblin");
		goblin._resistPriority = new TorchCharacterController.ResistPriority(priority, priority);
		// A stun gets no push distance, so it must not move the goblin.
		TorchCharacterController.HitStatusAttr attr = TorchPlayer.PrefabTable.Hit(kind != "stun", kind == "knockdown", kind == "stun" ? 0f : 0.5f);
		attr.isStunned = kind == "stun";
		attr.stunDuration = 1f;
		attr.forcePushBack = kind == "force";
		float startZ = goblin.transform.position.z;

		takeHit(pc, goblin, skillIndex, 1, false, attr);
		Engine.Run(0.3f);
		Assert.Equal(state, goblin.GetCharState());
		// A push is counted only when it moves the goblin more than 0.4 along z.
		Assert.Equal(pushed, goblin.transform.position.z > startZ + 0.4f);

		// the hit state ends after its time
		Engine.Run(1.5f);
		Assert.Equal(TorchCharacterController.eCharState.e_Idle, goblin.GetCharState());
	}
}

/*
 * Each test writes a save file through character, boots the game and enters a level scene through
 * enterLevel, which sets the static JDConfig fields the scene reads; it then drives play with run
 * commands and Engine.Run, and checks the screen dump, live objects and the save file reread
 * through saved. Only the first test also starts the server in-process and maps the client's fixed
 * ports onto it. Dispose then puts JDConfig and the network back, because those singletons outlive
 * a test. The Engine collection keeps these tests from running in parallel with the others that
 * share the engine.
 */
using System.Linq;
using obritia.Game;
using obritia.Level;
using obritia.Spawn;
using PridaRix;
using StandIn;
using TorchPlayer;
using UnityEngine;
using Xunit;

// J13 (stage play from the level scene): single play from the main menu (the server stand-in in-process for the
// login) enters the level scene, which reads its level, spawns the PC and the mobs; the fight, the result, the
// gains granted and saved, retry and back to the menu. Then the rules the level scene rests on: the levels and
// their trigger queues, drops and pick up, failing, the time attack and tower ends, network play, equipment.
[Collection("Engine")]
public class StagePlayTests : PlayerSession
{
	/// <summary>
	/// Set only by the main-menu test; Dispose uses null here to know there is no shop client,
	/// network or port map to undo.
	/// </summary>
	private GameServer.Server _server;

	/// <summary>
	/// Runs after every test: the room type, level index and network flags are static config, so
	/// they go back to Normal, level 0 and offline play before base.Dispose, or the next test's
	/// scene would load with this one's settings.
	/// </summary>
	public override void Dispose()
	{
		if (null != _server) {
			// The shop client is uninitialised only when an instance exists.
			if (null != ShopClient.Instance)
				ShopClient.Instance.Uninit();
			obritia.Game.Network.Instance.GracefulClose();
			_server.Stop();
			// The redirects go with the stopped server, so no later client is sent to its ports.
			SEPNetClient.PortMap.Clear();
		}
		JDConfig.Instance._roomType = RoomType.Normal;
		JDConfig.Instance._levelIndex = 0;
		JDConfig.Instance._isNetworkPlay = false;
		// Entering a level offline sets _offlineMode to true (the level scene test asserts it), so
		// it is reset here as well.
		obritia.Game.Network.Instance._offlineMode = false;
		base.Dispose();
	}

	// a save file holding a selected character of that class
	private JDSaveData_v1.PerCharData character(uint classType, params TorchItemDef.ItemType[] equipped)
	{
		// The save file is written under this session's _data, which is where the test's later
		// boot and saved() find it.
		Engine.DataPath = _data;
		// Starts from empty game data, so this character is chars[0], which SelectChar(0) and
		// every chars[0] assertion rely on.
		JDGameData.ResetGameData();
		JDSaveData_v1.PerCharData charData = new JDSaveData_v1.PerCharData { charNo = 1, name = "Hero", classType = classType, level = 1 };
		foreach (TorchItemDef.ItemType item in equipped)
			charData.items.Add(new JDSaveData_v1.PerItemInfo { itemType = (uint)item, stackCount = 1, equiped = true });
		JDGameData.GetSaveData().chars.Add(charData);
		JDGameData.SelectChar(0);
		// The returned character is the object held in the save data, so the caller's later
		// changes reach the file at the next Flush.
		JDGameData.Flush();
		return charData;
	}

	// the level scene of that level and mode, offline, after its first frame (its first triggers have spawned)
	private TorchPCLocalController enterLevel(uint level, RoomType roomType = RoomType.Normal)
	{
		// enterLevel always makes an offline run; the network test sets these fields by hand to
		// get a network one.
		JDConfig.Instance._roomType = roomType;
		JDConfig.Instance._levelIndex = level;
		JDConfig.Instance._isNetworkPlay = false;
		run("scene " + MenuManager.GAME_SCENE);
		Engine.Frame();
		return opened<TorchPCLocalController>();
	}

	private static TorchMobAIController[] mobs(string name)
	{
		// Matches on the exact object name and keeps only active objects, so an inactive object of
		// the same name is never returned.
		return Engine.LiveObjects().Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<TorchMobAIController>()).ToArray();
	}

	private static void kill(TorchCharacterController c)
	{
		// Killed with no attacker at its own position, which is where the drop test expects the
		// dropped item to appear.
		c.Kill(null, c.transform.position);
	}

	// the save data as the file holds it
	private static JDSaveData_v1 saved()
	{
		string id = null;
		// The file is read again, so the result shows what was flushed to disk and not only what
		// is in memory.
		Assert.Equal(JDGameData.GameDataError.e_None, JDGameData.LoadGameData(ref id));
		return JDGameData.GetSaveData();
	}

	private string waitFor(string text)
	{
		string screen = null;
		// Each round waits 0.1 s and then dumps the screen, until the text appears; the last dump
		// is returned.
		RunUntil(() => (screen = run("wait 0.1", "screen")).Contains(text));
		return screen;
	}

	[Fact]
	public void SinglePlayFromTheMainMenuFightsTheStageGrantsAndSavesItsGainsThenRetriesAndGoesBack()
	{
		_server = new GameServer.Server();
		// The ports are read back from the server after Start, and the client's fixed ports 9997
		// and 9995 are mapped onto its login and shop ports.
		_server.Start(0, 0, 0);
		SEPNetClient.PortMap[9997] = (ushort)_server.LoginPort;
		SEPNetClient.PortMap[9995] = (ushort)_server.ShopPort;
		character(3).exp = 80;		// 20 short of level 2
		// The exp was set after character had already written the file, so the file is written
		// again.
		JDGameData.Flush();
		boot("en", null, Program.FIRST_SCENE);
		waitFor("\"Touch the screen\"");
		run("open Dialog_ServerSelect", "tap _rdoAsia", "tap _btnOK", "tap _gameLogo");

		// the stage menu: the first stage open, the rest locked
		string screen = run("tap _singleBtn", "screen");
		Assert.Contains("_btnStage1  UIButton  \"Stage 1\"  NORMAL", screen);
		Assert.Contains("_btnStage2  UIButton  \"Stage 2 (Locked)\"  DISABLED", screen);
		// A locked stage refuses the tap: half a second later the game scene is still not loaded.
		run("tap _btnStage2");
		Engine.Run(0.5f);
		Assert.NotEqual(MenuManager.GAME_SCENE, Application.loadedLevelName);

		// the level scene: level 1's goblin in front of the sorceress
		run("tap _btnStage1");
		Engine.Run(0.5f);
		TorchPCLocalController pc = opened<TorchPCLocalController>();
		// Class 3 from the save plays as the sorceress, and the save's name "Hero" is the PC's
		// owner id.
		Assert.Equal(TorchRaceContext.eRaceID.e_Sorceress, pc.GetObjectType());
		Assert.Equal("Hero", pc._OwnerNetId);
		Assert.Single(mobs("Goblin"));

		// the fight: the goblin, then the orc of the second trigger, until the stage is cleared
		for (int i = 0; i < 60 && !pc._gameResult.isGameEnd; i++) {
			run("tap _btnAttack");
			Engine.Run(0.5f);
		}
		Assert.True(pc._gameResult.isGameEnd);
		Engine.Run(3.5f);
		screen = run("screen");
		Assert.Contains("_textTitle  SpriteText  \"Win\"", screen);
		Assert.Contains("_textGold  SpriteText  \"Gold +40\"", screen);
		Assert.Contains("_textExp  SpriteText  \"EXP +30\"", screen);
		Assert.Contains("_textItems  SpriteText  \"Small Health Potion x1\"", screen);

		JDSaveData_v1 data = saved();
		Assert.Equal(40u, data.gold);
		// Worked through: 80 exp + 30 = 110, and level 2 at 100 leaves 10 at level 2; clearing
		// stage 1 makes curStageNo 1.
		Assert.Equal(new object[] { 10u, 2u, 1u }, new object[] { data.chars[0].exp, data.chars[0].level, data.chars[0].curStageNo });
		Assert.Equal(1u, data.chars[0].items.Single(item => item.itemType == (uint)TorchItemDef.ItemType.HealthPotion_Small).stackCount);

		// retry: the stage again; its time runs out, and OK goes back to the stage menu with stage 2 open
		run("tap _btnRetry");
		Engine.Run(0.5f);
		// The retry reloads the level with a fresh goblin; nothing attacks it, so 64 s of play
		// ends the stage by time.
		Assert.Single(mobs("Goblin"));
		Engine.Run(64f);
		Assert.Contains("_textTitle  SpriteText  \"Failed\"", run("screen"));
		run("tap _btnOK");
		Engine.Run(0.5f);
		screen = run("screen");
		Assert.Contains("_btnStage2  UIButton  \"Stage 2\"  NORMAL", screen);
		// The gold from the win is still held back in the menu.
		Assert.Contains("_textGold  SpriteText  \"40\"", screen);
	}

	[Fact]
	public void TheLevelSceneEnablesTheChosenLevelPlacesThePCAndPreloadsThePools()
	{
		character(3);
		boot("en");
		TorchPCLocalController pc = enterLevel(2);

		Transform root = GameObject.Find("LevelRoot").transform;
		// Level 2 is picked by a child's name: only "2" is left active under LevelRoot.
		Assert.Equal(new[] { "2" }, Enumerable.Range(0, root.GetChildCount()).Select(i => root.GetChild(i)).Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Assert.Equal(new Vector3(0f, 0f, -2f), pc.transform.position);
		Assert.True(pc.enabled);
		// Entering with _isNetworkPlay false turns the network to offline mode.
		Assert.True(obritia.Game.Network.Instance._offlineMode);

		// The potion, gold and orc pools exist before any drop or orc spawn: the orc only comes
		// after its queue's goblins die.
		foreach (TorchItemDef.ItemType item in new[] { TorchItemDef.ItemType.HealthPotion_Small, TorchItemDef.ItemType.ManaPotion_Small, TorchItemDef.ItemType.Gold })
			Assert.NotNull(GameObjectPoolManager.Instance.GetItemPool(item));
		Assert.NotNull(GameObjectPoolManager.Instance.GetMobPool(TorchMobDef.MobRace.Orc));
	}

	[Fact]
	public void QueuesRunSideBySideEachTriggerAfterTheMobsBeforeItAndTheStageClearsWhenAllAreThrough()
	{
		character(3);
		boot("en");
		enterLevel(2);

		// queue 0's two goblins and queue 1's one at once; queue 0's orc waits for its goblins
		TorchMobAIController[] goblins = mobs("Goblin");
		Assert.Equal(3, goblins.Length);
		Assert.Empty(mobs("Orc"));
		// The two goblins of queue 0 are told apart from queue 1's by their spawn depth, z above
		// 3.5.
		TorchMobAIController[] queue0 = goblins.Where(g => g.transform.position.z > 3.5f).ToArray();
		Assert.Equal(2, queue0.Length);

		kill(queue0[0]);
		Engine.Run(0.5f);
		// One goblin of queue 0 still lives, so its orc is not spawned yet.
		Assert.Empty(mobs("Orc"));
		kill(queue0[1]);
		Engine.Run(0.5f);
		TorchMobAIController orc = mobs("Orc").Single();
		Assert.InRange(orc.transform.position.z, 4.5f, 6.001f);		// from its spawn point, coming

		// queue 0 is through, queue 1 is not: not cleared until its goblin dies
		kill(orc);
		Engine.Run(0.5f);
		// Queue 0 is done but queue 1's goblin lives, so there is no clear button yet.
		Assert.DoesNotContain("_stageClear", run("screen"));
		kill(goblins.Single(g => !queue0.Contains(g)));
		Engine.Run(0.2f);
		Assert.Contains("_stageClear  UIButton", run("screen"));
	}

	[Fact]
	public void AMobDropsItsGroupWhereItFellAndThePCPicksItUpAMomentLater()
	{
		character(3);
		boot("en");
		enterLevel(1);
		TorchMobAIController goblin = mobs("Goblin").Single();
		kill(goblin);
		Engine.Frame();

		GameObject gold = GameObject.Find("DropItem_Gold");
		// The gold drop appears at the goblin's position, and nothing is picked up on that same
		// frame.
		Assert.Equal(goblin.transform.position, gold.transform.position);
		Assert.Empty(TorchItemManager.Instance.GetPickedUpItems());
		Engine.Run(1.1f);
		// After 1.1 s the drop object is hidden and its gold is counted as picked up: one stack of
		// 10.
		Assert.False(gold.activeSelf);
		JDSaveData_v1.PerItemInfo picked = TorchItemManager.Instance.GetPickedUpItems().Single();
		Assert.Equal(new object[] { (uint)TorchItemDef.ItemType.Gold, 10u }, new object[] { picked.itemType, picked.stackCount });

		// each item of a group by its chance: never at 0 %, the same type onto one stack
		TorchLevelConfig level = ProtoLevelSceneHandler.Instance._levelConfig;
		// Group 0 is replaced with gold at 100 % and a mana potion at 0 %.
		level._listItemDropGroups[0]._listItemDrops = new[] {
			new TorchItemDef.ItemDropContext { itemType = TorchItemDef.ItemType.Gold, stackCount = 5, probability = 100 },
			new TorchItemDef.ItemDropContext { itemType = TorchItemDef.ItemType.ManaPotion_Small, stackCount = 1, probability = 0 } };
		for (int i = 0; i < 3; i++)
			level.DropItems(0, Vector3.zero);
		Engine.Run(1.1f);
		// Worked through: three drops of 5 gold add 15 to the 10 already picked up, giving one
		// stack of 25; Single also shows the 0 % potion never came.
		Assert.Equal(25u, TorchItemManager.Instance.GetPickedUpItems().Single().stackCount);
	}

	[Fact]
	public void DyingFailsTheStageKeepingThePickedUpGoldWithoutExpOrTheNextStage()
	{
		character(3);
		boot("en");
		TorchPCLocalController pc = enterLevel(1);
		kill(mobs("Goblin").Single());
		// The gold is picked up before the PC dies, which is the "Gold +10" the failed result
		// keeps.
		Engine.Run(1.1f);

		kill(pc);
		Engine.Run(5f);
		string screen = run("screen");
		Assert.Contains("_textTitle  SpriteText  \"Failed\"", screen);
		Assert.Contains("_textGold  SpriteText  \"Gold +10\"", screen);
		Assert.Contains("_textExp  SpriteText  \"EXP +0\"", screen);

		JDSaveData_v1 data = saved();
		// The file keeps the 10 gold, while exp and curStageNo stay at 0.
		Assert.Equal(new object[] { 10u, 0u, 0u }, new object[] { data.gold, data.chars[0].exp, data.chars[0].curStageNo });
	}

	[Fact]
	public void WhileTheCharactersExpBoosterRunsAClearedStageGivesTwiceItsExp()
	{
		character(3);
		boot("en");
		// The booster has to start before the level is entered, and starting it must succeed.
		Assert.True(BoosterManager.Instance.StartUseExpBooster());
		TorchPCLocalController pc = enterLevel(1);
		// Every live goblin and orc is killed each half second until the game ends, at most 10
		// rounds.
		for (int i = 0; i < 10 && !pc._gameResult.isGameEnd; i++) {
			foreach (TorchMobAIController mob in mobs("Goblin").Concat(mobs("Orc")))
				kill(mob);
			Engine.Run(0.5f);
		}
		Engine.Run(4f);
		Assert.Contains("_textExp  SpriteText  \"EXP +60\"", run("screen"));
		// Worked through: stage 1's 30 exp doubled is 60, still short of level 2's 100, so the
		// level stays 1.
		Assert.Equal(new object[] { 60u, 1u }, new object[] { saved().chars[0].exp, saved().chars[0].level });
	}

	[Fact]
	public void TimeAttackRunsOnTheClockAndAtZeroAsksToRetryOrGoBack()
	{
		character(3);
		boot("en");
		enterLevel(1, RoomType.TimeAttack_Single);
		// With no sight range the goblin leaves the PC alone, so the run ends by the clock, not by
		// dying.
		mobs("Goblin").Single()._sightRange = 0f;
		Assert.Contains("_btnTimer  UIButton  \"1:00\"", run("screen"));
		// In time attack the clock is the timer button, and there is no TimeLimit object.
		Assert.Null(GameObject.Find("TimeLimit"));

		Engine.Run(64f);
		Assert.Contains("_textMessage  SpriteText  \"Time is up.\\nDo you want to try again?\"", run("screen"));
		run("tap _btnOK");
		Engine.Run(0.5f);
		// OK retries: the game scene is loaded again.
		Assert.Equal(MenuManager.GAME_SCENE, Application.loadedLevelName);
		// The retry made a new goblin, so its sight range is cleared again.
		mobs("Goblin").Single()._sightRange = 0f;
		Engine.Run(64f);
		run("tap _btnCancel");
		Engine.Run(0.5f);
		Assert.Equal(MenuManager.MENU_SCENE, Application.loadedLevelName);
		// Cancel goes back to the menu scene, opening the stage menu.
		Assert.Equal("stage", JDConfig.Instance._menuName);
	}

	[Fact]
	public void TheTowerFailsOnItsFloorAndGoesBackToTheTowerMenuAndAClearedFloorHasNoRetry()
	{
		JDSaveData_v1.PerCharData charData = character(3);
		charData.towerLevel = 31;
		boot("en");
		TorchPCLocalController pc = enterLevel(901, RoomType.Tower);
		// The tower floor's clock starts at three minutes.
		Assert.Contains("_btnTimer  UIButton  \"3:00\"", run("screen"));

		kill(pc);
		Engine.Run(5f);
		Assert.Contains("_textMessage  SpriteText  \"You were defeated on floor 31 of the Unlimited Tower.\"", run("screen"));
		run("tap _btnOK");
		Engine.Run(0.5f);
		Assert.Equal(MenuManager.MENU_SCENE, Application.loadedLevelName);
		// After a tower defeat, OK opens the tower menu instead of offering a retry.
		Assert.Equal("unlimitedtower", JDConfig.Instance._menuName);

		// cleared: the result, OK for the tower menu and no retry (a start takes a key)
		enterLevel(901, RoomType.Tower);
		// The PC is fetched again each round because this is a new scene with a new controller.
		for (int i = 0; i < 10 && !opened<TorchPCLocalController>()._gameResult.isGameEnd; i++) {
			foreach (TorchMobAIController mob in mobs("Goblin").Concat(mobs("Orc")))
				kill(mob);
			Engine.Run(0.2f);
		}
		Engine.Run(4f);
		string screen = run("screen");
		Assert.Contains("_textTitle  SpriteText  \"Win\"", screen);
		Assert.DoesNotContain("_btnRetry", screen);
		Assert.True(opened<TorchPCLocalController>()._gameResult.attackTime > 0.1f, "the clock's time fought is the result's time");
	}

	[Fact]
	public void NetworkPlayLeavesTheMobsToTheServer()
	{
		character(3);
		boot("en");
		// Set by hand because enterLevel always forces an offline run.
		JDConfig.Instance._roomType = RoomType.BossRaid;
		JDConfig.Instance._levelIndex = 1;
		JDConfig.Instance._isNetworkPlay = true;
		run("scene " + MenuManager.GAME_SCENE);
		Engine.Run(1f);

		Assert.False(obritia.Game.Network.Instance._offlineMode);
		Assert.Empty(mobs("Goblin"));
		// With network play nothing is spawned locally: no goblin and no Barrel object.
		Assert.Null(GameObject.Find("Barrel"));
	}

	[Fact]
	public void TheLocalPCWearsTheSelectedCharactersEquipment()
	{
		character(1, TorchItemDef.ItemType.ShortBow, TorchItemDef.ItemType.LeatherArmor);
		boot("en");
		TorchPCLocalController pc = enterLevel(1);

		// Class 1 plays as the archer.
		Assert.Equal(TorchRaceContext.eRaceID.e_Archer, pc.GetObjectType());
		// The bow's mesh is cloned under the left weapon socket.
		Assert.Equal("ShortBow_EquipMesh(Clone)", pc._leftWeapon.name);
		Assert.Equal(pc._leftWeaponSocket, pc._leftWeapon.parent);
		// The armor is a child object named after the cloth, and it has a skinned mesh.
		Transform cloth = pc.transform.Find("Cloth_LeatherArmor");
		Assert.NotNull(cloth.GetComponentInChildren<SkinnedMeshRenderer>());
	}

	[Fact]
	public void AFingerDownInTheJoystickAreaRunsThePCTheWayItIsDraggedAndLiftedStopsIt()
	{
		character(2);
		boot("en");
		TorchPCLocalController pc = enterLevel(1);
		JoystickController joystick = opened<JoystickController>();

		// down the screen is towards the camera (its yaw 45): the PC faces it and runs at its run speed (5) for 15 frames
		run("drag 100 200 0 -60 0.5");
		// Dragging down the screen points the PC at 180° plus the camera's 45° yaw, so about 225°.
		Assert.InRange(pc.transform.eulerAngles.y, 224f, 226f);
		// Worked through: 5 × 0.5 s = 2.5 along 225° is -2.5 × 0.707 on both x and z, about
		// (-1.77, 0, -1.77).
		Assert.InRange(Vector3.Distance(pc.transform.position, new Vector3(-1.77f, 0f, -1.77f)), 0f, 0.05f);
		// Once the finger is lifted the PC is idle, the joystick is hidden and the PC no longer
		// moves.
		Assert.Equal(TorchCharacterController.eCharState.e_Idle, pc.GetCharState());
		Assert.False(joystick.renderer.enabled);
		Vector3 stopped = pc.transform.position;
		Engine.Run(0.3f);
		Assert.Equal(stopped, pc.transform.position);
	}

	[Fact]
	public void ADragThatStartsOutsideTheJoystickAreaDoesNotMoveThePC()
	{
		character(2);
		boot("en");
		TorchPCLocalController pc = enterLevel(1);

		// The drag starts at x 600, outside the joystick area, so the PC neither moves nor turns.
		run("drag 600 100 0 60 0.5");
		Assert.Equal(Vector3.zero, pc.transform.position);
		Assert.Equal(0f, pc.transform.eulerAngles.y);
	}

	// the inventory's equip: the weapon raises the PC's hit, the cloth lowers what it takes, a learned HP passive adds its AddHp
	[Fact]
	public void EquippedInTheInventoryTheWeaponRaisesThePCsHitAndTheClothLowersWhatItTakes()
	{
		JDSaveData_v1.PerCharData charData = character(1);
		// Unequipped bow and armor with their rolled values, plus a level-1 passive that adds HP.
		charData.items.Add(new JDSaveData_v1.PerItemInfo { itemType = (uint)TorchItemDef.ItemType.ShortBow, stackCount = 1, minVal = 20, maxVal = 30 });
		charData.items.Add(new JDSaveData_v1.PerItemInfo { itemType = (uint)TorchItemDef.ItemType.LeatherArmor, stackCount = 1, minVal = 10, maxVal = 10 });
		PassiveSkillLevelData hpPassive = TorchSkillLevelTable._passiveSkills.First(p => p.AddHp > 0 && 1 == p.SkillLevel);
		charData.skills.Add(new JDSaveData_v1.PerSkillInfo { skillIndex = (uint)hpPassive.SkillIndex, skillLevel = 1 });
		JDGameData.Flush();
		boot("en");
		// Opens the inventory and equips slot 0 and then slot 1.
		run("send MenuManager ChangeMenu inven", "tap inven_0", "tap _btnEquip", "tap inven_1", "tap _btnEquip");
		string screen = run("screen");
		Assert.Contains("Short Bow[#FFFFFF] 20~30 [Equip]\"", screen);
		Assert.Contains("Leather Armor[#FFFFFF] 10~10 [Equip]\"", screen);
		Assert.True(saved().chars[0].items.All(item => item.equiped));

		TorchPCLocalController pc = enterLevel(1);
		// With no critical hits, the damage stays within the checked range.
		pc._criticalProb = 0f;
		// The base max HP of 500 plus the passive's AddHp.
		Assert.Equal(500f + hpPassive.AddHp, pc._MaxHP);
		TorchMobAIController goblin = mobs("Goblin").Single();
		// Waits for the goblin's first hit.
		RunUntil(() => pc._currHP < pc._MaxHP);
		Assert.Equal(1f, pc._MaxHP - pc._currHP);			// the goblin's 10 less the defense 3 + 10: at least 1
		// Attacks until the goblin is hurt, at most 20 times.
		for (int i = 0; i < 20 && goblin._currHP >= goblin._MaxHP; i++)
			run("tap _btnAttack", "wait 0.5");
		Assert.InRange(goblin._MaxHP - goblin._currHP, 61f, 70f);	// (50 + 20..30 - 2) x 0.9, not (50 - 2) x 0.9
	}

	[Fact]
	public void AnItemAboveTheLevelIsRefusedAndEquippingAnotherTakesTheOldOneOff()
	{
		JDSaveData_v1.PerCharData charData = character(1, TorchItemDef.ItemType.ShortBow);
		charData.items.Add(new JDSaveData_v1.PerItemInfo { itemType = (uint)TorchItemDef.ItemType.LongBow, stackCount = 1 });
		charData.items.Add(new JDSaveData_v1.PerItemInfo { itemType = (uint)TorchItemDef.ItemType.ShortBow, stackCount = 1 });
		JDGameData.Flush();
		boot("en");
		run("send MenuManager ChangeMenu inven");
		// The LongBow in slot 1 is above the character's level and is refused.
		Assert.Contains("\"Your level is too low.\"", run("tap inven_1", "tap _btnEquip", "screen"));
		Assert.False(JDGameData.GetSelectedCharData().items[1].equiped);

		run("tap inven_2", "tap _btnEquip");
		// Equipping the second ShortBow takes off the one equipped in slot 0.
		Assert.Equal(new[] { false, false, true }, saved().chars[0].items.Select(item => item.equiped));
		run("tap inven_2", "tap _btnEquip");
		// Tapping equip on a worn item takes it off.
		Assert.False(saved().chars[0].items[2].equiped);
	}

	[Fact]
	public void TheEquippedWeaponsOwnOptionIsOnThePCsHits()
	{
		character(2, TorchItemDef.ItemType.BattleAxe);
		boot("en");
		enterLevel(1);
		// A hit passed through ApplyElementalAttack gets the equipped battle axe's fire element.
		TorchCharacterController.HitStatusAttr attr = TorchPCLocalController.ApplyElementalAttack(TorchPlayer.PrefabTable.Hit(true, false, 0.5f));
		Assert.Equal(TorchCharacterController.ElementalType.Elemental_Fire, attr._elementalType);
	}
}

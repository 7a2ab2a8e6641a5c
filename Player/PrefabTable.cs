// The player's prefab table: for each prefab the code loads by name (Resources.Load), the objects
// and components the code expects in it (what a Unity prefab would hold).
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace TorchPlayer
{
	public static class PrefabTable
	{
		// prefabs that the code opens under the UI camera
		private static readonly HashSet<string> _ui = new HashSet<string>();

		public static void Register()
		{
			add("Dialog_SimpleModal", () => modalDialog("Dialog_SimpleModal", 400f, 240f));
			add("Dialog_LargeModal", () => modalDialog("Dialog_LargeModal", 600f, 400f));
			add("UI_GoldGemBP", goldGemBP);
			add("UI_Price", price);
			add("UI_Reward", reward);
			add("UI_ClassIcon", classIcon);
			add("Menu_Inven", () => invenMenu("Menu_Inven"));
			add("Menu_Shop", () => invenMenu("Menu_Shop"));
			add("UI_ShopItem", shopItem);
			add("UI_InvenItem", invenItem);
			add("Dialog_GachaResult", gachaResult);
			add("Dialog_NotEnoughGemBuy", notEnoughGemBuy);
			add("Dialog_OpGiftNotice", opGiftNotice);
			add("Dialog_BreakItemResult", breakItemResult);
			add("Dialog_GameNotice", gameNotice);
			add("Dialog_SetItemDetail", setItemDetail);
			add("Dialog_RandomBoxDetail", randomBoxDetail);
			add("UI_TitleMessage", titleMessage);
			add("Dialog_RalratiaLive", ralratiaLive);
			add("Dialog_ServerSelect", serverSelect);
			add("Dialog_Chat", chat);
			add("Menu_Main", mainMenu);
			add("Dialog_SaveData", saveData);
			add("Menu_Skill", skillMenu);
			add("UI_SkillDisableCap", skillDisableCap);
			Engine.Prefabs["UI_ExclamationMark"] = exclamationMark;
			add("Menu_Character", characterMenu);
			add("Menu_Settings", settingsMenu);
			add("Dialog_Help", help);	// the help page: SupportDialog
			add("Dialog_RalratiaLiveMoveData", ralratiaLiveMoveData);

			// the battle's prefabs (not UI): what every stage uses, projectiles, another player's character
			Engine.Prefabs["TorchGlobalPrefabs"] = () => { GameObject root = new GameObject("TorchGlobalPrefabs"); root.AddComponent<TorchGlobalPrefabs>(); return root; };
			Engine.Prefabs["FX_Fireball"] = fireball;
			Engine.Prefabs["FX_Arrow"] = arrow;
			Engine.Prefabs["FX_FirePillar"] = firePillar;
			Engine.Prefabs["FX_FireWall"] = fireWall;
			Engine.Prefabs["FX_GroundTrap"] = groundTrap;
			Engine.Prefabs["FX_PoisonPool"] = poisonPool;
			Engine.Prefabs["FX_ValueGained"] = () => { GameObject root = new GameObject("FX_ValueGained"); root.AddComponent<ValueGainedEffectHandler>(); return root; };
			Engine.Prefabs["PC_Simulated"] = simulatedPC;
			// the level scene's: the single play menu, the mobs of the mob pools, the drop items of the item pools
			add("Menu_Stage", stageMenu);
			Engine.Prefabs["Mob_Goblin"] = () => pooledMob(Mob("Goblin", Vector3.zero, 100f, 10, 2f, 0.1f, 0, false));
			Engine.Prefabs["Mob_Orc"] = () => pooledMob(Mob("Orc", Vector3.zero, 300f, 20, 5f, 0.2f, 2, true));
			foreach (string dropItem in new string[] { "Gold", "HealthPotion_Small", "ManaPotion_Small" })
				Engine.Prefabs["DropItem_" + dropItem] = () => new GameObject("DropItem_" + dropItem);
			// the equipment's meshes the customizer loads: for each weapon and cloth of the item table, Weapon/<class>/ or
			// Cloth/<class>/ and the item's prefab name
			foreach (TorchItemDef.ItemType type in Enum.GetValues(typeof(TorchItemDef.ItemType))) {
				TorchItemDef.ItemData item = PridaRix.JDItemTable.GetItemData(type);
				if (null != item && item.IsEquipable())
					Engine.Prefabs[item.category + "/" + item.req.classReq + "/" + item.name + "_EquipMesh"] = () => equipMesh(item.name, item.IsWeapon());
			}
			add("Dialog_DeathMatchResult", () => deathMatchResult("Dialog_DeathMatchResult"));
			add("Dialog_JuggernautResult", () => deathMatchResult("Dialog_JuggernautResult"));
			// the death match's menus and dialogs
			add("Menu_RoomList", roomListMenu);
			add("Dialog_EnterRoom", enterRoom);
			add("Dialog_FriendlyMatch", friendlyMatch);
			add("Menu_Lobby", lobbyMenu);
			add("Dialog_Notice", gameNotice);		// the room list's mode notice: the notice dialog
			// the boss raid's menu and dialogs
			add("Menu_BossRaid", bossRaidMenu);
			add("Dialog_BossRaidCommonMenu", bossRaidCommonMenu);
			add("Dialog_BossRaidResult", bossRaidResult);
			add("Dialog_BossRaidRankingReward", bossRaidRankingReward);
			// the unlimited tower's menu and dialogs
			add("Menu_UnlimitedTower", towerMenu);
			add("Dialog_TowerStart", towerStart);
			add("Dialog_BuyTowerKey", buyTowerKey);
			add("Dialog_RankingReward", rankingReward);
		}

		//---------------------------------
		// the battle

		// a character: its animations, its body (a capsule on the ground)
		private static GameObject character(string name, Vector3 position, float rotY)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			go.transform.rotation = Quaternion.Euler(0f, rotY, 0f);
			go.AddComponent<Animation>();
			go.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
			return go;
		}

		private static TorchCharacterController.AnimContext anim(float runSpeed)
		{
			TorchCharacterController.AnimContext context = new TorchCharacterController.AnimContext();
			context.runSpeed = runSpeed;
			context.runAnimPlayRate = 1f;
			return context;
		}

		// the player's own character: a sorceress (unless the save data's selected character says otherwise)
		public static TorchPCLocalController LocalPC(Vector3 position)
		{
			TorchPCLocalController pc = character("LocalPC", position, 0f).AddComponent<TorchPCLocalController>();
			pc._objectType = TorchRaceContext.eRaceID.e_Sorceress;
			pc._MaxHP = 500f;
			pc._MaxMana = 100f;
			pc._attackPower = 50;
			pc._defense = 3f;
			pc._criticalProb = 0.1f;
			pc._resistPriority = new TorchCharacterController.ResistPriority(1, 1);
			pc._animContext = anim(5f);
			pc.gameObject.AddComponent<TorchCharacterCustomizer>();
			return pc;
		}

		// a monster with one melee attack (knocking down, or making stand), its defense, resistance and resist priority
		public static TorchMobAIController Mob(string name, Vector3 position, float hp, int damage, float defense, float resist, int resistPriority, bool knockdown)
		{
			TorchMobAIController mob = character(name, position, 180f).AddComponent<TorchMobAIController>();
			mob._mobName = name;
			mob._MaxHP = hp;
			mob._defense = defense;
			mob._damageResist = resist;
			mob._criticalProb = 0f;
			mob._sightRange = 6f;		// the PC walks up to the ones further off
			mob._resistPriority = new TorchCharacterController.ResistPriority(resistPriority, resistPriority);
			mob._animContext = anim(3f);

			TorchMobAIController.AttackContext attack = new TorchMobAIController.AttackContext();
			attack.damage = damage;
			attack.range = 1.8f;
			attack.duration = 1.2f;
			attack.coolTime = 2.5f;
			TorchMobAIController.HitDetector hit = new TorchMobAIController.HitDetector();
			hit.hitTime = 0.4f;
			hit.range = 2f;
			hit.angle = 120f;
			hit.applyAttr = Hit(true, knockdown, knockdown ? 1.5f : 0.5f);
			attack.hitDetects = new TorchMobAIController.HitDetector[] { hit };
			mob._attackContexts = new TorchMobAIController.AttackContext[] { attack };
			return mob;
		}

		// a hit that makes stand (or knocks down) and pushes back
		public static TorchCharacterController.HitStatusAttr Hit(bool gotoHitState, bool knockdown, float pushDist)
		{
			TorchCharacterController.HitStatusAttr attr = new TorchCharacterController.HitStatusAttr();
			attr.isGotoHitState = gotoHitState;
			attr.isKnockdowned = knockdown;
			attr.pushBackDist = pushDist;
			attr.pushBackDuration = 0.2f;
			attr.idxEffect1 = 0;
			attr.idxEffect2 = 1;
			attr._elementalContext = new TorchCharacterController.ElementalContext();
			return attr;
		}

		// an equipment's mesh: a weapon's mesh (a renderer), or a cloth's skinned mesh
		private static GameObject equipMesh(string name, bool isWeapon)
		{
			GameObject root = new GameObject(name + "_EquipMesh");
			GameObject mesh = child(root, name, Vector3.zero);
			Renderer renderer = isWeapon ? (Renderer)mesh.AddComponent<MeshRenderer>() : mesh.AddComponent<SkinnedMeshRenderer>();
			renderer.sharedMaterial = material(name);
			return root;
		}

		// a mob of a pool: kept hidden until it is spawned (its copies wake when they come into the stage)
		private static GameObject pooledMob(TorchMobAIController mob)
		{
			mob.gameObject.active = false;
			return mob.gameObject;
		}

		// StageMenuController: a button for each single stage of the level table (1-3), normal and time attack
		private static GameObject stageMenu()
		{
			GameObject root = new GameObject("Menu_Stage");
			StageMenuController menu = root.AddComponent<StageMenuController>();
			menu._btnStages = new UIButton[3];
			for (int i = 0; i < menu._btnStages.Length; i++)
				menu._btnStages[i] = button(root, "_btnStage" + (i + 1), new Vector3(-150f + 150f * i, 40f, -0.1f), null, null);
			menu._rdoNormal = radio(root, "_rdoNormal", new Vector3(-80f, -80f, -0.1f));
			menu._rdoTimeAttack = radio(root, "_rdoTimeAttack", new Vector3(80f, -80f, -0.1f));
			return root;
		}

		// the character menu: a button for each of the 4 characters, a radio button for each class, the name field, delete
		private static GameObject characterMenu()
		{
			GameObject root = new GameObject("Menu_Character");
			CharacterMenuController menu = root.AddComponent<CharacterMenuController>();
			menu._btnChars = new UIButton[4];
			menu._rdoClasses = new UIRadioBtn[4];
			for (int i = 0; i < 4; i++) {
				menu._btnChars[i] = button(root, "_btnChar" + (i + 1), new Vector3(-225f + 150f * i, 120f, -0.1f), null, null);
				menu._rdoClasses[i] = radio(root, "_rdoClass" + (i + 1), new Vector3(-225f + 150f * i, 0f, -0.1f));
			}
			menu._editName = child(root, "_editName", new Vector3(-80f, -100f, -0.1f)).AddComponent<UITextField>();
			menu._btnCreate = button(root, "_btnCreate", new Vector3(120f, -100f, -0.1f), menu, "OnBtnCreate");
			menu._btnDelete = button(root, "_btnDelete", new Vector3(120f, -160f, -0.1f), menu, "OnBtnDelete");
			return root;
		}

		// the settings menu: its title, chat and background sound on/off, a radio button for each language (one group), region
		private static GameObject settingsMenu()
		{
			GameObject root = new GameObject("Menu_Settings");
			SettingsMenuController menu = root.AddComponent<SettingsMenuController>();
			menu._textTitle = child(root, "_textTitle", new Vector3(0f, 160f, -0.1f)).AddComponent<SpriteText>();
			menu._btnShowChat = button(root, "_btnShowChat", new Vector3(-100f, 80f, -0.1f), menu, "OnBtnShowChat");
			menu._btnBgSound = button(root, "_btnBgSound", new Vector3(100f, 80f, -0.1f), menu, "OnBtnBgSound");
			menu._rdoLangs = new UIRadioBtn[4];
			for (int i = 0; i < 4; i++)
				menu._rdoLangs[i] = radio(root, "_rdoLang" + (i + 1), new Vector3(-225f + 150f * i, 0f, -0.1f));
			menu._btnRegion = button(root, "_btnRegion", new Vector3(0f, -80f, -0.1f), menu, "OnBtnRegion");
			return root;
		}

		private static GameObject simulatedPC()
		{
			TorchPCSimulatedController pc = character("PC_Simulated", Vector3.zero, 0f).AddComponent<TorchPCSimulatedController>();
			pc._MaxHP = 500f;
			pc._MaxMana = 100f;
			pc._resistPriority = new TorchCharacterController.ResistPriority(1, 1);
			pc._animContext = anim(5f);
			pc.gameObject.AddComponent<TorchCharacterCustomizer>();
			return pc.gameObject;
		}

		// a projectile: what it is on its root, its hit box (a trigger sphere) a child
		private static GameObject projectile(string name, float hitRadius)
		{
			GameObject root = new GameObject(name);
			GameObject hitBox = child(root, "hitbox", Vector3.zero);
			SphereCollider sphere = hitBox.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = hitRadius;
			hitBox.AddComponent<TriggerDetector>();
			return root;
		}

		// flies ahead and bursts on the first one it hits, hurting those around it too
		private static GameObject fireball()
		{
			GameObject root = projectile("FX_Fireball", 0.5f);
			ProjectileUpdater fly = root.AddComponent<ProjectileUpdater>();
			fly.LifeTime = 1.5f;
			fly.Speed = 8f;
			return root;
		}

		// flies ahead, hits the first one and flies on
		private static GameObject arrow()
		{
			GameObject root = projectile("FX_Arrow", 0.3f);
			ProjectileUpdater fly = root.AddComponent<ProjectileUpdater>();
			fly.LifeTime = 1f;
			fly.Speed = 15f;
			fly._autoDestruct = true;
			return root;
		}

		// a pillar of fire of the wall: stands, burning what is in it twice a second
		private static GameObject firePillar()
		{
			GameObject root = projectile("FX_FirePillar", 0.8f);
			ProjectileUpdater burn = root.AddComponent<ProjectileUpdater>();
			burn.LifeTime = 1.2f;
			burn.Speed = 0f;
			burn.bRepeatHitDetect = true;
			burn._repeatHitDetectInterval = 0.5f;
			return root;
		}

		// a wall of fire pillars in three directions ahead of its caster
		private static GameObject fireWall()
		{
			GameObject root = new GameObject("FX_FireWall");
			ProjectileWallGenerator wall = root.AddComponent<ProjectileWallGenerator>();
			wall._singleProjectilePrefab = ((GameObject)Resources.Load("FX_FirePillar")).transform;
			wall._perDirSpawnCount = 3;
			wall._perSpawnDelay = 0.3f;
			wall._perSpawnDist = 1.2f;
			return root;
		}

		// a trap on the ground at the target: after a moment it hurts what is on it, again and again
		private static GameObject groundTrap()
		{
			GameObject root = new GameObject("FX_GroundTrap");
			RandomGroundTrapUpdater trap = root.AddComponent<RandomGroundTrapUpdater>();
			trap._intialDelay = 0.5f;
			trap._lifeTime = 2f;
			trap._hitDetectSameTarget = true;
			trap._hitDetectIntervalForSameTarget = 0.8f;
			return root;
		}

		// a pool of poison at its caster's feet: poisons each one that comes into it
		private static GameObject poisonPool()
		{
			GameObject root = new GameObject("FX_PoisonPool");
			root.AddComponent<GroundStickyProjectileUpdater>()._affectRadii = 2f;
			return root;
		}

		// DeathMatchResultMenuController: its texts and OK
		private static GameObject deathMatchResult(string name)
		{
			GameObject root = new GameObject(name);
			DeathMatchResultMenuController dialog = root.AddComponent<DeathMatchResultMenuController>();
			dialog._textResult = child(root, "_textResult", new Vector3(0f, 100f, -0.1f)).AddComponent<SpriteText>();
			dialog._textRedScore = child(root, "_textRedScore", new Vector3(-80f, 40f, -0.1f)).AddComponent<SpriteText>();
			dialog._textBlueScore = child(root, "_textBlueScore", new Vector3(80f, 40f, -0.1f)).AddComponent<SpriteText>();
			dialog._textBP = child(root, "_textBP", new Vector3(0f, -10f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnOK = button(root, "_btnOK", new Vector3(0f, -100f, -0.1f), dialog, "OnBtnOK");
			return root;
		}

		// BossRaidMenuController: its texts, the two channels, the eight ranking rewards, start
		private static GameObject bossRaidMenu()
		{
			GameObject root = new GameObject("Menu_BossRaid");
			BossRaidMenuController menu = root.AddComponent<BossRaidMenuController>();
			menu._textChannels = new SpriteText[2];
			for (int i = 0; i < menu._textChannels.Length; i++)
				menu._textChannels[i] = child(root, "_textChannel" + (i + 1), new Vector3(-150f, 80f - 30f * i, -0.1f)).AddComponent<SpriteText>();
			menu._rankingRewards = new SpriteText[8];
			for (int i = 0; i < menu._rankingRewards.Length; i++)
				menu._rankingRewards[i] = child(root, "_rankingReward" + (i + 1), new Vector3(200f, 80f - 25f * i, -0.1f)).AddComponent<SpriteText>();
			menu._btnStart = button(root, "_btnStart", new Vector3(0f, -180f, -0.1f), menu, "OnBtnStart");
			return root;
		}

		// BossRaidCommonMenuController: the pause menu (the records, resume, leave) and the resurrect menu (resurrect, leave),
		// with the gold/gem/BP bar
		private static GameObject bossRaidCommonMenu()
		{
			GameObject root = new GameObject("Dialog_BossRaidCommonMenu");
			BossRaidCommonMenuController dialog = root.AddComponent<BossRaidCommonMenuController>();
			dialog._pauseMenu = child(root, "_pauseMenu", Vector3.zero);
			dialog._textPauseTitle = child(dialog._pauseMenu, "_textPauseTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textRecords = child(dialog._pauseMenu, "_textRecords", new Vector3(0f, 40f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnResume = button(dialog._pauseMenu, "_btnResume", new Vector3(-100f, -100f, -0.1f), dialog, "OnBtnResume");
			dialog._btnExit = button(dialog._pauseMenu, "_btnExit", new Vector3(100f, -100f, -0.1f), dialog, "OnBtnExit");
			dialog._resurrectMenu = child(root, "_resurrectMenu", Vector3.zero);
			dialog._textResurrect = child(dialog._resurrectMenu, "_textResurrect", new Vector3(0f, 40f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnResurrect = button(dialog._resurrectMenu, "_btnResurrect", new Vector3(-100f, -100f, -0.1f), dialog, "OnBtnResurrect");
			dialog._btnGiveUp = button(dialog._resurrectMenu, "_btnGiveUp", new Vector3(100f, -100f, -0.1f), dialog, "OnBtnExit");
			child(root, "UI_GoldGemBP", new Vector3(0f, 200f, -0.1f)).AddComponent<GoldGemBPController>();
			return root;
		}

		// BossRaidResultMenuController: its texts and OK
		private static GameObject bossRaidResult()
		{
			GameObject root = new GameObject("Dialog_BossRaidResult");
			BossRaidResultMenuController dialog = root.AddComponent<BossRaidResultMenuController>();
			dialog._textTitle = child(root, "_textTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textMyReward = child(root, "_textMyReward", new Vector3(0f, 70f, -0.1f)).AddComponent<SpriteText>();
			dialog._textRecords = child(root, "_textRecords", new Vector3(0f, 0f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnOK = button(root, "_btnOK", new Vector3(0f, -120f, -0.1f), dialog, "OnBtnOK");
			return root;
		}

		// BossRaidRankingRewardDialog: the title, the text, the reward's icon button (the item's name) and OK
		private static GameObject bossRaidRankingReward()
		{
			GameObject root = new GameObject("Dialog_BossRaidRankingReward");
			BossRaidRankingRewardDialog dialog = root.AddComponent<BossRaidRankingRewardDialog>();
			dialog._btnTitle = button(root, "_btnTitle", new Vector3(0f, 120f, -0.1f), null, null);
			dialog._textDesc = child(root, "_textDesc", new Vector3(0f, 60f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnImgIcon = button(root, "_btnImgIcon", new Vector3(0f, 0f, -0.1f), null, null);
			dialog._btnOK = button(root, "_btnOK", new Vector3(0f, -100f, -0.1f), dialog, "OnBtnOK");
			return root;
		}

		//---------------------------------
		// the unlimited tower

		// UnlimitedTowerMenuController: start, the ranking table (six rows: rank, class, name, floor, score; prev and next),
		// the eight rank rewards (each text with its UI_Price reward); its texts, keys left and the table's spinner are blanks
		private static GameObject towerMenu()
		{
			GameObject root = new GameObject("Menu_UnlimitedTower");
			UnlimitedTowerMenuController menu = root.AddComponent<UnlimitedTowerMenuController>();
			menu._startBtn = button(root, "_startBtn", new Vector3(300f, -200f, -0.1f), menu, "OnBtnStart");
			menu._prevRankPageBtn = textButton(root, "_prevRankPageBtn", new Vector3(-80f, -140f, -0.1f), menu, "OnClickPrevPage");
			menu._nextRankPageBtn = textButton(root, "_nextRankPageBtn", new Vector3(80f, -140f, -0.1f), menu, "OnClickNextPage");

			menu._rankingRank = new SpriteText[6];
			menu._rankingName = new SpriteText[6];
			menu._rankingFloor = new SpriteText[6];
			menu._rankingScore = new SpriteText[6];
			menu._rankingClass = new UIButton[6];
			for (int i = 0; i < 6; i++) {
				GameObject row = child(root, "rank" + i, new Vector3(-100f, 80f - 30f * i, -0.1f));
				menu._rankingRank[i] = child(row, "_rankingRank", new Vector3(-120f, 0f, 0f)).AddComponent<SpriteText>();
				menu._rankingClass[i] = classButton(row, "_rankingClass", new Vector3(-90f, 0f, 0f));
				menu._rankingName[i] = child(row, "_rankingName", new Vector3(-40f, 0f, 0f)).AddComponent<SpriteText>();
				menu._rankingFloor[i] = child(row, "_rankingFloor", new Vector3(40f, 0f, 0f)).AddComponent<SpriteText>();
				menu._rankingScore[i] = child(row, "_rankingScore", new Vector3(100f, 0f, 0f)).AddComponent<SpriteText>();
			}

			menu._rankingRewards = new SpriteText[8];
			for (int i = 0; i < menu._rankingRewards.Length; i++) {
				menu._rankingRewards[i] = child(root, "_rankingReward" + i, new Vector3(260f, 90f - 22f * i, -0.1f)).AddComponent<SpriteText>();
				rewardPrice(menu._rankingRewards[i].gameObject);
			}
			return root;
		}

		// TowerStartDialog: new game, floor 31, floor 61, continue, and a close button
		private static GameObject towerStart()
		{
			GameObject root = new GameObject("Dialog_TowerStart");
			TowerStartDialog dialog = root.AddComponent<TowerStartDialog>();
			dialog._btnNewGame = button(root, "_btnNewGame", new Vector3(0f, 60f, -0.1f), dialog, "OnBtnNewGame");
			dialog._btnFloor31 = button(root, "_btnFloor31", new Vector3(0f, 20f, -0.1f), dialog, "OnBtnFloor31");
			dialog._btnFloor61 = button(root, "_btnFloor61", new Vector3(0f, -20f, -0.1f), dialog, "OnBtnFloor61");
			dialog._btnContinueGame = button(root, "_btnContinueGame", new Vector3(0f, -60f, -0.1f), dialog, "OnBtnContinueGame");
			button(root, "_btnClose", new Vector3(180f, 120f, -0.1f), dialog, "OnBtnClose");
			return root;
		}

		// BuyTowerKeyDialog: its texts, the price (UI_Price), buy and cancel
		private static GameObject buyTowerKey()
		{
			GameObject root = new GameObject("Dialog_BuyTowerKey");
			BuyTowerKeyDialog dialog = root.AddComponent<BuyTowerKeyDialog>();
			GameObject priceTag = price();
			priceTag.transform.parent = root.transform;
			priceTag.transform.localPosition = new Vector3(0f, 0f, -0.1f);
			dialog._price = priceTag.GetComponent<PriceController>();
			dialog._btnOK = button(root, "_btnOK", new Vector3(-100f, -80f, -0.1f), dialog, "OnBtnOK");
			dialog._btnCancel = button(root, "_btnCancel", new Vector3(100f, -80f, -0.1f), dialog, "OnBtnCancel");
			return root;
		}

		// RankingRewardDialog: the title, the text, the two reward buttons (money, an item) and OK
		private static GameObject rankingReward()
		{
			GameObject root = new GameObject("Dialog_RankingReward");
			RankingRewardDialog dialog = root.AddComponent<RankingRewardDialog>();
			dialog._btnTitle = button(root, "_btnTitle", new Vector3(0f, 120f, -0.1f), null, null);
			dialog._textDesc = child(root, "_textDesc", new Vector3(0f, 60f, -0.1f)).AddComponent<SpriteText>();
			dialog._itemObjs = new UIButton[] { button(root, "_itemObj0", new Vector3(0f, 0f, -0.1f), null, null),
				button(root, "_itemObj1", new Vector3(78f, 0f, -0.1f), null, null) };
			dialog._btnOK = button(root, "_btnOK", new Vector3(0f, -100f, -0.1f), dialog, "OnBtnOK");
			return root;
		}

		//---------------------------------
		// the death match

		private static RoomListMenuController.OptionContext option(string displayName, int value)
		{
			RoomListMenuController.OptionContext context = new RoomListMenuController.OptionContext();
			context._displayName = displayName;
			context._value = value;
			return context;
		}

		// a text that is a button too (the room list's prev and next)
		private static SpriteText textButton(GameObject parent, string name, Vector3 position, MonoBehaviour script, string method)
		{
			UIButton btn = button(parent, name, position, script, method);
			return btn.gameObject.AddComponent<SpriteText>();
		}

		// a ClassIconSelector button
		private static UIButton classButton(GameObject parent, string name, Vector3 position)
		{
			UIButton btn = button(parent, name, position, null, null);
			btn.SetMaterial(material("ClassIcon"));
			btn.gameObject.AddComponent<ClassIconSelector>();
			return btn;
		}

		// RoomListMenuController: start and the friendly room button, my records, the ranking table (five rows, prev and
		// next), the rank rewards (each text with its UI_Price reward), the room list; the maps and modes the enter-room
		// dialog offers (random first), and that dialog
		private static GameObject roomListMenu()
		{
			GameObject root = new GameObject("Menu_RoomList");
			RoomListMenuController menu = root.AddComponent<RoomListMenuController>();
			menu._startBtn = button(root, "_startBtn", new Vector3(300f, -200f, -0.1f), menu, "OnBtnStart");
			menu._btnOption = button(root, "_btnOption", new Vector3(140f, -200f, -0.1f), menu, "OnBtnOption");
			menu._btnClass = classButton(root, "_btnClass", new Vector3(-340f, 120f, -0.1f));
			menu._prevRankPageBtn = textButton(root, "_prevRankPageBtn", new Vector3(-80f, -120f, -0.1f), menu, "OnClickPrevPage");
			menu._nextRankPageBtn = textButton(root, "_nextRankPageBtn", new Vector3(80f, -120f, -0.1f), menu, "OnClickNextPage");

			menu._rankingRank = new SpriteText[5];
			menu._rankingName = new SpriteText[5];
			menu._rankingScore = new SpriteText[5];
			menu._rankingKillDeath = new SpriteText[5];
			menu._rankingClass = new UIButton[5];
			for (int i = 0; i < 5; i++) {
				GameObject row = child(root, "rank" + i, new Vector3(0f, 80f - 30f * i, -0.1f));
				menu._rankingRank[i] = child(row, "_rankingRank", new Vector3(-120f, 0f, 0f)).AddComponent<SpriteText>();
				menu._rankingClass[i] = classButton(row, "_rankingClass", new Vector3(-90f, 0f, 0f));
				menu._rankingName[i] = child(row, "_rankingName", new Vector3(-40f, 0f, 0f)).AddComponent<SpriteText>();
				menu._rankingScore[i] = child(row, "_rankingScore", new Vector3(40f, 0f, 0f)).AddComponent<SpriteText>();
				menu._rankingKillDeath[i] = child(row, "_rankingKillDeath", new Vector3(100f, 0f, 0f)).AddComponent<SpriteText>();
			}

			menu._textBonusReward = child(root, "_textBonusReward", new Vector3(260f, 120f, -0.1f)).AddComponent<SpriteText>();
			rewardPrice(menu._textBonusReward.gameObject);
			menu._rankingRewards = new SpriteText[9];
			for (int i = 0; i < menu._rankingRewards.Length; i++) {
				menu._rankingRewards[i] = child(root, "_rankingReward" + i, new Vector3(260f, 90f - 22f * i, -0.1f)).AddComponent<SpriteText>();
				rewardPrice(menu._rankingRewards[i].gameObject);
			}

			menu._roomList = child(root, "_roomList", new Vector3(-200f, -40f, -0.1f)).AddComponent<UIScrollList>();
			menu._mapOptions = new RoomListMenuController.OptionContext[] { option("random", 0), option("map_arena", 301), option("map_ruins", 302), option("map_bridge", 303) };
			menu._modeOptions = new RoomListMenuController.OptionContext[] { option("random", 0), option("stage_deathmatch", 2), option("stage_deathmatch_juggernaut", 6) };
			menu._enterRoomDialogPrefab = (GameObject)Resources.Load("Dialog_EnterRoom");
			return root;
		}

		// the reward of a rank reward's text: UI_Price under it (RewardController; its count the SpriteText on it)
		private static void rewardPrice(GameObject text)
		{
			GameObject price = reward();
			price.name = "UI_Price";
			price.transform.parent = text.transform;
			price.transform.localPosition = new Vector3(60f, 0f, -0.1f);
		}

		// EnterRoomDialog: the first page (create, join, search options, exit) and the options page (the map's prev/next and
		// picture, the modes random, death match and juggernaut with their lamps, create or search, close)
		private static GameObject enterRoom()
		{
			GameObject root = new GameObject("Dialog_EnterRoom");
			EnterRoomDialog dialog = root.AddComponent<EnterRoomDialog>();

			GameObject entry = child(root, "_enterRoomRoot", Vector3.zero);
			dialog._enterRoomRoot = entry.transform;
			dialog._enterRoomRootTitle = child(entry, "_enterRoomRootTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnEnterRoomRootCreateRoom = button(entry, "_btnEnterRoomRootCreateRoom", new Vector3(0f, 50f, -0.1f), dialog, "OnBtnCreateRoom");
			dialog._btnEnterRoomRootJoinRoom = button(entry, "_btnEnterRoomRootJoinRoom", new Vector3(0f, 0f, -0.1f), dialog, "OnBtnJoinRoom");
			dialog._btnEnterRoomRootOption = button(entry, "_btnEnterRoomRootOption", new Vector3(0f, -50f, -0.1f), dialog, "OnBtnJoinRoomOption");
			button(entry, "_btnExit", new Vector3(180f, 120f, -0.1f), dialog, "OnBtnExit");

			GameObject options = child(root, "_createRoomOrJoinOptionDialog", Vector3.zero);
			dialog._createRoomOrJoinOptionDialog = options.transform;
			dialog._createRoomOrJoinOptionDialogTitle = child(options, "_createRoomOrJoinOptionDialogTitle", new Vector3(0f, 140f, -0.1f)).AddComponent<SpriteText>();
			dialog._textOptionMap = child(options, "_textOptionMap", new Vector3(-160f, 80f, -0.1f)).AddComponent<SpriteText>();
			dialog._optionMap = new EnterRoomDialog.RoomOptionUIContext();
			dialog._optionMap._prev = button(options, "_prev", new Vector3(-80f, 80f, -0.1f), null, null);
			dialog._optionMap._next = button(options, "_next", new Vector3(80f, 80f, -0.1f), null, null);
			dialog._optionMap._optionName = child(options, "_optionName", new Vector3(0f, 80f, -0.1f)).AddComponent<SpriteText>();
			UIButton mapImage = button(options, "_btnMapImage", new Vector3(0f, 20f, -0.1f), null, null);
			mapImage.SetMaterial(material("MapImages"));
			dialog._btnMapImage = mapImage.transform;
			dialog._textOptionMode = child(options, "_textOptionMode", new Vector3(-160f, -40f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnOptionRandom = button(options, "_btnOptionRandom", new Vector3(-80f, -40f, -0.1f), dialog, "OnBtnOptionRandom");
			dialog._btnOptionDeathMatch = button(options, "_btnOptionDeathMatch", new Vector3(0f, -40f, -0.1f), dialog, "OnBtnOptionDeathMatch");
			dialog._btnOptionJuggernaut = button(options, "_btnOptionJuggernaut", new Vector3(80f, -40f, -0.1f), dialog, "OnBtnOptionJuggernaut");
			foreach (UIButton mode in new UIButton[] { dialog._btnOptionRandom, dialog._btnOptionDeathMatch, dialog._btnOptionJuggernaut })
				button(mode.gameObject, "img_lamp", new Vector3(-30f, 0f, -0.1f), null, null);
			dialog._btnStartGame = button(options, "_btnStartGame", new Vector3(0f, -110f, -0.1f), dialog, "OnBtnStart").transform;
			button(options, "_btnClosePopUp", new Vector3(180f, 140f, -0.1f), dialog, "OnBtnClosePopUp");
			return root;
		}

		// FriendlyMatchDialog: create, enter (then the room number and enter), its texts, exit
		private static GameObject friendlyMatch()
		{
			GameObject root = new GameObject("Dialog_FriendlyMatch");
			FriendlyMatchDialog dialog = root.AddComponent<FriendlyMatchDialog>();
			dialog._title = child(root, "_title", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textEnterRoomDesc = child(root, "_textEnterRoomDesc", new Vector3(0f, 60f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnCreateFriendlyRoom = button(root, "_btnCreateFriendlyRoom", new Vector3(-100f, -40f, -0.1f), dialog, "OnBtnCreateRoom");
			dialog._btnEnterFriendlyRoom = button(root, "_btnEnterFriendlyRoom", new Vector3(100f, -40f, -0.1f), dialog, "OnBtnEnterRoom");
			dialog._editRoomNo = child(root, "_editRoomNo", new Vector3(0f, 0f, -0.1f)).AddComponent<UITextField>();
			dialog._btnConfirmEnterFriendlyRoom = button(root, "_btnConfirmEnterFriendlyRoom", new Vector3(0f, -80f, -0.1f), dialog, "OnBtnEnterRoom");
			button(root, "_btnExit", new Vector3(180f, 120f, -0.1f), dialog, "OnBtnExit");
			return root;
		}

		// NetworkLobbyMenuController: three places a team (name, state, level, kills, class), ready or start, the room's texts
		private static GameObject lobbyMenu()
		{
			GameObject root = new GameObject("Menu_Lobby");
			NetworkLobbyMenuController menu = root.AddComponent<NetworkLobbyMenuController>();
			menu._redPlayers = lobbyTeam(root, "red", -200f);
			menu._bluePlayers = lobbyTeam(root, "blue", 200f);
			menu._btnReadyOrStart = button(root, "_btnReadyOrStart", new Vector3(300f, -200f, -0.1f), menu, "OnBtnReadyOrStart");
			return root;
		}

		private static NetworkLobbyMenuController.Player[] lobbyTeam(GameObject root, string team, float x)
		{
			NetworkLobbyMenuController.Player[] players = new NetworkLobbyMenuController.Player[3];
			for (int i = 0; i < players.Length; i++) {
				GameObject place = child(root, team + i, new Vector3(x, 60f - 50f * i, -0.1f));
				NetworkLobbyMenuController.Player player = new NetworkLobbyMenuController.Player();
				player._btnClass = classButton(place, "_btnClass", new Vector3(-80f, 0f, 0f));
				player._textName = child(place, "_textName", new Vector3(-20f, 0f, 0f)).AddComponent<SpriteText>();
				player._textDesc = child(place, "_textDesc", new Vector3(40f, 0f, 0f)).AddComponent<SpriteText>();
				player._textKD = child(place, "_textKD", new Vector3(70f, 0f, 0f)).AddComponent<SpriteText>();
				player._textState = child(place, "_textState", new Vector3(100f, 0f, 0f)).AddComponent<SpriteText>();
				players[i] = player;
			}
			return players;
		}

		// for the scene table
		public static GameObject Child(GameObject parent, string name, Vector3 position)
		{
			return child(parent, name, position);
		}

		public static UIButton Button(GameObject parent, string name, Vector3 position, MonoBehaviour script, string method)
		{
			return button(parent, name, position, script, method);
		}

		public static Material Material(string name)
		{
			return material(name);
		}

		public static bool IsUI(string name)
		{
			return _ui.Contains(name);
		}

		private static void add(string name, Func<GameObject> build)
		{
			Engine.Prefabs[name] = build;
			_ui.Add(name);
		}

		// ModalDialogController: the background button holds the title; OK and Cancel call the dialog
		private static GameObject modalDialog(string name, float width, float height)
		{
			GameObject root = new GameObject(name);
			ModalDialogController dialog = root.AddComponent<ModalDialogController>();

			dialog._btnBackground = button(root, "_btnBackground", Vector3.zero, null, null);
			dialog._btnBackground.SetSize(width, height);
			dialog._btnOK = button(root, "_btnOK", new Vector3(-width / 4f, -height / 3f, -0.1f), dialog, "OnBtnOK");
			dialog._btnCancel = button(root, "_btnCancel", new Vector3(width / 4f, -height / 3f, -0.1f), dialog, "OnBtnCancel");
			dialog._textMessage = child(root, "_textMessage", new Vector3(0f, height / 8f, -0.1f)).AddComponent<SpriteText>();
			return root;
		}

		// GoldGemBPController: its three texts are its fields
		private static GameObject goldGemBP()
		{
			GameObject root = new GameObject("UI_GoldGemBP");
			root.AddComponent<GoldGemBPController>();
			return root;
		}

		// PriceController: the unit icon img_unit (gold, gem, BP by its state) left of the price text
		private static GameObject price()
		{
			GameObject root = new GameObject("UI_Price");
			root.AddComponent<PriceController>();
			UIButton unit = button(root, "img_unit", new Vector3(-30f, 0f, -0.1f), null, null);
			unit.SetMaterial(material("GoldGemBP"));
			return root;
		}

		// RewardController: the count is the SpriteText on its own object; the icon is made by the code
		private static GameObject reward()
		{
			GameObject root = new GameObject("UI_Reward");
			root.AddComponent<SpriteText>();
			root.AddComponent<RewardController>();
			return root;
		}

		// ClassIconSelector: on a button drawn from the class icon sheet
		private static GameObject classIcon()
		{
			GameObject root = new GameObject("UI_ClassIcon");
			root.AddComponent<UIButton>().SetMaterial(material("ClassIcon"));
			root.AddComponent<ClassIconSelector>();
			return root;
		}

		// SetItemDetailDialog: four item slots, each a button with a lens_mark button, and a close button
		private static GameObject setItemDetail()
		{
			GameObject root = new GameObject("Dialog_SetItemDetail");
			SetItemDetailDialog dialog = root.AddComponent<SetItemDetailDialog>();
			dialog._itemObjs = new GameObject[4];
			for (int i = 0; i < dialog._itemObjs.Length; i++) {
				UIButton slot = button(root, "item_" + i, new Vector3(0f, 20f, -0.1f), null, null);
				button(slot.gameObject, "lens_mark", new Vector3(40f, 40f, -0.1f), null, null);
				dialog._itemObjs[i] = slot.gameObject;
			}
			button(root, "_btnClose", new Vector3(0f, -120f, -0.1f), dialog, "OnBtnClose");
			return root;
		}

		// RandomBoxDetailPopupDialog: its texts are its fields; buy and cancel buttons
		private static GameObject randomBoxDetail()
		{
			GameObject root = new GameObject("Dialog_RandomBoxDetail");
			RandomBoxDetailPopupDialog dialog = root.AddComponent<RandomBoxDetailPopupDialog>();
			button(root, "_btnBuy", new Vector3(-100f, -120f, -0.1f), dialog, "OnBtnBuy");
			button(root, "_btnCancel", new Vector3(100f, -120f, -0.1f), dialog, "OnBtnCancel");
			return root;
		}

		// InvenMenuController (the inventory and the shop): the products (a UI_ShopItem row each; a tapped one is asked to be
		// bought), the character's items (a UI_InvenItem row each; a tapped one is the buttons' item), the item buttons
		private static GameObject invenMenu(string name)
		{
			GameObject root = new GameObject(name);
			InvenMenuController menu = root.AddComponent<InvenMenuController>();
			menu._shopList = child(root, "_shopList", new Vector3(150f, 0f, -0.1f)).AddComponent<UIScrollList>();
			menu._shopList.scriptWithMethodToInvoke = menu;
			menu._shopList.methodToInvoke = "OnSelectProduct";
			menu._prefabShopItem = (GameObject)Resources.Load("UI_ShopItem");
			menu._invenList = child(root, "_invenList", new Vector3(-200f, 0f, -0.1f)).AddComponent<UIScrollList>();
			menu._prefabInvenItem = (GameObject)Resources.Load("UI_InvenItem");
			button(root, "_btnOpenBox", new Vector3(-340f, -200f, -0.1f), menu, "OnBtnOpenBox");
			button(root, "_btnEnchant", new Vector3(-260f, -200f, -0.1f), menu, "OnBtnEnchant");
			button(root, "_btnCompose", new Vector3(-180f, -200f, -0.1f), menu, "OnBtnCompose");
			button(root, "_btnSell", new Vector3(-100f, -200f, -0.1f), menu, "OnBtnSell");
			button(root, "_btnBreak", new Vector3(-20f, -200f, -0.1f), menu, "OnBtnBreak");
			button(root, "_btnUseBooster", new Vector3(60f, -200f, -0.1f), menu, "OnBtnUseBooster");
			button(root, "_btnEquip", new Vector3(140f, -200f, -0.1f), menu, "OnBtnEquip");
			return root;
		}

		// ShopItemController on a list item: its price is a UI_Price, the event/new/hot marks' materials are its own; the texts,
		// the item and lens buttons and the marks are its fields
		private static GameObject shopItem()
		{
			GameObject root = new GameObject("UI_ShopItem");
			root.AddComponent<UIListItemContainer>();
			ShopItemController item = root.AddComponent<ShopItemController>();
			GameObject itemPrice = price();
			itemPrice.name = "_itemPrice";
			itemPrice.transform.parent = root.transform;
			itemPrice.transform.localPosition = new Vector3(0f, -60f, -0.1f);
			item._itemPrice = itemPrice.GetComponent<PriceController>();
			item._newEventHotMark = new Material[] { material("MarkEvent"), material("MarkNew"), material("MarkHot") };
			// a sale's and a bonus's percent digits (and the bonus's text) show with their mark
			item._salesMark = button(root, "_salesMark", new Vector3(-60f, 60f, -0.2f), null, null);
			item._salePctFirst = button(item._salesMark.gameObject, "_salePctFirst", new Vector3(-10f, 0f, -0.1f), null, null);
			item._salePctSecond = button(item._salesMark.gameObject, "_salePctSecond", new Vector3(10f, 0f, -0.1f), null, null);
			item._bonusMark = button(root, "_bonusMark", new Vector3(-60f, 60f, -0.2f), null, null);
			item._bonusPctFirst = button(item._bonusMark.gameObject, "_bonusPctFirst", new Vector3(-10f, 0f, -0.1f), null, null);
			item._bonusPctSecond = button(item._bonusMark.gameObject, "_bonusPctSecond", new Vector3(10f, 0f, -0.1f), null, null);
			item._bonusDesc = child(item._bonusMark.gameObject, "_bonusDesc", new Vector3(0f, -30f, -0.1f)).AddComponent<SpriteText>();
			return root;
		}

		// an item row of the inventory: its text
		private static GameObject invenItem()
		{
			GameObject root = new GameObject("UI_InvenItem");
			root.AddComponent<UIListItemContainer>();
			child(root, "_text", Vector3.zero).AddComponent<SpriteText>();
			return root;
		}

		// GachaResultDialog: the rolling group (the box, the open button with its effect animation) and the result group (the
		// notice, the item, buy more, OK)
		private static GameObject gachaResult()
		{
			GameObject root = new GameObject("Dialog_GachaResult");
			GachaResultDialog dialog = root.AddComponent<GachaResultDialog>();
			dialog._textTitle = child(root, "_textTitle", new Vector3(0f, 150f, -0.1f)).AddComponent<SpriteText>();
			dialog._groupRolling = child(root, "_groupRolling", Vector3.zero);
			dialog._btnBoxAnim = button(dialog._groupRolling, "_btnBoxAnim", new Vector3(0f, 30f, -0.1f), null, null);
			dialog._btnOpen = button(dialog._groupRolling, "_btnOpen", new Vector3(0f, -100f, -0.1f), dialog, "OnBtnOpen");
			GameObject effect = child(dialog._btnOpen.gameObject, "_btnOpenEffectAnim", new Vector3(0f, 0f, -0.1f));
			effect.AddComponent<MeshRenderer>().sharedMaterial = material("OpenEffect");
			dialog._btnOpenEffectAnim = effect.AddComponent<SpriteAnimHandler>();
			dialog._btnOpenEffectAnim.tilesX = 4;
			dialog._btnOpenEffectAnim.tilesY = 2;
			dialog._groupResult = child(root, "_groupResult", Vector3.zero);
			dialog._textNotice = child(dialog._groupResult, "_textNotice", new Vector3(0f, 80f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnItem = button(dialog._groupResult, "_btnItem", new Vector3(0f, 0f, -0.1f), null, null);
			dialog._btnBuyMore = button(dialog._groupResult, "_btnBuyMore", new Vector3(-100f, -100f, -0.1f), dialog, "OnBtnBuyMore");
			dialog._btnOK = button(dialog._groupResult, "_btnOK", new Vector3(100f, -100f, -0.1f), dialog, "OnBtnOK");
			return root;
		}

		// NotEnoughGemBuyDialog: its texts (yes and no on their buttons) are its fields
		private static GameObject notEnoughGemBuy()
		{
			GameObject root = new GameObject("Dialog_NotEnoughGemBuy");
			NotEnoughGemBuyDialog dialog = root.AddComponent<NotEnoughGemBuyDialog>();
			dialog._yes = child(button(root, "_btnYes", new Vector3(-100f, -100f, -0.1f), dialog, "OnBtnYes").gameObject, "_yes", Vector3.zero).AddComponent<SpriteText>();
			dialog._no = child(button(root, "_btnNo", new Vector3(100f, -100f, -0.1f), dialog, "OnBtnNo").gameObject, "_no", Vector3.zero).AddComponent<SpriteText>();
			return root;
		}

		// OpGiftNoticeDialog: the receive button and three item slots; its texts are its fields
		private static GameObject opGiftNotice()
		{
			GameObject root = new GameObject("Dialog_OpGiftNotice");
			OpGiftNoticeDialog dialog = root.AddComponent<OpGiftNoticeDialog>();
			dialog._btnRecvGift = button(root, "_btnRecvGift", new Vector3(0f, -120f, -0.1f), dialog, "OnBtnRecvGift");
			dialog._itemObjs = new UIButton[3];
			for (int i = 0; i < dialog._itemObjs.Length; i++)
				dialog._itemObjs[i] = button(root, "_itemObj" + i, new Vector3(-160f + 160f * i, 0f, -0.1f), null, null);
			return root;
		}

		// BreakItemResultDialog: its texts are its fields; OK closes it
		private static GameObject breakItemResult()
		{
			GameObject root = new GameObject("Dialog_BreakItemResult");
			BreakItemResultDialog dialog = root.AddComponent<BreakItemResultDialog>();
			dialog._btnOK = button(root, "_btnOK", new Vector3(0f, -100f, -0.1f), dialog, "OnBtnOK");
			return root;
		}

		// GameNoticeDialog: the background the notice grows on, the close button; its texts are its fields
		private static GameObject gameNotice()
		{
			GameObject root = new GameObject("Dialog_GameNotice");
			GameNoticeDialog dialog = root.AddComponent<GameNoticeDialog>();
			dialog._btnBackground = button(root, "_btnBackground", Vector3.zero, null, null);
			dialog._btnBackground.SetSize(600f, 400f);
			dialog._btnClose = button(root, "_btnClose", new Vector3(260f, 160f, -0.1f), dialog, "OnBtnClose");
			return root;
		}

		// TorchTitleMessage's title: a button (its state the back colour) with the effect animation "anim"
		private static GameObject titleMessage()
		{
			GameObject root = new GameObject("UI_TitleMessage");
			root.AddComponent<UIButton>().SetSize(480f, 80f);
			GameObject anim = child(root, "anim", new Vector3(0f, 0f, -0.1f));
			anim.AddComponent<MeshRenderer>().sharedMaterial = material("TitleEffect");
			SpriteAnimHandler handler = anim.AddComponent<SpriteAnimHandler>();
			handler.tilesX = 4;
			handler.tilesY = 4;
			return root;
		}

		// RalratiaLiveDialog: texts, the live info and login buttons, and a close button
		private static GameObject ralratiaLive()
		{
			GameObject root = new GameObject("Dialog_RalratiaLive");
			RalratiaLiveDialog dialog = root.AddComponent<RalratiaLiveDialog>();
			dialog._textTitle = child(root, "_textTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textDesc = child(root, "_textDesc", new Vector3(0f, 60f, -0.1f)).AddComponent<SpriteText>();
			dialog._textLiveLogin = child(root, "_textLiveLogin", new Vector3(0f, 0f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnLiveInfo = button(root, "_btnLiveInfo", new Vector3(-100f, -80f, -0.1f), dialog, "OnBtnLiveInfo");
			dialog._btnLogin = button(root, "_btnLogin", new Vector3(100f, -80f, -0.1f), dialog, "OnBtnChangeAccount");
			button(root, "_btnExit", new Vector3(180f, 120f, -0.1f), dialog, "OnBtnExit");
			return root;
		}

		// ServerSelectMenuController: the region radio buttons (one group), the texts and OK
		private static GameObject serverSelect()
		{
			GameObject root = new GameObject("Dialog_ServerSelect");
			ServerSelectMenuController dialog = root.AddComponent<ServerSelectMenuController>();
			dialog._textTitle = child(root, "_textTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textMessage = child(root, "_textMessage", new Vector3(0f, 80f, -0.1f)).AddComponent<SpriteText>();
			dialog._rdoAsia = radio(root, "_rdoAsia", new Vector3(0f, 40f, -0.1f));
			dialog._rdoAmerica = radio(root, "_rdoAmerica", new Vector3(0f, 0f, -0.1f));
			dialog._rdoEurope = radio(root, "_rdoEurope", new Vector3(0f, -40f, -0.1f));
			dialog._rdoKorea = radio(root, "_rdoKorea", new Vector3(0f, -80f, -0.1f));
			dialog._btnOK = button(root, "_btnOK", new Vector3(0f, -130f, -0.1f), dialog, "OnBtnOK");
			return root;
		}

		// ChatController and its log (MessageManager): the input, the channel title, the chat icon with its "new"
		// mark, the recent message, a close button
		private static GameObject chat()
		{
			GameObject root = new GameObject("Dialog_Chat");
			ChatController dialog = root.AddComponent<ChatController>();
			root.AddComponent<MessageManager>()._textLog = child(root, "_textLog", new Vector3(0f, 40f, -0.1f)).AddComponent<SpriteText>();
			dialog._chatInput = child(root, "_chatInput", new Vector3(0f, -120f, -0.1f)).AddComponent<UITextField>();
			dialog._btnChatting = button(root, "_btnChatting", new Vector3(-360f, -200f, -0.1f), null, null);
			button(dialog._btnChatting.gameObject, "UI_NewAnim", new Vector3(20f, 20f, -0.1f), null, null);
			dialog._btnRecentChatMessage = button(root, "_btnRecentChatMessage", new Vector3(0f, -200f, -0.1f), null, null);
			dialog._btnRecentChatMessage.gameObject.AddComponent<RecentChatMessageController>();
			button(root, "_btnClose", new Vector3(360f, 200f, -0.1f), dialog, "OnBtnClose");
			return root;
		}

		// MainMenuController: the mode buttons (the tower, death match and boss raid ones with their event mark,
		// the boss raid's lock), character, skill, homepage, save data, account and help buttons; the character's turning area
		private static GameObject mainMenu()
		{
			GameObject root = new GameObject("Menu_Main");
			MainMenuController menu = root.AddComponent<MainMenuController>();
			menu._singleBtn = button(root, "_singleBtn", new Vector3(200f, 120f, -0.1f), menu, "OnBtnSinglePlay");
			menu._unlimitedTowerBtn = button(root, "_unlimitedTowerBtn", new Vector3(200f, 60f, -0.1f), menu, "OnBtnUnlimitedTowerPlay");
			menu._deathMatchBtn = button(root, "_deathMatchBtn", new Vector3(200f, 0f, -0.1f), menu, "OnBtnDeathMatch");
			menu._bossRaidBtn = button(root, "_bossRaidBtn", new Vector3(200f, -60f, -0.1f), menu, "OnBtnBossRaid");
			foreach (UIButton mode in new UIButton[] { menu._unlimitedTowerBtn, menu._deathMatchBtn, menu._bossRaidBtn })
				button(mode.gameObject, "img_event", new Vector3(60f, 20f, -0.1f), null, null);
			button(menu._bossRaidBtn.gameObject, "img_lock", new Vector3(-60f, 0f, -0.1f), null, null);
			menu._charBtn = button(root, "_charBtn", new Vector3(-200f, -120f, -0.1f), menu, "OnBtnChangeCharacter");
			menu._charRotateBtn = button(root, "_charRotateBtn", Vector3.zero, null, null);	// over the character: a drag turns it
			menu._charRotateBtn.SetSize(240f, 320f);
			button(root, "_btnSkill", new Vector3(-100f, -200f, -0.1f), menu, "OnBtnSkill");
			menu._homepage = button(root, "_homepage", new Vector3(-340f, 200f, -0.1f), menu, "OnBtnHomepage");
			button(root, "_btnOption", new Vector3(-340f, 0f, -0.1f), menu, "OnBtnOption");
			menu._saveDataBtn = button(root, "_saveDataBtn", new Vector3(-340f, 150f, -0.1f), menu, "OnBtnSaveData");
			menu._accountBtn = button(root, "_accountBtn", new Vector3(-340f, 100f, -0.1f), menu, "OnBtnAccount");
			button(root, "_btnHelp", new Vector3(-340f, 50f, -0.1f), menu, "OnBtnHelp");
			return root;
		}

		// SaveDataMgmtDialog: its texts, save (backup) and load (restore) buttons, and an exit button
		private static GameObject saveData()
		{
			GameObject root = new GameObject("Dialog_SaveData");
			SaveDataMgmtDialog dialog = root.AddComponent<SaveDataMgmtDialog>();
			dialog._textTitle = child(root, "_textTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textMessage = child(root, "_textMessage", new Vector3(0f, 60f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnSave = button(root, "_btnSave", new Vector3(-100f, -80f, -0.1f), dialog, "OnBtnSave");
			dialog._btnLoad = button(root, "_btnLoad", new Vector3(100f, -80f, -0.1f), dialog, "OnBtnLoad");
			button(root, "_btnExit", new Vector3(180f, 120f, -0.1f), dialog, "OnBtnExit");
			return root;
		}

		// SkillMenuController: the tabs (each with its UI_NewAnim mark) over their panels (each with its UI_Emphas_Circle); the
		// active skill buttons Btn_Skill<index><level> (the six active skills 0-5, the BP ones from 6 on), the passive skill
		// buttons (each with its Btn_Gage), the classes' titles, the texts, the learn buttons with their prices, and
		// SkillRelocationDialog in the relocation panel
		private static GameObject skillMenu()
		{
			GameObject root = new GameObject("Menu_Skill");
			SkillMenuController menu = root.AddComponent<SkillMenuController>();
			menu._btnTabActive = skillTab(root, "_btnTabActive", -300f, menu, "OnActiveSkillTab");
			menu._btnTabBP = skillTab(root, "_btnTabBP", -200f, menu, "OnActiveBPSkillTab");
			menu._btnTabPassive = skillTab(root, "_btnTabPassive", -100f, menu, "OnPassiveSkillTab");
			menu._btnTabRelocation = skillTab(root, "_btnTabRelocation", 0f, menu, "OnSkillRelocation");
			menu._panelActive = skillPanel(root, "_panelActive");
			menu._panelBP = skillPanel(root, "_panelBP");
			menu._panelPassive = skillPanel(root, "_panelPassive");
			menu._panelRelocation = skillPanel(root, "_panelRelocation");

			menu._activeSkillButtons = skillButtons(menu._panelActive, "_activeSkillButtons", 11, 12, 21, 31, 41);
			menu._activeBPSkillButtons = skillButtons(menu._panelBP, "_activeBPSkillButtons", 61);
			menu._activeSkillTitle_Archer = button(menu._panelActive, "_activeSkillTitle_Archer", new Vector3(-200f, 140f, -0.1f), null, null).gameObject;
			menu._activeSkillTitle_Berserker = button(menu._panelActive, "_activeSkillTitle_Berserker", new Vector3(-200f, 140f, -0.1f), null, null).gameObject;
			menu._activeSkillTitle_Sorceress = button(menu._panelActive, "_activeSkillTitle_Sorceress", new Vector3(-200f, 140f, -0.1f), null, null).gameObject;
			menu._bpSkillTitle_Archer = button(menu._panelBP, "_bpSkillTitle_Archer", new Vector3(-200f, 140f, -0.1f), null, null).gameObject;
			menu._bpSkillTitle_Berserker = button(menu._panelBP, "_bpSkillTitle_Berserker", new Vector3(-200f, 140f, -0.1f), null, null).gameObject;
			menu._bpSkillTitle_Sorceress = button(menu._panelBP, "_bpSkillTitle_Sorceress", new Vector3(-200f, 140f, -0.1f), null, null).gameObject;

			menu._passiveSkillButtons = child(menu._panelPassive, "_passiveSkillButtons", Vector3.zero);
			int[] passives = { 1002, 1004 };
			menu._passiveSkillButtonPairs = new SkillMenuController.PassiveSkillButtonPair[passives.Length];
			for (int i = 0; i < passives.Length; i++) {
				SkillMenuController.PassiveSkillButtonPair pair = new SkillMenuController.PassiveSkillButtonPair();
				pair._skillIndex = passives[i];
				pair._button = button(menu._passiveSkillButtons, "Btn_Passive" + passives[i], new Vector3(-250f + 80f * i, 60f, -0.1f), null, null);
				button(pair._button.gameObject, "Btn_Gage", new Vector3(0f, -30f, -0.1f), null, null);
				menu._passiveSkillButtonPairs[i] = pair;
			}
			menu._passiveTextCategory1 = child(menu._panelPassive, "_passiveTextCategory1", new Vector3(-250f, 110f, -0.1f)).AddComponent<SpriteText>();
			menu._passiveTextCategory2 = child(menu._panelPassive, "_passiveTextCategory2", new Vector3(-250f, 10f, -0.1f)).AddComponent<SpriteText>();
			menu._passiveTextCategory3 = child(menu._panelPassive, "_passiveTextCategory3", new Vector3(-250f, -90f, -0.1f)).AddComponent<SpriteText>();

			menu._skillDesc = child(root, "_skillDesc", new Vector3(200f, 120f, -0.1f)).AddComponent<SpriteText>();
			menu._skillDetail = child(root, "_skillDetail", new Vector3(200f, 60f, -0.1f)).AddComponent<SpriteText>();
			menu._reqLevel = child(root, "_reqLevel", new Vector3(200f, 0f, -0.1f)).AddComponent<SpriteText>();
			menu._btnBuyGold = button(root, "_btnBuyGold", new Vector3(140f, -150f, -0.1f), menu, "OnBuyByGold");
			menu._priceGold = skillPrice(menu._btnBuyGold.gameObject, "_priceGold");
			menu._btnBuyGem = button(root, "_btnBuyGem", new Vector3(260f, -150f, -0.1f), menu, "OnBuyByGem");
			menu._priceGem = skillPrice(menu._btnBuyGem.gameObject, "_priceGem");
			menu._activeNotLearned = material("SkillNotLearned");
			menu._activeLearned = material("SkillLearned");
			menu._exclamationMarkPrefab = (GameObject)Resources.Load("UI_ExclamationMark");
			menu._skillRelocationDialog = skillRelocation(menu._panelRelocation);
			return root;
		}

		private static UIButton skillTab(GameObject root, string name, float x, MonoBehaviour menu, string method)
		{
			UIButton tab = button(root, name, new Vector3(x, 200f, -0.1f), menu, method);
			button(tab.gameObject, "UI_NewAnim", new Vector3(30f, 20f, -0.1f), null, null);
			return tab;
		}

		private static GameObject skillPanel(GameObject root, string name)
		{
			GameObject panel = child(root, name, Vector3.zero);
			button(panel, "UI_Emphas_Circle", Vector3.zero, null, null);
			return panel;
		}

		// the skill buttons of a panel, each named after its skill index and level
		private static GameObject skillButtons(GameObject panel, string name, params int[] keys)
		{
			GameObject buttons = child(panel, name, Vector3.zero);
			for (int i = 0; i < keys.Length; i++)
				button(buttons, "Btn_Skill" + keys[i], new Vector3(-250f + 60f * (keys[i] / 10), 80f - 60f * (keys[i] % 10), -0.1f), null, null).SetMaterial(material("SkillIcon"));
			return buttons;
		}

		// PriceController as in UI_Price: the unit icon img_unit left of the price text
		private static PriceController skillPrice(GameObject parent, string name)
		{
			GameObject go = child(parent, name, new Vector3(0f, -30f, -0.1f));
			PriceController price = go.AddComponent<PriceController>();
			price._textPrice = child(go, "_textPrice", Vector3.zero).AddComponent<SpriteText>();
			button(go, "img_unit", new Vector3(-30f, 0f, -0.1f), null, null).SetMaterial(material("GoldGemBP"));
			return price;
		}

		// SkillRelocationDialog: a group a skill slot (the skill groups of the level table), its skills' buttons and the button of
		// the skill equipped there; the skill's title and the equip button
		private static SkillRelocationDialog skillRelocation(GameObject panel)
		{
			GameObject go = child(panel, "_skillRelocationDialog", Vector3.zero);
			SkillRelocationDialog dialog = go.AddComponent<SkillRelocationDialog>();
			dialog._btnEquipSkill = button(go, "_btnEquipSkill", new Vector3(200f, -150f, -0.1f), dialog, "OnBtnEquipSkill");
			dialog._btnSkillTitle = child(go, "_btnSkillTitle", new Vector3(200f, 100f, -0.1f)).AddComponent<SpriteText>();
			int[][] groups = { new int[] { 1, 6 }, new int[] { 2 }, new int[] { 3 }, new int[] { 4 } };
			dialog._skillButtonGroups = new SkillRelocationDialog.SkillButtonGroup[groups.Length];
			for (int g = 0; g < groups.Length; g++) {
				SkillRelocationDialog.SkillButtonGroup group = new SkillRelocationDialog.SkillButtonGroup();
				group._skillGroup = g + 1;
				group._btnEquipedSkill = button(go, "Btn_Equiped" + (g + 1), new Vector3(-250f, 100f - 60f * g, -0.1f), null, null);
				group._btnPairs = new SkillRelocationDialog.SkillButtonPair[groups[g].Length];
				for (int i = 0; i < groups[g].Length; i++) {
					SkillRelocationDialog.SkillButtonPair pair = new SkillRelocationDialog.SkillButtonPair();
					pair._skillIndex = groups[g][i];
					pair._btn = button(go, "Btn_Reloc" + groups[g][i], new Vector3(-150f + 60f * i, 100f - 60f * g, -0.1f), null, null);
					pair._btn.SetMaterial(material("SkillIcon"));
					group._btnPairs[i] = pair;
				}
				dialog._skillButtonGroups[g] = group;
			}
			return dialog;
		}

		// the mark on a skill that can be learned (SkillMenuController's _exclamationMarkPrefab), and the cap on a locked one
		private static GameObject exclamationMark()
		{
			GameObject root = new GameObject("UI_ExclamationMark");
			root.AddComponent<UIButton>();
			return root;
		}

		private static GameObject skillDisableCap()
		{
			GameObject root = new GameObject("UI_SkillDisableCap");
			root.AddComponent<UIButton>();
			return root;
		}

		// RalratiaLiveMoveDataDialog: its texts, the move and login (change account) buttons, and an exit button
		private static GameObject ralratiaLiveMoveData()
		{
			GameObject root = new GameObject("Dialog_RalratiaLiveMoveData");
			RalratiaLiveMoveDataDialog dialog = root.AddComponent<RalratiaLiveMoveDataDialog>();
			dialog._textTitle = child(root, "_textTitle", new Vector3(0f, 120f, -0.1f)).AddComponent<SpriteText>();
			dialog._textDesc = child(root, "_textDesc", new Vector3(0f, 60f, -0.1f)).AddComponent<SpriteText>();
			dialog._textLiveLogin = child(root, "_textLiveLogin", new Vector3(0f, 0f, -0.1f)).AddComponent<SpriteText>();
			dialog._btnMoveData = button(root, "_btnMoveData", new Vector3(-100f, -80f, -0.1f), dialog, "OnBtnMoveData");
			dialog._btnLogin = button(root, "_btnLogin", new Vector3(100f, -80f, -0.1f), dialog, "OnBtnChangeAccount");
			button(root, "_btnExit", new Vector3(180f, 120f, -0.1f), dialog, "OnBtnExit");
			return root;
		}

		// the help page (a page-sized button behind) with SupportDialog: its texts and a close button
		private static GameObject help()
		{
			GameObject root = new GameObject("Dialog_Help");
			root.AddComponent<UIButton>().SetSize(600f, 400f);
			SupportDialog dialog = root.AddComponent<SupportDialog>();
			dialog._title = child(root, "_title", new Vector3(0f, 160f, -0.1f)).AddComponent<SpriteText>();
			dialog._head = child(root, "_head", new Vector3(0f, 90f, -0.1f)).AddComponent<SpriteText>();
			dialog._contact = child(root, "_contact", new Vector3(0f, 0f, -0.1f)).AddComponent<SpriteText>();
			dialog._csCode = child(root, "_csCode", new Vector3(0f, -80f, -0.1f)).AddComponent<SpriteText>();
			button(root, "_btnClose", new Vector3(270f, 170f, -0.1f), dialog, "OnClose");
			return root;
		}

		private static UIRadioBtn radio(GameObject parent, string name, Vector3 position)
		{
			return child(parent, name, position).AddComponent<UIRadioBtn>();
		}

		// a material asset of the prefab (a blank: nothing is drawn)
		private static Material material(string name)
		{
			Material mat = (Material)Activator.CreateInstance(typeof(Material), true);
			mat.name = name;
			return mat;
		}

		private static UIButton button(GameObject parent, string name, Vector3 position, MonoBehaviour script, string method)
		{
			UIButton btn = child(parent, name, position).AddComponent<UIButton>();
			btn.scriptWithMethodToInvoke = script;
			btn.methodToInvoke = method ?? string.Empty;
			return btn;
		}

		private static GameObject child(GameObject parent, string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = position;
			return go;
		}
	}
}

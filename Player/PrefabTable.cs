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
			add("Menu_Inven", () => { GameObject root = new GameObject("Menu_Inven"); root.AddComponent<InvenMenuController>(); return root; });
			add("Dialog_SetItemDetail", setItemDetail);
			add("Dialog_RandomBoxDetail", randomBoxDetail);
			add("UI_TitleMessage", titleMessage);
			add("Dialog_RalratiaLive", ralratiaLive);
			add("Dialog_ServerSelect", serverSelect);
			add("Dialog_Chat", chat);
			add("Menu_Main", mainMenu);
			add("Dialog_SaveData", saveData);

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
			add("Dialog_DeathMatchResult", () => deathMatchResult("Dialog_DeathMatchResult"));
			add("Dialog_JuggernautResult", () => deathMatchResult("Dialog_JuggernautResult"));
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
			mob._sightRange = 6f;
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

		private static GameObject simulatedPC()
		{
			TorchPCSimulatedController pc = character("PC_Simulated", Vector3.zero, 0f).AddComponent<TorchPCSimulatedController>();
			pc._MaxHP = 500f;
			pc._MaxMana = 100f;
			pc._resistPriority = new TorchCharacterController.ResistPriority(1, 1);
			pc._animContext = anim(5f);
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
		// the boss raid's lock), character, skill, homepage, save data and account buttons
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
			button(root, "_btnSkill", new Vector3(-100f, -200f, -0.1f), menu, "OnBtnSkill");
			menu._homepage = button(root, "_homepage", new Vector3(-340f, 200f, -0.1f), menu, "OnBtnHomepage");
			menu._saveDataBtn = button(root, "_saveDataBtn", new Vector3(-340f, 150f, -0.1f), menu, "OnBtnSaveData");
			menu._accountBtn = button(root, "_accountBtn", new Vector3(-340f, 100f, -0.1f), menu, "OnBtnAccount");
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

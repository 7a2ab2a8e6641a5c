// The player's scene table: for each scene the code loads, the objects and components the code
// expects there (what a Unity scene file would hold). Serialized fields left null get blank
// placeholders (Placeholders).
using StandIn;
using UnityEngine;

namespace TorchPlayer
{
	public static class SceneTable
	{
		public static void Register()
		{
			Engine.Scenes["Logo"] = buildLogo;
			Engine.Scenes["Config"] = buildConfig;
			Engine.Scenes["JawDropper_Menu"] = buildMenu;
			Engine.Scenes[MenuManager.GAME_SCENE] = buildGame;
		}

		// the title scene; LogoSceneHandler comes here when it is in the build
		private static void buildLogo()
		{
			buildUI();
			new GameObject("TorchStringTable").AddComponent<TorchStringTable>();
		}

		// the boot scene of the managers that stay (ConfigSceneHandler, BoosterManager); it goes on to the menu
		private static void buildConfig()
		{
			new GameObject("ConfigSceneHandler").AddComponent<ConfigSceneHandler>();
			new GameObject("BoosterManager").AddComponent<BoosterManager>();
		}

		// the menu scene; under the UI camera the notice message (its text in control_text) and the exp booster
		private static void buildMenu()
		{
			buildUI();
			Transform uiCamera = GameObject.Find("UICamera").transform;

			GameObject notice = new GameObject("NoticeMessage");
			notice.transform.parent = uiCamera;
			notice.AddComponent<UIButton>().SetSize(480f, 60f);
			GameObject noticeText = new GameObject("control_text");
			noticeText.transform.parent = notice.transform;
			noticeText.AddComponent<SpriteText>();
			notice.AddComponent<NoticeMessageController>();

			GameObject expBooster = new GameObject("ExpBooster");
			expBooster.transform.parent = uiCamera;
			expBooster.AddComponent<ExpBoosterUI>();
		}

		// the game scene: the stage of JDConfig's mode (the level scene handler, a later issue, will open
		// its level instead): a death match arena for a death match, else a stage of monsters
		private static void buildGame()
		{
			if (JDConfig.Instance.IsPVP())
				buildDeathMatch();
			else
				buildStage();
		}

		// a stage: the local PC (a sorceress without a selected character) at the start, a goblin in front
		// of it, the orc that comes when the goblin dies and whose death clears the stage, a barrel; the time
		// limit (its trigger ends the stage failed, as the PC's death does), the game result; the attack and
		// skill buttons
		private static void buildStage()
		{
			buildUI();
			buildArena();
			TorchPCLocalController pc = PrefabTable.LocalPC(Vector3.zero);
			buildBattleUI(pc);
			TorchDeadTrigger pcDead = pc.gameObject.AddComponent<TorchDeadTrigger>();
			pcDead._char = pc;
			pcDead._gameEnd = TorchTrigger.GameEndAction.e_Fail;

			// the goblin first; when it dies the orc comes
			TorchMobAIController goblin = PrefabTable.Mob("Goblin", new Vector3(0f, 0f, 2.2f), 100f, 10, 2f, 0.1f, 0, false);
			TorchMobAIController orc = PrefabTable.Mob("Orc", new Vector3(2f, 0f, 5f), 300f, 20, 5f, 0.2f, 2, true);
			TorchDeadTrigger goblinDead = goblin.gameObject.AddComponent<TorchDeadTrigger>();
			goblinDead._char = goblin;
			goblinDead._activateObjs = new GameObject[] { orc.gameObject };
			TorchDeadTrigger orcDead = orc.gameObject.AddComponent<TorchDeadTrigger>();
			orcDead._char = orc;
			orcDead._gameEnd = TorchTrigger.GameEndAction.e_Success;
			orc.gameObject.SetActiveRecursively(false);

			GameObject barrel = new GameObject("Barrel");
			barrel.transform.position = new Vector3(-5f, 0f, 1f);
			barrel.AddComponent<Animation>();
			barrel.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
			BgBreakableBehaviour breakable = barrel.AddComponent<BgBreakableBehaviour>();
			breakable._MaxHP = 30f;
			breakable._breakDamage = 15;
			breakable._resistPriority = new TorchCharacterController.ResistPriority(9, 9);
			breakable._hitStatusAttr = PrefabTable.Hit(true, false, 1f);

			TorchTimeTrigger timeLimit = new GameObject("TimeLimit").AddComponent<TorchTimeTrigger>();
			timeLimit._expireTime = 60f;
			timeLimit._showTimer = true;
			timeLimit._gameEnd = TorchTrigger.GameEndAction.e_Fail;

			new GameObject("GameResult").AddComponent<TorchGameResult>();
			new GameObject("StageStart").AddComponent<StageStart>();
		}

		// a death match arena: the local PC (the room's other players come in when the stage starts), the
		// score board (red, blue, goal; the juggernaut's goal, leaderboard and score), the three kill notices
		private static void buildDeathMatch()
		{
			buildUI();
			buildArena();
			buildBattleUI(PrefabTable.LocalPC(Vector3.zero));

			Transform uiCamera = GameObject.Find("UICamera").transform;
			GameObject board = PrefabTable.Child(uiCamera.gameObject, "UI_DeathMatch", new Vector3(0f, 200f, 5f));
			DeathMatchContext context = board.AddComponent<DeathMatchContext>();
			context._btnScoreBoardMyTeam = PrefabTable.Button(board, "_btnScoreBoardMyTeam", new Vector3(0f, 0f, 0f), null, null);
			context._btnScoreBoardMyTeam.SetMaterial(PrefabTable.Material("ScoreBoard"));
			context._textRedScore = PrefabTable.Child(board, "_textRedScore", new Vector3(-60f, 0f, -0.1f)).AddComponent<SpriteText>();
			context._textBlueScore = PrefabTable.Child(board, "_textBlueScore", new Vector3(60f, 0f, -0.1f)).AddComponent<SpriteText>();
			context._textGoalScore = PrefabTable.Child(board, "_textGoalScore", new Vector3(0f, -20f, -0.1f)).AddComponent<SpriteText>();
			context._btnJuggernautGoalScoreBg = PrefabTable.Button(board, "_btnJuggernautGoalScoreBg", new Vector3(0f, 0f, 0f), null, null);
			context._textJuggernautGoalScore = PrefabTable.Child(context._btnJuggernautGoalScoreBg.gameObject, "_textJuggernautGoalScore", new Vector3(0f, 0f, -0.1f)).AddComponent<SpriteText>();

			GameObject leaderBoard = PrefabTable.Child(board, "_juggernautLeaderBoard", new Vector3(300f, -40f, 0f));
			InGameLeaderBoard leaders = leaderBoard.AddComponent<InGameLeaderBoard>();
			leaders._myScoreText = PrefabTable.Child(PrefabTable.Child(leaderBoard, "MyScore", new Vector3(0f, 40f, 0f)), "_myScoreText", Vector3.zero).AddComponent<SpriteText>();
			leaders._imgRanker = new UIButton[3];
			for (int i = 0; i < leaders._imgRanker.Length; i++)
				leaders._imgRanker[i] = PrefabTable.Button(leaderBoard, "_imgRanker" + i, new Vector3(0f, -30f * i, 0f), null, null);
			context._juggernautLeaderBoard = leaders;

			GameObject notices = PrefabTable.Child(uiCamera.gameObject, "UI_DeathMatchNotice", new Vector3(0f, 120f, 5f));
			context._textNotices = new DeathMatchContext.TextDeathMatchNotice[3];
			for (int i = 0; i < context._textNotices.Length; i++) {
				DeathMatchContext.TextDeathMatchNotice line = new DeathMatchContext.TextDeathMatchNotice();
				GameObject row = PrefabTable.Child(notices, "notice" + i, new Vector3(0f, -24f * i, 0f));
				line.actor = PrefabTable.Child(row, "actor", Vector3.zero).AddComponent<SpriteText>();
				line.act = PrefabTable.Child(row, "act", Vector3.zero).AddComponent<SpriteText>();
				line.target = PrefabTable.Child(row, "target", Vector3.zero).AddComponent<SpriteText>();
				context._textNotices[i] = line;
			}

			new GameObject("StageStart").AddComponent<StageStart>();
		}

		// the camera that looks at the stage, and its floor
		private static void buildArena()
		{
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<IsometricCameraController>();

			GameObject floor = new GameObject("Floor");
			floor.layer = TorchCharacterController.bgLayer;
			BoxCollider ground = floor.AddComponent<BoxCollider>();
			ground.center = new Vector3(0f, -0.5f, 0f);
			ground.size = new Vector3(60f, 1f, 60f);
		}

		// the UI root's in-game widgets, and the attack and skill buttons that call the local PC
		private static void buildBattleUI(TorchPCLocalController pc)
		{
			GameObject uiCamera = GameObject.Find("UICamera");
			UIRootController root = uiCamera.GetComponent<UIRootController>();
			root._btnPause = PrefabTable.Button(uiCamera, "_btnPause", new Vector3(360f, 200f, 5f), null, null);
			root._btnTimer = PrefabTable.Button(uiCamera, "_btnTimer", new Vector3(0f, 220f, 5f), null, null);
			root._resurrectTime = PrefabTable.Button(uiCamera, "_resurrectTime", new Vector3(0f, 60f, 5f), null, null);
			root._mobHP = PrefabTable.Button(uiCamera, "_mobHP", new Vector3(0f, 180f, 5f), null, null);
			root._notice = PrefabTable.Child(uiCamera, "_notice", new Vector3(0f, 100f, 5f)).AddComponent<SpriteText>();
			root._stageClear = PrefabTable.Button(uiCamera, "_stageClear", new Vector3(0f, 0f, 5f), null, null);
			root._timeGainedEffectPrefab = ((GameObject)Resources.Load("FX_ValueGained")).transform;

			GameObject resultMenu = PrefabTable.Child(uiCamera, "_gameResultMenu", new Vector3(0f, 0f, 4f));
			GameResultMenuController result = resultMenu.AddComponent<GameResultMenuController>();
			result._textTitle = PrefabTable.Child(resultMenu, "_textTitle", new Vector3(0f, 80f, -0.1f)).AddComponent<SpriteText>();
			result._textTime = PrefabTable.Child(resultMenu, "_textTime", new Vector3(0f, 30f, -0.1f)).AddComponent<SpriteText>();
			result._textScore = PrefabTable.Child(resultMenu, "_textScore", new Vector3(0f, 0f, -0.1f)).AddComponent<SpriteText>();
			result._btnOK = PrefabTable.Button(resultMenu, "_btnOK", new Vector3(0f, -80f, -0.1f), result, "OnBtnOK");
			root._gameResultMenu = result;

			PrefabTable.Button(uiCamera, "_btnAttack", new Vector3(320f, -180f, 5f), pc, "OnBtnAttack");
			for (int i = 1; i <= 4; i++)
				PrefabTable.Button(uiCamera, "_btnSkill" + i, new Vector3(200f + 40f * i, -120f, 5f), pc, "OnBtnSkill" + i);
		}

		// every scene: EZ GUI's manager and the UI camera, which carries the UI root
		private static void buildUI()
		{
			GameObject uiCamera = new GameObject("UICamera");
			Camera camera = uiCamera.AddComponent<Camera>();
			uiCamera.AddComponent<UIRootController>();

			UIManager manager = new GameObject("UIManager").AddComponent<UIManager>();
			EZCameraSettings settings = new EZCameraSettings();
			settings.camera = camera;
			manager.uiCameras = new EZCameraSettings[] { settings };
		}
	}
}

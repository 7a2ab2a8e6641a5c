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
			Engine.Scenes["JawDropper_Start"] = buildStart;
			Engine.Scenes["Config"] = buildConfig;
			Engine.Scenes[MenuManager.MENU_SCENE] = buildMenu;
			Engine.Scenes[MenuManager.GAME_SCENE] = buildGame;
		}

		// the title scene: LogoSceneHandler, its logos (the language BI, the privacy button, the loading bar, the
		// version and "touch screen" on the game logo) and login button; the string table; the scene's own UI
		// manager and camera (the main camera), which the handler lets go when the menu scene comes in under it
		private static void buildLogo()
		{
			GameObject uiManager = new GameObject("UIManager");
			GameObject uiCamera = PrefabTable.Child(uiManager, "UICamera", Vector3.zero);
			uiCamera.tag = "MainCamera";
			EZCameraSettings settings = new EZCameraSettings();
			settings.camera = uiCamera.AddComponent<Camera>();
			uiManager.AddComponent<UIManager>().uiCameras = new EZCameraSettings[] { settings };
			new GameObject("TorchStringTable").AddComponent<TorchStringTable>();

			GameObject title = new GameObject("LogoSceneHandler");
			LogoSceneHandler handler = title.AddComponent<LogoSceneHandler>();
			handler._uiManager = uiManager;
			handler._uiCamera = uiCamera.transform;
			handler._publisherLogo = PrefabTable.Button(title, "_publisherLogo", Vector3.zero, null, null);
			handler._booleanLogo = PrefabTable.Button(title, "_booleanLogo", Vector3.zero, null, null);
			handler._gameLogo = PrefabTable.Button(title, "_gameLogo", Vector3.zero, null, null);
			GameObject gameLogo = handler._gameLogo.gameObject;
			handler._langBI = PrefabTable.Button(gameLogo, "_langBI", new Vector3(0f, 120f, -0.1f), null, null);
			handler._btnPrivacyPolicy = PrefabTable.Button(gameLogo, "_btnPrivacyPolicy", new Vector3(320f, -200f, -0.1f), handler, "OnBtnPrivacy");
			handler._imgLoadingBg = PrefabTable.Button(gameLogo, "_imgLoadingBg", new Vector3(0f, -160f, -0.1f), null, null);
			handler._imgLoading = PrefabTable.Button(gameLogo, "_imgLoading", new Vector3(0f, -160f, -0.2f), null, null);
			handler._textVersion = PrefabTable.Child(gameLogo, "_textVersion", new Vector3(-340f, -220f, -0.1f)).AddComponent<SpriteText>();
			handler._textTouchScreen = PrefabTable.Child(gameLogo, "_textTouchScreen", new Vector3(0f, -120f, -0.1f)).AddComponent<SpriteText>();
			handler._btnLogin = PrefabTable.Button(title, "_btnLogin", new Vector3(320f, 200f, -0.1f), handler, "OnBtnLogin");
		}

		// the menu scene the title loads under itself: the menu scene and the managers that stay from it on
		// (the shop client with the product table the scene gives it, billing, the boosters)
		private static void buildStart()
		{
			new GameObject("BoosterManager").AddComponent<BoosterManager>();	// the menus' exp booster widget asks it: awake before it
			buildMenu();
			new GameObject("ShopClient").AddComponent<ShopClient>()._assetShopProductTable = (TextAsset)Resources.Load("ShopProductTable");
			new GameObject("IAPManager").AddComponent<IAPManager>();
		}

		// the boot scene of the managers that stay (ConfigSceneHandler, BoosterManager, the string table); it goes on
		// to the menu without the title
		private static void buildConfig()
		{
			new GameObject("ConfigSceneHandler").AddComponent<ConfigSceneHandler>();
			new GameObject("BoosterManager").AddComponent<BoosterManager>();
			new GameObject("TorchStringTable").AddComponent<TorchStringTable>();
		}

		// the menu scene; under the UI camera the menu manager with its back button, chat button, gold/gem/BP texts
		// and chat window (hidden until the menus show them), the notice message (its text in control_text) and
		// the exp booster
		private static void buildMenu()
		{
			buildUI();
			Transform uiCamera = GameObject.Find("UICamera").transform;

			GameObject menus = PrefabTable.Child(uiCamera.gameObject, "MenuManager", Vector3.forward * 5f);
			MenuManager manager = menus.AddComponent<MenuManager>();
			// the selected character, before the menus' 3D background (the lobby takes it into its room), and the camera on it
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<IsometricCameraController>();
			PrefabTable.LocalPC(Vector3.zero);
			manager._btnMenuBack = PrefabTable.Button(menus, "_btnMenuBack", new Vector3(-360f, 200f, -0.1f), manager, "MenuBack");
			manager._goldAndGemUI = PrefabTable.Child(menus, "_goldAndGemUI", new Vector3(0f, 220f, -0.1f));
			manager._textGold = PrefabTable.Child(manager._goldAndGemUI, "_textGold", new Vector3(-100f, 0f, 0f)).AddComponent<SpriteText>();
			manager._textGem = PrefabTable.Child(manager._goldAndGemUI, "_textGem", Vector3.zero).AddComponent<SpriteText>();
			manager._textBP = PrefabTable.Child(manager._goldAndGemUI, "_textBP", new Vector3(100f, 0f, 0f)).AddComponent<SpriteText>();
			GoldGemBPController goldGemBP = manager._goldAndGemUI.AddComponent<GoldGemBPController>();	// the bar is the gold/gem/BP widget too
			goldGemBP._textGold = manager._textGold;
			goldGemBP._textGem = manager._textGem;
			goldGemBP._textBP = manager._textBP;
			manager._btnChat = PrefabTable.Button(menus, "_btnChat", new Vector3(-360f, -200f, -0.1f), null, null);
			manager._chatDialog = (GameObject)Object.Instantiate(Resources.Load("Dialog_Chat"));
			manager._chatDialog.transform.parent = uiCamera;
			foreach (GameObject hidden in new GameObject[] { manager._btnMenuBack.gameObject, manager._goldAndGemUI, manager._btnChat.gameObject, manager._chatDialog })
				hidden.SetActiveRecursively(false);

			// the chat button (the chat window's chat icon, with its "new" mark) opens the window; the recent message shows
			// under it while the window is closed, and opens it too
			ChatController chat = manager._chatDialog.GetComponent<ChatController>();
			Object.Destroy(chat._btnChatting.gameObject);	// the window's own icon and mark: the menu's chat button is its icon
			chat._btnChatting = manager._btnChat;
			PrefabTable.Button(manager._btnChat.gameObject, "UI_NewAnim", new Vector3(20f, 20f, -0.1f), null, null).gameObject.SetActiveRecursively(false);
			chat._btnRecentChatMessage.transform.parent = menus.transform;
			foreach (UIButton opens in new UIButton[] { manager._btnChat, chat._btnRecentChatMessage }) {
				opens.scriptWithMethodToInvoke = manager;
				opens.methodToInvoke = "OnBtnChat";
			}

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

		// the level scene (the game scene, ProtoLevelSceneHandler): the stage's camera and floor, the local PC (its
		// death fails the stage) with the attack and skill buttons, a barrel, the background music, the game result,
		// a death match's score board; then the level scene handler, and the levels under LevelRoot (LevelTable),
		// of which the handler enables JDConfig's: it places the PC at its starting point, and its triggers spawn
		// the mobs (in network play the room's players come in)
		private static void buildGame()
		{
			buildUI();
			buildArena();
			TorchPCLocalController pc = PrefabTable.LocalPC(Vector3.zero);
			buildBattleUI(pc);
			TorchDeadTrigger pcDead = pc.gameObject.AddComponent<TorchDeadTrigger>();
			pcDead._char = pc;
			pcDead._gameEnd = TorchTrigger.GameEndAction.e_Fail;

			GameObject barrel = new GameObject("Barrel");
			barrel.transform.position = new Vector3(-5f, 0f, 1f);
			barrel.AddComponent<Animation>();
			barrel.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
			BgBreakableBehaviour breakable = barrel.AddComponent<BgBreakableBehaviour>();
			breakable._MaxHP = 30f;
			breakable._breakDamage = 15;
			breakable._resistPriority = new TorchCharacterController.ResistPriority(9, 9);
			breakable._hitStatusAttr = PrefabTable.Hit(true, false, 1f);

			GameObject music = new GameObject("BGM");
			music.AddComponent<AudioSource>();
			music.AddComponent<TorchAudioAutoPlayer>();

			new GameObject("GameResult").AddComponent<TorchGameResult>();
			if (JDConfig.Instance.IsPVP())
				buildDeathMatch();

			new GameObject("ProtoLevelSceneHandler").AddComponent<ProtoLevelSceneHandler>();
			LevelTable.Build();
		}

		// a death match's score board (red, blue, goal; the juggernaut's goal, leaderboard and score), the three
		// kill notices
		private static void buildDeathMatch()
		{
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

		// the UI root's in-game widgets, the attack and skill buttons that call the local PC, the joystick it reads
		private static void buildBattleUI(TorchPCLocalController pc)
		{
			GameObject uiCamera = GameObject.Find("UICamera");
			UIRootController root = uiCamera.GetComponent<UIRootController>();
			root._btnPause = PrefabTable.Button(uiCamera, "_btnPause", new Vector3(360f, 200f, 5f), root, "OnBtnPause");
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
			result._textGold = PrefabTable.Child(resultMenu, "_textGold", new Vector3(-80f, -30f, -0.1f)).AddComponent<SpriteText>();
			result._textExp = PrefabTable.Child(resultMenu, "_textExp", new Vector3(80f, -30f, -0.1f)).AddComponent<SpriteText>();
			result._textItems = PrefabTable.Child(resultMenu, "_textItems", new Vector3(0f, -50f, -0.1f)).AddComponent<SpriteText>();
			result._btnOK = PrefabTable.Button(resultMenu, "_btnOK", new Vector3(-80f, -80f, -0.1f), result, "OnBtnOK");
			result._btnRetry = PrefabTable.Button(resultMenu, "_btnRetry", new Vector3(80f, -80f, -0.1f), result, "OnBtnRetry");
			root._gameResultMenu = result;

			PrefabTable.Button(uiCamera, "_btnAttack", new Vector3(320f, -180f, 5f), pc, "OnBtnAttack");
			for (int i = 1; i <= 4; i++)
				PrefabTable.Button(uiCamera, "_btnSkill" + i, new Vector3(200f + 40f * i, -120f, 5f), pc, "OnBtnSkill" + i);

			// the joystick and its knob, drawn where a finger goes down in its area (the screen's bottom left quarter)
			JoystickController joystick = PrefabTable.Child(uiCamera, "_joystick", new Vector3(-280f, -140f, 5f)).AddComponent<JoystickController>();
			joystick._normalizedInputArea = new Vector2(0.5f, 0.5f);
			SimpleSprite pad = joystick.gameObject.AddComponent<SimpleSprite>();
			pad.SetSize(128f, 128f);
			pad.SetMaterial(PrefabTable.Material("Joystick"));
			SimpleSprite knob = PrefabTable.Child(joystick.gameObject, "_joystickDir", new Vector3(0f, 0f, 1f)).AddComponent<SimpleSprite>();
			knob.SetSize(64f, 64f);
			knob.SetMaterial(PrefabTable.Material("JoystickDir"));
			joystick._joystickDir = knob.transform;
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

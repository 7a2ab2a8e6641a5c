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

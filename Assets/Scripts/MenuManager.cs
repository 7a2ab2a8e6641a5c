using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using obritia.Game;
using obritia.Shop;
using PridaRix;

// the menu scene's manager: shows one menu at a time by its name (ChangeMenu, MenuBack; each menu is
// made from its prefab the first time, under the UI camera), holds what the menus share (the bottom
// menu buttons, the back button, the chat button and window, the gold/gem/BP bar, the 3D background
// with the local PC), and goes on to the game scene and back. It is in the menu scenes; Instance is
// null elsewhere.
public class MenuManager : MonoBehaviour
{
	public const string MENU_SCENE = "JawDropper_Menu";		// 게임에서 돌아오는 메뉴 씬
	public const string GAME_SCENE = "JawDropper_Game";		// JDConfig 의 레벨을 여는 게임 씬
	private const string MAIN_MENU = "main";
	private const string CHAT_DIALOG_PREFAB = "Dialog_Chat";
	private const string OP_GIFT_DIALOG_PREFAB = "Dialog_OpGiftNotice";
	private const string GAME_NOTICE_DIALOG_PREFAB = "Dialog_GameNotice";
	private const float MENU_DISTANCE = 5.0f;				// UI 카메라에서 메뉴까지
	private const float DIALOG_DISTANCE = 1.5f;
	private const int CPI_REQUEST_TRIES = 5;

	// the menus by the names ChangeMenu takes, and the prefab each is made from
	private static readonly Dictionary<string, string> MENU_PREFABS = new Dictionary<string, string>() {
		{ "main", "Menu_Main" },						// MainMenuController
		{ "stage", "Menu_Stage" },						// 싱글 플레이 스테이지
		{ "roomlist", "Menu_RoomList" },				// RoomListMenuController: 데스매치 방 목록
		{ "lobby", "Menu_Lobby" },						// NetworkLobbyMenuController
		{ "unlimitedtower", "Menu_UnlimitedTower" },	// UnlimitedTowerMenuController
		{ "bossraid", "Menu_BossRaid" },				// BossRaidMenuController
		{ "skill", "Menu_Skill" },						// SkillMenuController
		{ "char", "Menu_Character" },					// 캐릭터 선택, 만들기
		{ "inven", "Menu_Inven" },						// InvenMenuController
		{ "shop", "Menu_Shop" },
		{ "settings", "Menu_Settings" },
	};

	public GameObject _chatDialog;			// 채팅 창 (ChatController, MessageManager)
	public UIButton _btnChat;
	public GameObject _menuButtons;			// 아래의 메뉴 버튼들
	public UIButton _btnMenuBack;
	public GameObject _goldAndGemUI;		// 위의 골드, 젬, BP
	public SpriteText _textGold;
	public SpriteText _textGem;
	public SpriteText _textBP;
	public GameObject _3dBackground;
	public Transform _posLocalPC_MainMenu;	// 메인 메뉴에서 캐릭터가 서는 곳

	[HideInInspector] public bool _showModeNotice = false;	// 모드 메뉴에 들어가면 그 모드의 공지를 보인다
	[HideInInspector] public bool _eventTower = false;		// 이벤트 중인 모드 (메인 메뉴의 표시)
	[HideInInspector] public bool _eventDeathMatch = false;
	[HideInInspector] public bool _eventBossRaid = false;

	private static MenuManager _instance = null;
	private static string _targetMenu = null;		// 씬이 열리면 보일 메뉴 (BackToMainMenu)

	private Dictionary<string, GameObject> _menus = new Dictionary<string, GameObject>();
	private List<string> _history = new List<string>();		// MenuBack 으로 돌아갈 메뉴들
	private string _curMenu = null;
	private bool _created = false;
	private bool _shown = false;
	private bool _cpiRequested = false;

	public static MenuManager Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		// The last Awake wins; OnDestroy clears the instance only while it is still this one.
		_instance = this;
	}

	void Start()
	{
		// 게임에서 돌아왔다: 로그인은 되어 있으니 바로 메뉴를 연다
		if (null != _targetMenu) {
			Create();
			Show();
		}
	}

	void OnDestroy()
	{
		if (this == _instance)
			_instance = null;
	}

	// the shared parts start hidden; the chat window is made from its prefab when the scene has none
	public void Create()
	{
		if (_created)
			return;
		_created = true;

		if (null == _chatDialog) {
			GameObject prefab = Resources.Load(CHAT_DIALOG_PREFAB) as GameObject;
			if (null != prefab) {
				_chatDialog = Instantiate(prefab) as GameObject;
				_chatDialog.transform.parent = uiCamera();
				_chatDialog.transform.localPosition = Vector3.forward * DIALOG_DISTANCE;
				_chatDialog.transform.localRotation = Quaternion.identity;
			}
		}
		if (null != _chatDialog)
			_chatDialog.SetActiveRecursively(false);

		ShowMenuButtons(false);
		ShowMenuBackButton(false);
		ShowChatButton(false);
		ShowGoldAndGemUI(false);
		Toggle3DBackGround(false);
	}

	// the menus come up: the menu BackToMainMenu asked for, else the main menu; the back button goes back a menu
	public void Show()
	{
		_shown = true;
		JDConfig.Instance._menuPhase = true;

		ShowGoldAndGemUI(true);
		UpdateUI_Gold();
		UpdateUI_Gem();
		UpdateUI_BP();
		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);

		showGameNotice();
		StartCoroutine("Process_FinishSavedPurchases");

		string target = null == _targetMenu ? MAIN_MENU : _targetMenu;
		// This is cleared so a later Show or scene load does not reopen it. For example, "lobby"
		// builds the history [main, roomlist] for a death match, so MenuBack goes to roomlist,
		// then main.
		_targetMenu = null;
		_history.Clear();
		if (MAIN_MENU != target)
			_history.Add(MAIN_MENU);
		if ("lobby" == target) {
			// back from a network game to its room's lobby: before it the mode's menu; the local PC is the room's player again
			_history.Add(modeMenu("login"));
			// Network's _roomContext must still hold the room when the target is the lobby.
			ObjectManager.Instance.ReplaceLocalPCObjectId(Network.Instance._roomContext.objectId_);
		}
		// The history was built by hand above, so it is not remembered again.
		changeMenu(target, false);
	}

	// the shop server's notices, once a run (GameNoticeDialog)
	private void showGameNotice()
	{
		GameObject prefab = Resources.Load(GAME_NOTICE_DIALOG_PREFAB) as GameObject;
		if (null == prefab)
			return;
		GameObject dialog = Instantiate(prefab) as GameObject;
		dialog.transform.parent = uiCamera();
		dialog.transform.localPosition = Vector3.forward * DIALOG_DISTANCE;
		dialog.transform.localRotation = Quaternion.identity;
		dialog.SetActiveRecursively(false);
		dialog.GetComponent<GameNoticeDialog>().ShowNotice();
	}

	public bool IsInMenu()
	{
		return _shown;
	}

	public bool IsInMainMenu()
	{
		return _shown && MAIN_MENU == _curMenu;
	}

	// "login" is the chosen mode's own menu, that logs in to its game server
	public void ChangeMenu(string name)
	{
		// PVP is checked before the tower. Both log in before any menu shows.
		if ("login" == name && JDConfig.Instance.IsPVP()) {
			loginGameServer();
			return;
		}
		if ("login" == name && JDConfig.Instance.IsUnlimitTower()) {
			loginTowerServer();
			return;
		}
		changeMenu(name, true);
	}

	// the death match's menu (RoomListMenuController) talks to its game server from the start: it shows once
	// the server has taken the login (by the login server's key); when it does not, a popup says so
	private void loginGameServer()
	{
		TorchSpinner.Instance.ShowSpinner(true);
		// A false return means no attempt started. The null answer then hides the spinner and
		// shows the failure popup.
		if (!Network.Instance.AsyncConnectGameServer(obritia.Common.ServerType.e_DeathMatch, OnGameServerLogin))
			OnGameServerLogin(null);
	}

	// the tower's menu (UnlimitedTowerMenuController) asks the tower's game server for its keys as it starts: the same login, there
	private void loginTowerServer()
	{
		TorchSpinner.Instance.ShowSpinner(true);
		if (!Network.Instance.AsyncConnectGameServer(obritia.Common.ServerType.e_Tower, OnGameServerLogin))
			OnGameServerLogin(null);
	}

	void OnGameServerLogin(obritia.Login.LoginAns ans)
	{
		TorchSpinner.Instance.ShowSpinner(false);
		// Only E_OK opens the menu; a null answer fails too.
		if (null != ans && obritia.Login.LoginAns.Error.E_OK == ans.errorCode) {
			changeMenu("login", true);
			return;
		}
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
		if (null == dialog)
			return;
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("connect_fail");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Show(true);
	}

	// a room's matching category (by the player's level) as the menus show it; none: nothing
	public static string ToString(RoomMatchingCategory roomCat)
	{
		if (RoomMatchingCategory.RMC_None == roomCat)
			return string.Empty;
		return TorchStringTable.Instance.GetString(roomCat.ToString());
	}

	// back to the menu before; the main menu when there is none
	public void MenuBack()
	{
		GameObject menu;
		if (null != _curMenu && _menus.TryGetValue(_curMenu, out menu) && null != menu)
			menu.SendMessage("OnMenuBack", SendMessageOptions.DontRequireReceiver);	// the menu left (the lobby leaves its room)

		string name = MAIN_MENU;
		if (_history.Count > 0) {
			name = _history[_history.Count - 1];
			_history.RemoveAt(_history.Count - 1);
		}
		changeMenu(name, false);
	}

	private void changeMenu(string name, bool remember)
	{
		// "login" is resolved here, so _curMenu and the history only ever hold real menu names.
		name = modeMenu(name);
		GameObject menu = getMenu(name);
		if (null == menu) {
			TorchLogger.LogError("[MenuManager] no menu - " + name);
			return;
		}

		GameObject cur = null;
		// Changing to the current menu only reactivates it and adds nothing to the history.
		if (null != _curMenu && _curMenu != name && _menus.TryGetValue(_curMenu, out cur)) {
			if (remember)
				_history.Add(_curMenu);
			cur.SetActiveRecursively(false);
			if ("lobby" == _curMenu) {
				// the lobby is made for each room: its Awake reads the room's settings (mode, time, score, map)
				_menus.Remove(_curMenu);
				Destroy(cur);
			}
		}

		_curMenu = name;
		JDConfig.Instance._menuName = name;
		menu.SetActiveRecursively(true);
	}

	private static string modeMenu(string name)
	{
		if ("login" != name)
			return name;
		if (JDConfig.Instance.IsUnlimitTower())
			return "unlimitedtower";
		if (JDConfig.Instance.IsBossRaid())
			return "bossraid";
		return "roomlist";
	}

	// the menu of that name, made from its prefab the first time
	private GameObject getMenu(string name)
	{
		GameObject menu;
		// An entry whose object was destroyed is rebuilt.
		if (_menus.TryGetValue(name, out menu) && null != menu)
			return menu;

		string prefabName;
		// An unknown name gives null; changeMenu then logs it and keeps the current menu.
		if (!MENU_PREFABS.TryGetValue(name, out prefabName))
			return null;
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (null == prefab)
			return null;

		prefab.active = false;		// 메뉴는 보일 때 깨어난다: OnEnable 은 그 메뉴가 지금 메뉴가 된 뒤에
		menu = Instantiate(prefab) as GameObject;
		// The prefab's name is kept without the "(Clone)" suffix.
		menu.name = prefabName;
		menu.transform.parent = uiCamera();
		menu.transform.localPosition = Vector3.forward * MENU_DISTANCE;
		menu.transform.localRotation = Quaternion.identity;
		_menus[name] = menu;
		return menu;
	}

	private static Transform uiCamera()
	{
		return UIManager.instance.uiCameras[0].camera.transform;
	}

	// the phone's back button when no dialog is on top: back a menu, or from the main menu ask to exit
	void OnClickBackButton(Transform ctrl)
	{
		// Only the callback SetTopMostCtrl registered for this transform in Show counts.
		if (ctrl != transform)
			return;
		if (IsInMainMenu())
			ShowExitConfirmDialog();
		else
			MenuBack();
	}

	public void ShowExitConfirmDialog()
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
		if (null == dialog)
			return;
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("exit");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("q_exit_game");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
		dialog._callbackOK = OnExitGame;
		dialog.Show(true);
	}

	void OnExitGame(ModalDialogController dialog)
	{
		Application.Quit();
	}

	//---------------------------------
	// 메뉴들이 함께 쓰는 것

	public void ShowMenuButtons(bool isShow)
	{
		if (null != _menuButtons)
			_menuButtons.SetActiveRecursively(isShow);
	}

	public void ShowMenuBackButton(bool isShow)
	{
		if (null != _btnMenuBack)
			_btnMenuBack.gameObject.SetActiveRecursively(isShow);
	}

	// shown only while the chat is on (the settings); its new-message mark only for a line that came in while the chat was closed
	public void ShowChatButton(bool isShow)
	{
		if (null != _btnChat)
			_btnChat.gameObject.SetActiveRecursively(isShow && JDGameData.Settings_ShowChat);
		Transform newMark = null == _btnChat ? null : UnityUtil.FindChild(_btnChat.transform, "UI_NewAnim");
		if (null != newMark && null != _chatDialog)
			newMark.gameObject.SetActiveRecursively(_btnChat.gameObject.active && _chatDialog.GetComponent<ChatController>().Dirty);
	}

	// the chat button (and the recent message under it) opens the chat window
	void OnBtnChat()
	{
		if (null != _chatDialog)
			_chatDialog.SetActiveRecursively(true);
	}

	public void ShowGoldAndGemUI(bool isShow)
	{
		if (null != _goldAndGemUI)
			_goldAndGemUI.SetActiveRecursively(isShow);
	}

	public void UpdateUI_Gold()
	{
		if (null != _textGold)
			_textGold.Text = JDGameData.Gold.ToString();
	}

	public void UpdateUI_Gem()
	{
		if (null != _textGem)
			_textGem.Text = JDGameData.Gem.ToString();
	}

	public void UpdateUI_BP()
	{
		if (null != _textBP)
			_textBP.Text = JDGameData.BP.ToString();
	}

	public void Toggle3DBackGround(bool isShow)
	{
		if (null != _3dBackground)
			_3dBackground.SetActiveRecursively(isShow);
	}

	// the local PC (pc; the one of the stage when null) out of sight, as in the menus that cover it
	public void HideLocalPC(Transform pc = null)
	{
		if (null == pc)
			pc = localPC();
		if (null != pc)
			pc.gameObject.SetActiveRecursively(false);
	}

	// the local PC (pc; the one of the stage when null) where the main menu shows it
	public static void PositionLocalPC_MainMenu(Transform pc)
	{
		if (null == pc)
			pc = localPC();
		if (null == pc)
			return;
		pc.gameObject.SetActiveRecursively(true);
		if (null != _instance && null != _instance._posLocalPC_MainMenu) {
			pc.position = _instance._posLocalPC_MainMenu.position;
			pc.rotation = _instance._posLocalPC_MainMenu.rotation;
		}
	}

	private static Transform localPC()
	{
		return ObjectManager.Instance.GetLocalPC();
	}

	//---------------------------------
	// 게임 씬

	// leaves the menus for the game scene (JDConfig's level); false when no level is chosen
	public bool EnterGameScene(bool isRetry)
	{
		return loadGameScene(isRetry);
	}

	// the same level again, from the game scene
	public static void RetryGameScene()
	{
		loadGameScene(true);
	}

	private static bool loadGameScene(bool isRetry)
	{
		// 0 means no level is chosen, and then no scene loads.
		if (0 == JDConfig.Instance._levelIndex)
			return false;

		TorchLogger.Log(string.Format("[MenuManager] {0} level {1} ({2})", isRetry ? "retry" : "enter", JDConfig.Instance._levelIndex, JDConfig.Instance._roomType));
		// _menuPhase is cleared before the load starts.
		JDConfig.Instance._menuPhase = false;
		Application.LoadLevelAsync(GAME_SCENE);
		return true;
	}

	// from the game (or after the save data is replaced): the menu scene again, showing targetMenu
	public static void BackToMainMenu(string targetMenu)
	{
		_targetMenu = targetMenu;
		JDConfig.Instance._menuPhase = true;
		Application.LoadLevelAsync(MENU_SCENE);
	}

	//---------------------------------
	// 결제

	// the in-app purchases paid before but not finished (IAPManager keeps them): verified again once the shop server is logged in
	IEnumerator Process_FinishSavedPurchases()
	{
		while (null == ShopClient.Instance || !ShopClient.Instance.IsLogined())
			yield return new WaitForSeconds(1.0f);
		if (null == IAPManager.Instance)
			yield break;

		// This loops over a copy, so the saved list may change as transactions finish. Each one
		// waits until no purchase is in process. An unknown product falls back to its id as the
		// name.
		foreach (Transaction tr in IAPManager.Instance.GetSavedTransactions().ToArray()) {
			while (IAPManager.Instance.IsInProcess_IAP())
				yield return null;
			ProductInfo product = ShopClient.Instance.GetCashProduct(tr._productId);
			IAPManager.Instance.FinishUncompletedPurchaseTransaction(tr, null == product ? tr._productId : product.name);
		}
	}

	//---------------------------------
	// 선물

	// the install's CPI reward (a gem gift for installing from an ad) is asked of the shop server once a run
	public void RequestCPIReward()
	{
		if (_cpiRequested)
			return;
		_cpiRequested = true;
		StartCoroutine("Process_RequestCPIReward");
	}

	IEnumerator Process_RequestCPIReward()
	{
		string jsonData = "{\"udid\":\"" + JDGameData.GetUUID() + "\"}";
		// Up to 5 tries, 1 s apart; it stops at the first send that succeeds.
		for (int i = 0; i < CPI_REQUEST_TRIES; ++i) {
			if (null != ShopClient.Instance && ShopClient.Instance.SendCheckGiftReq(jsonData))
				yield break;
			yield return new WaitForSeconds(1.0f);
		}
	}

	// the shop server paid the CPI reward
	public void ShowCPIResult(uint giftGem)
	{
		// The gems are added and flushed before the popup, so the reward is kept even when no
		// dialog opens.
		JDGameData.Gem += giftGem;
		JDGameData.Flush();
		UpdateUI_Gem();

		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
		if (null == dialog)
			return;
		TorchItemDef.ItemData gem = JDItemTable.GetItemData(TorchItemDef.ItemType.Gem);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice_gift");
		dialog._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("get_item_a"),
			giftGem + " " + (null == gem ? string.Empty : gem.displayName));
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Show(true);
	}

	private List<uint> _giftsShown = new List<uint>();		// the operator's gifts whose popup is up

	// the operator's gifts, one popup after another (each until it is received); one whose popup is up is not shown again
	public void ShowOpGiftPopup(OpGiftNoti noti)
	{
		StartCoroutine("Process_ShowOpGifts", noti);
	}

	IEnumerator Process_ShowOpGifts(OpGiftNoti noti)
	{
		foreach (OpGiftNoti.GiftInfo gift in noti.gifts) {
			// Each notice runs its own coroutine, so this skips a gift another notice is already
			// showing. A gift is removed once received, so a later notice can show it again.
			if (_giftsShown.Contains(gift.giftId))
				continue;
			GameObject prefab = Resources.Load(OP_GIFT_DIALOG_PREFAB) as GameObject;
			if (null == prefab) {
				TorchLogger.LogError("[MenuManager] cannot load " + OP_GIFT_DIALOG_PREFAB);
				yield break;
			}
			GameObject dialog = Instantiate(prefab) as GameObject;
			dialog.transform.parent = uiCamera();
			dialog.transform.localPosition = Vector3.forward * DIALOG_DISTANCE;
			dialog.transform.localRotation = Quaternion.identity;

			OpGiftNoticeDialog giftDialog = dialog.GetComponent<OpGiftNoticeDialog>();
			giftDialog.Show(true, gift);
			_giftsShown.Add(gift.giftId);
			// The wait also ends if the dialog component is destroyed.
			while (null != giftDialog && !giftDialog.IsEnded())
				yield return null;
			_giftsShown.Remove(gift.giftId);
			if (null != dialog)
				Destroy(dialog);
		}
	}
}

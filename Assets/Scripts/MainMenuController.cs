/*
 * Drives the main menu screen: it labels the mode buttons from the string table, shows or hides
 * their event and lock badges, and routes button presses to other menus through MenuManager. Each
 * play button first checks that a character exists, then writes the room type, level index and
 * network flags into JDConfig and Network before changing menu. OnEnable hides every badge, and
 * Update then keeps the event badges in step with MenuManager's event flags each frame. Help and
 * save-data dialog prefabs are cached in static fields, so they load once and are shared by every
 * instance.
 */
using UnityEngine;
using System.Collections;

using obritia;
using obritia.Game;
using PridaRix;

public class MainMenuController : MonoBehaviour
{
	public UIButton _singleBtn;
	public UIButton _unlimitedTowerBtn;
	public UIButton _deathMatchBtn;
	public UIButton _bossRaidBtn;
	public UIButton _charBtn;
	public UIButton _charRotateBtn;
	public SpriteText _textDebug;
	public UIButton _homepage;
	public UIButton _saveDataBtn;
	public UIButton _accountBtn;
	
	Transform _eventTowerMark = null;
	Transform _eventDeathMatchMark = null;
	Transform _eventBossRaidMark = null;
	Transform _lockBossRaidMark = null;
	
	/// <summary>
	/// Static, so the first load is shared by every instance and later clicks only instantiate the
	/// prefab.
	/// </summary>
	static GameObject _helpPrefab = null;
	static GameObject _dialogSaveDataPrefab = null;
	
	void Awake() 
	{
		// With no config instance, setup stops here, so the debug text is not cleared and the
		// rotate button gets no drag handler.
		if (null == JDConfig.Instance)
			return;

		_textDebug.Text = string.Empty;
		
		if (null != _charRotateBtn)
		{
			_charRotateBtn.SetInputDelegate(OnDragCharRotate);
		}
	}
		
	/// <summary>
	/// Each drag event turns the local character by a fixed 0.4 step whose direction depends only
	/// on the sign of the horizontal delta. For example, x = 5 turns by -0.4, and a purely vertical
	/// drag with x = 0 turns by +0.4.
	/// </summary>
	private void OnDragCharRotate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			// Drag events with no movement are skipped, so holding still does not keep turning the
			// character.
			if (Mathf.Approximately(ptr.inputDelta.sqrMagnitude, 0))
				return;
			
			Transform transLocalPC = ObjectManager.Instance.GetLocalPC();
			if (null != transLocalPC)
			{
				transLocalPC.RotateAroundLocal(Vector3.up, ((ptr.inputDelta.x > 0) ? -0.4f : 0.4f));
			}
		}
	}
	
	void OnEnable()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		
		_singleBtn.Text = TorchStringTable.Instance.GetString("single_play");
		_unlimitedTowerBtn.Text = TorchStringTable.Instance.GetString("unlimit_tower");
		_deathMatchBtn.Text = TorchStringTable.Instance.GetString("pvp_match_mode");
		_bossRaidBtn.Text = TorchStringTable.Instance.GetString("boss_raid");
		_charBtn.Text = TorchStringTable.Instance.GetString("select_character");
		_homepage.Text = TorchStringTable.Instance.GetString("official_homepage");
		
		MenuManager.Instance.Toggle3DBackGround(true);
		MenuManager.PositionLocalPC_MainMenu(null);
		
		MenuManager.Instance.ShowMenuButtons(true);
		
		MenuManager.Instance.ShowChatButton(false);
		
		if (JDGameData.DirtySkill)
		{
			JDGameData.DirtySkill = SkillMenuController.CheckNotLearnedRest();
		}
		
		// The badges are looked up again on every enable. Any of them that is missing makes the
		// SetActiveRecursively calls below fail.
		_eventTowerMark = UnityUtil.FindChild(_unlimitedTowerBtn.transform, "img_event");
		_eventDeathMatchMark = UnityUtil.FindChild(_deathMatchBtn.transform, "img_event");
		_eventBossRaidMark = UnityUtil.FindChild(_bossRaidBtn.transform, "img_event");
		_lockBossRaidMark = UnityUtil.FindChild(_bossRaidBtn.transform, "img_lock");
		
		// Every badge starts hidden. Update turns on the three event badges as their flags
		// require, but nothing in this class shows the lock badge again.
		_eventTowerMark.gameObject.SetActiveRecursively(false);
		_eventDeathMatchMark.gameObject.SetActiveRecursively(false);
		_eventBossRaidMark.gameObject.SetActiveRecursively(false);
		_lockBossRaidMark.gameObject.SetActiveRecursively(false);
		
		// Account-based play has no local save-data button. OnBtnSaveData also returns early in
		// that case.
		if (JDGameData.IsAccountBased())
		{
			_saveDataBtn.gameObject.SetActiveRecursively(false);
		}
		
		if (MenuManager.Instance.IsInMainMenu())
		{
			TorchLogger.Log("[DEBUG] Process_SendCheckOpGiftReq");
			// Stopping the coroutine first keeps a second enable from running two retry loops at
			// once.
			StopCoroutine("Process_SendCheckOpGiftReq");
			StartCoroutine("Process_SendCheckOpGiftReq");
		}
	}
	/// <summary>
	/// Makes up to five tries, one second apart, to send the gift check, and stops at the first try
	/// that succeeds. If the client first connects and logs in on the third try, the request goes
	/// out about two seconds after the start.
	/// </summary>
	IEnumerator Process_SendCheckOpGiftReq()
	{
		for (int i = 0; i < 5; ++i)
		{
			if (ShopClient.Instance.IsConnected() && 
				ShopClient.Instance.IsLogined() && 
				ShopClient.Instance.SendCheckOpGiftReq())
				yield break;
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	void Start()
	{
		MenuManager.Instance.RequestCPIReward();
	}
	
	/// <summary>
	/// Single play turns the network off, then moves straight to stage selection rather than to the
	/// login menu.
	/// </summary>
	public void OnBtnSinglePlay()
	{
		if (JDGameData.GetCharCount() == 0)
		{
			popupNoCharNotice();
			return;
		}
		
		Network.Instance._offlineMode = true;
        JDConfig.Instance._isNetworkPlay = false;
		
		MenuManager.Instance._showModeNotice = true;
		MenuManager.Instance.ChangeMenu("stage");
	}
	
	public void OnBtnUnlimitedTowerPlay()
	{
		if (JDGameData.GetCharCount() == 0)
		{
			popupNoCharNotice();
			return;
		}
		
		// The tower, death match and boss raid handlers differ only in room type, level index and
		// network flags. All three then go through the login menu.
		JDConfig.Instance._roomType = RoomType.Tower;
        JDConfig.Instance._levelIndex = 901;
		
        JDConfig.Instance._isNetworkPlay = false;
        Network.Instance._offlineMode = true;
		
        MenuManager.Instance._showModeNotice = true;
        MenuManager.Instance.ChangeMenu("login");
	}
	
	public void OnBtnDeathMatch()
	{
		if (JDGameData.GetCharCount() == 0)
		{
			popupNoCharNotice();
			return;
		}
		
		JDConfig.Instance._roomType = RoomType.DeathMatch;
        JDConfig.Instance._levelIndex = 301;
		
        JDConfig.Instance._isNetworkPlay = true;
        Network.Instance._offlineMode = false;
		
        MenuManager.Instance._showModeNotice = true;
        MenuManager.Instance.ChangeMenu("login");
	}
	
	public void OnBtnSkill ()
	{
		if (JDGameData.GetCharCount() == 0)
		{
			popupNoCharNotice();
			return;
		}
		
		MenuManager.Instance.ChangeMenu("skill");
	}
	
	void OnBtnBossRaid ()
	{
		if (JDGameData.GetCharCount() == 0)
		{
			popupNoCharNotice();
			return;
		}
		
		JDConfig.Instance._roomType = RoomType.BossRaid;
        JDConfig.Instance._levelIndex = 902;
		
        JDConfig.Instance._isNetworkPlay = true;
        Network.Instance._offlineMode = false;
		
        MenuManager.Instance._showModeNotice = true;
        MenuManager.Instance.ChangeMenu("login");
	}
	
	public void OnBtnChangeCharacter ()
	{
		MenuManager.Instance.ChangeMenu("char");
	}
	
	public void OnBtnRotateCharacter ()
	{
		MenuManager.Instance.ChangeMenu("char");
	}
	
	void OnBtnOption ()
	{
		MenuManager.Instance.ChangeMenu("settings");
	}
	
	void OnBtnHelp ()
	{
		if (null == _helpPrefab)
		{
			_helpPrefab = Resources.Load("Dialog_Help") as GameObject;
		}
		
		GameObject dlgHelp = Instantiate(_helpPrefab) as GameObject;
		
		dlgHelp.transform.parent = (UIManager.instance.uiCameras[0].camera).transform;
		dlgHelp.transform.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Shared guard for the play and skill buttons when no character exists. It builds an OK-only
	/// modal from the string table.
	/// </summary>
	void popupNoCharNotice()
	{
		ModalDialogController dlg = UIRootController.CreateSimpleModalDialog(null, 2.0f);
		dlg._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dlg._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dlg._flag = ModalDialogController.MB_OK;
		dlg._textMessage.Text = TorchStringTable.Instance.GetString("create_char_first");
		dlg.Show();
	}
	
	void OnBtnHomepage()
	{
		// The homepage address is chosen by the string table's current language. Any language
		// without its own branch falls back to the last address.
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_Korean)
			Application.OpenURL("http://crossevent.ralratia.com/redirect/index.html?seq=262");
		else if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_Japanese)
			Application.OpenURL("http://www.facebook.com/ralratia.japan");
		else if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_Chinese_Simplified)
			Application.OpenURL("http://weibo.com/ralratiachina");
		else
			Application.OpenURL("http://www.facebook.com/ralratia");
	}
	
	void OnBtnSaveData()
	{
		if (JDGameData.IsAccountBased())
			return;
		
		if (null == _dialogSaveDataPrefab)
		{
			_dialogSaveDataPrefab = Resources.Load("Dialog_SaveData") as GameObject;
		}
		
		GameObject saveData = Instantiate(_dialogSaveDataPrefab) as GameObject;

		var dlgCtlr = saveData.GetComponent<SaveDataMgmtDialog>();
		dlgCtlr.Show();
	}
	
	void OnBtnAccount()
	{
		if (JDGameData.IsAccountBased())
		{
			RalratiaManager.Instance.ShowLivePage();
		}
		else
		{
			// Unlike the help and save-data prefabs, this prefab is loaded again on every click. A
			// failed load or instantiate returns without showing anything.
			GameObject prefab = Resources.Load("Dialog_RalratiaLiveMoveData") as GameObject;
			if (null == prefab)
				return;
			
			GameObject dlgMove = Instantiate(prefab) as GameObject;
			if (null == dlgMove)
				return;
			
            dlgMove.transform.parent = (UIManager.instance.uiCameras[0].camera).transform;
            dlgMove.transform.localRotation = Quaternion.identity;
			// The dialog is parented to the first UI camera and placed three units in front of it.
			dlgMove.transform.localPosition = Vector3.forward*3.0f;
            UIRootController.ShowLikeModal(dlgMove.transform, true);
		}
	}
	
	void Update()
	{
		if (_eventDeathMatchMark != null)
		{
			// The badge is only changed when its active state differs from the flag, which avoids
			// a recursive activation call every frame.
			if (MenuManager.Instance._eventDeathMatch != _eventDeathMatchMark.gameObject.active)
			{
				_eventDeathMatchMark.gameObject.SetActiveRecursively(MenuManager.Instance._eventDeathMatch);
			}
		}
		if (_eventTowerMark != null)
		{
			if (MenuManager.Instance._eventTower != _eventTowerMark.gameObject.active)
			{
				_eventTowerMark.gameObject.SetActiveRecursively(MenuManager.Instance._eventTower);
			}
		}
		if (_eventBossRaidMark != null)
		{
			if (MenuManager.Instance._eventBossRaid != _eventBossRaidMark.gameObject.active)
			{
				_eventBossRaidMark.gameObject.SetActiveRecursively(MenuManager.Instance._eventBossRaid);
			}
		}
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Pausing does nothing. On resume, an account-based player who is no longer logged in sees
		// the logout error.
		if (pauseStatus) {
		}
		else
		{
			if (JDGameData.IsAccountBased())
			{
				if( RalratiaManager.Instance.IsLiveLogined() == false )
				{
					ErrorPopup.ShowCustomError("set_account", "live_logout", true);
				}
			}			
		}
	}
}

/*
 * Drives the pre-match lobby screen for a network room, taking its data from the room context that
 * Network.Instance holds. OnEnable leaves at once when offline or disconnected; otherwise it sets
 * the room labels and rebuilds the red and blue player slots from the room's player list, and it
 * asks the server to mark the local player ready. Network handlers then call RefreshPlayerList,
 * SetReady, ChangeTeam, StartGameTimer and StartGameScene to keep the slots and the start button
 * current. Pressing start runs a nine-second countdown coroutine that sends the start request. The
 * countdown's other exits (a player change that breaks the start rules, a start reply, leaving the
 * room) stop the coroutine and give back the controls it locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PridaRix;
using obritia.Game;
using obritia.Shop;
using UnityEngine;

public class NetworkLobbyMenuController : MonoBehaviour {
	/// <summary>
	/// One fixed UI slot on a team panel. info is null while the slot is empty, and the team counts
	/// and SetReady rely on that.
	/// </summary>
	[Serializable]
	public class Player {
		public SpriteText _textName;
		public SpriteText _textState;
		public SpriteText _textDesc;
		public SpriteText _textKD;
		public UIButton _btnClass;

		[HideInInspector]
		public CharacterTotalInfo info;
	}

	/// <summary>
	/// Slot arrays in panel order. createPlayerButtons fills them from index 0 with no bounds
	/// check, so each array needs as many entries as the room can seat on that team.
	/// </summary>
	public Player[] _redPlayers;
	public Player[] _bluePlayers;

	public UIButton _btnReadyOrStart;

	public SpriteText _textRoomTitle;
	public SpriteText _textRoomCat;
	public SpriteText _textRoomNo;

	public SpriteText _textRedTeamTitle;
	public SpriteText _textBlueTeamTitle;

	public SpriteText _textGameTypeTitle;
	public SpriteText _textGameType;

	public SpriteText _textTimeTitle;
	public SpriteText _textTime;

	public SpriteText _textPointTitle;
	public SpriteText _textPoint;

	public SpriteText _textStageTitle;
	public SpriteText _textStage;

	public SpriteText _textNotice;

	public UIButton _imgRedTeamBack;
	public UIButton _imgBlueTeamBack;
	public UIButton _imgJuggernautBack;

	/// <summary>
	/// The local player's entry, found by object id when the slots are rebuilt. OnEnable reads its
	/// ready flag, and SetReady compares entries to it by reference.
	/// </summary>
	private CharacterTotalInfo _myInfo;

	/// <summary>
	/// Set in Awake and never cleared, so it points at the most recently awakened lobby.
	/// </summary>
	public static NetworkLobbyMenuController _instance;

	private void Awake() {
		_instance = this;

		_textRedTeamTitle.Text = TorchStringTable.Instance.GetString("red", true);
		_textBlueTeamTitle.Text = TorchStringTable.Instance.GetString("blue", true);

		_textGameTypeTitle.Text = TorchStringTable.Instance.GetString("game_type", true) + ":";

		if (Network.Instance._roomContext.friendlyMatch_) {	// 방 목록 메뉴는 경기 뒤에 없다 (보스 레이드에도 없다)
			_textGameType.Text = TorchStringTable.Instance.GetString("friendly_room", true);
		}
		else if (JDConfig.Instance.IsPVP_JuggernautMode()) {
			_textGameType.Text = TorchStringTable.Instance.GetString("stage_deathmatch_juggernaut", true);
		}
		else {
			_textGameType.Text = TorchStringTable.Instance.GetString("stage_deathmatch", true);
		}
		
		_textTimeTitle.Text = TorchStringTable.Instance.GetString("game_time", true) + ":";
		// Time limit, target score and map come from the answer that the room list screen stored,
		// so they are filled only in PVP.
		if (JDConfig.Instance.IsPVP())
		{
		    _textTime.Text = string.Format(TorchStringTable.Instance.GetString("min_a", true), RoomListMenuController._ansTimeLimitInMinutes);
		    _textPoint.Text = RoomListMenuController._ansTargetScore.ToString();
		    _textStage.Text = RoomListMenuController.Instance.GetMapName(RoomListMenuController._ansMapLevelIndex);
		}
		_textPointTitle.Text = TorchStringTable.Instance.GetString("target_score", true) + ":";
		_textStageTitle.Text = TorchStringTable.Instance.GetString("map_name", true) + ":";

		_textNotice.Text = string.Empty;
	}

	private void Start() {
		MessageManager.Instance().Message("Chat", TorchStringTable.Instance.GetString("notice_room_chat", true));
	}

	private void OnEnable() {
		// Lets child widgets that handle PositionOnScreen re-anchor themselves. Children with no
		// such handler raise no error.
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

		if (Network.Instance._offlineMode || !Network.Instance.GetSocket().IsConnected()) {
			MenuManager.Instance.MenuBack();
			return;
		}

		if (JDConfig.Instance.IsPVP_JuggernautMode()) {
			_imgRedTeamBack.gameObject.SetActiveRecursively(false);
			_imgBlueTeamBack.gameObject.SetActiveRecursively(false);
			_imgJuggernautBack.gameObject.SetActiveRecursively(true);
		}
		else if (JDConfig.Instance.IsPVP()) {
			_textRoomTitle.Text = TorchStringTable.Instance.GetString("pvp_match_mode", true);

			_imgRedTeamBack.gameObject.SetActiveRecursively(true);
			_imgBlueTeamBack.gameObject.SetActiveRecursively(true);
			_imgJuggernautBack.gameObject.SetActiveRecursively(false);
		}

		_textRoomNo.Text = string.Format(TorchStringTable.Instance.GetString("room_no", true), Network.Instance._roomContext.roomNo_);
		string roomCatString = string.Empty;
		// A friendly match shows no room category, so the label is blanked.
		if (!Network.Instance._roomContext.friendlyMatch_) {
			roomCatString = MenuManager.ToString(Network.Instance._roomContext.roomCat_);
		}
		_textRoomCat.Text = roomCatString;
		// Cleared so that createPlayerButtons can set it afresh from the current player list.
		_myInfo = null;
		createPlayerButtons();

		MenuManager.Instance.Toggle3DBackGround(false);
		MenuManager.Instance.ShowMenuButtons(false);
		MenuManager.Instance.ShowChatButton(true);

		MenuManager.Instance.HideLocalPC(null);

		// A freshly entered player is marked ready on the server at once. The reply comes back
		// through SetReady.
		if (!_myInfo.ready) {
			Network.Instance.SendReadyGameReq(true);
		}

		ObjectManager.Instance.ReplaceLocalPCObjectId(ObjectManager.Instance.GetLocalPCObjectId(), Network.Instance._roomContext.objectId_);

		if (JDConfig.Instance.IsPVP()) {
		    RoomListMenuController.Instance.SetEnterLevel();
		}
		else if (JDConfig.Instance.IsBossRaid())
		{
		    BossRaidMenuController.Instance.SetEnterLevel();
		}
	}

	private void OnMenuBack() {
		UIManager.instance.EnableTopMostControl(true);
		// The coroutines are started by name, and Unity's StopCoroutine(string) stops only
		// coroutines that were started that way.
		StopCoroutine("Process_AutoStartTimer");

		MenuManager.Instance.ShowMenuButtons(true);

		Network.Instance.SendLeaveRoom();
	}

	/// <summary>
	/// The label has a priority order: intrude, then game start for the host, then waiting. The
	/// colour tag prefix shows white when the button is enabled and grey when it is disabled.
	/// </summary>
	private void enableStartButton(bool isEnable, bool isIntrude) {
		string color = isEnable ? "[#FFFFFF]" : "[#444444]";

		if(isIntrude)
		{
			_btnReadyOrStart.Text = color + TorchStringTable.Instance.GetString("intrude", true);
		}
		else if (amIHost()) {
			_btnReadyOrStart.Text = color + TorchStringTable.Instance.GetString("game_start", true);
		}
		else {
			_btnReadyOrStart.Text = color + TorchStringTable.Instance.GetString("waiting", true);
		}
		_btnReadyOrStart.SetControlState(isEnable ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
	}

	/// <summary>
	/// Each of the nine steps shows the count for 0.9 s and blanks it for 0.1 s, so the notice
	/// reads 9, 8 … 1 over nine seconds. A game that is already playing skips the count and joins
	/// at once.
	/// </summary>
	IEnumerator Process_AutoStartTimer() {
		enableStartButton(false, isPlaying());

		if (!isPlaying())
		{
			// 자동 시작 타이머
			for (uint i = 0; i < 9; ++i)
			{
				_textNotice.Text = string.Format(TorchStringTable.Instance.GetString("start_after_sec_a", true), 9 - i);
				yield return new WaitForSeconds(0.9f);
				_textNotice.Text = string.Empty;
				yield return new WaitForSeconds(0.1f);

				// After the step that shows 3, the back button and top-most control are locked for
				// the last three seconds. The end of this coroutine, StartGameScene,
				// RefreshPlayerList and OnMenuBack unlock them again.
				if (i == 6) {
					MenuManager.Instance.ShowMenuBackButton(false);
					UIManager.instance.EnableTopMostControl(false);
				}
			}
		}

		// Only the host starts a new game, but any player may request entry into one already
		// running.
		if (amIHost() || isPlaying()) {
			Network.Instance.SendStartGameReq();
		}

		// 시작에 대한 응답이 올때까지 기다림

		// 너무 오래 걸리면 다시 ready, start 표시
		yield return new WaitForSeconds(2.0f);

		showReadyOrStartText();
		MenuManager.Instance.ShowMenuBackButton(true);
        UIManager.instance.EnableTopMostControl(true);
	}

	private void OnBtnReadyOrStart() {
		// Non-hosts can press only while a game is playing, where the press means intrude. Only
		// the host also asks the server to start the timer for everyone.
		if (amIHost() || isPlaying()) {
			StopCoroutine("Process_ShowNotReady");
			StopCoroutine("Process_AutoStartTimer");

			if (amIHost()) {
				Network.Instance.SendStartGameTimerReq();
			}

			StartCoroutine("Process_AutoStartTimer");
		}
	}

	private bool amIHost() {
		if (ObjectManager.Instance.GetLocalPCObjectId() == Network.Instance._roomContext.hostObjectId_) {
			return true;
		}

		return false;
	}

	private bool isPlaying() {
		return Network.Instance._roomContext.state_ == RoomState.Playing;
	}

	/// <summary>
	/// If either team is empty the button is disabled. Otherwise the host may start, except in
	/// juggernaut with fewer than three players. A non-host may intrude while a game is playing and
	/// otherwise just waits.
	/// </summary>
	private void showReadyOrStartText() {
		if (getRedTeamCount() == 0 || getBlueTeamCount() == 0) {
			enableStartButton(false, false);
			_textNotice.Text = string.Empty;
		}
		else {
			if (amIHost()) {
				if (JDConfig.Instance.IsPVP_JuggernautMode()) {
					if (Network.Instance._roomContext.players_.Count < 3) {
						_textNotice.Text = TorchStringTable.Instance.GetString("juggernaut_need_3players", true);
						enableStartButton(false, false);
						return;
					}
				}

				enableStartButton(true, false);
				_textNotice.Text = string.Format(TorchStringTable.Instance.GetString("press_button_a", true), 
					TorchStringTable.Instance.GetString("game_start", true));
			}
			else if(isPlaying())
			{
				enableStartButton(true, true);
				_textNotice.Text = string.Format(TorchStringTable.Instance.GetString("press_button_a", true), 
					TorchStringTable.Instance.GetString("intrude", true));
			}
			else {
				enableStartButton(false, false);
				_textNotice.Text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Counts the slots that createPlayerButtons filled, as shown by a non-null info.
	/// </summary>
	private uint getRedTeamCount() {
		uint count = 0;
		foreach (Player player in _redPlayers) {
			if (player.info != null) {
				count++;
			}
		}
		return count;
	}

	private uint getBlueTeamCount() {
		uint count = 0;
		foreach (Player player in _bluePlayers) {
			if (player.info != null) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Resets every slot to empty, then assigns the room's players to slots in list order and ends
	/// by refreshing the start button.
	/// </summary>
	private void createPlayerButtons() {
		
		foreach (Player _player in _redPlayers) {
			_player.info = null;
			_player._textName.gameObject.SetActiveRecursively(false);
			_player._textDesc.gameObject.SetActiveRecursively(false);
			_player._textKD.gameObject.SetActiveRecursively(false);
			_player._btnClass.gameObject.SetActiveRecursively(false);
			_player._textState.Text = string.Empty;
		}
		foreach (Player _player in _bluePlayers) {
			_player.info = null;
			_player._textName.gameObject.SetActiveRecursively(false);
			_player._textDesc.gameObject.SetActiveRecursively(false);
			_player._textKD.gameObject.SetActiveRecursively(false);
			_player._btnClass.gameObject.SetActiveRecursively(false);
			_player._textState.Text = string.Empty;
		}

		int iRedInfo = 0;
		int iBlueInfo = 0;

		int iDeathScore = 0;

		foreach (CharacterTotalInfo _info in Network.Instance._roomContext.players_) {
			Player _player;
			if (JDConfig.Instance.IsPVP_JuggernautMode())
			{
				// 무조건 레드팀부터 채워준다
				if (iRedInfo <= iBlueInfo) {
					_player = _redPlayers[iRedInfo++];
				}
				else {
					_player = _bluePlayers[iBlueInfo++];
				}
			}
			else if (_info.redTeam) {
				_player = _redPlayers[iRedInfo++];
			}
			else {
				_player = _bluePlayers[iBlueInfo++];
			}
			_player.info = _info;

			readyPlayerButton(_player._textState, _info);
			showClassButton(_player._btnClass, _info);

			// my info
			if (ObjectManager.Instance.GetLocalPCObjectId() == _info.instanceInfo.objectId) {
				_myInfo = _info;

				TorchPCLocalController pcController = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
				pcController._OwnerNetId = _info.simpleInfo.name;

				pcController.SetTeamID(_info.redTeam ? TorchCharacterController.TeamID.e_RedTeam : TorchCharacterController.TeamID.e_BlueTeam);
			}

			_player._textName.gameObject.active = true;
			_player._textDesc.gameObject.SetActiveRecursively(true);
			_player._textKD.gameObject.SetActiveRecursively(true);

			// Each name is drawn with the font for that player's own language, so names in other
			// scripts render.
			TextAsset font = TorchStringTable.Instance.GetFont(_info.simpleInfo.langId);
			Material fontMaterial = TorchStringTable.Instance.GetFontMaterial(_info.simpleInfo.langId);
			_player._textName.SetFont(font, fontMaterial);
			_player._textName.Text = _info.simpleInfo.name;
			_player._textDesc.Text = ((UInt32)_info.simpleInfo.level).ToString();

			// Kill records are matched to players by position in the list, not by id. Only the
			// kill count is shown, and a player with no record at that index keeps an empty K/D
			// label.
			if (JDConfig.Instance.IsPVP() && iDeathScore < Network.Instance._roomContext.deathMatchRecs_.Count)
			{
				DeathMatchRecord deathScore = Network.Instance._roomContext.deathMatchRecs_[iDeathScore];
				_player._textKD.gameObject.active = true;
				_player._textKD.Text = deathScore.kill.ToString();
			}

			iDeathScore++;
		}

		showReadyOrStartText();
	}

	/// <summary>
	/// The host label takes priority over the ready label, so a host that is ready still reads as
	/// host.
	/// </summary>
	private void readyPlayerButton(SpriteText textState, CharacterTotalInfo info) {
		if (info.instanceInfo.objectId == Network.Instance._roomContext.hostObjectId_) {
			textState.Text = "[#CD000E]" + TorchStringTable.Instance.GetString("game_host", true);
		}
		else if (info.ready) {
			textState.Text = "[#0F8294]" + TorchStringTable.Instance.GetString("game_ready", true);
		}
		else {
			textState.Text = string.Empty;
		}
	}

	private void showClassButton(UIButton btn, CharacterTotalInfo info) {
		btn.gameObject.SetActiveRecursively(true);
		ClassIconSelector icon = btn.GetComponent<ClassIconSelector>();
		if (icon != null) {
			icon.Show(info.simpleInfo.objectType);
			return;
		}
	}

	/// <summary>
	/// After the rebuild, a player leaving may break the start rules. In that case any countdown is
	/// cancelled and the controls it locked are released.
	/// </summary>
	public void RefreshPlayerList() {
		createPlayerButtons();

		if (JDConfig.Instance.IsPVP_JuggernautMode()) {
			if(Network.Instance._roomContext.players_.Count < 3)
			{
				UIManager.instance.EnableTopMostControl(true);
				MenuManager.Instance.ShowMenuBackButton(true);
				StopCoroutine("Process_AutoStartTimer");
			}
		}
		else if (JDConfig.Instance.IsPVP()) {
			if (getRedTeamCount() == 0 || getBlueTeamCount() == 0) {
				UIManager.instance.EnableTopMostControl(true);
				MenuManager.Instance.ShowMenuBackButton(true);
				StopCoroutine("Process_AutoStartTimer");
			}
		}
 }

	/// <summary>
	/// Searches the filled slots, red first and then blue, for the object id, updates its flag and
	/// label, and stops at the first match. An unknown id changes nothing. The start button is
	/// refreshed only when the local player's state changes.
	/// </summary>
	public void SetReady(uint objectId, bool ready) {
		foreach (Player _player in _redPlayers) {
			CharacterTotalInfo info = _player.info;
			if (_player._textName.gameObject.active && info != null) {
				if (info.instanceInfo.objectId == objectId) {
					info.ready = ready;
					readyPlayerButton(_player._textState, info);
					if (info == _myInfo) {
						showReadyOrStartText();
					}
					return;
				}
			}
		}

		foreach (Player _player in _bluePlayers) {
			CharacterTotalInfo info = _player.info;
			if (_player._textName.gameObject.active && info != null) {
				if (info.instanceInfo.objectId == objectId) {
					info.ready = ready;
					readyPlayerButton(_player._textState, info);
					if (info == _myInfo) {
						showReadyOrStartText();
					}
					return;
				}
			}
		}

		return;
	}

	private CharacterTotalInfo getPlayer(uint objectId) {
		foreach (CharacterTotalInfo info in Network.Instance._roomContext.players_) {
			if (info.instanceInfo.objectId == objectId) {
				return info;
			}
		}

		return null;
	}

	/// <summary>
	/// An unknown id, or a team that is already set, is ignored. Otherwise the player's team flag
	/// is changed, the slots are rebuilt, and the team of any player character in the scene is
	/// updated too.
	/// </summary>
	public void ChangeTeam(uint objectId, bool redTeam) {
		CharacterTotalInfo info = getPlayer(objectId);
		if (info == null) {
			return;
		}

		if (redTeam == info.redTeam) {
			return;
		}

		info.redTeam = redTeam;
		createPlayerButtons();

		Transform child = ObjectManager.Instance.FindObject(objectId);
		if (null != child)
		{
			TorchCharacterController cc = child.GetComponent<TorchCharacterController>();

			if ((null != cc) && (cc._isPC))
			{
				cc.SetTeamID(redTeam ? TorchCharacterController.TeamID.e_RedTeam : TorchCharacterController.TeamID.e_BlueTeam);
			}
		}
	}

	public void StartGameTimer() {
		StopCoroutine("Process_AutoStartTimer");
		StartCoroutine("Process_AutoStartTimer");
	}

	/// <summary>
	/// Returns false when the server refused to start. In that case a non-host re-sends ready and
	/// the not-all-ready notice shows for 2 s. On success the match-start statistic is counted and
	/// saved before the game scene is entered.
	/// </summary>
	public bool StartGameScene(StartGameNoti noti) {
		UIManager.instance.EnableTopMostControl(true);
		StopCoroutine("Process_AutoStartTimer");
		showReadyOrStartText();

		if (!noti.success) {
			MenuManager.Instance.ShowMenuBackButton(true);
			if (!amIHost()) {
				Network.Instance.SendReadyGameReq(true);
			}
			StartCoroutine("Process_ShowNotReady");
			return false;
		}

		JDGameData.GetStatistics().deathMatchStartCount++;
		JDGameData.SetDirty();

		return MenuManager.Instance.EnterGameScene(false);
	}

	IEnumerator Process_ShowNotReady() {
		_textNotice.Text = TorchStringTable.Instance.GetString("not_all_ready", true);
		yield return new WaitForSeconds(2.0f);
		_textNotice.Text = string.Empty;
	}
}

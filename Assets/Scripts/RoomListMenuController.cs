/*
 * Drives the deathmatch room-list menu: it requests the player's deathmatch info, the weekly
 * ranking and the online user count, and fills the labels, the paged ranking table and the reward
 * list from the answers. Start sends the info request and polls until Init stores the answer;
 * OnEnable resets the ranking state and asks for page 1. Each rank-range answer is cached per page
 * and triggers a rank-list request, whose answer fills the kill/death columns and hides the table
 * spinner. Buttons open the enter-room or friendly-match dialogs, and
 * SendEnterRoom/SendEnterRoomEx set _enterLevel so OnDestroy keeps the network connection open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using obritia.Game;

//---------------------------------
// RoomListMenuController.cs
//
// DO NOT RENAME!!
//---------------------------------
public class RoomListMenuController : MonoBehaviour {
	// Label
	public SpriteText _textDeathMatchTitle;
	public SpriteText _textWorldRankingTitle;

	public SpriteText _textWelcome;
	public SpriteText _textRestDayTime;

	public UIButton _startBtn;
	public UIButton _btnOption;

	public SpriteText _textMyRecordsTitle;
	public SpriteText _textMyNameTitle;
	public SpriteText _textMyLevelTitle;
	public SpriteText _textMyRankTitle;
	public SpriteText _textMyScoreTitle;
	public SpriteText _textMyKDTitle;
	public SpriteText _textMyAccumKDTitle;

	public SpriteText _textMyName;
	public SpriteText _textMyLevel;
	public SpriteText _textMyRank;
	public SpriteText _textMyScore;
	public SpriteText _textMyKD;
	public SpriteText _textMyAccumKD;

	public UIButton _btnClass;

	public SpriteText _textBonusReward;

	// Rank
	public SpriteText _rankPageInfo;
	public SpriteText _prevRankPageBtn;
	public SpriteText _nextRankPageBtn;

	public SpriteText _textRankTitle;
	public SpriteText _textNameTitle;
	public SpriteText _textScoreTitle;
	public SpriteText _textKillDeathTitle;

	public SpriteText[] _rankingRank;
	public SpriteText[] _rankingName; 
	public SpriteText[] _rankingScore; 
	public SpriteText[] _rankingKillDeath;

	public UIButton[] _rankingClass;

	// Reward
	public SpriteText _rewardTitle;
	public SpriteText[] _rankingRewards;

	// Room list
	public UIScrollList _roomList;
	public GameObject _roomPrefab;
	
	public GameObject _rankingTableSpinner;

	// Rank
	int _currRankPage = 1;
	/// <summary>
	/// Rows per ranking page. OnEnable and DisplayRankingInfo index the _ranking* arrays up to this
	/// count, so each array needs at least this many entries.
	/// </summary>
	int _rankPerPage = 5;
	/// <summary>
	/// Caps the counted total, so the pager never shows more than 100 / 5 = 20 pages however many
	/// players the server reports.
	/// </summary>
	int _maxDisplayRank = 100;
	/// <summary>
	/// Capped total from the latest rank-range answer; both the page label and OnClickNextPage
	/// derive the page count from it.
	/// </summary>
	int _curTotalRank = 0;
	float _elapsed = 0.0f;
	/// <summary>
	/// True once a room entry has been requested; OnDestroy then skips closing the network
	/// connection.
	/// </summary>
	bool _enterLevel = false;

    bool _friendlyMatch = false;

	/// <summary>
	/// Rows of the page currently on screen, in display order; OnRankListAns finds a row index by
	/// matching names against this list.
	/// </summary>
	List<RankInfo> _infos = new List<RankInfo>();
	/// <summary>
	/// Answers keyed by page number so Prev/Next can replay a page without asking again; OnEnable
	/// clears both caches.
	/// </summary>
	Dictionary<int, RankRangeAns> _rankRangeCache = new Dictionary<int, RankRangeAns>();
	Dictionary<int, RankListAns> _rankListCache = new Dictionary<int, RankListAns>();

    //--------------------------------------------------------------
    // option
	[System.Serializable]
	public class OptionContext
	{
		public string _displayName;
		public int _value;
	}
	
	/// <summary>
	/// For maps _value is the level index (GetMapName, GetMapIndex); for modes _value is a room
	/// type and _displayName is returned as a key.
	/// </summary>
	public OptionContext[] _mapOptions;
	public OptionContext[] _modeOptions;

    //--------------------------------------------------------------
	// setting : enter room dialog
	public uint _timeLimitInMinutes = 3;
	public uint _targetScore = 800;
	public uint _maxPlayerCount = 6;

	//--------------------------------------------------------------
	// setting : dialog
	public GameObject	_enterRoomDialogPrefab;	
	/// <summary>
	/// Single live enter-room dialog. StartScene and CreateFriendlyMatchDlg only create one while
	/// this is null, and a destroyed Unity object compares equal to null, so a new dialog can open
	/// after the old one is gone.
	/// </summary>
	GameObject			_enterRoomDialogObj;

    //--------------------------------------------------------------
	static RoomListMenuController _instance;
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened controller.
	/// </summary>
	public static RoomListMenuController	Instance { get { return _instance; } }

    //--------------------------------------------------------------
	[HideInInspector] public static uint	_ansMapLevelIndex = 301;
	[HideInInspector] public static uint	_ansTimeLimitInMinutes = 3;
	[HideInInspector] public static uint	_ansTargetScore = 800;

	/// <summary>
	/// Hides the ranking spinner before OnEnable, which shows it again once the first requests are
	/// sent.
	/// </summary>
	void Awake()
	{
		_instance = this;
		showSpinner(false);
	}

    //--------------------------------------------------------------
    //--------------------------------------------------------------
	void Start()
	{
		// Shows the global spinner until the coroutine below sees the info answer or gives up. The
		// coroutine is started by its name as a string, so renaming that method breaks the call
		// without a compile error.
		TorchSpinner.Instance.ShowSpinner(true);
		Network.Instance.SendDeathMatchInfoReq();
		StartCoroutine("Process_WaitDeathMatchInfoAns");

		// A pending ban reason is read once and cleared at once, so its notice is shown a single
		// time even if the menu starts again.
		var banReason = Network.Instance.GetBanPlayerReason();
		if (true == banReason.HasValue)
		{
			Network.Instance.ClearBanPlayerReason();
			if (banReason == BanPlayerReason.BPR_RunawayInStage)
			{
				ModalDialogController popupDlg = UIRootController.CreateSimpleModalDialog(null, 2f);
				popupDlg._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
				popupDlg._textMessage.Text = TorchStringTable.Instance.GetString("juggernaut_noti_levelup");
				popupDlg._btnOK.Text = TorchStringTable.Instance.GetString("ok");
				popupDlg._flag = ModalDialogController.MB_OK;
				popupDlg.Show(true);
			}
			else if (banReason == BanPlayerReason.BPR_DisconnectPlayer)
			{
				ModalDialogController popupDlg = UIRootController.CreateSimpleModalDialog(null, 2f);
				popupDlg._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
				popupDlg._textMessage.Text = TorchStringTable.Instance.GetString("disconnect_30sec_nomove");
				popupDlg._btnOK.Text = TorchStringTable.Instance.GetString("ok");
				popupDlg._flag = ModalDialogController.MB_OK;
				popupDlg.Show(true);
			}
		}
	}

	//--------------------------------------------------------------
	DeathMatchInfoAns _ans;

	/// <summary>
	/// Stores the deathmatch info answer that IsInited, updateMyLevel and showRankingRewards read,
	/// and refreshes the level label with the room category it carries.
	/// </summary>
	public void Init(DeathMatchInfoAns ans)
	{
		_ans = ans;

		updateMyLevel();
	}

	public bool IsInited() { return null != _ans ? true : false; }

	/// <summary>
	/// Polls every 0.1 s; the counter is checked after each wait, so it gives up after the 151st
	/// wait, about 15 seconds, and then treats the request as failed without checking IsInited
	/// again.
	/// </summary>
	IEnumerator Process_WaitDeathMatchInfoAns()
	{
		bool failed = false;
		int count = 0;
		while (IsInited() == false)
		{
			yield return new WaitForSeconds(0.1f);
			if (++count > 150)
			{
				failed = true;
				break;
			}
		}

		if (failed == true)
		{
			TorchSpinner.Instance.ShowSpinner(false);

			ModalDialogController popupDlg = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 1f);
			popupDlg._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
			popupDlg._textMessage.Text = TorchStringTable.Instance.GetString("connect_fail");
			popupDlg._btnOK.Text = TorchStringTable.Instance.GetString("ok");
			popupDlg._flag = ModalDialogController.MB_OK;
			// OK on the failure dialog leaves this menu through OnCancelConnect.
			popupDlg._callbackOK = new ModalDialogController.OnOK(OnCancelConnect);
			popupDlg.Show(true);
			yield break;
		}

		TorchSpinner.Instance.ShowSpinner(false);

		// Needed here because the call in OnEnable returns early while the info answer has not
		// arrived yet.
		showRankingRewards();
	}

	void OnCancelConnect(ModalDialogController dialog)
	{
		MenuManager.Instance.MenuBack();
	}

	/// <summary>
	/// Formats the character level with the room category from the info answer, falling back to
	/// RMC_None until Init has run, so it is called both from OnEnable and again from Init.
	/// </summary>
	void updateMyLevel()
	{
		_textMyLevel.Text = string.Format(TorchStringTable.Instance.GetString("vs_level_matching_category"), PridaRix.JDGameData.Level.ToString(), MenuManager.ToString(IsInited() ? _ans.myRoomCat : RoomMatchingCategory.RMC_None));
	}

	//--------------------------------------------------------------
	void OnEnable()
	{
		// Asks every child with a PositionOnScreen method to lay itself out again;
		// DontRequireReceiver keeps children without that method from logging errors.
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

		//-----------------
		// Label
		_textDeathMatchTitle.Text = TorchStringTable.Instance.GetString("pvp_match_mode");
		_textWorldRankingTitle.Text = TorchStringTable.Instance.GetString("world_ranking");
		_prevRankPageBtn.Text	= TorchStringTable.Instance.GetString("prev");
		_nextRankPageBtn.Text	= TorchStringTable.Instance.GetString("next");

		_startBtn.Text		= TorchStringTable.Instance.GetString("stage_start");
		_btnOption.Text		= TorchStringTable.Instance.GetString("friendly_room");
		
		_textRankTitle.Text				= TorchStringTable.Instance.GetString("ranking");
		_textNameTitle.Text				= TorchStringTable.Instance.GetString("name");
		_textScoreTitle.Text			= TorchStringTable.Instance.GetString("score");
		_textKillDeathTitle.Text		= TorchStringTable.Instance.GetString("kill_death");

		_textWelcome.Text = string.Empty;

		// Placeholder of 0 days 0 hours until OnRankRangeAns fills in the real time left.
		_textRestDayTime.Text = string.Format(TorchStringTable.Instance.GetString("reward_day_time_a_b"), 0, 0);
		// The bonus-reward line stays hidden unless showRankingRewards finds a special reward in
		// the info answer.
		_textBonusReward.gameObject.SetActiveRecursively(false);
		
		_textMyRecordsTitle.Text		= TorchStringTable.Instance.GetString("my_records");
		_textMyNameTitle.Text			= TorchStringTable.Instance.GetString("char_name");
		_textMyLevelTitle.Text			= TorchStringTable.Instance.GetString("level");
		_textMyRankTitle.Text			= TorchStringTable.Instance.GetString("ranking");
		_textMyScoreTitle.Text			= TorchStringTable.Instance.GetString("score");
		_textMyKDTitle.Text				= TorchStringTable.Instance.GetString("kill_death");
		_textMyAccumKDTitle.Text		= TorchStringTable.Instance.GetString("kill_death_accum");
		_textMyName.Text				= PridaRix.JDGameData.Name;
		updateMyLevel();
		_textMyRank.Text				= TorchStringTable.Instance.GetString("no_ranking");
		_textMyScore.Text				= "0";
		_textMyKD.Text					= "0/0";
		_textMyAccumKD.Text				= "0/0";
		showMyClassButton(_btnClass, PridaRix.JDGameData.GetSelCharClassType());

		MenuManager.Instance.HideLocalPC();
		MenuManager.Instance.ShowMenuButtons(true);
		MenuManager.Instance.ShowChatButton(true);
		_roomList.ClearList(true);

		// Reset on every enable so leaving the menu without entering a room closes the connection
		// in OnDestroy.
		_enterLevel = false;

		//-----------------
		// Rank
        _infos.Clear();
		_rankRangeCache.Clear();
		_rankListCache.Clear();
		_currRankPage = 1;
		_rankPageInfo.Text = string.Empty;

		// Blanks every row and hides its class icon so nothing from a previous visit shows while
		// page 1 is loading.
		for (int i=0; i<_rankPerPage; ++i)
		{
			_rankingRank[i].Text = string.Empty;
			_rankingName[i].Text = string.Empty;
			_rankingScore[i].Text = string.Empty;
			_rankingKillDeath[i].Text = string.Empty;
			_rankingClass[i].gameObject.SetActiveRecursively(false);
		}

		// gold and gem UI
		refreshGoldGemBP();
		
		MenuManager.Instance.ShowGoldAndGemUI(true);

		//-----------------
		// Reward
		_rewardTitle.Text			= TorchStringTable.Instance.GetString("rank_reward");
		// On the first enable this returns at once because the info answer is not in yet; on later
		// enables it redraws from the answer already stored.
		showRankingRewards();

		// Requests ranks (page-1)*5+1 to page*5, i.e. 1 to 5 for page 1, and asks for the player's
		// own rank too (the true flag), which only this first request does.
		Network.Instance.SendRankRangeReq(1, (_currRankPage-1)*_rankPerPage + 1, _currRankPage*_rankPerPage, true, OnRankRangeAns);

		// get room list
		Network.Instance.SendGetRoomList(RoomType.RT_Deathmatch2, OnRoomListAns);
		// Covers the ranking table until OnRankListAns has filled the kill/death column.
		showSpinner(true);

		// 공지사항 체크
		if(true == MenuManager.Instance._showModeNotice)
		{
			// OnGetNoticeAns clears _showModeNotice, so the notice is requested at most once until
			// something sets the flag again.
			ShopClient.Instance.SendGetNoticeReq(obritia.Common.NoticeType.NtRandomMode, OnGetNoticeAns);
		}
	}

	//--------------------------------------------------------------
	public string GetMapName(uint levelIndex)
	{
		foreach (OptionContext context in _mapOptions)
		{
			if (context._value == levelIndex)
			{
				return TorchStringTable.Instance.GetString(context._displayName);
			}
		}
		
		TorchLogger.LogError(string.Format("can`t find map name - levelIndex {0}", levelIndex));
		return string.Empty;
	}
	
	/// <summary>
	/// Maps a position in _mapOptions to its level index; out-of-range positions are logged and
	/// give 0.
	/// </summary>
	public int GetMapIndex(int seqIndex)
	{
		if (seqIndex >= _mapOptions.Length || seqIndex < 0)
		{
			TorchLogger.LogError(string.Format("seq index is bigger than map list seq:{0}, map{1}", seqIndex, _mapOptions.Length));
			return 0;
		}
		
		return _mapOptions[seqIndex]._value;
	}
	
	//--------------------------------------------------------------
	public string GetModeName(int seqIndex)
	{
		if (seqIndex >= _modeOptions.Length || seqIndex < 0)
		{
			TorchLogger.LogError(string.Format("seq index is bigger than move list seq:{0}, map{1}", seqIndex, _modeOptions.Length));
			return "stage_deathmatch";
		}

		return _modeOptions[seqIndex]._displayName;
	}

	/// <summary>
	/// Room type stored for a mode position; 0 when the position is out of range.
	/// </summary>
	public int GetModeRoomType(int seqIndex)
	{
		if (seqIndex >= _modeOptions.Length || seqIndex < 0)
		{
			TorchLogger.LogError(string.Format("seq index is bigger than room type list seq:{0}, map{1}", seqIndex, _modeOptions.Length));
			return 0;
		}

		return _modeOptions[seqIndex]._value;
	}
	//--------------------------------------------------------------
	public int GetRandomMapIndex()
	{
		// Random.Range with ints excludes the upper bound and starts at 1, so entry 0 is never
		// picked; with four maps only entries 1 to 3 can come back.
		int randVal = UnityEngine.Random.Range(1, _mapOptions.Length);
		return _mapOptions[randVal]._value;
	}
	
	//--------------------------------------------------------------
	private void showMyClassButton(UIButton btn, uint classType)
	{
		btn.gameObject.SetActiveRecursively(true);
		ClassIconSelector iconSelector = btn.GetComponent<ClassIconSelector>();
		if (null != iconSelector)
		{
			iconSelector.Show(classType);
			return ;
		}
	}

	//--------------------------------------------------------------
	private static string		_lastShowNotice = string.Empty;
	/// <summary>
	/// Loaded from Resources on first use and kept for later instances.
	/// </summary>
	private static GameObject	_noticeDialogPrefab = null;
	private void OnGetNoticeAns(obritia.Shop.GetNoticeAns ans)
	{
		// Cleared before any checks so even an empty answer stops further notice requests.
		MenuManager.Instance._showModeNotice = false;

		if(0 == ans.notice.Count)
			return ;

		// Only the first notice line is compared, so a change further down the list alone does not
		// reopen the dialog.
		if(_lastShowNotice == ans.notice[0])
			return ;

		_lastShowNotice = ans.notice[0];

		if(null == _noticeDialogPrefab)
		{
			_noticeDialogPrefab = Resources.Load("Dialog_Notice") as GameObject;
		}

		GameObject dialogObj = Instantiate(_noticeDialogPrefab) as GameObject;
		// Parented to the first UI camera half a unit in front of it with no rotation, so the
		// dialog appears in that camera's view.
		dialogObj.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
		dialogObj.transform.localRotation = Quaternion.identity;
		dialogObj.transform.localPosition = Vector3.forward * 0.5f;
		GameNoticeDialog dialog = dialogObj.GetComponent<GameNoticeDialog>();
		dialog.ShowNotice(ans.notice);
	}

	//--------------------------------------------------------------
	private void OnDisable()
	{
		// Returns early when the GameObject reports itself inactive, so the gold/gem UI is only
		// hidden when this runs while the object is still flagged active.
		if (false == this.gameObject.active)
			return;

		MenuManager.Instance.ShowGoldAndGemUI(false);
	}

	private void OnDestroy()
	{
		// Closing the connection here is skipped only after SetEnterLevel or
		// SendEnterRoom/SendEnterRoomEx, so the room entry that is under way keeps its connection.
		if (false == _enterLevel)
        {
            // 네트웍 연결 종료
            TorchLogger.Log("RoomListMenuController: disconnect server.");
            if (null != Network.Instance)
            {
                Network.Instance.GracefulClose();
            }
        }

		hideFriendlyMatchDialog();

		TorchSpinner.Instance.ShowSpinner(false);
	}

    /// <summary>
    /// Hides and destroys the friendly-match dialog if one exists and drops the reference, so
    /// repeated calls do nothing.
    /// </summary>
    private void hideFriendlyMatchDialog()
    {
        if (null != _friendlyMatchDialogObj)
        {
            FriendlyMatchDialog dialog = _friendlyMatchDialogObj.GetComponent<FriendlyMatchDialog>();
            dialog.Show(false);
            Destroy(_friendlyMatchDialogObj);
            _friendlyMatchDialogObj = null;
        }
    }

	//--------------------------------------------------------------
	public void SetEnterLevel()
	{
		_enterLevel = true;
	}

    //--------------------------------------------------------------
    //--------------------------------------------------------------
	void showSpinner(bool isShow)
	{
		// The spinner's active state doubles as the "page still loading" flag that blocks the
		// Prev/Next buttons.
		_rankingTableSpinner.gameObject.SetActiveRecursively(isShow);
	}
	
	//--------------------------------------------------------------
	private void OnRoomListAns(RoomListAns ans)
	{
		// Answers that arrive after the menu was deactivated are ignored; only the total user
		// count is used.
		if (false == this.gameObject.active)
			return;

		_textWelcome.Text = string.Format(TorchStringTable.Instance.GetString("online_user_count_a"), ans.totalUserCount);
	}
    //---------------------------------
    // get rank range ans
    void OnRankRangeAns(RankRangeAns ans)
	{
		// Runs before the active check, so a pending ranking reward is shown even when the menu is
		// hidden. Clearing the flag on the answer object keeps replays from the page cache from
		// opening the dialog again.
		if(ans.rewardExist)
		{
			showRankingRewardDialog(ans.reward);
			ans.rewardExist = false;
		}

		if (false == this.gameObject.active)
			return;

		// The answer is stored under the page current when it arrives; Prev/Next are blocked while
		// the spinner shows, which keeps that page from changing in between.
		if (false == _rankRangeCache.ContainsKey(_currRankPage))
		{
			_rankRangeCache.Add(_currRankPage, ans);
		}

		if(ans.reqMyRank)
		{
			// Ranks above 5 also show a percentile: rank 27 of 1000 gives 2.7, formatted with "0"
			// as "27(3%)". The 0.1 floor keeps tiny values from going lower, so rank 6 of 100000
			// shows "6(0%)".
			if(ans.myRank.rank > 5)
			{
				float percent = ((float)ans.myRank.rank / (float)ans.totalCount ) * 100.0f; // 10,20,27.2222...
				percent = Mathf.Max(0.1f, percent);
				_textMyRank.Text = ans.myRank.rank.ToString() + "(" + percent.ToString("0") + "%)"; // 10,20,27.2222... => 반올림
			}
			else
			{
				_textMyRank.Text = ans.myRank.rank.ToString();
			}

			_textMyScore.Text = ans.myRank.point.ToString();
		}

		_infos.Clear();
		
		// update total rank
		foreach (RankInfo info in ans.infos) 
        {
            _infos.Add(info);
		}

		// A total of 250 players is capped to 100, so the pager counts 20 pages.
		_curTotalRank = Mathf.Min((int)ans.totalCount, _maxDisplayRank); 
        DisplayRankingInfo();

		// Splits the seconds left into whole days and leftover hours: 200000 s is 55 h, shown as 2
		// days and 7 hours.
		uint totalHour = ans.restSeconds / 3600;
		uint totalDay = totalHour / 24;
		totalHour = totalHour % 24;

		_textRestDayTime.Text = string.Format(TorchStringTable.Instance.GetString("reward_day_time_a_b"), totalDay, totalHour);

		// Builds a kill/death lookup for every name on the page with the "_weakly" modifier, plus
		// the player's own name without a modifier when this answer carried the player's rank.
		List<RankListReq.Item> items = new List<RankListReq.Item>();
		foreach (RankInfo info in ans.infos)
		{
			RankListReq.Item item = new RankListReq.Item();
			item.rankTable = 2;
			item.name = info.name;
			item.modifier = "_weakly";
			items.Add(item);
		}
		if (ans.reqMyRank)
		{
			RankListReq.Item item = new RankListReq.Item();
			item.rankTable = 2;
			item.name = ans.myRank.name;
			items.Add(item);
		}

		// Sent on every call, including cache replays from Prev/Next, so kill/death figures are
		// requested again even when a cached list answer is applied straight after.
		Network.Instance.SendRankListReq(items, OnRankListAns);
	}

	//---------------------------------
	private static GameObject _rewardPrefab = null;
	/// <summary>
	/// Prefab is loaded from Resources once and kept in a static; the dialog is created without a
	/// parent and shown through RankingRewardDialog.
	/// </summary>
	private void showRankingRewardDialog(RankRangeAns.RankReward rankReward)
	{
		if(null == _rewardPrefab)
		{
			_rewardPrefab = Resources.Load("Dialog_RankingReward") as GameObject;
		}

		GameObject dialogObj = Instantiate(_rewardPrefab) as GameObject;

		RankingRewardDialog dialog = dialogObj.GetComponent<RankingRewardDialog>();
		dialog.Show(false, rankReward);
	}

	//---------------------------------
	// get rank info ans
	void OnRankListAns(RankListAns ans)
	{
		bool isMy = false;
		if (false == this.gameObject.active)
			return;
		
		if (false == _rankListCache.ContainsKey(_currRankPage))
		{
			_rankListCache.Add(_currRankPage, ans);
		}
		
		// update total rank
		foreach (RankInfo info in ans.infos)
		{
			// my info 
			string[] split = info.name.ToString().Split('+') ;
			if( split.Length > 2 )
			{
				if( split[0] == JDConfig.Instance._id ||
					split[0] == Network.Instance._roomContext.usn_.ToString() )
				{
					if(split[1] == _textMyName.Text)
					{
						uint kill = 0;
						uint death = 0;
						if (true == info.exist)
						{
							// Point packs kills into the high 32 bits and UInt32.MaxValue minus
							// deaths into the low 32. For 12 kills and 3 deaths, MaxValue minus
							// the point leaves 3 in the low 32 bits and the uint cast keeps just
							// those, giving "12/3". Entries with exist false show "0/0".
							kill = (uint)(info.point >> 32);
							death = (uint)(UInt32.MaxValue - info.point);
						}

						// The first matching entry sets both the current and the accumulated
						// labels; any later match overwrites the accumulated label only, so which
						// answer fills which label depends on the order of entries in the answer.
						if(true == isMy)
						{
							_textMyAccumKD.Text = kill.ToString() + "/" + death.ToString();
						}
						else
						{
							_textMyKD.Text = kill.ToString() + "/" + death.ToString();
							_textMyAccumKD.Text = kill.ToString() + "/" + death.ToString();

							isMy = true;
						}
					}
				}
			}

			// UI update 
			for(int i=0; i<_infos.Count; ++i)
			{
				// Rows are matched by full name to their index in _infos, which lines up with the
				// row arrays filled by DisplayRankingInfo.
				if(_infos[i].name == info.name)
				{
					uint kill = 0;
					uint death = 0;
					if (true == info.exist)
					{
						kill = (uint)(info.point >> 32);
						death = (uint)(UInt32.MaxValue - info.point);
					}
					
					_rankingKillDeath[i].Text = kill.ToString() + "/" + death.ToString();
					break;
				}
			}
		}

		// Hiding the spinner here re-enables the Prev/Next buttons.
		showSpinner(false);
	}

	void DisplayRankingInfo()
	{
		// Page count rounds up: 23 ranks give 23/5 = 4 plus 1 for the remainder, so 5 pages; zero
		// ranks still show as 1 page.
		int totalPageCnt = _curTotalRank / _rankPerPage + (_curTotalRank % _rankPerPage > 0 ? 1 : 0);
		if (totalPageCnt == 0) // minium page
			totalPageCnt = 1;
		_rankPageInfo.Text = _currRankPage.ToString() + "/" + totalPageCnt.ToString();

		for (int i = 0; i < _infos.Count; i++) 
        {
			uint charClassType = 1;
			string[] split = _infos[i].name.ToString().Split('+') ;
			// Names with fewer than four fields show blank in the default font, with class type 1
			// for the icon. Otherwise field 1 is the name, field 2 a language id used to pick the
			// font, and field 3 the class type.
			if( split.Length < 4 )
			{
				_rankingName[i].SetFont(TorchStringTable.Instance.GetDefaultFont(), TorchStringTable.Instance.GetDefaultFontMaterial());
				_rankingName[i].Text = string.Empty ;
			}
			else
			{
				int langValue = (int)TorchStringTable.GetLangId();
				int.TryParse(split[2], out langValue);
				TorchStringTable.LangID langID = (TorchStringTable.LangID)langValue;
				_rankingName[i].SetFont(TorchStringTable.Instance.GetFont(langID), TorchStringTable.Instance.GetFontMaterial(langID));

				_rankingName[i].Text = split[1] ;
				uint.TryParse(split[3], out charClassType);
			}

			// show player rank, name, score, kill/death
	        _rankingRank[i].Text = _infos[i].rank.ToString();
			_rankingScore[i].Text = _infos[i].point.ToString() ;
			// Kill/death is blanked here and filled later by OnRankListAns, which runs after this
			// method for the same page.
			_rankingKillDeath[i].Text = string.Empty;
			_rankingClass[i].gameObject.SetActiveRecursively(true);
			showMyClassButton(_rankingClass[i], charClassType);
        }
		// Rows past the answer's entries are blanked and their icons hidden, as on the last,
		// partly filled page.
		for (int i = _infos.Count; i < _rankPerPage; i++) 
        {
            _rankingRank[i].Text = string.Empty;
            _rankingName[i].Text = string.Empty;
            _rankingScore[i].Text = string.Empty;
            _rankingKillDeath[i].Text = string.Empty;
			_rankingClass[i].gameObject.SetActiveRecursively(false);
        }
    }
    
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public void OnClickPrevPage()
	{
		// Earlier pages are always in the cache because they were reached through Next or the
		// first request, so no network request is made here.
		if (_currRankPage == 1 || _rankingTableSpinner.active) // minium page:1; a page still coming
			return;
		
		--_currRankPage;

        // Replays the cached answers through the normal handlers, which redraw the table; the
        // kill/death column is only filled at once if a rank-list answer was cached for that page.
        OnRankRangeAns(_rankRangeCache[_currRankPage]);
        if (_rankListCache.ContainsKey(_currRankPage))
            OnRankListAns(_rankListCache[_currRankPage]);
	}
	
	//--------------------------------------------------------------
	public void OnClickNextPage()
	{
		// Same rounded-up page count as DisplayRankingInfo, based on the capped total.
		int totalPageCnt = _curTotalRank / _rankPerPage + (_curTotalRank % _rankPerPage > 0 ? 1 : 0);
		if (_currRankPage >= totalPageCnt || _rankingTableSpinner.active) // maxium page; a page still coming
			return ;
		
		++_currRankPage;
		
		if (false == _rankRangeCache.ContainsKey(_currRankPage))
		{
            // Page 2, for example, requests ranks 6 to 10; later pages do not ask for the player's
            // own rank again.
            Network.Instance.SendRankRangeReq(1, (_currRankPage-1) * _rankPerPage + 1, _currRankPage * _rankPerPage, false, OnRankRangeAns);
			showSpinner(true);
		}
		else
		{
			OnRankRangeAns(_rankRangeCache[_currRankPage]);
			if (_rankListCache.ContainsKey(_currRankPage))
				OnRankListAns(_rankListCache[_currRankPage]);
		}
	}
    
    //--------------------------------------------------------------
	void refreshGoldGemBP()
	{
		// Only gold is refreshed, through MenuManager.
		MenuManager.Instance.UpdateUI_Gold();
	}
	
    //--------------------------------------------------------------
    //--------------------------------------------------------------
    public void OnBtnStart()
	{
		// For account-based characters a full inventory blocks the start before any dialog opens.
		if (PridaRix.JDGameData.IsAccountBased())
		{
			if (PridaRix.JDGameData.CurInvenSize >= PridaRix.JDGameData.MaxInvenSize)
			{
				ErrorPopup.ShowInvenFull();
				return ;
			}
		}

		StartScene();
	}
	
	//--------------------------------------------------------------
	private void StartScene()
	{
		// Opens the enter-room dialog only when none exists, so repeated presses do not stack
		// dialogs.
		if (null == _enterRoomDialogObj)
		{
			_enterRoomDialogObj = Instantiate(_enterRoomDialogPrefab) as GameObject;
			EnterRoomDialog enterRoomDialog = _enterRoomDialogObj.GetComponent<EnterRoomDialog>();
			enterRoomDialog.Show(true);
		}
	}

    /// <summary>
    /// Same single-dialog guard as StartScene, but the dialog opens in friendly-match room
    /// creation.
    /// </summary>
    public void CreateFriendlyMatchDlg()
    {
        if (null == _enterRoomDialogObj)
        {
			_enterRoomDialogObj = Instantiate(_enterRoomDialogPrefab) as GameObject;
            EnterRoomDialog enterRoomDialog = _enterRoomDialogObj.GetComponent<EnterRoomDialog>();
		    enterRoomDialog.ShowCreateRoomFriendlyMatch();
        }
    }

	/// <summary>
	/// Uses the room type from JDConfig and the inspector limits, with level index 0 and the last
	/// flag true. Setting _enterLevel first keeps OnDestroy from closing the connection while
	/// entering.
	/// </summary>
	public void SendEnterRoom(uint roomNo, bool isFastEnter, bool isFriendlyMatch = false)
	{
		Network.Instance._offlineMode = false;
		JDConfig.Instance._isNetworkPlay = true;	
		_enterLevel = true;
		
		Network.Instance.SendEnterRoomReq(roomNo, isFastEnter, JDConfig.Instance._roomType,
			_maxPlayerCount, _timeLimitInMinutes, _targetScore, isFriendlyMatch, 0, true);
	}

	/// <summary>
	/// Like SendEnterRoom but every room setting comes from the caller; room number 0 is sent in
	/// place of roomNo.
	/// </summary>
	public void SendEnterRoomEx(uint roomNo, bool isFastEnter, bool isFriendlyMatch, uint levelIndex, 
		uint playerCnt, uint timeLimit, uint targetScore, RoomType roomType, bool randomDeathMatchType)
	{
		Network.Instance._offlineMode = false;
		JDConfig.Instance._isNetworkPlay = true;	
		_enterLevel = true;
		Network.Instance.SendEnterRoomReq(0, isFastEnter, roomType,
			playerCnt, timeLimit, targetScore, isFriendlyMatch, levelIndex, randomDeathMatchType);
	}
 
	//--------------------------------------------------------------
    //--------------------------------------------------------------
	static GameObject	_friendlyMatchDialogPrefab = null;
	GameObject	_friendlyMatchDialogObj;

	/// <summary>
	/// Loads the friendly-match prefab once into a static and creates a new dialog on each call,
	/// keeping the newest one in _friendlyMatchDialogObj for hideFriendlyMatchDialog.
	/// </summary>
	void OnBtnOption()
	{
        if(null == _friendlyMatchDialogPrefab)
        {
            _friendlyMatchDialogPrefab = Resources.Load("Dialog_FriendlyMatch") as GameObject;
        }

		_friendlyMatchDialogObj = Instantiate(_friendlyMatchDialogPrefab) as GameObject;
		FriendlyMatchDialog dlgObj = _friendlyMatchDialogObj.GetComponent<FriendlyMatchDialog>();
        dlgObj.Show(true);
	}

    //--------------------------------------------------------------
    //--------------------------------------------------------------
	// RankingMenuController에서 가져옴
	void showRankingRewards()
	{
		// Returns until Init has stored the info answer, so reward labels stay as they were
		// before.
		if(false == IsInited())
		{
			return ;
		}

		string rankUnit = TorchStringTable.Instance.GetString("rank_unit");

        {
			// The bonus line is turned on only when the answer names a special end rank above 1
			// and a positive item type and count; otherwise it stays hidden from OnEnable.
			if(_ans.specialEndRank > 1 && _ans.specialItemType > 0 && _ans.specialItemCount > 0)
			{
				_textBonusReward.gameObject.SetActiveRecursively(true);
				_textBonusReward.Text = string.Format(TorchStringTable.Instance.GetString("bonus_reward_piece_a"), _ans.specialEndRank);

				Transform priceTransform = _textBonusReward.transform.FindChild("UI_Price");
				RewardController priceController = priceTransform.GetComponent<RewardController>();
                priceController.SetReward(_ans.specialItemType, _ans.specialItemCount);
			}
        }

		{
			// Each of the nine reward slots needs a child named "UI_Price" with a
			// RewardController, and _rankingRewards needs at least nine entries. English gets
			// ordinal labels, other languages the number plus the "rank_unit" string.
			SpriteText text = _rankingRewards[0];
			if(TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				text.Text = "1st";
			}
			else
			{
				text.Text = string.Format("1{0}", rankUnit);
			}
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
            priceController.SetReward(_ans.itemType1, _ans.stackCount1);
		}

		{
			SpriteText text = _rankingRewards[1];
			if(TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				text.Text = "2nd";
			}
			else
			{
				text.Text = string.Format("2{0}", rankUnit);
			}
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
			priceController.SetReward(_ans.itemType2, _ans.stackCount2);
		}
		
		{
			SpriteText text = _rankingRewards[2];
			if(TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				text.Text = "3rd";
			}
			else
			{
				text.Text = string.Format("3{0}", rankUnit);
			}
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
			priceController.SetReward(_ans.itemType3, _ans.stackCount3);
		}

		{
			SpriteText text = _rankingRewards[3];
			text.Text = string.Format("4{0}", rankUnit);
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
			priceController.SetReward(_ans.itemType4, _ans.stackCount4);
		}
		
		{
			SpriteText text = _rankingRewards[4];
			text.Text = string.Format("5{0}", rankUnit);
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
			priceController.SetReward(_ans.itemType5, _ans.stackCount5);
		}
		
		{
			// Slots 5 to 8 are percentile bands, labelled with "-" in English and "~" otherwise.
			SpriteText text = _rankingRewards[5];
			if(TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				text.Text = "-10%";
			}
			else
			{
				text.Text = "~10%";
			}
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
			priceController.SetReward(_ans.itemType10Per, _ans.stackCount10Per);
		}
		
		{
			SpriteText text = _rankingRewards[6];
			if(TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				text.Text = "-30%";
			}
			else
			{
				text.Text = "~30%";
			}
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
			priceController.SetReward(_ans.itemType30Per, _ans.stackCount30Per);
		}
		
		{
			SpriteText text = _rankingRewards[7];
			if(TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				text.Text = "-50%";
			}
			else
			{
				text.Text = "~50%";
			}
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
			priceController.SetReward(_ans.itemType50Per, _ans.stackCount50Per);
		}
		
		{
			SpriteText text = _rankingRewards[8];
			if(TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				text.Text = "-100%";
			}
			else
			{
				text.Text = "~100%";
			}
			
			Transform priceTransform = text.transform.FindChild("UI_Price");
			RewardController priceController = priceTransform.GetComponent<RewardController>();
			priceController.SetReward(_ans.itemType100Per, _ans.stackCount100Per);
		}
	}
    //--------------------------------------------------------------
    private void OnFastEnterFailed()
    {
       ModalDialogController popupDlg = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2f);
       popupDlg._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
	   popupDlg._textMessage.Text   = TorchStringTable.Instance.GetString("not_avail_room"); 
       popupDlg._btnOK.Text		= TorchStringTable.Instance.GetString("ok");
	   popupDlg._btnCancel.Text = TorchStringTable.Instance.GetString("cancel");
       popupDlg._callbackOK     = new ModalDialogController.OnOK(this.FastEnterFailed_CreateRoom);
       popupDlg._callbackCancel = new ModalDialogController.OnCancel(this.FastEnterFailed_CancelCreateRoom);
       popupDlg.Show(true);
    }
    
    //--------------------------------------------------------------
    public void CloseEnterRoomDialog()
    {
        if (null != _enterRoomDialogObj)
        {
            EnterRoomDialog dialog = _enterRoomDialogObj.GetComponent<EnterRoomDialog>();
            if (null != dialog)
            {
                dialog.DestroyDialog();
            }
        }
    }

    //--------------------------------------------------------------
    public void HideEnterRoomDialog()
    {
        if (null != _enterRoomDialogObj)
        {
            EnterRoomDialog dialog = _enterRoomDialogObj.GetComponent<EnterRoomDialog>();
            if (null != dialog)
            {
                dialog.Hide();
            }
        }
    }

    //--------------------------------------------------------------
	public void OnEnterRoomFailed(EnterRoomAns ans)
	{
		bool isFastEnter = ans.fastEnter;
		EnterRoomAns.Error err = ans.errorCode;

		// A failed fast enter only hides the dialog so a room can be created from it; any other
		// failure closes it and shows a popup chosen by the error code.
		if (isFastEnter)
		{
			HideEnterRoomDialog();
			OnFastEnterFailed();
		}
		else
		{
			CloseEnterRoomDialog();
   
			switch (err)
			{
			case EnterRoomAns.Error.ERR_CanNotFindRoom:
				{
					ErrorPopup.ShowCannotFindRoom();
				}
				break;
			case EnterRoomAns.Error.ERR_ClientVersionLow:
				{
					ErrorPopup.ShowClientVersionLow();
				}
				break;
			case EnterRoomAns.Error.ERR_HackItemDetected:
				{
					ErrorPopup.ShowHackItemDetected(ans.hackItemType);
				}
				break;
			case EnterRoomAns.Error.ERR_HackSkillDetected:
				{
					ErrorPopup.ShowHackSkillDetected(ans.hackSkillType);
				}
				break;
			// Error codes without their own case get the generic cannot-enter popup.
			default:
				{
					ErrorPopup.ShowCannotEnterRoom();
				}
				break;
			}
		}
	}

    //--------------------------------------------------------------
	public void GotoLobby(bool friendlyMatch)
	{
        hideFriendlyMatchDialog();

        _friendlyMatch = friendlyMatch;
		MenuManager.Instance.ChangeMenu("lobby");	
	}

    public bool IsFriendlyMatch()
    {
        return _friendlyMatch;
    }

    //--------------------------------------------------------------
    //--------------------------------------------------------------
    void FastEnterFailed_CreateRoom(ModalDialogController dialog)
    {        
        // Relies on the dialog having been hidden rather than destroyed by OnEnterRoomFailed; if
        // it is gone nothing happens.
        if (null != _enterRoomDialogObj)
        {
            EnterRoomDialog enterRoomDialog = _enterRoomDialogObj.GetComponent<EnterRoomDialog>();
            if (null != enterRoomDialog)
            {
                enterRoomDialog.CreateRandomRoomByCurrSettings();
            }
        }
    }

    //--------------------------------------------------------------
    void FastEnterFailed_CancelCreateRoom(ModalDialogController dialog)
    {
        // close enter room dialog
        CloseEnterRoomDialog();
    }    
}

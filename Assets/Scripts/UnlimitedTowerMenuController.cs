/*
 * Runs the endless tower menu: it requests tower info, waits until Init stores the answer, and
 * then shows the key count and the reward tiers. Each time the menu is enabled it resets the
 * ranking table and asks for the first page of rankings, which arrive in OnRankRangeAns. Ranking
 * pages are cached by page number, so paging replays stored answers and fetches only pages it has
 * not seen. The table spinner also acts as a busy flag while a page is loading. Starting a run
 * goes through inventory and key checks, a start dialog, a start request and OnTowerStartAns, and
 * key purchases go through a buy dialog and OnBuyKey_Ans.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Network = obritia.Game.Network;

public class UnlimitedTowerMenuController : MonoBehaviour
{
	public SpriteText	_textTitle;
	public SpriteText	_textRestDayTime;
	public UIButton		_startBtn;
	public SpriteText	_myRank;
	public SpriteText	_textRankTitle;
	public SpriteText	_textNameTitle;
	public SpriteText	_textScoreTitle;
	public SpriteText	_textLevelTitle;
	public SpriteText	_textRestTryCount;	// 남은 도전 횟수
	public SpriteText	_rankPageInfo;		// 3/10
	public SpriteText	_prevRankPageBtn;
	public SpriteText	_nextRankPageBtn;
	/// <summary>
	/// These parallel row arrays are indexed together by table row, and each must hold at least
	/// _rankPerPage entries because the clearing loops cover rows 0 to _rankPerPage - 1.
	/// </summary>
	public SpriteText[]	_rankingRank;		// rank
	public SpriteText[]	_rankingName;		// name
	public SpriteText[]	_rankingFloor;		// floor
	public SpriteText[]	_rankingScore;		// score
	public UIButton[]	_rankingClass;		// class
	public SpriteText	_rewardTitle;
	/// <summary>
	/// showRankingRewards writes indexes 0 to 7, so at least eight entries are needed.
	/// </summary>
	public SpriteText[]	_rankingRewards;	// reward price
	/// <summary>
	/// Besides showing progress, its active state is read by the page buttons as a "request in
	/// flight" lock.
	/// </summary>
	public GameObject	_rankingTableSpinner;

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened menu.
	/// </summary>
	private static UnlimitedTowerMenuController	_instance;
	//
	private int		_currRankPage		= 1;
	/// <summary>
	/// Rows per page, which also sets the requested rank range: page 3 asks for ranks 13 to 18.
	/// </summary>
	private int		_rankPerPage		= 6;
	/// <summary>
	/// Cap on the total count used for paging: with 6 rows per page, at most 20 pages are
	/// reachable.
	/// </summary>
	private int		_maxDisplayRank		= 120;
	/// <summary>
	/// The server's totalCount after the _maxDisplayRank cap, used for page counts.
	/// </summary>
	private int		_curTotalRank;
    //
	private List<obritia.Game.RankInfo>		_infos	= new List<obritia.Game.RankInfo>();
	/// <summary>
	/// Answers keyed by the page number that was current when they arrived; OnClickPrevPage reads
	/// it by index without a ContainsKey check.
	/// </summary>
	private Dictionary<int, obritia.Game.RankRangeAns>	_rankRangeCache	= new Dictionary<int, obritia.Game.RankRangeAns>();
	/// <summary>
	/// Null until Init runs, and IsInited tests exactly that. A successful key purchase overwrites
	/// its keyCount.
	/// </summary>
	private obritia.Game.TowerInfoAns	_ans;
	/// <summary>
	/// Set only by a successful OnTowerStartAns, and it decides whether OnDestroy closes the
	/// network connection.
	/// </summary>
	private bool	_enterLevel;
	/// <summary>
	/// Floor of the player's own rank entry (point / 1000), or 0 when the player is unranked.
	/// </summary>
	private uint	_curLevel;
	//
	private static GameObject _noticeDialogPrefab;
	private static GameObject _rewardPrefab;
	private static GameObject _dialogPrefab;
	private static GameObject _startDialogPrefab;

	/// <summary>
	/// Static, so it survives reopening the menu; a notice whose first entry matches it is not
	/// shown again.
	/// </summary>
	static string	_lastShowNotice			= string.Empty;

	public static UnlimitedTowerMenuController	Instance
	{
		get
		{
			return _instance;
		}
	}

	public uint CurLevel
	{
		get
		{
			return _curLevel;
		}
	}

	//------------------------------------------------------------------------------------------------

	void Awake()
	{
		_instance = this;
		showSpinner(false);
	}
	
	void Start()
	{
		// Turns on the global spinner, which the coroutine turns off on both the failure path and
		// the success path.
		TorchSpinner.Instance.ShowSpinner(true);
		Network.Instance.SendTowerInfoReq();

		StartCoroutine("Process_TowerInfoAns");
	}

	/// <summary>
	/// Polls every 0.1 s for the answer, giving up after 150 polls (about 15 seconds). On timeout
	/// or a server error it shows a dialog whose OK button goes back one menu.
	/// </summary>
	IEnumerator Process_TowerInfoAns()
	{
		bool	failed		= false;
		int		count		= 0;
		while (IsInited() == false)
		{
			yield return new WaitForSeconds(0.1f);
			if (++count > 150)
			{
				failed = true;
				break;
			}
		}

		// The || short-circuits, so _ans is not dereferenced when the wait timed out and _ans is
		// still null.
		if (failed || _ans.errorCode != obritia.Game.TowerInfoAns.Error.SUCCESS)
		{
			TorchSpinner.Instance.ShowSpinner(false);
			ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform);
			dialog._btnBackground.Text	= TorchStringTable.Instance.GetString("notice");
			dialog._textMessage.Text	= TorchStringTable.Instance.GetString("connect_fail");
			dialog._btnOK.Text			= TorchStringTable.Instance.GetString("ok");
			dialog._flag				= ModalDialogController.MB_OK;
			dialog._callbackOK			= OnCancelConnect;
			dialog.Show();
			yield break;
		}

		TorchSpinner.Instance.ShowSpinner(false);
		// Runs only after _ans exists, so the key count and the reward fields in _ans are
		// available here.
		updateRestTryCount();
		showRankingRewards();
	}

	void OnCancelConnect(ModalDialogController dialog)
	{
		MenuManager.Instance.MenuBack();
	}
	
	/// <summary>
	/// Runs each time the menu is shown. It relabels the UI, blanks all table rows, drops the page
	/// cache and returns to page 1 before requesting fresh rankings.
	/// </summary>
	void OnEnable()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		MenuManager.Instance.ShowMenuButtons(true);		// 하단버튼 보기
		MenuManager.Instance.ShowChatButton(true);

		//
		_startBtn.Text			= TorchStringTable.Instance.GetString("stage_start");
		_textRankTitle.Text		= TorchStringTable.Instance.GetString("ranking");
		_textNameTitle.Text		= TorchStringTable.Instance.GetString("name");
		_textScoreTitle.Text	= TorchStringTable.Instance.GetString("score");
		_textLevelTitle.Text	=  TorchStringTable.Instance.GetString("floor");
		// Placeholder "no ranking" text, replaced once an answer that carries the player's own
		// rank arrives.
		_myRank.Text			= string.Format(TorchStringTable.Instance.GetString("my_rank"), TorchStringTable.Instance.GetString("no_ranking"));
		_textTitle.Text			= TorchStringTable.Instance.GetString("unlimit_tower");
		_textRestDayTime.Text	= string.Format(TorchStringTable.Instance.GetString("reward_day_time_a_b"), 0, 0);
		_prevRankPageBtn.Text	= TorchStringTable.Instance.GetString("prev");
		_nextRankPageBtn.Text	= TorchStringTable.Instance.GetString("next");
		updateRestTryCount();

		//
		_infos.Clear();
		_rankRangeCache.Clear();
		_currRankPage			= 1;
		_rankPageInfo.Text		= string.Empty;
		for (int i = 0; i < _rankPerPage;  i++)
		{
			_rankingRank[i].Text	= string.Empty; // 순위
			_rankingName[i].Text	= string.Empty; // 이름
			_rankingFloor[i].Text	= string.Empty; // 층수
			_rankingScore[i].Text	= string.Empty; // 점수
			_rankingClass[i].gameObject.SetActiveRecursively(false);
		}
		
		refreshGoldGemBP();
		MenuManager.Instance.ShowGoldAndGemUI(true);
		_rewardTitle.Text		= TorchStringTable.Instance.GetString("rank_reward");

		// 랭킹요청
		Network.Instance.SendRankRangeReq(0, ((_currRankPage - 1) * _rankPerPage) + 1, _currRankPage * _rankPerPage, true, OnRankRangeAns);
		showSpinner(true);

		//
		if (MenuManager.Instance._showModeNotice == true)
		{
			// Sent only while the menu manager's notice flag is set, and OnGetNoticeAns clears
			// that flag.
			ShopClient.Instance.SendGetNoticeReq(obritia.Common.NoticeType.JUN, OnGetNoticeAns);
		}
	}

	public void Init(obritia.Game.TowerInfoAns ans)
	{
		_ans = ans;
	}

	public bool IsInited()
	{
		if (_ans != null)
			return true;
		return false;
	}

	/// <summary>
	/// Clears the flag before any other check, so an empty or repeated notice list is not requested
	/// again. Only the first notice string is compared against the last one shown.
	/// </summary>
	void OnGetNoticeAns(obritia.Shop.GetNoticeAns ans)
	{
		MenuManager.Instance._showModeNotice = false;
		if (ans.notice.Count == 0)
			return;
		
		if (_lastShowNotice == ans.notice[0])
			return;

		_lastShowNotice = ans.notice[0];

		if (null == _noticeDialogPrefab)
		{
			_noticeDialogPrefab = Resources.Load("Dialog_Notice") as GameObject;
		}

		GameObject go = Instantiate(_noticeDialogPrefab) as GameObject;
		go.transform.parent				= UIManager.instance.uiCameras[0].camera.transform;
		go.transform.localRotation		= Quaternion.identity;
		go.transform.localPosition		= Vector3.forward * 0.5f;
		
		GameNoticeDialog dialog = go.GetComponent<GameNoticeDialog>();
		dialog.ShowNotice(ans.notice);
	}

	void updateRestTryCount()
	{
		// Shows "x 0" before tower info arrives, and otherwise "x" followed by the stored key
		// count, e.g. "x 3".
		uint keyCount = 0;
		if (IsInited())
			keyCount = _ans.keyCount;

		_textRestTryCount.Text = "x " + keyCount.ToString();
	}

	void showSpinner(bool isShow)
	{
		_rankingTableSpinner.gameObject.SetActiveRecursively(isShow);
	}

	// 랭킹응답받음
	void OnRankRangeAns(obritia.Game.RankRangeAns ans)
	{
		// Handles both live network answers and cached replays from the page buttons. The reward
		// popup check comes before the active check, so a reward still shows while the menu is
		// hidden. Clearing rewardExist on the answer object keeps a later replay of the cached
		// copy from showing the popup again.
		if (ans.rewardExist == true)
		{
			showRankingRewardDialog(ans.reward);
			ans.rewardExist = false;	// 보상팝업을 1회만 표시하기 위해 플래그 변경함.
			
			// 보상팝업을 보여줬으니 캐릭터 클리어층을 초기화 한다.
			PridaRix.JDGameData.ClearTowerLevel();
		}
		
		if (gameObject.active == false)
			return;
		
		// A replayed cached page already has its key, so only the first arrival of each page is
		// stored.
		if (_rankRangeCache.ContainsKey(_currRankPage) == false)
			_rankRangeCache.Add(_currRankPage, ans);
		
		// myinfo 받았을 경우
		if (ans.reqMyRank == true)
		{
			// Floors are derived from points: 23450 points gives floor 23.
			int level		= (int)(ans.myRank.point / 1000);
			string strRank	= "";
			// Ranks above 50 also show a percentile, e.g. rank 300 of 2000 gives 15 and displays
			// "300(15%)".
			if (ans.myRank.rank > 50)
			{
				float rate = (float)ans.myRank.rank / (float)ans.totalCount * 100;
				rate = Mathf.Max(0.1f, rate);
				strRank = ans.myRank.rank.ToString() + "(" + rate.ToString("0") + "%)";
			}
			else
			{
				strRank = ans.myRank.rank.ToString();
			}
			_myRank.Text = string.Format(TorchStringTable.Instance.GetString("my_rank"), strRank)
				+ string.Format(TorchStringTable.Instance.GetString("my_tower_level"), level.ToString());
			
			// A rank and point of 0 together mean the player has no entry, so the stored tower
			// progress is cleared instead of updated.
			if (ans.myRank.rank == 0 && ans.myRank.point == 0)
			{
				PridaRix.JDGameData.ClearTowerLevel();
				_curLevel = 0;
			}
			else
			{
				PridaRix.JDGameData.UpdateTowerLevelScore(level, (int)ans.myRank.point);
				_curLevel = (uint)level;
			}
		}

		// copy
		_infos.Clear();
		foreach (obritia.Game.RankInfo info in ans.infos)
			_infos.Add(info);

		//
		_curTotalRank	= Mathf.Min((int)ans.totalCount, _maxDisplayRank);
		// Caps the count before paging: 500 ranked players become 120, which gives 20 pages.
		DisplayRankingInfo();

		// 보상산출 입장까지 몇시간 남았는지.//
		PridaRix.JDGameData.Flush();
		// Converts the remaining seconds to whole days and hours: 200000 s gives 55 hours, shown
		// as 2 days and 7 hours.
		uint totalHours	= ans.restSeconds / 3600;
		uint days		= totalHours / 24;
		uint hours		= totalHours % 24;
		_textRestDayTime.Text = string.Format(TorchStringTable.Instance.GetString("reward_day_time_a_b"), days, hours);
		// Hiding the spinner releases the lock that OnClickPrevPage and OnClickNextPage check.
		showSpinner(false);
	}

	void showRankingRewardDialog(obritia.Game.RankRangeAns.RankReward rankReward)
	{
		if (null == _rewardPrefab)
		{
			_rewardPrefab = Resources.Load("Dialog_RankingReward") as GameObject;
		}

		// Unlike the other dialogs, this one is not parented to the UI camera.
		GameObject go = Instantiate(_rewardPrefab) as GameObject;
		RankingRewardDialog dialog = go.GetComponent<RankingRewardDialog>();
		dialog.Show(true, rankReward);
	}

	void showMyClassButton(UIButton btn, uint classType)
	{
		// Activates the row's class button and forwards the class type to its ClassIconSelector,
		// if the button has one.
		btn.gameObject.SetActiveRecursively(true);
		ClassIconSelector classSelector	= btn.GetComponent<ClassIconSelector>();
		if (classSelector != null)
		{
			classSelector.Show(classType);
		}
	}

	void DisplayRankingInfo()
	{
		// The page count rounds up: 20 entries at 6 per page gives 3 + 1 = 4 pages. Zero entries
		// still display as "1/1".
		int rankCount	= _curTotalRank / _rankPerPage + (_curTotalRank % _rankPerPage > 0 ? 1 : 0);
		if (rankCount == 0)
			rankCount = 1;
		_rankPageInfo.Text		= _currRankPage.ToString() + "/" + rankCount.ToString();

		// Fills one row per received entry, assuming an answer holds no more than _rankPerPage
		// entries.
		for (int index = 0; index < _infos.Count; index++)
		{
			uint classType		= 1;
			uint level			= (uint)(_infos[index].point / 1000);
			// Names are '+'-separated records. Part 1 is the displayed name, part 2 a language id
			// used to pick the font, and part 3 the class type. With fewer than four parts the row
			// gets a blank name in the default font, and the class type stays 1.
			string[] names		= _infos[index].name.Split('+');
			if (names.Length < 4)
			{
				_rankingName[index].SetFont(TorchStringTable.Instance.GetDefaultFont(), TorchStringTable.Instance.GetDefaultFontMaterial());
				_rankingName[index].Text = string.Empty;
			}
			else
			{
				int	iLangId		= (int)TorchStringTable.GetLangId();
				int.TryParse(names[2], out iLangId);
				TorchStringTable.LangID langId	= (TorchStringTable.LangID)iLangId;
				_rankingName[index].SetFont(TorchStringTable.Instance.GetFont(langId), TorchStringTable.Instance.GetFontMaterial(langId));
				_rankingName[index].Text = names[1];
				uint.TryParse(names[3], out classType);
			}

			// 순위
			_rankingRank[index].Text = _infos[index].rank.ToString();
			
			// 도달 층수
			_rankingFloor[index].Text = level.ToString();
			
			// 점수
			_rankingScore[index].Text = _infos[index].point.ToString();

			// 직업
			showMyClassButton(_rankingClass[index], classType);
		}

		// Blanks the rows below the last entry so that a short final page shows no leftovers from
		// the previous page.
		for (int index = _infos.Count; index < _rankPerPage; index++)
		{
			_rankingRank[index].Text		= string.Empty;
			_rankingName[index].Text		= string.Empty;
			_rankingFloor[index].Text		= string.Empty;
			_rankingScore[index].Text		= string.Empty;
			_rankingClass[index].gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// 이전버튼
	/// </summary>
	public void OnClickPrevPage()
	{
		// Does nothing on page 1 or while a page is loading. Otherwise the previous page is
		// replayed from the cache without a network request.
		if (_currRankPage == 1 || _rankingTableSpinner.gameObject.active)	// 받는 중인 페이지가 있으면 기다린다
		{
			return;
		}
		_currRankPage--;
		OnRankRangeAns(_rankRangeCache[_currRankPage]);
	}

	// 새 시즌 (순위 보상을 받았다): 랭킹과 내 층을 다시 받는다
	public void OnStartNextSeason()
	{
		// Drops every cached page and requests ranks 1 to 6 again together with the player's own
		// rank.
		_rankRangeCache.Clear();
		_currRankPage = 1;
		Network.Instance.SendRankRangeReq(0, 1, _rankPerPage, true, OnRankRangeAns);
		showSpinner(true);
	}

	/// <summary>
	/// 다음버튼
	/// </summary>
	public void OnClickNextPage()
	{
		// 다음버튼을 눌렀을때
		int maxPage			= (_curTotalRank / _rankPerPage) + (_curTotalRank % _rankPerPage > 0 ? 1 : 0);
		// Uses the same rounded-up page count as DisplayRankingInfo but without the minimum of 1,
		// so with no entries maxPage is 0 and the page never advances.
		if (_currRankPage >= maxPage || _rankingTableSpinner.gameObject.active)	// 받는 중인 페이지가 있으면 기다린다
		{
			return;
		}
		_currRankPage++;

		// 페이지 캐쉬확인. 없으면 서버에서 받아옴.
		if (_rankRangeCache.ContainsKey(_currRankPage) == false)
		{
			// Page 2, for example, requests ranks 7 to 12. The answer is cached under the page
			// number when it arrives.
			Network.Instance.SendRankRangeReq(0, ((_currRankPage - 1) * _rankPerPage) + 1, _currRankPage * _rankPerPage, false, OnRankRangeAns);
			showSpinner(true);
		}
		else
		{
			OnRankRangeAns(_rankRangeCache[_currRankPage]);
		}
	}

	void OnDisable()
	{
		// The shared gold, gem and chat UI is hidden only when gameObject.active still reads true
		// at this point.
		if (gameObject.active == false)
			return;

		MenuManager.Instance.ShowGoldAndGemUI(false);
		MenuManager.Instance.ShowChatButton(false);
	}

	void OnDestroy()
	{
		// 레벨에 진입하지 않은 경우에만 서버 연결을 끊는다.
		if (_enterLevel == false)
		{
			TorchLogger.Log("UnlimitedTowerMenu: disconnect server.");
			if (Network.Instance != null)
				Network.Instance.GracefulClose();
		}
		
		TorchSpinner.Instance.ShowSpinner(false);
	}

	/// <summary>
	/// 갱신
	/// </summary>
	void refreshGoldGemBP()
	{
		MenuManager.Instance.UpdateUI_Gold();
		MenuManager.Instance.UpdateUI_Gem();
		MenuManager.Instance.UpdateUI_BP();
	}

	void showNotEnoughKey()
	{
		if (null == _dialogPrefab)
		{
			_dialogPrefab = Resources.Load("Dialog_BuyTowerKey") as GameObject;
		}
		
		GameObject go = Instantiate(_dialogPrefab) as GameObject;
		go.transform.parent				= UIManager.instance.uiCameras[0].camera.transform;
		go.transform.localPosition		= Vector3.forward * 1.5f;
		go.transform.localRotation		= Quaternion.identity;
		
		BuyTowerKeyDialog dialog		= go.GetComponent<BuyTowerKeyDialog>();
		dialog._callbackOK				= OnBuyKey;
		dialog.Show();
	}

	public void OnBtnStart()
	{
		// Ignored until tower info has arrived, which also ensures that StartScene can read _ans.
		if (IsInited() == false)
			return;

		if (PridaRix.JDGameData.IsAccountBased() == true)
		{
			// The inventory-space check applies only when the game data reports an account-based
			// setup.
			if (PridaRix.JDGameData.CurInvenSize >= PridaRix.JDGameData.MaxInvenSize)
			{
				// 가방 공간 부족 알림
				ErrorPopup.ShowInvenFull();
				return;
			}
		}
		
		StartScene();
	}

	void StartScene()
	{
		// 키 없음 팝업
		if (_ans.keyCount == 0)
		{
			showNotEnoughKey();
			return;
		}

		// 레벨을 판단하는 다이얼로그
		if (null == _startDialogPrefab)
		{
			_startDialogPrefab = Resources.Load("Dialog_TowerStart") as GameObject;
		}
		
		GameObject go = Instantiate(_startDialogPrefab) as GameObject;
		go.transform.parent				= UIManager.instance.uiCameras[0].camera.transform;
		go.transform.localPosition		= Vector3.forward * 2.0f;
		go.transform.localRotation		= Quaternion.identity;
		
		TowerStartDialog dialog			= go.GetComponent<TowerStartDialog>();
		// The start dialog reports the chosen level and key cost through OnStartGame.
		dialog._callbackOK				= OnStartGame;
		dialog.Show();
	}

	void OnStartGame(uint startLevel, uint useKeyCount)
	{
		// 레벨을 스스로 선택했으면 키가 필요함.
		bool bStartLevelSelect = false;
		// Only a start level above 1 counts as a player selection. It must be covered by the key
		// count, and it is reported to the server as selected.
		if (startLevel > 1)
		{
			bStartLevelSelect = true;
			
			// 키 없음 팝업
			if (useKeyCount > _ans.keyCount)
			{
				showNotEnoughKey();
				return;
			}
		}

		// 0이면 현재 층 다음층지정
		if (startLevel == 0)
		{
			startLevel = PridaRix.JDGameData.GetSelectedCharData().towerLevel + 1;
		}

		Network.Instance.SendTowerStartReq(startLevel, bStartLevelSelect);
	}

	public void OnTowerStartAns(obritia.Game.TowerStartAns ans)
	{
		// KEY_NOT_ENOUGH reopens the buy-key dialog, and any other error shows the generic
		// request-failed popup.
		if (ans.errorCode != obritia.Game.TowerStartAns.Error.SUCCESS)
		{
			switch (ans.errorCode)
			{
			case obritia.Game.TowerStartAns.Error.KEY_NOT_ENOUGH:
				// 키 없음 팝업
				showNotEnoughKey();
				break;

			case obritia.Game.TowerStartAns.Error.REQUEST_DENY:
			default:
				ErrorPopup.ShowRequestFailed();
				break;
			}
			
			return;
		}

		// 입장에 성공했으면, 저장한다.
		PridaRix.JDGameData.GetSelectedCharData().towerLevel = ans.startLevel;

		// Marks the level as entered so that OnDestroy leaves the network connection open.
		_enterLevel					= true;

		// Switches to offline, non-network play in the tower room type with level index 901 before
		// the scene changes.
		Network.Instance._offlineMode = true;
		JDConfig.Instance._isNetworkPlay = false;	// 오프라인 모드로 설정합니다
		JDConfig.Instance._roomType			= obritia.Game.RoomType.TOWER;
		JDConfig.Instance._levelIndex		= 901;

		// 무한의탑 입장 회수 조건
		PridaRix.JDGameData.GetStatistics().towerStartCount++;
		PridaRix.JDGameData.SetDirty();

		MenuManager.Instance.EnterGameScene(false);
	}

	void OnBuyKey(BuyTowerKeyDialog dialog)
	{
		// The gem balance is checked locally before anything is sent. The spinner stays on until
		// OnBuyKey_Ans turns it off.
		if (PridaRix.JDGameData.Gem < JDConfig.TowerKeyPriceGem)
		{
			InvenMenuController.ShowNotEnoughModal(PriceController.PriceType.e_Gem);
			return;
		}
		
		// 탑 열쇠 구입 요청
		if (Network.Instance.SendTowerBuyKeyReq() == false)
		{
			InvenMenuController.ShowShopDisconnectedNotice();
			return;
		}
		
		TorchSpinner.Instance.ShowSpinner(true);
	}

	public void OnBuyKey_Ans(obritia.Game.TowerBuyKeyAns ans)
	{
		// Clears the spinner that OnBuyKey turned on, whether or not the purchase succeeded.
		TorchSpinner.Instance.ShowSpinner(false);
		
		if (ans.errorCode != obritia.Game.TowerBuyKeyAns.Error.SUCCESS)
		{
			showBuyErrorPopup(ans.errorCode);
			return;
		}
		
		// 잼을 차감합니다.
		PridaRix.JDGameData.Gem			-= JDConfig.TowerKeyPriceGem;
		// 몇개의 키를 가지고 있는지 보여줍니다.
		_ans.keyCount						= ans.keyCount;
		PridaRix.JDGameData.Flush();
		
		// UI 갱신
		updateRestTryCount();
		MenuManager.Instance.UpdateUI_Gem();

		NoticeMessageController.Instance.Show(
			string.Format(TorchStringTable.Instance.GetString("buy_complete_a"), TorchStringTable.Instance.GetString("tower_key")),
			2.0f);
	}

	void showBuyErrorPopup(obritia.Game.TowerBuyKeyAns.Error errorCode)
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2.0f);
		dialog._flag					= ModalDialogController.MB_OK;
		dialog._btnOK.Text				= TorchStringTable.Instance.GetString("ok");
		dialog._btnBackground.Text		= TorchStringTable.Instance.GetString("error");
		// The error enum's name doubles as the string-table key for the message.
		dialog._textMessage.Text		= TorchStringTable.Instance.GetString(errorCode.ToString());
		dialog.Show();
	}

	void showRankingRewards()
	{
		// Fills eight reward rows from _ans: fixed ranks 1, 2 to 10 and 11 to 50, then top 10, 30,
		// 50, 70 and 100 percent. English uses ordinal literals, while other languages append the
		// rank_unit string. Each row must have a child named "UI_Price" carrying a
		// RewardController.
		string rankUnitText			= TorchStringTable.Instance.GetString("rank_unit");
		
		SpriteText reward1			= _rankingRewards[0];
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			reward1.Text			= "1st";
		}
		else
		{
			reward1.Text			= string.Format("1{0}", rankUnitText);
		}
		
		Transform reward1Tr			= reward1.transform.FindChild("UI_Price");
		RewardController reward1Ctrl	= reward1Tr.GetComponent<RewardController>();
		reward1Ctrl.SetReward(_ans.itemType1, _ans.stackCount1);

		// 2~10등
		SpriteText reward2			= _rankingRewards[1];
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			reward2.Text			= "2nd-10th";
		}
		else
		{
			reward2.Text			= string.Format("2~10{0}", rankUnitText);
		}
		
		Transform reward2Tr			= reward2.transform.FindChild("UI_Price");
		RewardController reward2Ctrl	= reward2Tr.GetComponent< RewardController>();
		reward2Ctrl.SetReward(_ans.itemType2_10, _ans.stackCount2_10);

		// 11~50등
		SpriteText reward3			= _rankingRewards[2];
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			reward3.Text			= "11th-50th";
		}
		else
		{
			reward3.Text			= string.Format("11~50{0}", rankUnitText);
		}
		
		Transform reward3Tr			= reward3.transform.FindChild("UI_Price");
		RewardController reward3Ctrl	= reward3Tr.GetComponent< RewardController>();
		reward3Ctrl.SetReward(_ans.itemType11_50, _ans.stackCount11_50);

		// 상위 10%
		SpriteText reward4			= _rankingRewards[3];
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			reward4.Text			= "-10%";
		}
		else
		{
			reward4.Text			= string.Format("~10%");
		}
		
		Transform reward4Tr			= reward4.transform.FindChild("UI_Price");
		RewardController reward4Ctrl = reward4Tr.GetComponent< RewardController>();
		reward4Ctrl.SetReward(_ans.itemType10Per, _ans.stackCount10Per);

		// 상위 30%
		SpriteText reward5			= _rankingRewards[4];
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			reward5.Text			= "-30%";
		}
		else
		{
			reward5.Text			= string.Format("~30%");
		}
		
		Transform reward5Tr			= reward5.transform.FindChild("UI_Price");
		RewardController reward5Ctrl = reward5Tr.GetComponent< RewardController>();
		reward5Ctrl.SetReward(_ans.itemType30Per, _ans.stackCount30Per);

		// 상위 50%
		SpriteText reward6			= _rankingRewards[5];
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			reward6.Text			= "-50%";
		}
		else
		{
			reward6.Text			= string.Format("~50%");
		}
		
		Transform reward6Tr			= reward6.transform.FindChild("UI_Price");
		RewardController reward6Ctrl = reward6Tr.GetComponent< RewardController>();
		reward6Ctrl.SetReward(_ans.itemType50Per, _ans.stackCount50Per);

		// 상위 70%
		SpriteText reward7			= _rankingRewards[6];
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			reward7.Text			= "-70%";
		}
		else
		{
			reward7.Text			= string.Format("~70%");
		}
		
		Transform reward7Tr			= reward7.transform.FindChild("UI_Price");
		RewardController reward7Ctrl = reward7Tr.GetComponent< RewardController>();
		reward7Ctrl.SetReward(_ans.itemType70Per, _ans.stackCount70Per);

		// 상위 100%
		SpriteText reward8			= _rankingRewards[7];
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			reward8.Text			= "-100%";
		}
		else
		{
			reward8.Text			= string.Format("~100%");
		}
		
		Transform reward8Tr			= reward8.transform.FindChild("UI_Price");
		RewardController reward8Ctrl = reward8Tr.GetComponent<RewardController>();
		reward8Ctrl.SetReward(_ans.itemType100Per, _ans.stackCount100Per);
	}

	void Update()
	{
	}
}

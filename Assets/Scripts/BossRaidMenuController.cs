using UnityEngine;
using System.Collections;
using obritia.Common;
using obritia.Game;
using obritia.Login;
using PridaRix;

// the boss raid's menu ("bossraid", the prefab Menu_BossRaid): logs in to the boss raid server and asks it for
// the raid (BossRaidInfoAns, which Network hands to BossRaidContext): the time left, the keys, each channel
// (its stage, levels, players and which of its bosses is up) and the ranking rewards of the local character's
// channel, and the boss raid ranking with its last reward (BossRaidRankingRewardDialog). Start enters a room
// of the character's channel (a key goes) and goes on to the lobby; back from a raid it leaves the raid's room.
public class BossRaidMenuController : MonoBehaviour
{
	public const uint RANK_TABLE = 3;			// 보스 레이드 순위표 (0: 무한의 탑, 1, 2: 데스매치)
	private const uint MAX_PLAYERS = 4;
	/// <summary>
	/// Each wait is 0.1 s, so 150 of them make about 15 s for a login or an answer before the
	/// connect-fail dialog.
	/// </summary>
	private const int WAIT_COUNT = 150;			// 0.1 초씩: 서버를 기다리는 시간
	private const string RANKING_REWARD_DIALOG_PREFAB = "Dialog_BossRaidRankingReward";

	public SpriteText _textTitle;
	public SpriteText _textRestTime;
	public SpriteText _textRestKey;
	public SpriteText _textMyRank;
	public SpriteText[] _textChannels;
	public SpriteText _rewardTitle;
	public SpriteText[] _rankingRewards;		// 1, 2, 3, 4~10 등, 10, 30, 50, 100%
	public UIButton _btnStart;

	private static BossRaidMenuController _instance;
	public static BossRaidMenuController Instance
	{
		get { return _instance; }
	}

	private bool _enterLevel = false;
	private LoginAns _gameLoginAns = null;
	private bool _gameLoginDone = false;
	private Network.OnEnterRoomAns _prevOnEnterRoomAns = null;
	private static GameObject _rankingRewardPrefab;

	void Awake()
	{
		_instance = this;
	}

	void OnEnable()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		MenuManager.Instance.ShowMenuButtons(true);
		MenuManager.Instance.ShowChatButton(true);
		MenuManager.Instance.ShowGoldAndGemUI(true);
		MenuManager.Instance.UpdateUI_Gold();
		MenuManager.Instance.UpdateUI_Gem();
		MenuManager.Instance.UpdateUI_BP();

		TorchStringTable strings = TorchStringTable.Instance;
		_textTitle.Text = strings.GetString("boss_raid");
		_btnStart.Text = strings.GetString("stage_start");
		_rewardTitle.Text = strings.GetString("rank_reward");
		_textMyRank.Text = string.Format(strings.GetString("my_rank"), strings.GetString("no_ranking"));
		showInfo();

		// The wait is stopped first so that showing the menu again never runs two waits at once.
		StopCoroutine("Process_BossRaidInfo");
		StartCoroutine("Process_BossRaidInfo");
	}

	// each time the menu shows: back from a raid, out of its room; logged in to the boss raid server (unless still
	// on it), then the raid's info and my rank
	IEnumerator Process_BossRaidInfo()
	{
		TorchSpinner.Instance.ShowSpinner(true);
		// The old raid info is cleared first so that showInfo blanks the texts until the new
		// answer comes.
		BossRaidContext.Instance.Clear();
		showInfo();

		Network network = Network.Instance;
		// A room number still set means the player came back from a raid: that room is left first.
		if (0 != network._roomContext.roomNo_)
			network.SendLeaveRoom();

		// Login only when the socket is down. A connection still open from an earlier visit is
		// used as it is.
		if (!network.GetSocket().IsConnected()) {
			_gameLoginDone = false;
			_gameLoginAns = null;
			if (network.AsyncConnectGameServer(ServerType.e_BossRaid, OnGameLogin)) {
				int wait = 0;
				while (!_gameLoginDone && ++wait < WAIT_COUNT)
					yield return new WaitForSeconds(0.1f);
			}
			// With no answer in time, or an error code, it shows connect-fail; OK on that dialog
			// goes back a menu.
			if (null == _gameLoginAns || LoginAns.Error.E_OK != _gameLoginAns.errorCode) {
				showConnectFail();
				yield break;
			}
		}

		network.SendBossRaidInfoReq();
		int count = 0;
		while (!BossRaidContext.Instance.IsInited()) {
			yield return new WaitForSeconds(0.1f);
			if (++count > WAIT_COUNT) {
				showConnectFail();
				yield break;
			}
		}

		TorchSpinner.Instance.ShowSpinner(false);
		showInfo();
		// The rank answer comes later through OnRankRangeAns, and the menu is already shown by
		// then.
		network.SendRankRangeReq(RANK_TABLE, 1, 1, true, OnRankRangeAns);
	}

	void OnGameLogin(LoginAns ans)
	{
		_gameLoginAns = ans;
		_gameLoginDone = true;
	}

	private void showConnectFail()
	{
		TorchSpinner.Instance.ShowSpinner(false);
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("connect_fail");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		dialog._callbackOK = OnCancelConnect;
		dialog.Show();
	}

	void OnCancelConnect(ModalDialogController dialog)
	{
		MenuManager.Instance.MenuBack();
	}

	// the channel of the local character's level (its reward's levels); null when none takes it
	public static BossRaidInfoAns.ChannelItem GetMyChannel()
	{
		BossRaidInfoAns info = BossRaidContext.Instance.GetBossRaidInfo();
		if (null == info)
			return null;
		uint level = JDGameData.Level;
		foreach (BossRaidInfoAns.ChannelItem channel in info.channels) {
			// The first channel whose reward levels hold the local level, with both ends included.
			// Channels with no reward are skipped.
			if (null != channel.reward && channel.reward.startLevel <= level && level <= channel.reward.endLevel)
				return channel;
		}
		return null;
	}

	// the time left, the keys, the channels (the boss up of each: its phase) and the rewards of my channel
	private void showInfo()
	{
		TorchStringTable strings = TorchStringTable.Instance;
		BossRaidInfoAns info = BossRaidContext.Instance.GetBossRaidInfo();
		if (null == info) {
			_textRestTime.Text = string.Empty;
			_textRestKey.Text = string.Empty;
			foreach (SpriteText text in _textChannels)
				text.Text = string.Empty;
			foreach (SpriteText text in _rankingRewards)
				text.Text = string.Empty;
			return;
		}

		// restTime is in seconds: 5430 s gives 90 minutes, shown as 1 hour 30 minutes.
		int restMinutes = (int)(info.restTime / 60.0f);
		_textRestTime.Text = info.closed ? strings.GetString("E_BOSS_RAID_CLOSED")
			: string.Format(strings.GetString("boss_raid_rest_time_a_b"), restMinutes / 60, restMinutes % 60);
		_textRestKey.Text = string.Format(strings.GetString("boss_raid_key_a"), info.restKey);

		for (int i = 0; i < _textChannels.Length; ++i) {
			if (i >= info.channels.Count) {
				_textChannels[i].Text = string.Empty;
				continue;
			}
			BossRaidInfoAns.ChannelItem channel = info.channels[i];
			// Phase is the boss now up: with max 3 and 2 left it is 2. With none left it shows the
			// last, 3.
			uint phase = (channel.restBossCount > 0) ? channel.maxBossCount - channel.restBossCount + 1 : channel.maxBossCount;
			_textChannels[i].Text = string.Format(strings.GetString("boss_raid_channel"), channel.stageIndex,
				channel.reward.startLevel, channel.reward.endLevel, channel.userCount, phase, channel.maxBossCount);
		}

		BossRaidInfoAns.ChannelItem mine = GetMyChannel();
		BossRaidInfoAns.RewardInfo reward = (null != mine) ? mine.reward : null;
		// The eight labels follow the order of _rankingRewards and of the item and stack lists
		// below.
		string[] ranks = { "1", "2", "3", "4-10", "10%", "30%", "50%", "100%" };
		uint[] itemTypes = (null == reward) ? new uint[8] : new uint[] { reward.itemType1, reward.itemType2, reward.itemType3, reward.itemType4_10,
			reward.itemType10Per, reward.itemType30Per, reward.itemType50Per, reward.itemType100Per };
		uint[] stackCounts = (null == reward) ? new uint[8] : new uint[] { reward.stackCount1, reward.stackCount2, reward.stackCount3, reward.stackCount4_10,
			reward.stackCount10Per, reward.stackCount30Per, reward.stackCount50Per, reward.stackCount100Per };
		for (int i = 0; i < _rankingRewards.Length && i < ranks.Length; ++i) {
			TorchItemDef.ItemData item = JDItemTable.GetItemData((TorchItemDef.ItemType)itemTypes[i]);
			// A slot is blank wherever GetItemData gives null for its item type.
			_rankingRewards[i].Text = (null == item) ? string.Empty
				: ranks[i] + "  " + TorchColorTag.ColoredItemName(item.grade, item.displayName, stackCounts[i]);
		}
	}

	// my boss raid rank; the reward of the last ranking, when there is one to receive
	void OnRankRangeAns(RankRangeAns ans)
	{
		// A waiting ranking reward is shown even when the menu is already hidden; the rank text is
		// set only while it shows.
		if (ans.rewardExist && null != ans.reward)
			showRankingRewardDialog(ans.rankTable, ans.reward);

		if (!gameObject.active || null == ans.myRank)
			return;
		TorchStringTable strings = TorchStringTable.Instance;
		// A rank of 0, or none, shows as no ranking.
		string rank = (ans.myRank.exist && ans.myRank.rank > 0) ? ans.myRank.rank + " (" + ans.myRank.point + ")" : strings.GetString("no_ranking");
		_textMyRank.Text = string.Format(strings.GetString("my_rank"), rank);
	}

	void showRankingRewardDialog(uint rankTable, RankRangeAns.RankReward reward)
	{
		if (null == _rankingRewardPrefab)
			_rankingRewardPrefab = Resources.Load(RANKING_REWARD_DIALOG_PREFAB) as GameObject;
		GameObject go = Instantiate(_rankingRewardPrefab) as GameObject;
		BossRaidRankingRewardDialog dialog = go.GetComponent<BossRaidRankingRewardDialog>();
		dialog.Show(rankTable, reward.lastRank, (TorchItemDef.ItemType)reward.itemType, reward.stackCount);
	}

	// a room of my channel: the server takes a key, or refuses (no key, the channel closed)
	public void OnBtnStart()
	{
		BossRaidInfoAns info = BossRaidContext.Instance.GetBossRaidInfo();
		if (null == info)
			return;
		BossRaidInfoAns.ChannelItem channel = GetMyChannel();
		if (null == channel) {
			ErrorPopup.ShowCannotFindRoom();
			return;
		}

		// Room type and stage are set before the request, so they are already there when the
		// answer moves to the lobby.
		JDConfig.Instance._roomType = RoomType.BossRaid;
		JDConfig.Instance._levelIndex = channel.stageIndex;
		// The room answer is taken over for this one request. It is handed back when the send
		// fails and again as soon as the answer comes.
		_prevOnEnterRoomAns = Network.Instance._onEnterRoomAns;
		Network.Instance._onEnterRoomAns = OnEnterRoomAns;
		if (!Network.Instance.SendEnterRoomReq(0, true, RoomType.BossRaid, MAX_PLAYERS, 0, 0, false, channel.stageIndex, false)) {
			Network.Instance._onEnterRoomAns = _prevOnEnterRoomAns;
			ErrorPopup.ShowRequestFailed();
			return;
		}
		TorchSpinner.Instance.ShowSpinner(true);
	}

	void OnEnterRoomAns(EnterRoomAns ans)
	{
		Network.Instance._onEnterRoomAns = _prevOnEnterRoomAns;
		TorchSpinner.Instance.ShowSpinner(false);
		switch (ans.errorCode) {
		case EnterRoomAns.Error.E_OK:
			break;
		case EnterRoomAns.Error.E_BOSS_RAID_NEED_KEY:
		case EnterRoomAns.Error.E_BOSS_RAID_CLOSED:
			// The error code's name is also its key in the string table.
			showError(ans.errorCode.ToString());
			return;
		case EnterRoomAns.Error.E_CANNOT_FIND_ROOM:
			ErrorPopup.ShowCannotFindRoom();
			return;
		default:
			ErrorPopup.ShowCannotEnterRoom();
			return;
		}

		BossRaidInfoAns info = BossRaidContext.Instance.GetBossRaidInfo();
		// The key the server took is counted down here, without asking for the info again; it
		// never goes below 0.
		if (null != info && info.restKey > 0)
			info.restKey--;
		showInfo();
		ObjectManager.Instance.ReplaceLocalPCObjectId(Network.Instance._roomContext.objectId_);	// the lobby knows me by it
		MenuManager.Instance.ChangeMenu("lobby");
	}

	private void showError(string errorKey)
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2.0f);
		dialog._flag = ModalDialogController.MB_OK;
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("error");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString(errorKey);
		dialog.Show();
	}

	// the lobby took the room into the raid: the server stays connected
	public void SetEnterLevel()
	{
		_enterLevel = true;
	}

	void OnDisable()
	{
		if (null == MenuManager.Instance)
			return;
		MenuManager.Instance.ShowGoldAndGemUI(false);
		MenuManager.Instance.ShowChatButton(false);
	}

	void OnDestroy()
	{
		// 레이드에 들어가지 않았으면 서버 연결을 끊는다 (있는 것만: 게임이 끝나는 중에 새로 만들지 않는다)
		Network network = FindObjectOfType(typeof(Network)) as Network;
		if (!_enterLevel && null != network)
			network.GracefulClose();
		TorchSpinner spinner = FindObjectOfType(typeof(TorchSpinner)) as TorchSpinner;
		if (null != spinner)
			spinner.ShowSpinner(false);
		// A newer menu may have set _instance already; only this menu's own reference is cleared.
		if (this == _instance)
			_instance = null;
	}
}

using UnityEngine;
using System.Collections.Generic;
using System.Text;
using obritia.Game;

// the boss raid's result (the dialog Dialog_BossRaidResult, opened by BossRaidContext when the boss is down):
// what the local player got (BP, EXP, gold, less the resurrect penalty) and every player's point, the most
// first; OK leaves the raid's room for the boss raid menu
public class BossRaidResultMenuController : MonoBehaviour
{
	public SpriteText _textTitle;
	public SpriteText _textMyReward;
	public SpriteText _textRecords;
	public UIButton _btnOK;

	public void Show(BossRaidEndNoti noti)
	{
		TorchStringTable strings = TorchStringTable.Instance;
		_textTitle.Text = strings.GetString("boss_raid_result");
		_btnOK.Text = strings.GetString("ok");

		uint myObjectId = ObjectManager.Instance.GetLocalPCObjectId();
		_textMyReward.Text = string.Empty;
		// The copy is sorted, the highest point first, so the notice's own list keeps its order.
		List<BossRaidEndNoti.RewardInfo> rewards = new List<BossRaidEndNoti.RewardInfo>(noti.rewards);
		rewards.Sort((a, b) => b.point.CompareTo(a.point));
		StringBuilder records = new StringBuilder();
		int rank = 0;
		foreach (BossRaidEndNoti.RewardInfo reward in rewards) {
			// This stays empty when the local player has no entry in the rewards.
			if (reward.objectId == myObjectId)
				_textMyReward.Text = string.Format(strings.GetString("boss_raid_reward_a_b_c_d"), reward.bp, reward.xp, reward.gold, reward.paneltyPer);
			// The newline goes only between lines, never after the last.
			if (records.Length > 0)
				records.Append("\n");
			// Ranks count from 1. Points 30, 50 and 10 list as "1. … 50", "2. … 30", "3. … 10".
			records.AppendFormat("{0}. {1}  {2}", ++rank, playerName(reward.objectId), reward.point);
		}
		_textRecords.Text = records.ToString();

		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
	}

	private static string playerName(uint objectId)
	{
		CharacterTotalInfo player = Network.Instance._roomContext.GetPlayer(objectId);
		// A player no longer in the room context is shown by object id.
		return (null != player && null != player.simpleInfo) ? player.simpleInfo.name : objectId.ToString();
	}

	/// <summary>
	/// Back acts like OK: it leaves the room.
	/// </summary>
	void OnClickBackButton(Transform ctrl)
	{
		OnBtnOK();
	}

	void OnBtnOK()
	{
		UIManager.instance.RemoveTopMostCtrl(transform);
		UIRootController.ShowLikeModal(transform, false);
		Network.Instance.SendLeaveRoom();
		MenuManager.BackToMainMenu("bossraid");
	}
}

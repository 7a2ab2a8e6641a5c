using UnityEngine;
using System.Collections.Generic;
using obritia.Game;
using PridaRix;

// the stage's result (the UI root's _gameResultMenu): won or failed, the time fought and the damage
// done, and what the stage gave: the gold and items the local PC picked up, and the level's exp when it
// was cleared. They go to the selected character (a cleared single stage opens the next one) and are
// saved, and sent to the shop server for an account-based player. OK goes back to the stage menu (to the
// tower's menu from the tower); retry plays the stage again (not in the tower, where a start takes a key)
public class GameResultMenuController : MonoBehaviour
{
	public SpriteText _textTitle;
	public SpriteText _textTime;
	public SpriteText _textScore;
	public SpriteText _textGold;
	public SpriteText _textExp;
	public SpriteText _textItems;
	public UIButton _btnOK;
	public UIButton _btnRetry;

	private bool _granted = false;

	void OnEnable()
	{
		// retry is hidden in the unlimited tower
		if (null != _btnRetry)
			_btnRetry.gameObject.SetActiveRecursively(!JDConfig.Instance.IsUnlimitTower());
	}

	public void SetSuccess(bool isSuccess)
	{
		TorchStringTable strings = TorchStringTable.Instance;
		_textTitle.Text = strings.GetString(isSuccess ? "win" : "fail", true);

		TorchPCLocalController.GameResult result = null;
		TorchPCLocalController pcController = null;
		Transform pc = ObjectManager.Instance.GetLocalPC();
		if (null != pc) {
			pcController = pc.GetComponent<TorchPCLocalController>();
			if (null != pcController)
				result = pcController._gameResult;
		}
		// the time is cut to whole seconds and shown as m:ss, e.g. 125.7 shows 2:05
		int seconds = (null != result) ? (int)result.attackTime : 0;
		_textTime.Text = string.Format("{0} {1}:{2:00}", strings.GetString("game_time", true), seconds / 60, seconds % 60);
		_textScore.Text = string.Format("{0} {1}", strings.GetString("score", true), (null != result) ? result.totalDamage : 0);
		_btnOK.Text = strings.GetString("ok", true);
		if (null != _btnRetry)
			_btnRetry.Text = strings.GetString("retry", true);

		// after the texts, so the title, time and score show even when the rewards were given
		// already
		grantRewards(isSuccess, pcController);
	}

	// the picked-up gold and items, and the exp of a cleared level, to the selected character; then saved (once)
	private void grantRewards(bool isSuccess, TorchPCLocalController pcController)
	{
		if (_granted)
			return;
		// set before anything is given, so a second SetSuccess on this component updates the texts
		// and gives nothing
		_granted = true;

		uint gold = 0;
		List<string> items = new List<string>();
		foreach (JDSaveData_v1.PerItemInfo picked in TorchItemManager.Instance.GetPickedUpItems()) {
			// gold is summed into the money, not added as an item
			if ((uint)TorchItemDef.ItemType.Gold == picked.itemType) {
				gold += picked.stackCount;
				continue;
			}
			// a new item with only the type and the stack count of the picked one
			JDSaveData_v1.PerItemInfo item = new JDSaveData_v1.PerItemInfo();
			item.itemType = picked.itemType;
			item.stackCount = picked.stackCount;
			JDGameData.AddSelCharItem(item, true);
			TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)picked.itemType);
			// an item missing from the item table shows by its enum name, as "name x3"
			items.Add(string.Format("{0} x{1}", (null == itemData) ? ((TorchItemDef.ItemType)picked.itemType).ToString() : itemData.displayName, picked.stackCount));
		}
		JDGameData.Gold += gold;

		uint exp = 0;
		obritia.Level.TorchLevelConfig level = (null == ProtoLevelSceneHandler.Instance) ? null : ProtoLevelSceneHandler.Instance._levelConfig;
		if (isSuccess && null != level)
			exp = level._clearExp;
		// the booster doubles only what the clear gave: a failed stage stays at 0
		if (BoosterManager.Instance.IsUsingExpBooster())
			exp *= 2;		// 경험치 부스터
		if (exp > 0 && null != pcController)
			pcController.UpdateExp((int)exp);

		// 싱글 스테이지를 깼다: 다음 스테이지가 열린다
		uint stageNo = 0;
		JDSaveData_v1.PerCharData charData = JDGameData.GetSelectedCharData();
		// a normal room or a single time attack; other room types open no stage
		bool isSingleStage = RoomType.Normal == JDConfig.Instance._roomType || JDConfig.Instance.IsSingleTimeAttack();
		if (isSuccess && isSingleStage && null != charData) {
			stageNo = JDConfig.Instance._levelIndex;
			// only raised: replaying an earlier stage keeps the furthest one reached
			if (charData.curStageNo < stageNo)
				charData.curStageNo = stageNo;
		}

		// saved before the account save; stageNo is 0 when no stage was opened
		JDGameData.Flush();
		if (JDGameData.IsAccountBased())
			AutoSaveManager.Instance.Show(true, stageNo);

		TorchStringTable strings = TorchStringTable.Instance;
		if (null != _textGold)
			_textGold.Text = string.Format("{0} +{1}", strings.GetString("gold", true), gold);
		if (null != _textExp)
			_textExp.Text = string.Format("{0} +{1}", strings.GetString("exp", true), exp);
		if (null != _textItems)
			_textItems.Text = string.Join(", ", items.ToArray());
	}

	void OnBtnOK()
	{
		MenuManager.BackToMainMenu(JDConfig.Instance.IsUnlimitTower() ? "unlimitedtower" : "stage");
	}

	void OnBtnRetry()
	{
		MenuManager.RetryGameScene();
	}
}

using obritia.Game;

// item quests: an option of an item can be locked by a quest (ItemOption.questId); playing what the
// quest asks for counts up its questCount on the selected character's equipped items, and the option
// unlocks when the count reaches the quest's goal
public class TorchItemQuestHelper
{
	public class QuestExecuter
	{
		public uint _questId;
		public uint _goalCount;

		public QuestExecuter(uint questId, uint goalCount)
		{
			_questId = questId;
			_goalCount = goalCount;
		}
	}

	public static QuestExecuter _deathMatchPlayExecuter = new QuestExecuter(1, 5);	// 데스매치 5판
	public static QuestExecuter _deathMatchWinExecuter = new QuestExecuter(2, 3);	// 데스매치 3승
	public static QuestExecuter _singleTimeAttackExecuter = new QuestExecuter(3, 3);	// 타임어택 3번 성공

	/// <summary>
	/// Does nothing when no character is selected. Unequipped items never count.
	/// </summary>
	public static void UpdateItemQuest(QuestExecuter executer)
	{
		JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetSelectedCharData();
		if (null == charData)
			return;

		bool changed = false;
		foreach (JDSaveData_v1.PerItemInfo item in charData.items) {
			if (!item.equiped)
				continue;
			foreach (ItemOption option in item.options) {
				// Only options still locked by this very quest count, so an option stops counting
				// once it unlocks.
				if (!option.locked || option.questId != executer._questId)
					continue;
				option.questCount++;
				// Uses >= so a count that is already past the goal still unlocks.
				if (option.questCount >= executer._goalCount)
					option.locked = false;
				changed = true;
			}
		}

		// The save data is marked dirty once per call, and only if some option counted.
		if (changed)
			PridaRix.JDGameData.SetDirty();
	}
}

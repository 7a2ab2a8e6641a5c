/*
 * Holds static lookup tables for skill level data, with active skills grouped per race ID and
 * passive skills in one flat list. Each lookup scans linearly and returns the first match. The
 * level lookups log an error and return null on a miss, while the default-index lookup returns -1.
 */
using System.Collections.Generic;

public partial class TorchSkillLevelTable
{
	public TorchSkillLevelTable()
	{
	}
	
	private static List<SkillList> _skills = new List<SkillList>();
	public static List<PassiveSkillLevelData> _passiveSkills = new List<PassiveSkillLevelData>();
	
	public static SkillLevelData GetSkillLevelData(TorchRaceContext.eRaceID objectType, uint skillIndex, uint level)
	{
		foreach(SkillList skills in _skills)
		{
			if (skills.objectType == objectType)
			{
				foreach(SkillLevelData data in skills.levelDataList)
				{
					if (data.SkillIndex == (int)skillIndex && data.SkillLevel == (int)level)
					{
						return data;
					}
				}

				// Reached only when a list for this race holds no matching index and level pair;
				// later lists with the same race are never searched.
				UnityEngine.Debug.LogError(string.Format("[GetSkillLevelData] cannot find level - {0}, {1}, {2}", objectType, skillIndex, level));
				return null;
			}
		}

		UnityEngine.Debug.LogError(string.Format("[GetSkillLevelData] cannot find object type - {0}", objectType));
		return null;
	}

	public static int GetDefaultSkillIndex(TorchRaceContext.eRaceID objectType, int skillGroup)
	{
		foreach(SkillList skills in _skills)
		{
			if (skills.objectType == objectType)
			{
				foreach (SkillLevelData data in skills.levelDataList)
				{
					// Unlike the level lookup, scanning continues through every list for this
					// race.
					if (data.SkillGroup == skillGroup && data.AutoLearn)
						return data.SkillIndex;
				}
			}
		}

		// No auto-learned skill exists in this group for the race.
		return -1;
	}

	public static PassiveSkillLevelData GetPassiveSkillLevelData(uint skillIndex, uint level)
	{
		foreach (PassiveSkillLevelData data in _passiveSkills)
		{
			if (data.SkillIndex == (int)skillIndex && data.SkillLevel == (int)level)
			{
				return data;
			}
		}

		UnityEngine.Debug.LogError(string.Format("[GetPassiveSkillLevelData] cannot find level - {0}, {1}", skillIndex, level));
		return null;
	}
}

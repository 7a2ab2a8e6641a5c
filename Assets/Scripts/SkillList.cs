using System.Collections.Generic;

// the active skills' level data of one class (TorchSkillLevelTable)
public class SkillList
{
	/// <summary>
	/// the race whose active skills' level data the list holds
	/// </summary>
	public TorchRaceContext.eRaceID objectType;
	public List<SkillLevelData> levelDataList = new List<SkillLevelData>();
}

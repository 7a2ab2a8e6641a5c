using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// TorchSkillLevelTable's data: the data files Resources/SkillLevelTable (active skills, a race column
// naming the class) and Resources/PassiveSkillLevelTable, each holding the table of its name (read by
// CSVTableReader), a row for each skill level, its columns named after the fields of SkillLevelData /
// PassiveSkillLevelData
public partial class TorchSkillLevelTable
{
	private const string SKILL_LEVEL_TABLE = "SkillLevelTable";
	private const string PASSIVE_SKILL_LEVEL_TABLE = "PassiveSkillLevelTable";

	// loaded at the first use of the table
	static TorchSkillLevelTable()
	{
		// a row without a race cell has a null key, and Enum.Parse then throws; in a static
		// constructor that makes the whole type unusable for the rest of the run.
		foreach (KeyValuePair<string, SkillLevelData> row in readTable<SkillLevelData>(SKILL_LEVEL_TABLE, "race")) {
			TorchRaceContext.eRaceID race = (TorchRaceContext.eRaceID)Enum.Parse(typeof(TorchRaceContext.eRaceID), row.Key);
			SkillList skills = _skills.Find(s => s.objectType == race);
			if (null == skills) {
				skills = new SkillList();
				skills.objectType = race;
				_skills.Add(skills);
			}
			// levels are kept in file order within each class.
			skills.levelDataList.Add(row.Value);
		}

		// with no key column, every cell goes to a field.
		foreach (KeyValuePair<string, PassiveSkillLevelData> row in readTable<PassiveSkillLevelData>(PASSIVE_SKILL_LEVEL_TABLE, null))
			_passiveSkills.Add(row.Value);
	}

	// the rows, each with the value of its keyColumn
	private static List<KeyValuePair<string, T>> readTable<T>(string name, string keyColumn) where T : new()
	{
		List<KeyValuePair<string, T>> rows = new List<KeyValuePair<string, T>>();
		TextAsset asset = Resources.Load(name) as TextAsset;
		if (null == asset) {
			TorchLogger.LogError("[TorchSkillLevelTable] cannot load " + name);
			return rows;
		}

		CSVTableReader reader = new CSVTableReader(asset.text);
		string[] header = reader.GetColumns(name);
		foreach (string[] cols in reader.GetTable(name)) {
			T data = new T();
			string key = null;
			for (int i = 0; i < header.Length && i < cols.Length; ++i) {
				// null cells are skipped before the key check, so a row whose race cell is null
				// keeps a null key.
				if (null == cols[i])
					continue;
				if (header[i] == keyColumn) {
					key = cols[i];
					continue;
				}
				FieldInfo field = typeof(T).GetField(header[i]);
				if (null != field)
					field.SetValue(data, Convert.ChangeType(cols[i], field.FieldType, CultureInfo.InvariantCulture));
			}
			rows.Add(new KeyValuePair<string, T>(key, data));
		}
		return rows;
	}
}

// The level scene's levels (what the Unity level scene holds under its LevelRoot), from the level table shipped
// as data (Resources/LevelTable): a child of LevelRoot for each level, named by its index, with its TorchLevelConfig
// (its trigger queues and drop groups, the exp for clearing it; its game end the stage cleared), its starting point, its time limit (in a normal
// stage a TorchTimeTrigger that fails the stage; in a time attack or the tower the clock, TimeAttackContext), and a
// spawn area (tagged SpawnArea) for each trigger of its queues, holding the trigger's TorchMobSpawners.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using obritia.Level;
using obritia.Spawn;

namespace TorchPlayer
{
	public static class LevelTable
	{
		private const string TABLE = "LevelTable";

		public static GameObject Build()
		{
			GameObject root = new GameObject("LevelRoot");
			root.AddComponent<TorchLightSetting>();

			TextAsset asset = (TextAsset)Resources.Load(TABLE);
			CSVTableReader reader = new CSVTableReader(asset.text);
			bool onClock = JDConfig.Instance.IsSingleTimeAttack() || JDConfig.Instance.IsUnlimitTower();
			foreach (Dictionary<string, string> row in rows(reader, "LevelTable")) {
				string index = row["Level"];
				GameObject level = PrefabTable.Child(root, index, Vector3.zero);
				TorchLevelConfig config = level.AddComponent<TorchLevelConfig>();
				config._clearExp = uint.Parse(row["ClearExp"]);
				config._gameEnd = TorchTrigger.GameEndAction.e_Success;
				PrefabTable.Child(level, "starting_point", new Vector3(number(row["StartX"]), 0f, number(row["StartZ"])));

				float timeLimit = number(row["TimeLimit"]);
				if (timeLimit > 0f && onClock) {
					PrefabTable.Child(level, "TimeAttack", Vector3.zero).AddComponent<TimeAttackContext>()._timeLimit = timeLimit;
				}
				else if (timeLimit > 0f) {
					TorchTimeTrigger timer = PrefabTable.Child(level, "TimeLimit", Vector3.zero).AddComponent<TorchTimeTrigger>();
					timer._expireTime = timeLimit;
					timer._showTimer = true;
					timer._gameEnd = TorchTrigger.GameEndAction.e_Fail;
				}

				config._triggerQueueList = queues(reader, index, level);
				config._listItemDropGroups = dropGroups(reader, index);
			}
			return root;
		}

		// the level's queues of triggers, each trigger's spawn area SpawnArea_<queue>_<trigger> with its spawners
		private static TorchLevelConfig.TorchLevelTriggerQueue[] queues(CSVTableReader reader, string index, GameObject level)
		{
			List<TorchLevelConfig.TorchLevelTriggerQueue> queues = new List<TorchLevelConfig.TorchLevelTriggerQueue>();
			foreach (Dictionary<string, string> row in rows(reader, "SpawnTable")) {
				if (row["Level"] != index)
					continue;
				int q = int.Parse(row["Queue"]);
				int t = int.Parse(row["Trigger"]);
				while (queues.Count <= q)
					queues.Add(new TorchLevelConfig.TorchLevelTriggerQueue());
				List<TorchLevelConfig.TorchLevelTrigger> triggers = new List<TorchLevelConfig.TorchLevelTrigger>(queues[q]._triggers);
				while (triggers.Count <= t) {
					TorchLevelConfig.TorchLevelTrigger trigger = new TorchLevelConfig.TorchLevelTrigger();
					GameObject area = PrefabTable.Child(level, "SpawnArea_" + q + "_" + triggers.Count, Vector3.zero);
					area.tag = "SpawnArea";
					trigger._triggerObjs = new Transform[] { area.transform };
					triggers.Add(trigger);
				}
				queues[q]._triggers = triggers.ToArray();

				Transform spawnArea = triggers[t]._triggerObjs[0];
				GameObject spawnerObj = PrefabTable.Child(spawnArea.gameObject, "MobSpawner" + spawnArea.GetChildCount(), new Vector3(number(row["X"]), 0f, number(row["Z"])));
				spawnerObj.transform.rotation = Quaternion.Euler(0f, number(row["RotY"]), 0f);
				TorchMobSpawner spawner = spawnerObj.AddComponent<TorchMobSpawner>();
				spawner._spawnContext._mobRace = (TorchMobDef.MobRace)Enum.Parse(typeof(TorchMobDef.MobRace), row["Race"]);
				spawner._spawnContext._mobCount = int.Parse(row["Count"]);
				spawner._spawnContext._dropGroupIndex = int.Parse(row["DropGroup"]);
			}
			return queues.ToArray();
		}

		// the level's drop groups by their numbers
		private static TorchItemDef.ItemDropGroup[] dropGroups(CSVTableReader reader, string index)
		{
			List<List<TorchItemDef.ItemDropContext>> groups = new List<List<TorchItemDef.ItemDropContext>>();
			foreach (Dictionary<string, string> row in rows(reader, "DropTable")) {
				if (row["Level"] != index)
					continue;
				int g = int.Parse(row["Group"]);
				while (groups.Count <= g)
					groups.Add(new List<TorchItemDef.ItemDropContext>());
				TorchItemDef.ItemDropContext drop = new TorchItemDef.ItemDropContext();
				drop.itemType = (TorchItemDef.ItemType)Enum.Parse(typeof(TorchItemDef.ItemType), row["ItemType"]);
				drop.stackCount = uint.Parse(row["Count"]);
				drop.probability = int.Parse(row["Probability"]);
				groups[g].Add(drop);
			}
			return groups.ConvertAll(drops => {
				TorchItemDef.ItemDropGroup group = new TorchItemDef.ItemDropGroup();
				group._listItemDrops = drops.ToArray();
				return group;
			}).ToArray();
		}

		private static IEnumerable<Dictionary<string, string>> rows(CSVTableReader reader, string table)
		{
			string[] columns = reader.GetColumns(table);
			foreach (string[] cells in reader.GetTable(table)) {
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int i = 0; i < columns.Length; i++)
					row[columns[i]] = cells[i];
				yield return row;
			}
		}

		private static float number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}

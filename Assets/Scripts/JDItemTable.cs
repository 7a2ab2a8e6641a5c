using System;
using System.Collections.Generic;
using UnityEngine;
using TorchItemDef;

namespace PridaRix
{
	// the item table: the table ItemTable of the data file Resources/ItemTable (read by CSVTableReader), a row
	// for each item type, its columns named type, grade, icon, name_<language>, desc_<language>, and category,
	// class, level, levelReq, min, max, maxStack, enchant, composeTo, sell, pieces, option (blank: the default)
	public class JDItemTable
	{
		private const string ITEM_TABLE = "ItemTable";

		private static Dictionary<ItemType, ItemData> _items = null;

		// null when the table has no row for that type
		public static ItemData GetItemData(ItemType itemType)
		{
			// Loaded once: a missing asset leaves an empty table, every lookup then gives null,
			// and the load is not tried again.
			if (null == _items)
				load();

			ItemData data;
			_items.TryGetValue(itemType, out data);
			return data;
		}

		private static void load()
		{
			_items = new Dictionary<ItemType, ItemData>();

			TextAsset asset = Resources.Load(ITEM_TABLE) as TextAsset;
			if (null == asset) {
				TorchLogger.LogError("[JDItemTable] cannot load " + ITEM_TABLE);
				return;
			}

			CSVTableReader reader = new CSVTableReader(asset.text);
			string[] header = reader.GetColumns(ITEM_TABLE);
			foreach (string[] cols in reader.GetTable(ITEM_TABLE)) {
				ItemData data = new ItemData();
				for (int i = 0; i < header.Length && i < cols.Length; ++i) {
					// Null cells are skipped everywhere, empty ones only from category on; type,
					// grade, icon, names and descriptions take an empty cell as it is.
					if (null == cols[i])
						continue;
					string col = header[i];
					// Enum.Parse takes a name or a number; an unknown one throws out of the load,
					// leaving the rows read so far.
					if (col == "type")
						data.id = (ItemType)Enum.Parse(typeof(ItemType), cols[i]);
					else if (col == "grade")
						data.grade = (ItemData.Grade)Enum.Parse(typeof(ItemData.Grade), cols[i]);
					else if (col == "icon")
						data.iconName = cols[i];
					else if (col.StartsWith("name_"))
						data._displayNames[langOf(col)] = cols[i];
					else if (col.StartsWith("desc_"))
						data._descs[langOf(col)] = cols[i];
					else if (0 == cols[i].Length)
						continue;
					else if (col == "category")
						data.category = (ItemCategory)Enum.Parse(typeof(ItemCategory), cols[i]);
					else if (col == "class")
						data.req.classReq = (CharClass)Enum.Parse(typeof(CharClass), cols[i]);
					else if (col == "level")
						data.level = uint.Parse(cols[i]);
					else if (col == "levelReq")
						data.req.levelReq = int.Parse(cols[i]);
					else if (col == "min")
						data.unionValueMin = uint.Parse(cols[i]);
					else if (col == "max")
						data.unionValueMax = uint.Parse(cols[i]);
					else if (col == "maxStack")
						data.maxStackSize = uint.Parse(cols[i]);
					else if (col == "enchant")
						data.allowEnchant = "1" == cols[i];
					else if (col == "composeTo")
						data.composeTo = (ItemType)Enum.Parse(typeof(ItemType), cols[i]);
					else if (col == "sell")
						data.sellPrice = uint.Parse(cols[i]);
					else if (col == "pieces")
						data.breakPieces = uint.Parse(cols[i]);
					else if (col == "option")
						data.option = (ItemData.OptionName)Enum.Parse(typeof(ItemData.OptionName), cols[i]);
				}
				// Set after the columns are read, so the order of the type column does not matter.
				data.name = data.id.ToString();		// an item's prefab (TorchCharacterCustomizer) is named after its type
				// A repeated type replaces the earlier row; a row without a type cell goes under
				// ItemType 0.
				_items[data.id] = data;
			}
		}

		// name_English -> e_English
		private static TorchStringTable.LangID langOf(string column)
		{
			// Takes what follows the first '_': name_English gives e_English, and an unknown
			// language throws.
			return (TorchStringTable.LangID)Enum.Parse(typeof(TorchStringTable.LangID), "e_" + column.Substring(column.IndexOf('_') + 1));
		}
	}
}

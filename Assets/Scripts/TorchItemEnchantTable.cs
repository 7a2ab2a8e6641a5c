using System.Collections.Generic;
using UnityEngine;
using TorchItemDef;

// the enchant table: the table ItemEnchantTable of the data file Resources/ItemEnchantTable (read by CSVTableReader). An item
// uses the last row whose ItemLevel is not above its level: the highest enchant level (MaxEnchant), the price of each
// enchant level (Gold or Gem, times the level it goes to), and what a level adds to the item's stats (StatUp percent)
public class TorchItemEnchantTable
{
	private const string ENCHANT_TABLE = "ItemEnchantTable";

	private class Row
	{
		public uint itemLevel;
		public uint maxEnchant;
		public uint gold;
		public uint gem;
		public uint statUp;
	}

	/// <summary>
	/// Stays null until the first lookup and is loaded only once. If the file is missing, the list
	/// stays empty rather than null, so the load is not retried and every lookup finds no row.
	/// </summary>
	private static List<Row> _rows = null;

	// 0 for an item that cannot be enchanted
	public static uint GetMaxEnchantLevel(ItemType itemType, uint itemLevel)
	{
		ItemData data = PridaRix.JDItemTable.GetItemData(itemType);
		Row row = getRow(itemLevel);
		// Gives 0 when there is no item data, when the item disallows enchanting, or when no row
		// covers its level.
		if (null == data || !data.allowEnchant || null == row)
			return 0;
		return row.maxEnchant;
	}

	// the price of enchanting an item of that level to enchantLevel, in gem or in gold
	public static uint GetPrice(uint itemLevel, uint enchantLevel, bool useGem)
	{
		Row row = getRow(itemLevel);
		if (null == row)
			return 0;
		// The price scales with the level enchanted to: a row with Gold 100 and enchantLevel 3
		// gives 300 gold.
		return enchantLevel * (useGem ? row.gem : row.gold);
	}

	// a stat of the item (baseValue at enchant level 0) at that enchant level
	public static uint GetEnchantedValue(uint baseValue, uint itemLevel, uint enchantLevel)
	{
		Row row = getRow(itemLevel);
		if (null == row)
			return baseValue;
		// Multiplies before dividing, and the division rounds down. Example: base 50, StatUp 10,
		// enchant 3 gives 50 + 50*10*3/100 = 65. A base of 3 at StatUp 10, enchant 1 gives 3 +
		// 30/100 = 3.
		return baseValue + baseValue * row.statUp * enchantLevel / 100;
	}

	private static Row getRow(uint itemLevel)
	{
		if (null == _rows)
			load();

		Row found = null;
		// The last matching row wins, so the file must list ItemLevel in ascending order. With
		// rows 1, 10, 20, level 15 uses row 10. A level below the first row gets null.
		foreach (Row row in _rows) {
			if (row.itemLevel <= itemLevel)
				found = row;
		}
		return found;
	}

	private static void load()
	{
		_rows = new List<Row>();

		TextAsset asset = Resources.Load(ENCHANT_TABLE) as TextAsset;
		if (null == asset) {
			TorchLogger.LogError("[TorchItemEnchantTable] cannot load " + ENCHANT_TABLE);
			return;
		}

		CSVTableReader reader = new CSVTableReader(asset.text);
		// Columns are found by header name, so their order in the file can change. A column
		// missing from the header gives IndexOf -1, and that cell cannot be read.
		List<string> header = new List<string>(reader.GetColumns(ENCHANT_TABLE));
		foreach (string[] cols in reader.GetTable(ENCHANT_TABLE)) {
			Row row = new Row();
			row.itemLevel = uint.Parse(cols[header.IndexOf("ItemLevel")]);
			row.maxEnchant = uint.Parse(cols[header.IndexOf("MaxEnchant")]);
			row.gold = uint.Parse(cols[header.IndexOf("Gold")]);
			row.gem = uint.Parse(cols[header.IndexOf("Gem")]);
			row.statUp = uint.Parse(cols[header.IndexOf("StatUp")]);
			_rows.Add(row);
		}
	}
}

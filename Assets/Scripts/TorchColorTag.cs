/// <summary>
/// Builds display strings for item names with their stack counts. ColoredItemName wraps the name in
/// a grade color tag ending in a white tag, adds an English plural and puts the count before or
/// after the name by language. GetItemName gives the uncolored form.
/// </summary>
public class TorchColorTag
{
	public static string ColoredItemName(TorchItemDef.ItemData.Grade itemGrade, string itemName, uint stackCount = 1u, bool isGemGold = false)
	{
		string coloredName;
		// Grades not listed fall to the default near-white tag.
		switch (itemGrade)
		{
		case TorchItemDef.ItemData.Grade.MAGIC:
			coloredName = "[#49C5FE]";
			break;
		case TorchItemDef.ItemData.Grade.RARE:
			coloredName = "[#FADF46]";
			break;
		case TorchItemDef.ItemData.Grade.LEGEND:
			coloredName = "[#FFA500]";
			break;
		case TorchItemDef.ItemData.Grade.ANCIENT:
			coloredName = "[#FF00FF]";
			break;
		default:
			coloredName = "[#F0F0F0]";
			break;
		}
		// For a stack of 3 "Potion" in English, this gives "3 Potions"; names already ending in
		// 's' and gem/gold items get no extra "s".
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English && !isGemGold && stackCount > 1u && itemName[itemName.Length - 1] != 's')
		{
			coloredName = coloredName + itemName + "s[#FFFFFF]";
		}
		else
		{
			coloredName = coloredName + itemName + "[#FFFFFF]";
		}
		if (stackCount > 1u)
		{
			if (isGemGold || TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				coloredName = stackCount.ToString() + " " + coloredName;
			}
			else
			{
				// In other languages the count follows the name and is followed by the looked-up
				// counter string.
				coloredName = coloredName + " " + stackCount.ToString() + TorchStringTable.Instance.GetString("gae", true);
			}
		}
		return coloredName;
	}

	public static string GetItemName(string itemName, uint stackCount, bool isGemGold = false)
	{
		// The count goes first only for gem/gold, whatever the language.
		if (isGemGold)
		{
			return stackCount.ToString() + " " + itemName;
		}
		return itemName + " " + stackCount.ToString();
	}
}

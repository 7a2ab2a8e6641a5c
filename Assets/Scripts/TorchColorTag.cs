public class TorchColorTag
{
	public static string ColoredItemName(TorchItemDef.ItemData.Grade itemGrade, string itemName, uint stackCount = 1u, bool isGemGold = false)
	{
		string text;
		switch (itemGrade)
		{
		case TorchItemDef.ItemData.Grade.MAGIC:
			text = "[#49C5FE]";
			break;
		case TorchItemDef.ItemData.Grade.RARE:
			text = "[#FADF46]";
			break;
		case TorchItemDef.ItemData.Grade.LEGEND:
			text = "[#FFA500]";
			break;
		case TorchItemDef.ItemData.Grade.ANCIENT:
			text = "[#FF00FF]";
			break;
		default:
			text = "[#F0F0F0]";
			break;
		}
		if (TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English && !isGemGold && stackCount > 1u && itemName[itemName.Length - 1] != 's')
		{
			text = text + itemName + "s[#FFFFFF]";
		}
		else
		{
			text = text + itemName + "[#FFFFFF]";
		}
		if (stackCount > 1u)
		{
			if (isGemGold || TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
			{
				text = stackCount.ToString() + " " + text;
			}
			else
			{
				text = text + " " + stackCount.ToString() + TorchStringTable.Instance.GetString("gae", true);
			}
		}
		return text;
	}

	public static string GetItemName(string itemName, uint stackCount, bool isGemGold = false)
	{
		if (isGemGold)
		{
			return stackCount.ToString() + " " + itemName;
		}
		return itemName + " " + stackCount.ToString();
	}
}

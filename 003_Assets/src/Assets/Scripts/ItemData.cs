using System.Collections.Generic;

namespace TorchItemDef
{
	// an item type's data: a row of the item table (PridaRix.JDItemTable)
	public class ItemData
	{
		// 등급: 낮은 것부터 (TorchColorTag 의 이름 색)
		public enum Grade
		{
			NORMAL = 0,
			MAGIC = 1,
			RARE = 2,
			LEGEND = 3,
			ANCIENT = 4,

			EGG = NORMAL,		// a normal item's drop (the green egg)
			UNIQUE = LEGEND,
		}

		// 아이템 옵션: 무기의 속성 (TorchCharacterController.SetWeaponElementalOption)
		public enum OptionName
		{
			None = 0,
			Elemental_Fire,
			Elemental_Ice,
			Elemental_Poison,
		}

		// who may equip the item
		public class Requirement
		{
			public CharClass classReq;
		}

		public ItemType id;
		public Grade grade;
		public string iconName;
		public ItemCategory category;
		public string name = string.Empty;			// the item's prefab name (TorchCharacterCustomizer)
		public Requirement req = new Requirement();

		// the name and description in each language of the table
		public Dictionary<TorchStringTable.LangID, string> _displayNames = new Dictionary<TorchStringTable.LangID, string>();
		public Dictionary<TorchStringTable.LangID, string> _descs = new Dictionary<TorchStringTable.LangID, string>();

		// in the game's language (English when the table has none for it)
		public string displayName {
			get { return inLang(_displayNames); }
		}

		public string desc {
			get { return inLang(_descs); }
		}

		// 재화 (골드, 젬, BP): shown with the count in front
		public bool IsGemGoldBP()
		{
			return ItemType.Gold == id || ItemType.Gem == id || ItemType.BP == id;
		}

		private static string inLang(Dictionary<TorchStringTable.LangID, string> texts)
		{
			string text;
			if (texts.TryGetValue(TorchStringTable.GetLangId(), out text) && !string.IsNullOrEmpty(text))
				return text;
			if (texts.TryGetValue(TorchStringTable.LangID.e_English, out text))
				return text;
			return string.Empty;
		}
	}
}

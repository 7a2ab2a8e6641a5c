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

			/// <summary>
			/// These are aliases, so Enum.Parse of EGG gives NORMAL, and ToString of NORMAL may
			/// print either name.
			/// </summary>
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
			public int levelReq;		// the character's level to equip it
		}

		public ItemType id;
		public Grade grade;
		public string iconName;
		public ItemCategory category;
		public string name = string.Empty;			// the item's prefab name (TorchCharacterCustomizer)
		public Requirement req = new Requirement();
		public uint level;					// 아이템 레벨 (TorchItemEnchantTable 의 줄)
		public uint unionValueMin;			// 무기의 공격력, 옷의 방어력: 최소, 최대
		public uint unionValueMax;
		public uint maxStackSize = 1;		// 한 칸에 쌓이는 수
		public bool allowEnchant;			// 강화할 수 있다
		public ItemType composeTo;			// 두 개를 합성하면 되는 아이템 (0: 합성할 수 없다)
		public uint sellPrice;				// 하나를 팔면 받는 골드
		public uint breakPieces;			// 분해하면 받는 조각
		public OptionName option;			// 무기의 속성

		/// <summary>
		/// Float average: min 3 and max 4 give 3.5, not 3.
		/// </summary>
		public float unionValueAvg {
			get { return (unionValueMin + unionValueMax) / 2.0f; }
		}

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
			// Goes by id, not category: PIECE is not counted here.
			return ItemType.Gold == id || ItemType.Gem == id || ItemType.BP == id;
		}

		public bool IsWeapon()
		{
			return ItemCategory.Weapon == category;
		}

		public bool IsCloth()
		{
			return ItemCategory.Cloth == category;
		}

		// 착용 아이템: 무기와 옷
		public bool IsEquipable()
		{
			return IsWeapon() || IsCloth();
		}

		private static string inLang(Dictionary<TorchStringTable.LangID, string> texts)
		{
			string text;
			// An empty text in the game's language falls back to English; the English text is
			// returned even when it is empty.
			if (texts.TryGetValue(TorchStringTable.GetLangId(), out text) && !string.IsNullOrEmpty(text))
				return text;
			if (texts.TryGetValue(TorchStringTable.LangID.e_English, out text))
				return text;
			return string.Empty;
		}
	}
}

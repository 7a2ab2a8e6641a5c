namespace TorchItemDef
{
	// the item types, by the number the messages carry (itemType); the item table (JDItemTable) has a row for each
	public enum ItemType
	{
		// 재화
		Gold = 1,
		/// <summary>
		/// These numbers go into messages and into the save data (PerItemInfo.itemType), so
		/// existing values must not change.
		/// </summary>
		Gem = 2,
		BP = 3,
		PIECE = 4,

		// 포션
		HealthPotion_Small = 101,
		ManaPotion_Small = 102,

		// 대전 중 떨어지는 구슬
		HealthBall = 201,
		ManaBall = 202,

		// 랜덤 박스
		RareRandomBox = 301,
		LegendRandomBox = 302,
		WeaponRandomBox = 303,
		ClothRandomBox = 304,
		AncientRandomBox = 305,
		RANDOMBOX_GROWTH = 306,

		// 부스터
		ExpBooster = 401,

		// 무기
		ShortBow = 1101,
		LongBow = 1102,
		DragonBow = 1103,
		AncientBow = 1104,
		BattleAxe = 1201,
		DoomAxe = 1202,
		HandAxe = 1203,
		OakStaff = 1301,
		ArchmageStaff = 1302,
		ShadowDagger = 1401,

		// 옷
		LeatherArmor = 2101,
		ChainArmor = 2102,
		HideArmor = 2201,
	}
}

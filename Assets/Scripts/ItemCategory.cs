namespace TorchItemDef
{
	// the kinds of items
	public enum ItemCategory
	{
		/// <summary>
		/// No explicit values: Gold is 0 and each next kind is one more; the item table gives kinds
		/// by name.
		/// </summary>
		Gold,
		Gem,
		HealthPotion,
		ManaPotion,
		Booster,
		BP,
		Piece,
		Ball,			// 대전 중 떨어지는 구슬
		RandomBox,
		Weapon,
		Cloth,
	}
}

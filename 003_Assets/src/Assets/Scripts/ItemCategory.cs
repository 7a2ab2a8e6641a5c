namespace TorchItemDef
{
	// the kinds of items
	public enum ItemCategory
	{
		Gold,
		Gem,
		HealthPotion,
		ManaPotion,
		Booster,
	}
}

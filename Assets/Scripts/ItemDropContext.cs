using System;

namespace TorchItemDef
{
	// one item of a drop group (TorchLevelConfig._listItemDropGroups): stackCount of itemType, dropped with
	// probability percent
	[Serializable]
	public class ItemDropContext
	{
		public ItemType itemType = ItemType.Gold;
		public uint stackCount = 1;
		/// <summary>
		/// A percent; with the default of 100 the item always drops.
		/// </summary>
		public int probability = 100;
	}
}

namespace TorchItemDef
{
	// the item grades under their lower-case names: the same values as ItemData.Grade, so that an
	// item's grade compares with them (itemData.grade > ItemGrade.normal)
	public static class ItemGrade
	{
		/// <summary>
		/// Only normal and rare have a lower-case name here; other grades use ItemData.Grade.
		/// </summary>
		public const ItemData.Grade normal = ItemData.Grade.NORMAL;
		public const ItemData.Grade rare = ItemData.Grade.RARE;
	}
}

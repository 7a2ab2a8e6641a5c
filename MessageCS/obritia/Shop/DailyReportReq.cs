/*
 * Empty contracts. The nested EquipedItemInfo is a different type from the Game namespace's type
 * of that name.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class DailyReportReq
	{
		[global::ProtoBuf.ProtoContract()]
		public class CharInfo
		{
		}
		[global::ProtoBuf.ProtoContract()]
		public class EquipedItemInfo
		{
		}
	}
}

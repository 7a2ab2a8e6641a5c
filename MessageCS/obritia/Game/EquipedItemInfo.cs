/*
 * A protobuf-net pair of item type and enchant level. Both are required unsigned varints, so a
 * level of 0 is still written.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
	public class EquipedItemInfo
	{
		private uint _itemType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		private uint _enchantLevel;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint enchantLevel
		{
			get { return _enchantLevel; }
			set { _enchantLevel = value; }
		}
	}
}

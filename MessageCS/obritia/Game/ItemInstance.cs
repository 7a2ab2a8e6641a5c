/*
 * A protobuf-net item record. Five required unsigned varints describe the item, and a repeated
 * list of ItemOption entries follows them.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
	public class ItemInstance
	{
		private uint _itemType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		private uint _stackCount;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint stackCount
		{
			get { return _stackCount; }
			set { _stackCount = value; }
		}
		private uint _enchantLevel;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint enchantLevel
		{
			get { return _enchantLevel; }
			set { _enchantLevel = value; }
		}
		private uint _minVal;
		/// <summary>
		/// Each required uint is always written, so a 0 still costs a tag byte and one value byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint minVal
		{
			get { return _minVal; }
			set { _minVal = value; }
		}
		private uint _maxVal;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint maxVal
		{
			get { return _maxVal; }
			set { _maxVal = value; }
		}
		/// <summary>
		/// Get-only repeated field: decoding adds entries to this list. An item with no options
		/// writes nothing for field 6 and reads back with an empty list, not null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ItemOption> _options = new global::System.Collections.Generic.List<ItemOption>();
		[global::ProtoBuf.ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ItemOption> options
		{
			get { return _options; }
		}
	}
}

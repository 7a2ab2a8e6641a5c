/*
 * A protobuf-net answer to an enchant request. It carries a required error code, the item it
 * concerns, that item's resulting values and a gem count, and every field is always written.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class EnchantItemAns
	{
		private Error _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private uint _itemIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemIndex
		{
			get { return _itemIndex; }
			set { _itemIndex = value; }
		}
		private ulong _iid;
		/// <summary>
		/// A ulong varint: any 64-bit value fits in at most ten bytes, and 1 takes one byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong iid
		{
			get { return _iid; }
			set { _iid = value; }
		}
		private uint _enchantLevel;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint enchantLevel
		{
			get { return _enchantLevel; }
			set { _enchantLevel = value; }
		}
		private uint _minVal;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint minVal
		{
			get { return _minVal; }
			set { _minVal = value; }
		}
		private uint _maxVal;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint maxVal
		{
			get { return _maxVal; }
			set { _maxVal = value; }
		}
		/// <summary>
		/// gem is required, so a count of 0 is written rather than left out.
		/// </summary>
		private uint _gem;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gem
		{
			get { return _gem; }
			set { _gem = value; }
		}
		/// <summary>
		/// E_OK is 1, so the zero value of a fresh answer matches none of these names.
		/// </summary>
		public enum Error
		{
			E_OK = 1,
			E_NOT_ENOUGH_GEM = 2,
			E_NOT_ENOUGH_GOLD = 3,
			E_MAX_LEVEL = 4,
			E_INVALID_ITEM = 5
		}
	}
}

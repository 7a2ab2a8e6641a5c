/*
 * A protobuf-net enchant request with twelve required fields. They say who asks (charNo, charName,
 * classType, udid) and which item is enchanted (iid, index, type, enchant level, min and max
 * values), along with whether gems pay and a localDateTime string.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class EnchantItemReq
	{
		private ulong _iid;
		/// <summary>
		/// Field numbers differ from EnchantItemAns: iid is field 1 here and field 3 there, so
		/// neither message can be read as the other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong iid
		{
			get { return _iid; }
			set { _iid = value; }
		}
		private uint _charNo;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		private string _charName;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		private string _localDateTime;
		/// <summary>
		/// The time is sent as text; the message itself does no parsing, so its format rests on the
		/// sender.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string localDateTime
		{
			get { return _localDateTime; }
			set { _localDateTime = value; }
		}
		private uint _classType;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		private uint _itemIndex;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemIndex
		{
			get { return _itemIndex; }
			set { _itemIndex = value; }
		}
		private uint _itemType;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		private uint _enchantLevel;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint enchantLevel
		{
			get { return _enchantLevel; }
			set { _enchantLevel = value; }
		}
		private string _udid;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		private bool _useGem;
		/// <summary>
		/// A required bool: true is written as 1, and false is still written as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool useGem
		{
			get { return _useGem; }
			set { _useGem = value; }
		}
		private uint _minVal;
		/// <summary>
		/// minVal and maxVal take numbers 11 and 12. Field numbers 1 to 15 need only a one-byte
		/// key, so every field in this message has one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint minVal
		{
			get { return _minVal; }
			set { _minVal = value; }
		}
		private uint _maxVal;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint maxVal
		{
			get { return _maxVal; }
			set { _maxVal = value; }
		}
	}
}

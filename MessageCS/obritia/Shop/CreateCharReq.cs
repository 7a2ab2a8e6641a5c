/*
 * A protobuf-net request to create a character, with all six fields required. The class is sent as
 * a plain uint number rather than an enum.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class CreateCharReq
	{
		/// <summary>
		/// Strings go out as length-prefixed UTF-8: a four-letter ASCII name takes a tag byte, a
		/// length byte and four bytes.
		/// </summary>
		private string _charName;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		private uint _classType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		private Lang _langId;
		/// <summary>
		/// An enum is written as the varint of its underlying value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Lang langId
		{
			get { return _langId; }
			set { _langId = value; }
		}
		private uint _slotNo;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint slotNo
		{
			get { return _slotNo; }
			set { _slotNo = value; }
		}
		private uint _level;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}
		private uint _exp;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
	}
}

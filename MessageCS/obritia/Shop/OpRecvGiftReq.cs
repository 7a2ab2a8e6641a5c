/*
 * A protobuf-net request of five required fields: three uints (gift id, class type, character
 * number) and two strings (character name and a local date-time text).
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class OpRecvGiftReq
	{
		private uint _giftId;
		/// <summary>
		/// Each uint is encoded as a varint, so small values take fewer bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint giftId
		{
			get { return _giftId; }
			set { _giftId = value; }
		}
		private uint _classType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		private uint _charNo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		private string _charName;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		/// <summary>
		/// localDateTime is a plain string: nothing in this type formats or checks it, so sender
		/// and reader must agree on its form.
		/// </summary>
		private string _localDateTime;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string localDateTime
		{
			get { return _localDateTime; }
			set { _localDateTime = value; }
		}
	}
}

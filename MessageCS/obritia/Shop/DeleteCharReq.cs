/*
 * A protobuf-net request naming the character to delete three ways: by name, by number and by
 * slot. All three are required, so each is written even when it is zero.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class DeleteCharReq
	{
		private string _charName;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		private uint _charNo;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		private uint _slotNo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint slotNo
		{
			get { return _slotNo; }
			set { _slotNo = value; }
		}
	}
}

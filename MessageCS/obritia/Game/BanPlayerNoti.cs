/*
 * Protobuf-net message pairing a BanPlayerReason with an objectId, both required and written as
 * fields 1 and 2.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class BanPlayerNoti
	{

		private BanPlayerReason _reason;
		/// <summary>
		/// The enum is written as its underlying integer in varint form, so the numbers of
		/// BanPlayerReason members are part of the wire format.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public BanPlayerReason reason
		{
			get { return _reason; }
			set { _reason = value; }
		}

		private uint _objectId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
	}
}

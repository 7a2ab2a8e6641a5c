/*
 * Protobuf-net message with one required uint, count, which is written as varint field 1 even when
 * it is 0.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class BossRaidBuyKeyReq
	{

		private uint _count;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint count
		{
			get { return _count; }
			set { _count = value; }
		}
	}
}

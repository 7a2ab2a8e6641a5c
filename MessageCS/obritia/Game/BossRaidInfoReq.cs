/*
 * Protobuf-net message whose single required uint, dummy, is always written as field 1, so even at
 * 0 it encodes as two bytes.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class BossRaidInfoReq
	{

		private uint _dummy;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dummy
		{
			get { return _dummy; }
			set { _dummy = value; }
		}
	}
}

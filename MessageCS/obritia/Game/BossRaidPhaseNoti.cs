/*
 * Protobuf-net message of two required uints, phaseIndex and objectId, written as varint fields 1
 * and 2. With both at 0 the message still takes four bytes.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class BossRaidPhaseNoti
	{

		private uint _phaseIndex;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint phaseIndex
		{
			get { return _phaseIndex; }
			set { _phaseIndex = value; }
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

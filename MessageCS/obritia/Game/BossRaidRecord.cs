/*
 * Protobuf-net message of three required uints, objectId, point and paneltyPer, written as fields
 * 1 to 3.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class BossRaidRecord
	{

		private uint _objectId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}

		private uint _point;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint point
		{
			get { return _point; }
			set { _point = value; }
		}

		private uint _paneltyPer;
		/// <summary>
		/// objectId and point match BossRaidEndNoti.RewardInfo in field numbers 1 and 2, but
		/// paneltyPer is field 3 here and field 6 there, so the two types do not decode as each
		/// other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint paneltyPer
		{
			get { return _paneltyPer; }
			set { _paneltyPer = value; }
		}
	}
}

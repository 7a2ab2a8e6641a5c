/*
 * Protobuf-net message of curHp, curMp and objectId as required varint uints, plus a required
 * nested MoveCommand. Being unsigned, the hp and mp fields cannot carry negative values.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class CharacterInstanceInfo
	{

		private uint _curHp;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curHp
		{
			get { return _curHp; }
			set { _curHp = value; }
		}

		private uint _curMp;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curMp
		{
			get { return _curMp; }
			set { _curMp = value; }
		}

		private uint _objectId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}

		private MoveCommand _move;
		/// <summary>
		/// move is a reference that stays null until assigned, and it is written as a
		/// length-prefixed nested message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MoveCommand move
		{
			get { return _move; }
			set { _move = value; }
		}
	}
}

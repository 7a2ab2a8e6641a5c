/*
 * A protobuf-net request to enter a room. Fields 1, 2, 3 and 10 are always written. Fields 4 to 9
 * are optional and are left off the wire when they hold zero or false, so the receiver reads those
 * defaults for any that are missing.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
	public class EnterRoomReq
	{
		private uint _roomNo;
		/// <summary>
		/// TwosComplement on an unsigned field is the ordinary varint: 5 goes out as one byte, and
		/// 300 as two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint roomNo
		{
			get { return _roomNo; }
			set { _roomNo = value; }
		}
		private bool _fastEnter;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool fastEnter
		{
			get { return _fastEnter; }
			set { _fastEnter = value; }
		}
		/// <summary>
		/// The type starts at RoomType.Normal, and because it is required it is written even when
		/// left at that value.
		/// </summary>
		private RoomType _type = RoomType.Normal;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public RoomType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private uint _maxUser = uint.MinValue;
		/// <summary>
		/// Optional with DefaultValue 0: protobuf-net skips the member when it is 0, so a 0 that is
		/// sent and a value that is missing read back alike.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint maxUser
		{
			get { return _maxUser; }
			set { _maxUser = value; }
		}
		private uint _timeLimitMin = uint.MinValue;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint timeLimitMin
		{
			get { return _timeLimitMin; }
			set { _timeLimitMin = value; }
		}
		private uint _targetScore = uint.MinValue;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint targetScore
		{
			get { return _targetScore; }
			set { _targetScore = value; }
		}
		private bool _friendlyMatch = false;
		/// <summary>
		/// The optional bools follow the same rule: false is never written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool friendlyMatch
		{
			get { return _friendlyMatch; }
			set { _friendlyMatch = value; }
		}
		private uint _mapLevelIndex = uint.MinValue;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint mapLevelIndex
		{
			get { return _mapLevelIndex; }
			set { _mapLevelIndex = value; }
		}
		private bool _randomDeathMatchType = false;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool randomDeathMatchType
		{
			get { return _randomDeathMatchType; }
			set { _randomDeathMatchType = value; }
		}
		private CharacterTotalInfo _player;
		/// <summary>
		/// The player is written as a length-prefixed nested message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterTotalInfo player
		{
			get { return _player; }
			set { _player = value; }
		}
	}
}

/*
 * Protobuf-net message holding a list of nested RewardInfo entries and a required timeout flag.
 * Each RewardInfo is a small message of six required uints, starting with objectId. The outer list
 * repeats field 1 once per entry. System.Collections.Generic provides the List type used for that
 * repeated field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class BossRaidEndNoti
	{

		/// <summary>
		/// The list is readonly and getter-only, so it is never null, and protobuf-net adds decoded
		/// entries into this same instance rather than replacing it. An empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<RewardInfo> _rewards = new global::System.Collections.Generic.List<RewardInfo>();
		[global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RewardInfo> rewards
		{
			get { return _rewards; }
		}

		private bool _timeout;
		/// <summary>
		/// timeout is required, so it is written even when false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool timeout
		{
			get { return _timeout; }
			set { _timeout = value; }
		}

		[global::ProtoBuf.ProtoContract()]
		public class RewardInfo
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

			private uint _bp;
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint bp
			{
				get { return _bp; }
				set { _bp = value; }
			}

			private uint _xp;
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint xp
			{
				get { return _xp; }
				set { _xp = value; }
			}

			private uint _gold;
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint gold
			{
				get { return _gold; }
				set { _gold = value; }
			}

			private uint _paneltyPer;
			/// <summary>
			/// paneltyPer, like the other fields of this entry, is unsigned, so a value below 0
			/// cannot be carried.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint paneltyPer
			{
				get { return _paneltyPer; }
				set { _paneltyPer = value; }
			}
		}
	}
}

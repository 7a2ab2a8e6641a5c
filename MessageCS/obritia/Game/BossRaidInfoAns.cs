/*
 * Protobuf-net message of a restTime float, a repeated list of ChannelItem entries, a restKey
 * count and a closed flag. Each ChannelItem holds stage and count fields plus one required nested
 * RewardInfo, so a full decode walks the outer message, then each channel, then its reward.
 * RewardInfo carries a level range and three parallel groups of eight fields: signed rank values,
 * then optional item types, then optional stack counts. Within each group the members share the
 * suffixes 1, 2, 3, 4_10, 10Per, 30Per, 50Per and 100Per, in that order. System.ComponentModel
 * provides DefaultValue for the optional fields.
 */
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class BossRaidInfoAns
	{

		private float _restTime;
		/// <summary>
		/// FixedSize on a float writes four bytes whatever the value, whether it is 0 or 12.5.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float restTime
		{
			get { return _restTime; }
			set { _restTime = value; }
		}

		/// <summary>
		/// The list is never null, and protobuf-net fills it in place on decode. Each ChannelItem
		/// is its own length-prefixed field 2 entry, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ChannelItem> _channels = new global::System.Collections.Generic.List<ChannelItem>();
		[global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ChannelItem> channels
		{
			get { return _channels; }
		}

		private uint _restKey;
		/// <summary>
		/// restKey is required here, while BossRaidBuyKeyAns.restKey is optional with default 0, so
		/// only this message always carries it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint restKey
		{
			get { return _restKey; }
			set { _restKey = value; }
		}

		private bool _closed;
		/// <summary>
		/// closed is required, so false is still written as a field 4 value of 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool closed
		{
			get { return _closed; }
			set { _closed = value; }
		}

		[global::ProtoBuf.ProtoContract()]
		public class ChannelItem
		{

			private uint _stageIndex;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint stageIndex
			{
				get { return _stageIndex; }
				set { _stageIndex = value; }
			}

			private uint _userCount;
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint userCount
			{
				get { return _userCount; }
				set { _userCount = value; }
			}

			private uint _restBossCount;
			/// <summary>
			/// restBossCount and maxBossCount are separate unsigned fields, and nothing here keeps
			/// restBossCount at or below maxBossCount.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint restBossCount
			{
				get { return _restBossCount; }
				set { _restBossCount = value; }
			}

			private uint _maxBossCount;
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint maxBossCount
			{
				get { return _maxBossCount; }
				set { _maxBossCount = value; }
			}

			private RewardInfo _reward;
			/// <summary>
			/// reward is required and refers to the RewardInfo nested in BossRaidInfoAns, not the
			/// type of the same name in BossRaidEndNoti. It stays null until assigned.
			/// </summary>
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
			public RewardInfo reward
			{
				get { return _reward; }
				set { _reward = value; }
			}
		}

		[global::ProtoBuf.ProtoContract()]
		public class RewardInfo
		{

			private uint _startLevel;
			/// <summary>
			/// startLevel and endLevel are independent uints, and nothing here keeps startLevel at
			/// or below endLevel.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint startLevel
			{
				get { return _startLevel; }
				set { _startLevel = value; }
			}

			private uint _endLevel;
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint endLevel
			{
				get { return _endLevel; }
				set { _endLevel = value; }
			}

			private int _rankReward1;
			/// <summary>
			/// ZigZag maps signed values to small unsigned ones before varint encoding: 0 becomes
			/// 0, -1 becomes 1, 1 becomes 2 and -2 becomes 3. So -1 takes one byte instead of the
			/// ten a plain varint of a negative int needs.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			public int rankReward1
			{
				get { return _rankReward1; }
				set { _rankReward1 = value; }
			}

			private int _rankReward2;
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			public int rankReward2
			{
				get { return _rankReward2; }
				set { _rankReward2 = value; }
			}

			private int _rankReward3;
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			public int rankReward3
			{
				get { return _rankReward3; }
				set { _rankReward3 = value; }
			}

			private int _rankReward4_10;
			/// <summary>
			/// The 4_10 suffix stands as named, and in each group it sits between the 3 field and
			/// the 10Per field.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			public int rankReward4_10
			{
				get { return _rankReward4_10; }
				set { _rankReward4_10 = value; }
			}

			private int _rankReward10Per;
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			public int rankReward10Per
			{
				get { return _rankReward10Per; }
				set { _rankReward10Per = value; }
			}

			private int _rankReward30Per;
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			public int rankReward30Per
			{
				get { return _rankReward30Per; }
				set { _rankReward30Per = value; }
			}

			private int _rankReward50Per;
			[global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			public int rankReward50Per
			{
				get { return _rankReward50Per; }
				set { _rankReward50Per = value; }
			}

			private int _rankReward100Per;
			[global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
			public int rankReward100Per
			{
				get { return _rankReward100Per; }
				set { _rankReward100Per = value; }
			}

			private uint _itemType1 = (uint)0;
			/// <summary>
			/// The item and stack fields are optional with DefaultValue 0, so protobuf-net omits
			/// any that equal 0, and the 0 initializers make an omitted field decode as 0. A reward
			/// with only itemType1 and stackCount1 set writes fields 1 to 10 plus 11 and 19.
			/// </summary>
			[global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint itemType1
			{
				get { return _itemType1; }
				set { _itemType1 = value; }
			}

			private uint _itemType2 = (uint)0;
			[global::ProtoBuf.ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint itemType2
			{
				get { return _itemType2; }
				set { _itemType2 = value; }
			}

			private uint _itemType3 = (uint)0;
			[global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint itemType3
			{
				get { return _itemType3; }
				set { _itemType3 = value; }
			}

			private uint _itemType4_10 = (uint)0;
			[global::ProtoBuf.ProtoMember(14, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint itemType4_10
			{
				get { return _itemType4_10; }
				set { _itemType4_10 = value; }
			}

			private uint _itemType10Per = (uint)0;
			[global::ProtoBuf.ProtoMember(15, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint itemType10Per
			{
				get { return _itemType10Per; }
				set { _itemType10Per = value; }
			}

			private uint _itemType30Per = (uint)0;
			[global::ProtoBuf.ProtoMember(16, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint itemType30Per
			{
				get { return _itemType30Per; }
				set { _itemType30Per = value; }
			}

			private uint _itemType50Per = (uint)0;
			[global::ProtoBuf.ProtoMember(17, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint itemType50Per
			{
				get { return _itemType50Per; }
				set { _itemType50Per = value; }
			}

			private uint _itemType100Per = (uint)0;
			[global::ProtoBuf.ProtoMember(18, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint itemType100Per
			{
				get { return _itemType100Per; }
				set { _itemType100Per = value; }
			}

			private uint _stackCount1 = (uint)0;
			/// <summary>
			/// The stackCount fields start the third group at field 19, right after itemType100Per
			/// at 18.
			/// </summary>
			[global::ProtoBuf.ProtoMember(19, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint stackCount1
			{
				get { return _stackCount1; }
				set { _stackCount1 = value; }
			}

			private uint _stackCount2 = (uint)0;
			[global::ProtoBuf.ProtoMember(20, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint stackCount2
			{
				get { return _stackCount2; }
				set { _stackCount2 = value; }
			}

			private uint _stackCount3 = (uint)0;
			[global::ProtoBuf.ProtoMember(21, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint stackCount3
			{
				get { return _stackCount3; }
				set { _stackCount3 = value; }
			}

			private uint _stackCount4_10 = (uint)0;
			[global::ProtoBuf.ProtoMember(22, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint stackCount4_10
			{
				get { return _stackCount4_10; }
				set { _stackCount4_10 = value; }
			}

			private uint _stackCount10Per = (uint)0;
			[global::ProtoBuf.ProtoMember(23, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint stackCount10Per
			{
				get { return _stackCount10Per; }
				set { _stackCount10Per = value; }
			}

			private uint _stackCount30Per = (uint)0;
			[global::ProtoBuf.ProtoMember(24, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint stackCount30Per
			{
				get { return _stackCount30Per; }
				set { _stackCount30Per = value; }
			}

			private uint _stackCount50Per = (uint)0;
			[global::ProtoBuf.ProtoMember(25, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint stackCount50Per
			{
				get { return _stackCount50Per; }
				set { _stackCount50Per = value; }
			}

			private uint _stackCount100Per = (uint)0;
			[global::ProtoBuf.ProtoMember(26, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
			public uint stackCount100Per
			{
				get { return _stackCount100Per; }
				set { _stackCount100Per = value; }
			}
		}
	}
}

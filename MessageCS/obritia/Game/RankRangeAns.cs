/*
 * Protobuf-net reply for a rank range query. It carries a rank table id, a repeated list of
 * RankInfo entries, success and reqMyRank flags, a total count, reward data and a seconds counter.
 * Required members (tags 1, 3, 4, 6, 7 and 9) are always written. The optional ones (myRank,
 * reward and reqRewardLater) are left out while they equal their default, so a receiver sees null
 * or false when they are absent. The nested RankReward contract groups the reward amounts and
 * travels as a sub-message under tag 8.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RankRangeAns
    {
        private uint _rankTable;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint rankTable
        {
            get { return _rankTable; }
            set { _rankTable = value; }
        }

        private readonly List<RankInfo> _infos = new List<RankInfo>();
        [ProtoMember(2, DataFormat = DataFormat.Default)]
        public List<RankInfo> infos
        {
            get { return _infos; }
        }

        private bool _success;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }

        private bool _reqMyRank;
        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool reqMyRank
        {
            get { return _reqMyRank; }
            set { _reqMyRank = value; }
        }

        /// <summary>
        /// Optional, and stays null unless the sender sets it, so readers must check for null
        /// before use.
        /// </summary>
        private RankInfo _myRank = null;
        [ProtoMember(5, IsRequired = false, DataFormat = DataFormat.Default), DefaultValue(null)]
        public RankInfo myRank
        {
            get { return _myRank; }
            set { _myRank = value; }
        }

        private uint _totalCount;
        [ProtoMember(6, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint totalCount
        {
            get { return _totalCount; }
            set { _totalCount = value; }
        }

        private bool _rewardExist;
        [ProtoMember(7, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool rewardExist
        {
            get { return _rewardExist; }
            set { _rewardExist = value; }
        }

        /// <summary>
        /// Nested reward message with three required counts and four optional ones that start at 0.
        /// A decoded reward missing tags 4 to 7 therefore reports 0 for them.
        /// </summary>
        [ProtoContract]
        public class RankReward
        {
            private uint _lastRank;
            [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
            public uint lastRank
            {
                get { return _lastRank; }
                set { _lastRank = value; }
            }

            private uint _rewardBp;
            [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
            public uint rewardBp
            {
                get { return _rewardBp; }
                set { _rewardBp = value; }
            }

            private uint _rewardGem;
            [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
            public uint rewardGem
            {
                get { return _rewardGem; }
                set { _rewardGem = value; }
            }

            private uint _rewardBpGacha = 0;
[DefaultValue(0L)]
			[ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
			public uint rewardBpGacha
			{
				get { return _rewardBpGacha; }
				set { _rewardBpGacha = value; }
			}

			private uint _rewardGemGacha = 0;
[DefaultValue(0L)]
			[ProtoMember(5, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
			public uint rewardGemGacha
			{
				get { return _rewardGemGacha; }
				set { _rewardGemGacha = value; }
			}

			/// <summary>
			/// Same optional pattern as the two members above. Here DefaultValue is placed inside
			/// the same attribute list as ProtoMember, which has the same effect as a separate
			/// attribute line.
			/// </summary>
			private uint _itemType = 0;
[ProtoMember(6, IsRequired = false, DataFormat = DataFormat.TwosComplement), DefaultValue(0L)]
			public uint itemType
			{
				get { return _itemType; }
				set { _itemType = value; }
			}

			private uint _stackCount = 0;
[DefaultValue(0L)]
			[ProtoMember(7, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
			public uint stackCount
			{
				get { return _stackCount; }
				set { _stackCount = value; }
			}
        }

        /// <summary>
        /// The property is declared before its backing field _reward. Member order in the class has
        /// no effect on encoding; only the tag number counts.
        /// </summary>
        [DefaultValue(null)]
		[ProtoMember(8, IsRequired = false, DataFormat = DataFormat.Default)]
        public RankReward reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        private RankReward _reward = null;

        /// <summary>
        /// Required, so a value of 0 is still sent.
        /// </summary>
        private uint _restSeconds;
        [ProtoMember(9, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint restSeconds
        {
            get { return _restSeconds; }
            set { _restSeconds = value; }
        }

        /// <summary>
        /// No DataFormat is given, so the bool uses the library's default encoding. It is left out
        /// of the stream while it is false.
        /// </summary>
        private bool _reqRewardLater = false;
        [ProtoMember(10, IsRequired = false), DefaultValue(false)]
        public bool reqRewardLater
        {
            get { return _reqRewardLater; }
            set { _reqRewardLater = value; }
        }

    }
}

/*
 * Protobuf-net request for a slice of a rank table. It carries the table id, start and end ranks,
 * the requesting character's number, name and class, a reqMyRank flag, a language id and an
 * optional reqRewardLater flag. Every member except the last is required and always written;
 * reqRewardLater is left out while it is false.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RankRangeReq
    {
        private uint _rankTable;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint rankTable
        {
            get { return _rankTable; }
            set { _rankTable = value; }
        }

        /// <summary>
        /// The bounds are plain uints that nothing here checks. For example, startRank 1 and
        /// endRank 10 are sent unchanged as two varints.
        /// </summary>
        private uint _startRank;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint startRank
        {
            get { return _startRank; }
            set { _startRank = value; }
        }

        private uint _endRank;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint endRank
        {
            get { return _endRank; }
            set { _endRank = value; }
        }

        private uint _charNo;
        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint charNo
        {
            get { return _charNo; }
            set { _charNo = value; }
        }

        private string _charName;
        [ProtoMember(5, IsRequired = true, DataFormat = DataFormat.Default)]
        public string charName
        {
            get { return _charName; }
            set { _charName = value; }
        }

        private uint _classType;
        [ProtoMember(6, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint classType
        {
            get { return _classType; }
            set { _classType = value; }
        }

        private bool _reqMyRank;
        [ProtoMember(7, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool reqMyRank
        {
            get { return _reqMyRank; }
            set { _reqMyRank = value; }
        }

        /// <summary>
        /// An enum from the obritia.Shop namespace, written under tag 8 as a varint of its numeric
        /// value.
        /// </summary>
        private obritia.Shop.Lang _langId;
        [ProtoMember(8, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public obritia.Shop.Lang langId
        {
            get { return _langId; }
            set { _langId = value; }
        }

        /// <summary>
        /// Mirrors reqRewardLater on RankRangeAns. It starts false and is left out of the stream
        /// while it stays false.
        /// </summary>
        private bool _reqRewardLater = false;
        [ProtoMember(9, IsRequired = false, DataFormat = DataFormat.Default), DefaultValue(false)]
        public bool reqRewardLater
        {
            get { return _reqRewardLater; }
            set { _reqRewardLater = value; }
        }
    }
}

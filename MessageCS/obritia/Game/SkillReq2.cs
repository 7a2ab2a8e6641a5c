/*
 * Carries the same eight values as SkillReq under another tag order. chargeRatio is required here,
 * so it is always sent, and only skillTargetPos stays optional.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SkillReq2
    {
        /// <summary>
        /// Tag 1 is an optional nested Vector here but the objectId varint in SkillReq, so each
        /// message must be read with the class that wrote it.
        /// </summary>
        private Vector _skillTargetPos = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public Vector skillTargetPos
        {
            get { return _skillTargetPos; }
            set { _skillTargetPos = value; }
        }
        private uint _targetObjectId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint targetObjectId
        {
            get { return _targetObjectId; }
            set { _targetObjectId = value; }
        }
        private Vector _pos;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// objectId sits at tag 4 here, after the position; the order of declaration means nothing
        /// on the wire.
        /// </summary>
        private uint _objectId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }
        private float _rot_y;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float rot_y
        {
            get { return _rot_y; }
            set { _rot_y = value; }
        }
        /// <summary>
        /// Signed like the index in SkillReq: non-negative values encode as for uint, but -1 takes
        /// ten bytes.
        /// </summary>
        private int _skillIndex;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skillIndex
        {
            get { return _skillIndex; }
            set { _skillIndex = value; }
        }
        private uint _comboIndex;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint comboIndex
        {
            get { return _comboIndex; }
            set { _comboIndex = value; }
        }
        /// <summary>
        /// chargeRatio has no DefaultValue here and is required, so even 0.0 is written as a tag
        /// plus four bytes.
        /// </summary>
        private float _chargeRatio;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float chargeRatio
        {
            get { return _chargeRatio; }
            set { _chargeRatio = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

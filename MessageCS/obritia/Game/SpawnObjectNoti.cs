/*
 * Announces spawned objects. SpawnObjectNoti carries a list of SpawnObjectInfo entries and an
 * optional usn. Each entry has three required fields (type, id and position) and many optional
 * ones. Each optional field's initializer equals its DefaultValue, so protobuf-net leaves the
 * field off the wire when unchanged, and the reader rebuilds the same value. An entry with only
 * the required fields set encodes as tags 1 to 3 alone. DefenceModeContext is a nested message
 * whose three floats are all required once it is present.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    /// <summary>
    /// One spawned object. Tags 1 to 18 must stay fixed, because peers match fields by number.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class SpawnObjectInfo
    {
        private uint _objectType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectType
        {
            get { return _objectType; }
            set { _objectType = value; }
        }
        private uint _objectId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }
        /// <summary>
        /// pos is required and has no initializer, so a new instance starts with pos null.
        /// </summary>
        private Vector _pos;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private float _rot_y = default(float);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(float))]
        public float rot_y
        {
            get { return _rot_y; }
            set { _rot_y = value; }
        }
        /// <summary>
        /// The default is e_Spawning, not the enum's zero value. An entry left in e_Spawning sends
        /// no tag 5, and a reader rebuilds it from this initializer, so both sides must use the
        /// same default.
        /// </summary>
        private AIState _aiState = AIState.e_Spawning;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(AIState.e_Spawning)]
        public AIState aiState
        {
            get { return _aiState; }
            set { _aiState = value; }
        }
        private uint _targetObjectId = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint targetObjectId
        {
            get { return _targetObjectId; }
            set { _targetObjectId = value; }
        }
        /// <summary>
        /// hp and mp are optional, so 0 is never sent; on arrival it cannot be told apart from a
        /// field that was never set.
        /// </summary>
        private uint _hp = default(uint);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint hp
        {
            get { return _hp; }
            set { _hp = value; }
        }
        private uint _mp = default(uint);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint mp
        {
            get { return _mp; }
            set { _mp = value; }
        }
        /// <summary>
        /// Written only when non-zero: an index of 3 costs one tag byte and one value byte.
        /// </summary>
        private uint _skillIndex = 0;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint skillIndex
        {
            get { return _skillIndex; }
            set { _skillIndex = value; }
        }
        /// <summary>
        /// bgObjectUsed is sent only when true, and bgObjState only when non-zero.
        /// </summary>
        private bool _bgObjectUsed = false;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool bgObjectUsed
        {
            get { return _bgObjectUsed; }
            set { _bgObjectUsed = value; }
        }
        /// <summary>
        /// Null by default, so tag 11 appears only when a context is attached; then all three of
        /// its floats are written.
        /// </summary>
        private SpawnObjectInfo.DefenceModeContext _defenceModeContext = null;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public SpawnObjectInfo.DefenceModeContext defenceModeContext
        {
            get { return _defenceModeContext; }
            set { _defenceModeContext = value; }
        }
        /// <summary>
        /// level, phaseIndex, maxHp and maxMp follow the same rule as hp and mp: zero is not sent.
        /// </summary>
        private uint _level = default(uint);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary>
        /// speed uses FixedSize, so a non-zero value costs four bytes plus its tag, and 0 is left
        /// out.
        /// </summary>
        private float _speed = default(float);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(float))]
        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        private uint _phaseIndex = default(uint);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint phaseIndex
        {
            get { return _phaseIndex; }
            set { _phaseIndex = value; }
        }
        private uint _maxHp = default(uint);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint maxHp
        {
            get { return _maxHp; }
            set { _maxHp = value; }
        }
        private uint _maxMp = default(uint);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint maxMp
        {
            get { return _maxMp; }
            set { _maxMp = value; }
        }
        /// <summary>
        /// An optional second Vector beside pos. Null leaves tag 17 off, and a reader gets null.
        /// </summary>
        private Vector _spawnerPos = null;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public Vector spawnerPos
        {
            get { return _spawnerPos; }
            set { _spawnerPos = value; }
        }
        private uint _bgObjState = default(uint);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bgObjState
        {
            get { return _bgObjState; }
            set { _bgObjState = value; }
        }

        /// <summary>
        /// Each float is required and FixedSize, so a present block is three one-byte tags with
        /// four bytes each, 15 bytes in all.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class DefenceModeContext
        {
            /// <summary>
            /// probInCalm and probInUpset are sent as given; no range such as 0 to 1 is enforced
            /// here.
            /// </summary>
            private float _probInCalm;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public float probInCalm
            {
                get { return _probInCalm; }
                set { _probInCalm = value; }
            }
            private float _probInUpset;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public float probInUpset
            {
                get { return _probInUpset; }
                set { _probInUpset = value; }
            }
            private float _upsetDuration;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public float upsetDuration
            {
                get { return _upsetDuration; }
                set { _upsetDuration = value; }
            }
        }
    }

    [global::ProtoBuf.ProtoContract()]
    public class SpawnObjectNoti
    {

        /// <summary>
        /// Created once with no setter. Deserializing appends entries to this list, and senders add
        /// to it rather than assign it. An empty list writes nothing for tag 1.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SpawnObjectInfo> _objects = new global::System.Collections.Generic.List<SpawnObjectInfo>();
        [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SpawnObjectInfo> objects
        {
            get { return _objects; }
        }

        /// <summary>
        /// 0 is the default, so a usn of 0 is not sent and reads back as 0.
        /// </summary>
        private uint _usn = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint usn
        {
            get { return _usn; }
            set { _usn = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

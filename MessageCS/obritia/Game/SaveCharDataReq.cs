/*
 * Request to save character data. It holds a version number and an id, an optional CharSyncData
 * payload, an autosave flag, a version string and an optional StageResult. Each optional member
 * has a DefaultValue that matches its initializer. protobuf-net therefore omits an unchanged
 * member, and a reader that sees no tag keeps the same starting value.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SaveCharDataReq
    {
        private uint _dataVer;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dataVer
        {
            get { return _dataVer; }
            set { _dataVer = value; }
        }
        /// <summary>
        /// id and ver start as empty strings rather than null, so a message read without tag 2 or 5
        /// still yields non-null strings.
        /// </summary>
        private string _id = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Null means no payload: tag 3 is not written and a reader leaves data null, so consumers
        /// check for null before use.
        /// </summary>
        private CharSyncData _data = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public CharSyncData data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// false is the default, so only a true autoSave costs bytes on the wire.
        /// </summary>
        private bool _autoSave = false;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool autoSave
        {
            get { return _autoSave; }
            set { _autoSave = value; }
        }
        private string _ver = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string ver
        {
            get { return _ver; }
            set { _ver = value; }
        }
        /// <summary>
        /// Null when no stage result is attached; once set, its three fields are all required.
        /// </summary>
        private SaveCharDataReq.StageResult _stageResult = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public SaveCharDataReq.StageResult stageResult
        {
            get { return _stageResult; }
            set { _stageResult = value; }
        }

        [global::ProtoBuf.ProtoContract()]
        public class StageResult
        {
            private uint _stageNo;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint stageNo
            {
                get { return _stageNo; }
                set { _stageNo = value; }
            }
            private bool _timeAttack;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool timeAttack
            {
                get { return _timeAttack; }
                set { _timeAttack = value; }
            }
            /// <summary>
            /// The rank type comes from the per-stage info of the save-data contract, so both use
            /// one set of values.
            /// </summary>
            private JDSaveData_v1.PerStageInfo.Rank _rank;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public JDSaveData_v1.PerStageInfo.Rank rank
            {
                get { return _rank; }
                set { _rank = value; }
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

/*
 * Position sync for one object. The id, position and Y rotation are required, and an actionEnded
 * flag is optional.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SyncPosNoti
    {
        private uint _objectId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }
        private Vector _pos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// rot_y is a four-byte fixed float, the same encoding the skill messages use for rotation.
        /// </summary>
        private float _rot_y;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float rot_y
        {
            get { return _rot_y; }
            set { _rot_y = value; }
        }
        /// <summary>
        /// false is the default, so the flag is sent only when true; a reader that finds no tag 4
        /// sees false.
        /// </summary>
        private bool _actionEnded = false;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool actionEnded
        {
            get { return _actionEnded; }
            set { _actionEnded = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

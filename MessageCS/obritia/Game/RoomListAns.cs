/*
 * Defines the room list reply. RoomListAns holds an error code, two totals and one RoomItem per
 * listed room. Each RoomItem gives a room's number, occupancy, level, host, type and state. Every
 * scalar field is required, so it is written even when it is zero.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class RoomItem
    {
        private uint _roomNo;
        /// <summary>
        /// Tags 1 to 7 identify the fields on the wire, so renumbering breaks decoding between
        /// peers that share this contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint roomNo
        {
            get { return _roomNo; }
            set { _roomNo = value; }
        }
        /// <summary>
        /// curUser and maxUser are sent as given, and any bound between them is left to the code
        /// that fills them.
        /// </summary>
        private uint _curUser;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint curUser
        {
            get { return _curUser; }
            set { _curUser = value; }
        }
        private uint _maxUser;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint maxUser
        {
            get { return _maxUser; }
            set { _maxUser = value; }
        }
        private uint _levelIndex;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint levelIndex
        {
            get { return _levelIndex; }
            set { _levelIndex = value; }
        }
        private string _hostName;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string hostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }
        private RoomType _roomType;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RoomType roomType
        {
            get { return _roomType; }
            set { _roomType = value; }
        }
        private RoomState _state;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RoomState state
        {
            get { return _state; }
            set { _state = value; }
        }
    }

    [global::ProtoBuf.ProtoContract()]
    public class RoomListAns
    {
        /// <summary>
        /// errorCode is a varint: 0 takes one byte and 300 takes two.
        /// </summary>
        private uint _errorCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        /// <summary>
        /// The list is created once and has no setter. protobuf-net fills it by adding to this
        /// instance, and callers add rooms to it rather than replace it. An empty list writes
        /// nothing for tag 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RoomItem> _rooms = new global::System.Collections.Generic.List<RoomItem>();
        [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RoomItem> rooms
        {
            get { return _rooms; }
        }

        /// <summary>
        /// The totals are sent apart from rooms.Count, so they can describe more rooms or users
        /// than this reply lists.
        /// </summary>
        private uint _totalUserCount;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint totalUserCount
        {
            get { return _totalUserCount; }
            set { _totalUserCount = value; }
        }
        private uint _totalRoomCount;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint totalRoomCount
        {
            get { return _totalRoomCount; }
            set { _totalRoomCount = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

/*
 * Protobuf-net message carrying one required RoomState enum value, written as a varint of its
 * number.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class ResetRoomNoti
    {
        private RoomState _state;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public RoomState state
        {
            get { return _state; }
            set { _state = value; }
        }

    }
}

/*
 * Carries one required RoomType as the request for a room list. It is written as a varint even
 * when it holds the enum's zero value.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class RoomListReq
    {
        private RoomType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RoomType type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class ResurrectReq
    {
        private uint _objectId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }
        private uint _targetObjectId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint targetObjectId
        {
            get { return _targetObjectId; }
            set { _targetObjectId = value; }
        }
        /// <summary>
        /// Starts as RoomType.Normal. protobuf-net skips tag 3 when the value equals that default,
        /// and a reader that finds no tag 3 keeps Normal.
        /// </summary>
        private RoomType _gameType = RoomType.Normal;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(RoomType.Normal)]
        public RoomType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

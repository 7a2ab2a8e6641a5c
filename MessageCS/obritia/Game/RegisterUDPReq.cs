/*
 * Protobuf-net request with three required varint fields tagged 1 to 3: usn, object id and room
 * number.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RegisterUDPReq
    {
        /// <summary>
        /// Uses the same tag 1 as usn on RegisterUDPAns, but each message type is decoded
        /// independently.
        /// </summary>
        private uint _usn;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint usn
        {
            get { return _usn; }
            set { _usn = value; }
        }

        private uint _objectId;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        private uint _roomNo;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint roomNo
        {
            get { return _roomNo; }
            set { _roomNo = value; }
        }

    }
}

/*
 * Protobuf-net reply carrying one required usn value as a varint under tag 1.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RegisterUDPAns
    {
        private uint _usn;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint usn
        {
            get { return _usn; }
            set { _usn = value; }
        }

    }
}

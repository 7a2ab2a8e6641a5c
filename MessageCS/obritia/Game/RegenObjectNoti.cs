/*
 * Protobuf-net message carrying a single required object id under tag 1.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RegenObjectNoti
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

    }
}

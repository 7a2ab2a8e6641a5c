/*
 * Protobuf-net request with a required object id and a required ready flag, so both true and false
 * are sent explicitly.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class ReadyGameReq
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        private bool _ready;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool ready
        {
            get { return _ready; }
            set { _ready = value; }
        }

    }
}

/*
 * Protobuf-net request that pairs a required object id with a required apply flag.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RageReq
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        /// <summary>
        /// Required, so false is still written to the stream and not left out.
        /// </summary>
        private bool _apply;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool apply
        {
            get { return _apply; }
            set { _apply = value; }
        }

    }
}

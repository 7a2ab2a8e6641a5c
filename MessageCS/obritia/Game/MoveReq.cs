/*
 * Protobuf-net message with an object id, a current Vector and a destination Vector under tags 1,
 * 2 and 3.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class MoveReq
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        /// <summary>
        /// MoveReq2 has the same three members under different tags (objectId 2, destPos 1). Bytes
        /// encoded for one type therefore do not decode correctly as the other.
        /// </summary>
        private Vector _curPos;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
        public Vector curPos
        {
            get { return _curPos; }
            set { _curPos = value; }
        }

        private Vector _destPos;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default)]
        public Vector destPos
        {
            get { return _destPos; }
            set { _destPos = value; }
        }

    }
}

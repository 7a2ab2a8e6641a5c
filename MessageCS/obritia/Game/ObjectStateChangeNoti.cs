/*
 * Protobuf-net message with three required varint fields: object id, a state type and an onOff
 * value.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class ObjectStateChangeNoti
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        private uint _stateType;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint stateType
        {
            get { return _stateType; }
            set { _stateType = value; }
        }

        /// <summary>
        /// This is a plain uint, not a bool, so any number fits. This type gives no meaning to
        /// particular values.
        /// </summary>
        private uint _onOff;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint onOff
        {
            get { return _onOff; }
            set { _onOff = value; }
        }

    }
}

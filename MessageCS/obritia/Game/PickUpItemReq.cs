/*
 * Protobuf-net request message with an object id, item id, item type and a local date-time string.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class PickUpItemReq
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        private uint _itemId;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        private uint _itemType;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }
        /// <summary>
        /// Tagged 6; tags 4 and 5 are not used by this class. The string is sent as
        /// length-delimited UTF-8, and this type checks no format.
        /// </summary>
        private string _localDateTime;
        [ProtoMember(6, IsRequired = true, DataFormat = DataFormat.Default)]
        public string localDateTime
        {
            get { return _localDateTime; }
            set { _localDateTime = value; }
        }

    }
}

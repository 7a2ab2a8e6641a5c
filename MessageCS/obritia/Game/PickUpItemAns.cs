/*
 * Protobuf-net reply message with an object id, item id, item type, a 64-bit iid and a success
 * flag. All five are required and tagged 1 to 5.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class PickUpItemAns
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
        /// Sent as a ulong varint: small values take a byte or two, and the largest take up to ten
        /// bytes.
        /// </summary>
        private ulong _iid;
        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public ulong iid
        {
            get { return _iid; }
            set { _iid = value; }
        }

        /// <summary>
        /// The bool is written as a varint 0 or 1. Because it is required, false is sent as well.
        /// </summary>
        private bool _success;
        [ProtoMember(5, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }

    }
}

/*
 * Protobuf-net message that pairs an object id with one CharacterInstanceInfo sub-message; both
 * are marked required.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class LoadSceneCompleteNoti
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        /// <summary>
        /// Written length-delimited under tag 2. Nothing here creates an instance, so it stays null
        /// until it is assigned or decoded.
        /// </summary>
        private CharacterInstanceInfo _info;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
        public CharacterInstanceInfo info
        {
            get { return _info; }
            set { _info = value; }
        }

    }
}

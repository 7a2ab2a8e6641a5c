/*
 * Defines a protobuf-net message that carries an object id and two repeated lists: character
 * instance records and per-item entries described by the nested UsingItemInfo contract. Each
 * member is written under its ProtoMember tag, so peers decode fields by tag number, not by the
 * order of the properties.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class LoadSceneCompleteAns
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        /// <summary>
        /// Nested message type. Each element of usingItemInfos is serialized as one
        /// length-delimited sub-message under tag 3 of the outer message.
        /// </summary>
        [ProtoContract]
        public class UsingItemInfo
        {
            private uint _objectId;

            [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
            public uint objectId
            {
                get { return _objectId; }
                set { _objectId = value; }
            }

            private uint _itemType;

            [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
            public uint itemType
            {
                get { return _itemType; }
                set { _itemType = value; }
            }

            private float _restTime;

            /// <summary>
            /// FixedSize writes the float as four raw bytes instead of a varint.
            /// </summary>
            [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.FixedSize)]
            public float restTime
            {
                get { return _restTime; }
                set { _restTime = value; }
            }
        }


        /// <summary>
        /// Getter-only: the list is created once here, and deserialization adds into it through the
        /// getter. An absent field leaves it empty, never null.
        /// </summary>
        private readonly List<CharacterInstanceInfo> _infos = new List<CharacterInstanceInfo>();
        [ProtoMember(2, DataFormat = DataFormat.Default)]
        public List<CharacterInstanceInfo> infos
        {
            get { return _infos; }
        }


        private readonly List<UsingItemInfo> _usingItemInfos = new List<UsingItemInfo>();
        [ProtoMember(3, DataFormat = DataFormat.Default)]
        public List<UsingItemInfo> usingItemInfos
        {
            get { return _usingItemInfos; }
        }
    }
}

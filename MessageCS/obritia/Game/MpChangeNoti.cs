/*
 * Protobuf-net message made of three repeated numeric fields: object ids, signed mp deltas and
 * resulting mp values. The class keeps no rule that the three lists have the same length, so
 * pairing them by index depends on whoever fills them.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class MpChangeNoti
    {
        private readonly List<uint> _objectId = new List<uint>();
        [ProtoMember(1, DataFormat = DataFormat.TwosComplement)]
        public List<uint> objectId
        {
            get { return _objectId; }
        }

        /// <summary>
        /// IsPacked is not set, so each element gets its own tag. A negative int under
        /// TwosComplement, for example -5, takes ten bytes on the wire.
        /// </summary>
        private readonly List<int> _mpDelta = new List<int>();
        [ProtoMember(2, DataFormat = DataFormat.TwosComplement)]
        public List<int> mpDelta
        {
            get { return _mpDelta; }
        }

        private readonly List<uint> _resultMp = new List<uint>();
        [ProtoMember(3, DataFormat = DataFormat.TwosComplement)]
        public List<uint> resultMp
        {
            get { return _resultMp; }
        }
    }
}

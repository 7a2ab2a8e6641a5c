/*
 * Protobuf-net message for one ranking entry: position, name, a 64-bit point total and an exist
 * flag, all required.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RankInfo
    {
        private uint _rank;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private string _name;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Sent as a ulong varint, so point totals up to 2^64-1 fit.
        /// </summary>
        private ulong _point;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public ulong point
        {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>
        /// Required bool, so a receiver gets an explicit false instead of an absent field.
        /// </summary>
        private bool _exist;
        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool exist
        {
            get { return _exist; }
            set { _exist = value; }
        }
    }
}

/*
 * Protobuf-net request naming a rank table and the requesting character by number, name and class,
 * plus a language id; all five members are required and tagged 1 to 5. RankRangeReq has charNo,
 * charName, classType and langId too, but under different tags, so the two messages are not
 * interchangeable on the wire.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RankRewardReq
    {
        private uint _rankTable;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint rankTable
        {
            get { return _rankTable; }
            set { _rankTable = value; }
        }

        private uint _charNo;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint charNo
        {
            get { return _charNo; }
            set { _charNo = value; }
        }

        private string _charName;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default)]
        public string charName
        {
            get { return _charName; }
            set { _charName = value; }
        }

        private uint _classType;
        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint classType
        {
            get { return _classType; }
            set { _classType = value; }
        }

        /// <summary>
        /// Tag 5 here and tag 8 on RankRangeReq; each type is decoded with its own numbering.
        /// </summary>
        private obritia.Shop.Lang _langId;
        [ProtoMember(5, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public obritia.Shop.Lang langId
        {
            get { return _langId; }
            set { _langId = value; }
        }

    }
}

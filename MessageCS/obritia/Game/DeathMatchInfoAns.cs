/*
 * Answers a death match info request with an error code, a special reward (cutoff rank, item type
 * and count), five numbered reward items and four reward items for top-percentage brackets, each
 * paired with a count. Item types occupy fields 5 to 13 and counts occupy fields 14 to 22 in the
 * same order, so each count's field number is its item's number plus 9. Every field except
 * myRoomCat is required and is therefore written on each serialization, even when 0.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    // 데스매치 정보
    [ProtoContract]
    public class DeathMatchInfoAns
    {
        // 오류코드
        private DeathMatchInfoAns.Error _errorCode;
        /// <summary>
        /// The error values are E_OK 0 and E_SYSTEM 1. The reward fields have no link to this code
        /// in this class and are written whatever it holds.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DeathMatchInfoAns.Error errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        // 특별 보상 지급 순위
        private uint _specialEndRank;
        /// <summary>
        /// Forms the special reward together with specialItemType and specialItemCount at fields 3
        /// and 4, as three separate values rather than one sub-message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint specialEndRank
        {
            get { return _specialEndRank; }
            set { _specialEndRank = value; }
        }

        // 지급 특별 보상 아이템
        private uint _specialItemType;
        /// <summary>
        /// A raw item type number, sent even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint specialItemType
        {
            get { return _specialItemType; }
            set { _specialItemType = value; }
        }

        // 지급 특별 보상 갯수
        private uint _specialItemCount;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint specialItemCount
        {
            get { return _specialItemCount; }
            set { _specialItemCount = value; }
        }

        // 보상 아이템1
        private uint _itemType1;
        /// <summary>
        /// itemType1 to itemType5 sit at fields 5 to 9, and their counts stackCount1 to stackCount5
        /// sit at 14 to 18. For example, itemType3 (field 7) pairs with stackCount3 (field 16).
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType1
        {
            get { return _itemType1; }
            set { _itemType1 = value; }
        }

        // 보상 아이템2
        private uint _itemType2;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType2
        {
            get { return _itemType2; }
            set { _itemType2 = value; }
        }

        // 보상 아이템3
        private uint _itemType3;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType3
        {
            get { return _itemType3; }
            set { _itemType3 = value; }
        }

        // 보상 아이템4
        private uint _itemType4;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType4
        {
            get { return _itemType4; }
            set { _itemType4 = value; }
        }

        // 보상 아이템5
        private uint _itemType5;
        /// <summary>
        /// itemType5 at field 9 is the last numbered item; field 10 begins the percentage brackets.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType5
        {
            get { return _itemType5; }
            set { _itemType5 = value; }
        }

        // 보상 아이템 상위 10%
        private uint _itemType10Per;
        /// <summary>
        /// The percentage brackets use fields 10 to 13, paired with counts at 19 to 22. For
        /// example, itemType30Per (11) matches stackCount30Per (20).
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType10Per
        {
            get { return _itemType10Per; }
            set { _itemType10Per = value; }
        }

        // 보상 아이템 상위 30%
        private uint _itemType30Per;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType30Per
        {
            get { return _itemType30Per; }
            set { _itemType30Per = value; }
        }

        // 보상 아이템 상위 50%
        private uint _itemType50Per;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType50Per
        {
            get { return _itemType50Per; }
            set { _itemType50Per = value; }
        }

        // 보상 아이템 상위 100%
        private uint _itemType100Per;
        /// <summary>
        /// itemType100Per at field 13 closes the item-type block; the counts start at field 14.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemType100Per
        {
            get { return _itemType100Per; }
            set { _itemType100Per = value; }
        }

        // 보상 아이템1 갯수
        private uint _stackCount1;
        /// <summary>
        /// The count for itemType1. Since the field is required, a count of 0 is still written,
        /// costing two bytes: a one-byte tag and a one-byte value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount1
        {
            get { return _stackCount1; }
            set { _stackCount1 = value; }
        }

        // 보상 아이템2 갯수
        private uint _stackCount2;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount2
        {
            get { return _stackCount2; }
            set { _stackCount2 = value; }
        }

        // 보상 아이템3 갯수
        private uint _stackCount3;
        /// <summary>
        /// From field 16 on, the tag needs two bytes, so this field and every later one take one
        /// byte more than the fields before it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount3
        {
            get { return _stackCount3; }
            set { _stackCount3 = value; }
        }

        // 보상 아이템4 갯수
        private uint _stackCount4;
        [global::ProtoBuf.ProtoMember(17, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount4
        {
            get { return _stackCount4; }
            set { _stackCount4 = value; }
        }

        // 보상 아이템5 갯수
        private uint _stackCount5;
        [global::ProtoBuf.ProtoMember(18, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount5
        {
            get { return _stackCount5; }
            set { _stackCount5 = value; }
        }

        // 보상 아이템 상위 10% 갯수
        private uint _stackCount10Per;
        /// <summary>
        /// The bracket counts follow the same order as the bracket item types, so stackCount10Per
        /// goes with itemType10Per.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount10Per
        {
            get { return _stackCount10Per; }
            set { _stackCount10Per = value; }
        }

        // 보상 아이템 상위 30% 갯수
        private uint _stackCount30Per;
        [global::ProtoBuf.ProtoMember(20, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount30Per
        {
            get { return _stackCount30Per; }
            set { _stackCount30Per = value; }
        }

        // 보상 아이템 상위 50% 갯수
        private uint _stackCount50Per;
        [global::ProtoBuf.ProtoMember(21, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount50Per
        {
            get { return _stackCount50Per; }
            set { _stackCount50Per = value; }
        }

        // 보상 아이템 상위 100% 갯수
        private uint _stackCount100Per;
        /// <summary>
        /// stackCount100Per at field 22 is the last count; the next field number in use is 23.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint stackCount100Per
        {
            get { return _stackCount100Per; }
            set { _stackCount100Per = value; }
        }

        // 나의 방 카테고리
        private RoomMatchingCategory _myRoomCat = RoomMatchingCategory.RMC_Novice;
        /// <summary>
        /// This is the only optional field here: when it equals RMC_Novice it is omitted. A message
        /// without field 23 reads back as RMC_Novice only because the initializer and the
        /// DefaultValue agree; changing one without the other would make an omitted value read back
        /// wrong.
        /// </summary>
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(RoomMatchingCategory.RMC_Novice)]
        public RoomMatchingCategory myRoomCat
        {
            get { return _myRoomCat; }
            set { _myRoomCat = value; }
        }

        // 오류코드
        public enum Error
        {
            // 성공
            E_OK,
            // 시스템 오류
            E_SYSTEM,
        }
    }
}

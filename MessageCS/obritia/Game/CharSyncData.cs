/*
 * Defines the protobuf-net contract that carries one account's character snapshot: account-wide
 * values such as gold, gem and the occupied slot numbers, plus at most one character's full data
 * in curChar. PerCharData holds a list of PerItemInfo entries, and each of those holds PerOption
 * entries, so the wire form is a tree of length-prefixed sub-messages three levels below the root.
 * Each member is identified on the wire by its ProtoMember number, not by its name or declaration
 * position, so a number cannot be changed or reused without breaking existing readers. Optional
 * fields with a DefaultValue are left out of the output when they hold that default. A message
 * that lacks them leaves the field initializer in place, which is why each initializer here
 * matches its DefaultValue.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    // 캐릭터 정보 교환을 위한 정보
    [ProtoContract]
    public class CharSyncData
    {
        // 데이터 버전
        private uint _ver;
        /// <summary>
        /// Required fields like this one are written on every serialization, even when 0. A uint
        /// with TwosComplement travels as a plain varint of one to five bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ver
        {
            get { return _ver; }
            set { _ver = value; }
        }

        // 보유 게임머니
        private uint _gold;
        /// <summary>
        /// Written even at a zero balance. On the receiving side, a missing field 2 would also read
        /// as 0 from the unset field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint gold
        {
            get { return _gold; }
            set { _gold = value; }
        }

        // 보유 캐시
        private uint _gem = 0;
        /// <summary>
        /// Declared after gold but numbered 9. The root uses every number from 1 to 10, so a new
        /// root field needs 11 or higher. A gem value of 0 matches the DefaultValue and is omitted,
        /// costing no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint gem
        {
            get { return _gem; }
            set { _gem = value; }
        }

        // 보유 전투력
        private uint _battlePoint = 0;
        /// <summary>
        /// Follows the same optional pattern as gem: 0 is not written, and a message without field
        /// 10 reads back as 0 from the initializer.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint battlePoint
        {
            get { return _battlePoint; }
            set { _battlePoint = value; }
        }

        // 캐릭터 슬롯번호 리스트
        private readonly global::System.Collections.Generic.List<uint> _existCharNos = new global::System.Collections.Generic.List<uint>();
        /// <summary>
        /// A get-only list that the deserializer fills in place. Each element is written with its
        /// own field-3 tag because no packed encoding is requested, and an empty list writes
        /// nothing. Merging into an instance that already has entries appends to them rather than
        /// replacing them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> existCharNos
        {
            get { return _existCharNos; }
        }

        // 한 개 캐릭터의 데이터
        private CharSyncData.PerCharData _curChar = null;
        /// <summary>
        /// Null by default and omitted when null, so a message may carry account data with no
        /// character at all. After reading, curChar stays null unless field 4 was present, so code
        /// must check it before touching its members.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(CharSyncData.PerCharData))]
        public CharSyncData.PerCharData curChar
        {
            get { return _curChar; }
            set { _curChar = value; }
        }

        // 내가 플레이하고 있는 캐릭터 슬롯번호
        private uint _curCharNo;
        /// <summary>
        /// Required and always written, including 0. Nothing in this class ties it to
        /// curChar.charNo or to the entries of existCharNos, so any agreement between them rests on
        /// whoever fills the message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint curCharNo
        {
            get { return _curCharNo; }
            set { _curCharNo = value; }
        }

        // 현재 진행중인 유료 구매의 ID
        private uint _curPurchaseId = 0;
        /// <summary>
        /// Optional with default 0, so a value of 0 and an absent field look the same on the wire;
        /// the receiver reads both as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint curPurchaseId
        {
            get { return _curPurchaseId; }
            set { _curPurchaseId = value; }
        }

        // 현재 진행중인 아이템 락카 아이템 시리얼
        private uint _curItemSerial = 0;
        /// <summary>
        /// Follows the same zero-means-absent rule as curPurchaseId: a 0 is never written and a
        /// missing field 7 reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint curItemSerial
        {
            get { return _curItemSerial; }
            set { _curItemSerial = value; }
        }

        // 마지막 출석일
        private uint _lastRunDay = 0;
        /// <summary>
        /// Stored as a bare unsigned number, not a date type, and this class defines no encoding of
        /// a day in it. A value of 0 is both the default and the omitted value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint lastRunDay
        {
            get { return _lastRunDay; }
            set { _lastRunDay = value; }
        }

        /// <summary>
        /// Nested contract for one character, written as the sub-message of root field 4. Its field
        /// numbers form a space separate from the root's and run from 1 through 16.
        /// </summary>
        [ProtoContract]
        public class PerCharData
        {
            // 캐릭터 슬롯 번호
            private uint _charNo;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint charNo
            {
                get { return _charNo; }
                set { _charNo = value; }
            }

            // 캐릭터 이름
            private string _name;
            /// <summary>
            /// Strings travel as UTF-8 bytes with a length prefix. Because the field is required,
            /// it is written on every serialization.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }

            // 캐릭터 레벨
            private uint _level;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint level
            {
                get { return _level; }
                set { _level = value; }
            }

            // 캐릭터 현재 레벨까지 누적 경험치
            private uint _exp;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint exp
            {
                get { return _exp; }
                set { _exp = value; }
            }

            // 보유 중인 아이템들
            private readonly global::System.Collections.Generic.List<CharSyncData.PerItemInfo> _items = new global::System.Collections.Generic.List<CharSyncData.PerItemInfo>();
            /// <summary>
            /// Repeated sub-messages, one field-5 record per PerItemInfo in list order. Order is
            /// kept on read, and an empty list writes no field 5 at all.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5, DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<CharSyncData.PerItemInfo> items
            {
                get { return _items; }
            }

            // 캐릭터 종류 (직업)
            private uint _classType;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint classType
            {
                get { return _classType; }
                set { _classType = value; }
            }

            // 생성 슬롯 번호
            private uint _slotNo;
            /// <summary>
            /// Carried separately from charNo at field 1. Both are required uints, and nothing in
            /// this class relates one to the other.
            /// </summary>
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint slotNo
            {
                get { return _slotNo; }
                set { _slotNo = value; }
            }

            // 보유 중인 스킬들
            private readonly global::System.Collections.Generic.List<JDSaveData_v1.PerSkillInfo> _skills = new global::System.Collections.Generic.List<JDSaveData_v1.PerSkillInfo>();
            /// <summary>
            /// The element type belongs to JDSaveData_v1, so changing that type's contract also
            /// changes this message's wire layout.
            /// </summary>
            [global::ProtoBuf.ProtoMember(8, DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<JDSaveData_v1.PerSkillInfo> skills
            {
                get { return _skills; }
            }

            // 마지막으로 클리어한 스테이지 번호
            private uint _curStageNo = 0;
            /// <summary>
            /// Optional: 0 is omitted and a missing field 9 reads back as 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint curStageNo
            {
                get { return _curStageNo; }
                set { _curStageNo = value; }
            }

            // 인벤토리 변경됨
            private bool _dirtyInven = false;
            /// <summary>
            /// A bool is written as a one-byte varint after its tag. False equals the default and
            /// is dropped, so only a set flag costs space. Nothing in this class clears these flags
            /// after a send.
            /// </summary>
            [ProtoMember(10, IsRequired = false, DataFormat = DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool dirtyInven
            {
                get { return _dirtyInven; }
                set { _dirtyInven = value; }
            }

            // 스킬 배치가 변경됨
            private bool _dirtySkill = false;
            /// <summary>
            /// Kept apart from relocDirtySkills at field 16, which lists slot IDs. Setting one in
            /// this class does not change the other.
            /// </summary>
            [ProtoMember(11, IsRequired = false, DataFormat = DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool dirtySkill
            {
                get { return _dirtySkill; }
                set { _dirtySkill = value; }
            }

            // 캐릭터 타워 진행도
            private uint _towerLevel = 0;
            /// <summary>
            /// Optional uint with default 0, so a progress of 0 is not written.
            /// </summary>
            [global::ProtoBuf.ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint towerLevel
            {
                get { return _towerLevel; }
                set { _towerLevel = value; }
            }

            // 진행 스테이지 정보
            private readonly global::System.Collections.Generic.List<JDSaveData_v1.PerStageInfo> _stages = new global::System.Collections.Generic.List<JDSaveData_v1.PerStageInfo>();
            /// <summary>
            /// Like skills, the element type comes from JDSaveData_v1, and each stage is written as
            /// its own field-13 sub-message.
            /// </summary>
            [ProtoMember(13, DataFormat = DataFormat.Default)]
            public global::System.Collections.Generic.List<JDSaveData_v1.PerStageInfo> stages
            {
                get { return _stages; }
            }

            // 획득 NEW 일련번호
            private readonly global::System.Collections.Generic.List<uint> _newItemSerials = new global::System.Collections.Generic.List<uint>();
            /// <summary>
            /// A non-packed repeated uint: each serial gets its own field-14 tag, and duplicates
            /// are kept as sent.
            /// </summary>
            [ProtoMember(14, DataFormat = DataFormat.TwosComplement)]
            public global::System.Collections.Generic.List<uint> newItemSerials
            {
                get { return _newItemSerials; }
            }

            // 인벤토리 칸수
            private uint _invenSize = 0;
            /// <summary>
            /// Because 0 is omitted and reads back as 0, an inventory size of zero cannot be told
            /// apart from one that was never set.
            /// </summary>
            [global::ProtoBuf.ProtoMember(15, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint invenSize
            {
                get { return _invenSize; }
                set { _invenSize = value; }
            }

            // 일괄 스왑된 스킬슬롯ID 리스트
            private readonly global::System.Collections.Generic.List<uint> _relocDirtySkills = new global::System.Collections.Generic.List<uint>();
            /// <summary>
            /// Same repeated-uint encoding as newItemSerials, under field 16. This is the highest
            /// number in PerCharData, so a new field here needs 17 or more.
            /// </summary>
            [ProtoMember(16, DataFormat = DataFormat.TwosComplement)]
            public global::System.Collections.Generic.List<uint> relocDirtySkills
            {
                get { return _relocDirtySkills; }
            }
        }

        /// <summary>
        /// Nested contract for one inventory entry and the element type of PerCharData.items. It
        /// uses field numbers 1 through 9.
        /// </summary>
        [ProtoContract]
        public class PerItemInfo
        {
            // 아이템 종류별 고유번호 (Out-game으론 이것으로 구분)
            private uint _itemType;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint itemType
            {
                get { return _itemType; }
                set { _itemType = value; }
            }

            // 착용 여부 (출전캐릭터에게만 유효)
            private bool _equiped = false;
            /// <summary>
            /// Optional bool: false is omitted, so only equipped items write field 2.
            /// </summary>
            [ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool equiped
            {
                get { return _equiped; }
                set { _equiped = value; }
            }

            // 아이템 갯수 (장비류는 stacking이 없으므로 항상 0으로 저장함, 비장비류만 유효함)
            private uint _stackCount = 0;
            /// <summary>
            /// Because the default 0 is omitted, equipment entries that store 0 carry no field 3 at
            /// all. A stackable item with a count of 5 writes a one-byte tag and a one-byte value,
            /// two bytes in total.
            /// </summary>
            [ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint stackCount
            {
                get { return _stackCount; }
                set { _stackCount = value; }
            }

            // 강화 스텝
            private uint _enchantLevel = 0;
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint enchantLevel
            {
                get { return _enchantLevel; }
                set { _enchantLevel = value; }
            }

            // 주어진 데미지 범위 저(최소 데미지)
            private uint _minVal = 0;
            /// <summary>
            /// minVal and maxVal travel as two independent optional fields, and each is dropped on
            /// its own when it is 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint minVal
            {
                get { return _minVal; }
                set { _minVal = value; }
            }

            // 주어진 데미지 범위 고(최대 데미지)
            private uint _maxVal = 0;
            [ProtoMember(6, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint maxVal
            {
                get { return _maxVal; }
                set { _maxVal = value; }
            }

            // 추가옵션
            private readonly global::System.Collections.Generic.List<CharSyncData.PerOption> _options = new global::System.Collections.Generic.List<CharSyncData.PerOption>();
            /// <summary>
            /// Each PerOption becomes one field-7 sub-message, in list order; an item with no
            /// options writes nothing here.
            /// </summary>
            [ProtoMember(7, DataFormat = DataFormat.Default)]
            public global::System.Collections.Generic.List<CharSyncData.PerOption> options
            {
                get { return _options; }
            }

            // 아이템 고유아이디
            private ulong _iid = 0;
            /// <summary>
            /// As a varint, a large 64-bit ID can take up to ten bytes, while 0 matches the default
            /// and is omitted. The (ulong)0 cast gives the attribute a default of the same type as
            /// the field.
            /// </summary>
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue((ulong)0)]
            public ulong iid
            {
                get { return _iid; }
                set { _iid = value; }
            }

            // 무작위 탭형 액세서리 아이템의 시리얼 번호
            private uint _serial = 0;
            /// <summary>
            /// Optional uint: 0 is omitted and reads back as 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint serial
            {
                get { return _serial; }
                set { _serial = value; }
            }
        }

        /// <summary>
        /// Nested contract for one option; both fields are required, so every option always writes
        /// its index and its value.
        /// </summary>
        [ProtoContract]
        public class PerOption
        {
            // 옵션 식별코드
            private uint _index;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint index
            {
                get { return _index; }
                set { _index = value; }
            }

            // 옵션 값
            private int _val;
            /// <summary>
            /// A signed value: with TwosComplement, a negative number such as -5 is sign-extended
            /// and takes ten bytes on the wire, while values from 0 to 127 take one.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int val
            {
                get { return _val; }
                set { _val = value; }
            }
        }
    }
}

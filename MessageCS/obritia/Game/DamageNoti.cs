/*
 * Carries the result of one hit check from a single attacker: the skill, combo and hit-detect
 * indices and the attacker's position, followed by one TargetInfo for each object struck. Each
 * TargetInfo reports that object's HP change and resulting HP, its critical and death flags, its
 * position before and after the hit, knock-back flags and optional elemental-effect timing. The
 * root uses fields 1 to 7, and TargetInfo uses its own numbers 1 to 15. Optional fields with
 * defaults are omitted when they hold 0 or false.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    // 데미지 계산 및 전파 신호
    [ProtoContract]
    public class DamageNoti
    {
        // 공격자의 객체ID
        private uint _objectId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        // 서버에서 판단한 공격자의 현재위치
        private Vector _attackPos;
        /// <summary>
        /// A required Vector sub-message, written as a length-prefixed nested record.
        /// </summary>
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
        public Vector attackPos
        {
            get { return _attackPos; }
            set { _attackPos = value; }
        }

        // 스킬인덱스
        private uint _skillIndex;
        /// <summary>
        /// The three indices are sent independently and all are written even when 0, so index 0 is
        /// a valid transmitted value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint skillIndex
        {
            get { return _skillIndex; }
            set { _skillIndex = value; }
        }

        // 콤보 인덱스
        private uint _comboIndex;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint comboIndex
        {
            get { return _comboIndex; }
            set { _comboIndex = value; }
        }

        // 타격판정 인덱스
        private uint _hitDetectIndex;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint hitDetectIndex
        {
            get { return _hitDetectIndex; }
            set { _hitDetectIndex = value; }
        }

        // 타격대상 객체정보
        private readonly global::System.Collections.Generic.List<DamageNoti.TargetInfo> _targets = new global::System.Collections.Generic.List<DamageNoti.TargetInfo>();
        /// <summary>
        /// One length-prefixed TargetInfo per struck object, in list order. An empty list writes no
        /// field 6, yet the receiver still gets a non-null, empty list because the field is created
        /// with the object.
        /// </summary>
        [ProtoMember(6, DataFormat = DataFormat.Default)]
        public global::System.Collections.Generic.List<DamageNoti.TargetInfo> targets
        {
            get { return _targets; }
        }

        // 보스레이드 포인트
        private uint _bossRaidPoint = 0;
        /// <summary>
        /// Optional at the root: 0 is omitted and reads back as 0 from the initializer.
        /// </summary>
        [ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint bossRaidPoint
        {
            get { return _bossRaidPoint; }
            set { _bossRaidPoint = value; }
        }

        /// <summary>
        /// A per-target result record, written as one sub-message inside root field 6.
        /// </summary>
        [ProtoContract]
        public class TargetInfo
        {
            // 타격대상 객체ID
            private uint _objectId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint objectId
            {
                get { return _objectId; }
                set { _objectId = value; }
            }

            // 타격으로 인해 증감되는 HP (+값은 회복)
            private int _hpDelta;
            /// <summary>
            /// A hit for 120 damage is sent as -120, which TwosComplement sign-extends into a
            /// ten-byte varint; a heal of 30 takes a single byte.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int hpDelta
            {
                get { return _hpDelta; }
                set { _hpDelta = value; }
            }

            // 크리티컬 여부
            private bool _critical;
            /// <summary>
            /// critical, dead, pushed and gotoHitState are required bools, so each TargetInfo
            /// always writes all four flags, even when false.
            /// </summary>
            [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default)]
            public bool critical
            {
                get { return _critical; }
                set { _critical = value; }
            }

            // 사망여부
            private bool _dead;
            [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.Default)]
            public bool dead
            {
                get { return _dead; }
                set { _dead = value; }
            }

            // 서버에서 판단한 대상의 현재위치
            private Vector _pos;
            [ProtoMember(5, IsRequired = true, DataFormat = DataFormat.Default)]
            public Vector pos
            {
                get { return _pos; }
                set { _pos = value; }
            }

            // 대상의 결과위치
            private Vector _resultPos;
            /// <summary>
            /// Sent next to pos, so a receiver gets both the pre-hit and the post-hit position as
            /// two separate required Vector sub-messages.
            /// </summary>
            [ProtoMember(6, IsRequired = true, DataFormat = DataFormat.Default)]
            public Vector resultPos
            {
                get { return _resultPos; }
                set { _resultPos = value; }
            }

            // 대상이 넉백되며 경계선 밖으로 밀림
            private bool _pushed;
            [ProtoMember(7, IsRequired = true, DataFormat = DataFormat.Default)]
            public bool pushed
            {
                get { return _pushed; }
                set { _pushed = value; }
            }

            // 강제 HIT 상태로 전환 
            private bool _gotoHitState;
            [ProtoMember(8, IsRequired = true, DataFormat = DataFormat.Default)]
            public bool gotoHitState
            {
                get { return _gotoHitState; }
                set { _gotoHitState = value; }
            }

            // 타격 결과 HP
            private uint _resultHp;
            /// <summary>
            /// Unsigned, so it cannot hold a value below zero. It is sent as its own field next to
            /// hpDelta, not computed from it by this class.
            /// </summary>
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint resultHp
            {
                get { return _resultHp; }
                set { _resultHp = value; }
            }


            // 속성 타입 (E_WATER, E_ELECTRIC, E_FIRE, E_POISON, E_NONE)
            private uint _elementalType;
            /// <summary>
            /// A raw uint: this class does not map it to the named element types, so any number
            /// passes through unchecked. Being required, it is written even when no element
            /// applies.
            /// </summary>
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint elementalType
            {
                get { return _elementalType; }
                set { _elementalType = value; }
            }

            // 대상 속성효과(중독,감전,화상,이빨부러짐) 발동중 소지시간 (0.1초단위.10이면 1초)
            private uint _elementalDuration10 = 0;
            /// <summary>
            /// Measured in tenths of a second, so 35 means 3.5 seconds. A value of 0 is omitted.
            /// </summary>
            [global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint elementalDuration10
            {
                get { return _elementalDuration10; }
                set { _elementalDuration10 = value; }
            }

            // 대상 속성효과(중독,감전,화상,이빨부러짐) 발동중 타격간격 (0.1초단위.10이면 1초)
            private uint _elementalInterval10 = 0;
            /// <summary>
            /// Uses the same unit as the duration: a duration of 30 with an interval of 10 means an
            /// effect lasting 3 seconds that hits once per second.
            /// </summary>
            [global::ProtoBuf.ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint elementalInterval10
            {
                get { return _elementalInterval10; }
                set { _elementalInterval10 = value; }
            }

            // 대상 속성효과(중독,감전,화상,이빨부러짐) 발동중 타격데미지 (x100)
            private uint _elementalValue100 = 0;
            /// <summary>
            /// Scaled by 100 so an integer can carry fractions: 1250 stands for 12.5 damage per
            /// hit.
            /// </summary>
            [global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint elementalValue100
            {
                get { return _elementalValue100; }
                set { _elementalValue100 = value; }
            }

            // 링아웃 관련 객체ID
            private uint _ringOutObjId = 0;
            /// <summary>
            /// Because 0 is the omitted default, an object ID of 0 reads the same as no ring-out
            /// object at all.
            /// </summary>
            [global::ProtoBuf.ProtoMember(14, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint ringOutObjId
            {
                get { return _ringOutObjId; }
                set { _ringOutObjId = value; }
            }

            // 공중피격되어 지속적으로 공중콤보를 당했는가? (밀림효과)
            private bool _isAirHit = false;
            /// <summary>
            /// Optional bool: only true is written, and a missing field 15 reads back as false.
            /// </summary>
            [ProtoMember(15,IsRequired = false, DataFormat = DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(default(bool))]
            public bool isAirHit
            {
                get { return _isAirHit; }
                set { _isAirHit = value; }
            }
        }
    }
}

/*
 * Announces the end of a death match: why it ended, which side won, each team's BP total,
 * per-participant records and per-object bonus BP. Both enums are written as their integer values,
 * so reordering or inserting members would change what existing receivers decode. Each enum also
 * has lowercase aliases that share a value with an uppercase member, so they add no new values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    // 데스매치가 종료되었음을 알림
    [ProtoContract]
    public class DeathMatchEndNoti
    {
        // 종료 사유
        private DeathMatchEndNoti.EndType _endType;
        /// <summary>
        /// Written as its integer value: E_POINT is 0, E_TIMEOUT is 1 and E_NO_ENEMY is 2. It is
        /// required, so even 0 is sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DeathMatchEndNoti.EndType endType
        {
            get { return _endType; }
            set { _endType = value; }
        }

        // 판정 결과
        private DeathMatchEndNoti.Winner _winner;
        /// <summary>
        /// Winner values are E_RED 0, E_BLUE 1, E_DRAW 2 and E_NOGAME 3. Because the field is
        /// required, a red win (0) is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DeathMatchEndNoti.Winner winner
        {
            get { return _winner; }
            set { _winner = value; }
        }

        // 레드팀 BP
        private uint _redBp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint redBp
        {
            get { return _redBp; }
            set { _redBp = value; }
        }

        // 블루팀 BP
        private uint _blueBp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint blueBp
        {
            get { return _blueBp; }
            set { _blueBp = value; }
        }

        // 참여기록 정보
        private readonly global::System.Collections.Generic.List<DeathMatchRecord> _deathMatchRecs = new global::System.Collections.Generic.List<DeathMatchRecord>();
        [ProtoMember(5, DataFormat = DataFormat.Default)]
        public global::System.Collections.Generic.List<DeathMatchRecord> deathMatchRecs
        {
            get { return _deathMatchRecs; }
        }

        // 보너스 정보
        private readonly global::System.Collections.Generic.List<DeathMatchEndNoti.BonusInfo> _bonusInfos = new global::System.Collections.Generic.List<DeathMatchEndNoti.BonusInfo>();
        /// <summary>
        /// One BonusInfo sub-message per entry, keyed by objectId. Inside each one, bonusBp is
        /// always written while rewardBp is optional.
        /// </summary>
        [ProtoMember(6, DataFormat = DataFormat.Default)]
        public global::System.Collections.Generic.List<DeathMatchEndNoti.BonusInfo> bonusInfos
        {
            get { return _bonusInfos; }
        }

        [ProtoContract]
        public class BonusInfo
        {
            // 객체 아이디
            private uint _objectId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint objectId
            {
                get { return _objectId; }
                set { _objectId = value; }
            }

            // 보너스 BP
            private uint _bonusBp;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint bonusBp
            {
                get { return _bonusBp; }
                set { _bonusBp = value; }
            }

            // 비율보상 BP
            private uint _rewardBp = 0;
            /// <summary>
            /// Because 0 is omitted, a receiver cannot tell a zero reward from one that was left
            /// unset.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint rewardBp
            {
                get { return _rewardBp; }
                set { _rewardBp = value; }
            }

        }

        // 종료된 사유
        public enum EndType
        {
            // 포인트 승리
            E_POINT,
            // 제한시간 종료
            E_TIMEOUT,
            // 적팀 없음
            E_NO_ENEMY,
            /// <summary>
            /// An alias with the same value as E_TIMEOUT (1). Comparing against either name gives
            /// the same result, and it adds no new value on the wire.
            /// </summary>
            e_TimeOut = E_TIMEOUT,
        }

        // 승리한 팀
        public enum Winner
        {
            // 레드 팀
            E_RED,
            // 블루 팀
            E_BLUE,
            // 무승부
            E_DRAW,
            // 무효게임
            E_NOGAME,
            /// <summary>
            /// These aliases map one-to-one onto the four Winner members; for example, e_BlueTeam
            /// equals E_BLUE equals 1, so the enum still has only four distinct values.
            /// </summary>
            e_RedTeam = E_RED,
            e_BlueTeam = E_BLUE,
            e_Draw = E_DRAW,
            e_NoGame = E_NOGAME,
        }
    }
    
}

/*
 * Describes a message telling receivers that one object is closing in on another, with the
 * server's view of the mover's position, Y rotation and speed. All five fields are required, so
 * each one is written on every serialization, even at zero.
 */
using ProtoBuf;

namespace obritia.Game
{
    // 타겟을 향해 접근하는 신호
    [ProtoContract]
    public class ChaseTargetNoti
    {
        // 몬스터 객체ID
        private uint _objectId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        // 타겟 객체ID
        private uint _targetObjectId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint targetObjectId
        {
            get { return _targetObjectId; }
            set { _targetObjectId = value; }
        }

        // 서버에서 판단한 몬스터의 현재위치
        private Vector _pos;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default)]
        public Vector pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        // 몬스터의 회전값
        private float _rot_y;
        /// <summary>
        /// FixedSize stores the float as four little-endian bytes, so the value arrives
        /// bit-for-bit. Counting their one-byte tags, rot_y and speed together always take ten
        /// bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.FixedSize)]
        public float rot_y
        {
            get { return _rot_y; }
            set { _rot_y = value; }
        }

        // 몬스터의 이동속도
        private float _speed;
        [ProtoMember(5, IsRequired = true, DataFormat = DataFormat.FixedSize)]
        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
    }
}

/*
 * Protobuf-net message holding a current Vector, a destination Vector and a y rotation angle.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class MoveCommand
    {
        private Vector _curPos;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
        public Vector curPos
        {
            get { return _curPos; }
            set { _curPos = value; }
        }

        private Vector _destPos;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
        public Vector destPos
        {
            get { return _destPos; }
            set { _destPos = value; }
        }

        /// <summary>
        /// Tagged 4, and this class has no member at tag 3. Peers match fields by number, so
        /// renumbering it breaks decoding of existing data. FixedSize sends the float as four
        /// bytes.
        /// </summary>
        private float _rot_y;
        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.FixedSize)]
        public float rot_y
        {
            get { return _rot_y; }
            set { _rot_y = value; }
        }

    }
}

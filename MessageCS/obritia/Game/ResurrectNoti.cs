/*
 * Protobuf-net message about one object acting on a target object. It holds required ids and the
 * resulting hp and mp values, then optional members for position, y rotation, an error code, a gem
 * total and a room type. Each optional member starts at the value its DefaultValue names. A
 * decoded message missing one therefore reports null, 0, e_OK or RoomType.Normal.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class ResurrectNoti
    {
        private uint _objectId;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        private uint _targetObjectId;
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint targetObjectId
        {
            get { return _targetObjectId; }
            set { _targetObjectId = value; }
        }

        private uint _resultHp;
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint resultHp
        {
            get { return _resultHp; }
            set { _resultHp = value; }
        }

        private uint _resultMp;
        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public uint resultMp
        {
            get { return _resultMp; }
            set { _resultMp = value; }
        }


        /// <summary>
        /// Optional sub-message under tag 5 that stays null when absent.
        /// </summary>
        private Vector _pos = null;
        [DefaultValue(null)]
        [ProtoMember(5, IsRequired = false, DataFormat = DataFormat.Default)]
        public Vector pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Optional FixedSize float, four bytes when written; it reads as 0 when absent.
        /// </summary>
        private float _rot_y = 0f;
        [DefaultValue(0f)]
        [ProtoMember(6, IsRequired = false, DataFormat = DataFormat.FixedSize)]
        public float rot_y
        {
            get { return _rot_y; }
            set { _rot_y = value; }
        }


        /// <summary>
        /// Aliased numbers: e_OK and SUCCESS are 0, e_Gem and NOT_ENOUGH_GEM are 1, and e_System
        /// alone is 2.
        /// </summary>
        public enum Error
        {
            e_OK = 0,
            e_Gem = 1,
            e_System = 2,
            SUCCESS = 0,
            NOT_ENOUGH_GEM = 1,
        }

        /// <summary>
        /// Optional and starts at e_OK, so an absent tag 7 decodes as 0.
        /// </summary>
        private Error _errorCode = Error.e_OK;
        [ProtoMember(7, IsRequired = false, DataFormat = DataFormat.TwosComplement), DefaultValue(Error.e_OK)]
        public Error errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Optional gem total that starts at 0 and reads as 0 when tag 8 is absent.
        /// </summary>
        private uint _resultGem = 0;
[DefaultValue(0L)]
        [ProtoMember(8, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        public uint resultGem
        {
            get { return _resultGem; }
            set { _resultGem = value; }
        }

        /// <summary>
        /// Both attributes share one line. DefaultValue(RoomType.Normal) matches the initializer,
        /// so an absent tag 9 decodes as Normal.
        /// </summary>
        private RoomType _gameType = RoomType.Normal;
[DefaultValue(RoomType.Normal), ProtoMember(9, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        public RoomType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
    }
}

/*
 * Carries three required unsigned varints: an acting object, a target object and a skill index.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SkillAttachReq
    {
        private uint _objectId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }
        private uint _targetObjectId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint targetObjectId
        {
            get { return _targetObjectId; }
            set { _targetObjectId = value; }
        }
        /// <summary>
        /// skillIndex is uint here, while SkillReq uses int. The two encode alike for non-negative
        /// values, and 0 to 127 take one byte in both.
        /// </summary>
        private uint _skillIndex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint skillIndex
        {
            get { return _skillIndex; }
            set { _skillIndex = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

/*
 * Notification that carries an object id and a success flag. Both are required, so false is sent
 * explicitly rather than left out.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class StartGameNoti
    {
        private uint _objectId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }
        /// <summary>
        /// A reader always gets success from the wire, never just from the field's default.
        /// </summary>
        private bool _success;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

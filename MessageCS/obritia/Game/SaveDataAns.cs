/*
 * Reply to a save request. It carries one required success flag, written even when false, so a
 * reader always sees an explicit value.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SaveDataAns
    {
        private bool _success;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

/*
 * Request for a save-data move registration. It carries an id, a session key and a language from
 * the Shop namespace's Lang enum, and all three are required.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SaveDataMoveRegisterReq
    {
        /// <summary>
        /// Both strings have no initializer and start null, unlike the optional strings in
        /// SaveCharDataReq, which start empty.
        /// </summary>
        private string _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _sessionKey;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sessionKey
        {
            get { return _sessionKey; }
            set { _sessionKey = value; }
        }
        private obritia.Shop.Lang _lang;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public obritia.Shop.Lang lang
        {
            get { return _lang; }
            set { _lang = value; }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021

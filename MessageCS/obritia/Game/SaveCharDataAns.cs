/*
 * Reply to a character save that carries only an Error code.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SaveCharDataAns
    {
        private SaveCharDataAns.Error _errorCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public SaveCharDataAns.Error errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        /// <summary>
        /// Names that share a value are aliases: E_OK, Success and NONE are 0, and DBError and
        /// E_SYSTEM are 1. Compare values, because ToString on 0 can return any of the three names.
        /// </summary>
        public enum Error
        {
            E_OK = 0,
            Success = 0,
            DBError = 1,
            E_SYSTEM = 1,
            NONE = 0
        }
        
    }
}
#pragma warning restore CS1591, CS0612, CS3021

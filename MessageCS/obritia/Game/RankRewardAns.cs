/*
 * Protobuf-net reply whose only field is a required error code taken from the nested Error enum.
 */
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RankRewardAns
    {
        /// <summary>
        /// Several names share each number. 0 is E_OK, Success, Ok and NONE, and 1, 2 and 3 each
        /// have several aliases too. Only the numbers 0 to 3 reach the wire, and any two aliases of
        /// one number compare equal. Enum.ToString on such a value may return any of its aliases.
        /// </summary>
        public enum Error
        {
            E_OK = 0,
            E_NO_REWARD = 1,
            E_ALREADY_PAYED = 2,
            E_SYSTEM = 3,
            Success = 0,
            Unknown = 1,
            NeverGetReward = 2,
            DBError = 3,
            Ok = 0,
            UnvalidElement = 1,
            InvalidCharNo = 2,
            NotRegisterRankLog = 3,
            NONE = 0,
            NotExist = 1,
            AlreadyPayed = 2,
            ERR_INVALID_OBJ = 3,
            NOT_EXIST_REWARD = 1,
            ALREADY_PAYED = 2,
        }

        private Error _errorCode;
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public Error errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

    }
}

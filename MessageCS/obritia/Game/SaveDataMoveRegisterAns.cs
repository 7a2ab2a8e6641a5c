/*
 * Reply to a save-data move registration. It holds an Error code and three optional details: an
 * item type, a skill type and a character name. Those details are left off the wire while they
 * hold 0 or an empty string.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace obritia.Game
{
    [global::ProtoBuf.ProtoContract()]
    public class SaveDataMoveRegisterAns
    {
        private SaveDataMoveRegisterAns.Error _errorCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public SaveDataMoveRegisterAns.Error errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        /// <summary>
        /// Zero is the default, so tags 2 and 3 are written only when set; a reader that finds
        /// neither sees 0.
        /// </summary>
        private uint _hackItemType = 0;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint hackItemType
        {
            get { return _hackItemType; }
            set { _hackItemType = value; }
        }
        private uint _hackSkillType = 0;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint hackSkillType
        {
            get { return _hackSkillType; }
            set { _hackSkillType = value; }
        }
        private string _hackCharName = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string hackCharName
        {
            get { return _hackCharName; }
            set { _hackCharName = value; }
        }

        /// <summary>
        /// Several names are aliases: E_OK and NONE are 0, E_NO_DATA and UNSATISFIED_DATA are 1,
        /// E_HACK_ITEM and HACK_ITEM are 10, and E_HACK_SKILL and HACK_SKILL are 11. ToString on
        /// those values may give either name. No member has value 6.
        /// </summary>
        public enum Error
        {
            E_OK = 0,
            E_NO_DATA = 1,
            E_SYSTEM = 2,
            E_ALREADY_REGISTER = 3,
            E_VERSION = 4,
            E_CORRUPTED = 5,
            E_INVALID_KEY = 7,
            E_BLOCK_USER = 8,
            E_NOW_MOVING = 9,
            E_HACK_ITEM = 10,
            E_HACK_SKILL = 11,
            NONE = 0,
            UNSATISFIED_DATA = 1,
            HACK_ITEM = 10,
            HACK_SKILL = 11,
            // the client makes the message key of these from their names (ToString), so each has a number of its own
            LENGTH = 12,
            NAME_LENGTH = 13,
            DB = 14,
            WRONG_SESSIONKEY = 15,
            WRONG_PW = 16
        }
        
    }
}
#pragma warning restore CS1591, CS0612, CS3021

/*
 * Carries the reply to a login through protobuf-net. The required errorCode at tag 1 gives the
 * outcome, and tags 2 to 13 are optional. Each optional field is left off the wire when it equals
 * its DefaultValue, and a reader that gets no such tag keeps the field initializer, so the
 * attribute and the initializer must stay equal. The nested Error enum gives several numbers two
 * names, which compare equal. Peers match fields by tag number, not by property name, so renaming
 * a property is harmless but renumbering a tag breaks every peer that reads this message.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Login
{
	[global::ProtoBuf.ProtoContract()]
	public class LoginAns
	{
		/// <summary>
		/// errorCode is required, so it is written even when it is E_OK (0); a reader therefore
		/// always receives an explicit outcome.
		/// </summary>
		private Error _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private uint _usn = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
		/// <summary>
		/// This is an unsigned 64-bit varint, so a large key takes up to 10 bytes on the wire. A
		/// key of 0 is omitted and reads back as 0.
		/// </summary>
		private ulong _key = (ulong)0;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong key
		{
			get { return _key; }
			set { _key = value; }
		}
		/// <summary>
		/// A null serverList is not written, and a reader that gets no tag 4 keeps null. Check for
		/// null before reading serverList.servers.
		/// </summary>
		private ServerListAns _serverList = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ServerListAns serverList
		{
			get { return _serverList; }
			set { _serverList = value; }
		}
		/// <summary>
		/// Empty strings here match the DefaultValue and are skipped. A reader that gets no tag
		/// keeps the "" initializer, so these strings read as empty rather than null.
		/// </summary>
		private string _accessToken = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string accessToken
		{
			get { return _accessToken; }
			set { _accessToken = value; }
		}
		private string _id = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Both json fields are plain strings; protobuf carries their text unchanged and parses
		/// nothing inside them.
		/// </summary>
		private string _json360tokenInfo = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string json360tokenInfo
		{
			get { return _json360tokenInfo; }
			set { _json360tokenInfo = value; }
		}
		private string _json360userInfo = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string json360userInfo
		{
			get { return _json360userInfo; }
			set { _json360userInfo = value; }
		}
		private string _userName = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private uint _availSlotNo = (uint)0;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint availSlotNo
		{
			get { return _availSlotNo; }
			set { _availSlotNo = value; }
		}
		private bool _availBossRaid = false;
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool availBossRaid
		{
			get { return _availBossRaid; }
			set { _availBossRaid = value; }
		}
		private uint _availStage = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint availStage
		{
			get { return _availStage; }
			set { _availStage = value; }
		}
		private uint _availLevel = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint availLevel
		{
			get { return _availLevel; }
			set { _availLevel = value; }
		}
		/// <summary>
		/// Aliased names share one value: E_OK equals ERR_NONE (0), E_DUP equals ForceLogin (4),
		/// E_UNKNOWN equals UnknownError (8), and CONNECTION_FAILED equals ConnectFail (101). A
		/// switch cannot use both names of a pair as case labels, because C# rejects duplicate case
		/// values.
		/// </summary>
		public enum Error
		{
			E_OK = 0,
			E_ID = 1,
			E_PW = 2,
			E_VER = 3,
			E_DUP = 4,
			E_BLOCK_ID = 5,
			E_BLOCK_IP = 6,
			E_MAINTAINANCE = 7,
			E_UNKNOWN = 8,
			E_CHINA_ANDROID = 9,
			E_FULL = 10,
			E_ACCOUNT_REGISTERED_DEVICE = 11,
			ERR_NONE = 0,
			ForceLogin = 4,					// 중복 로그인
			UnknownError = 8,
			// the platform's errors: ErrorPopup shows each by its name (the string table key), so each has its own number
			ERR_RESTORE_META = 13,
			ERR_BAN = 14,
			ERR_BAN_TEMPORARY = 15,
			ERR_MEMBER_BEFORE_INVALID_USER = 16,
			ERR_MEMBER_BEFORE_WHITE = 17,
			ERR_MEMBER_BEFORE_BLACK = 18,
			ERR_SV_BUSY = 19,
			ERR_MISMATCH_VERSION = 20,
			// the client's own (above 100): the login could not be done
			CONNECTION_FAILED = 101,
			/// <summary>
			/// ConnectFail is the same value as CONNECTION_FAILED, so a comparison against either
			/// name matches the other.
			/// </summary>
			ConnectFail = 101,
			ClsLoginSendFailed = 102,
			AckReceiveTimeout = 103,
			RalratiaError = 104
		}
		
	}
}

/*
 * Carries a password login. id, pw, udid and clientVersion at tags 1 to 4 are required and always
 * written. platform, test, serverType, appVersion, comVersion and idBased are optional: each is
 * skipped when it holds its DefaultValue, and an absent tag leaves the field initializer in place.
 * The attribute and the initializer must therefore stay equal, or the two ends read different
 * values.
 */
using System.ComponentModel;
using ProtoBuf;

using obritia.Common; //ServerType;
namespace obritia.Login
{	
	[global::ProtoBuf.ProtoContract()]
	public class LoginReq
	{
		//
		//	1. Index ID 메일 ID 값
		//	2. Password Email 비번
		//	3. udid 기기 고유값
		//	4. Client Version 클라이언트 버전
		//	5. Platform App의 OS
		//	6. isTest Live서버 접속시 (false) , Test서버(true)
		//
		private string _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// pw is an ordinary string field, sent as length-prefixed UTF-8 bytes with no further
		/// encoding by protobuf.
		/// </summary>
		private string _pw;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string pw
		{
			get { return _pw; }
			set { _pw = value; }
		}
		private string _udid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		private uint _clientVersion;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint clientVersion
		{
			get { return _clientVersion; }
			set { _clientVersion = value; }
		}
		private Platform _platform = Platform.e_unknown;
		[global::System.ComponentModel.DefaultValue(Platform.e_unknown)]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Platform platform
		{
			get { return _platform; }
			set { _platform = value; }
		}
		/// <summary>
		/// Only true is written; false matches the default and is omitted.
		/// </summary>
		private bool _test = false;
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool test
		{
			get { return _test; }
			set { _test = value; }
		}
		/// <summary>
		/// The default here is e_Tower, so a request for e_Tower sends no tag 7 and the reader
		/// still gets e_Tower. ServerItem uses e_DeathMatch as its default, so an omitted
		/// serverType means a different value in each of the two messages.
		/// </summary>
		private ServerType _serverType = ServerType.e_Tower;
		[global::System.ComponentModel.DefaultValue(ServerType.e_Tower)]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ServerType serverType
		{
			get { return _serverType; }
			set { _serverType = value; }
		}
		private string _appVersion = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string appVersion
		{
			get { return _appVersion; }
			set { _appVersion = value; }
		}
		private uint _comVersion = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint comVersion
		{
			get { return _comVersion; }
			set { _comVersion = value; }
		}
		private bool _idBased = false;
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool idBased
		{
			get { return _idBased; }
			set { _idBased = value; }
		}
	}
}

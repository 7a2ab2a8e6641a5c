/*
 * Asks for a login with an id and a ulong key in place of a password, along with the client
 * version. id, key and clientVersion at tags 1 to 3 are always written, and the rest are optional
 * and skipped when they hold their defaults. Tags differ from LoginReq for fields of the same name
 * (appVersion is tag 4 here but 8 there), so values cannot be moved between the two messages by
 * tag.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Login
{
	[global::ProtoBuf.ProtoContract()]
	public class LoginByKeyReq
	{
		private string _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// key is required, so it is written even when 0, and the receiver always sees a key value.
		/// </summary>
		private ulong _key;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong key
		{
			get { return _key; }
			set { _key = value; }
		}
		private uint _clientVersion;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint clientVersion
		{
			get { return _clientVersion; }
			set { _clientVersion = value; }
		}
		private string _appVersion = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string appVersion
		{
			get { return _appVersion; }
			set { _appVersion = value; }
		}
		private uint _usn = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
		private string _udid = "";
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		private uint _comVersion = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint comVersion
		{
			get { return _comVersion; }
			set { _comVersion = value; }
		}
		/// <summary>
		/// platform is skipped when it is e_unknown. A reader that gets no tag 8 also ends up with
		/// e_unknown from the initializer.
		/// </summary>
		private Platform _platform = Platform.e_unknown;
		[global::System.ComponentModel.DefaultValue(Platform.e_unknown)]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Platform platform
		{
			get { return _platform; }
			set { _platform = value; }
		}
		private bool _idBased = false;
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool idBased
		{
			get { return _idBased; }
			set { _idBased = value; }
		}
	}
}

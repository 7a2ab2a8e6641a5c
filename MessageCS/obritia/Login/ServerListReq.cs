/*
 * Asks for the server list with the user number and the key, both required, plus an optional test
 * flag and serverType.
 */
using System.ComponentModel;
using ProtoBuf;

using obritia.Common; //ServerType;

namespace obritia.Login
{
	//
	//	1. Usn 유저고유번호
	//	2. key 로그인함수에서 받은 암호화키
	//	3. isTest Test서버여부
	//	4. ServerType
	//
	[global::ProtoBuf.ProtoContract()]
	public class ServerListReq
	{
		private uint _usn;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
		/// <summary>
		/// This key has the same ulong type as LoginAns.key and is written even when 0.
		/// </summary>
		private ulong _key;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong key
		{
			get { return _key; }
			set { _key = value; }
		}
		private bool _test = false;
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool test
		{
			get { return _test; }
			set { _test = value; }
		}
		/// <summary>
		/// The default is e_Tower, as in LoginReq.serverType and unlike ServerItem's e_DeathMatch.
		/// e_Tower is never written, and an absent tag 4 reads back as e_Tower.
		/// </summary>
		private ServerType _serverType = ServerType.e_Tower;
		[global::System.ComponentModel.DefaultValue(ServerType.e_Tower)]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ServerType serverType
		{
			get { return _serverType; }
			set { _serverType = value; }
		}
	}
}

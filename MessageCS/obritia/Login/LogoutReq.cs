/*
 * Asks to end a login with the id and the ulong key. Both are required, so both are written even
 * when empty or 0.
 */
using ProtoBuf;

namespace obritia.Login
{
	//
	//	1. Index ID 메일 ID 값
	//	2. key 로그인 인증키
	//
	[global::ProtoBuf.ProtoContract()]
	public class LogoutReq
	{
		private string _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		private ulong _key;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong key
		{
			get { return _key; }
			set { _key = value; }
		}
	}
}

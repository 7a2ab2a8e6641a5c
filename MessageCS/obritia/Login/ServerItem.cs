/*
 * Describes one server entry in a server list. no, name, ip, port, userCntInPercent and state are
 * required at tags 1 to 6. serverType at tag 7 is optional, with e_DeathMatch as its default.
 * ServerListAns holds these entries in its list.
 */
using System.ComponentModel;
using ProtoBuf;

using obritia.Common; //ServerType;

namespace obritia.Login
{
	//
	//	0. No 서버 번호
	//	1. Name 서버 이름
	//	2. IP 서버 IP
	//	3. Port 서버 Port
	//	4. UserCntInPercent "서버 접속인원(%)"은 서버별 최대 사용자 수를 100%로 할때 
	//		현재 접속자 비율 (동시 사용자 제한을 넘지 않기 위한 값)
	//
	[global::ProtoBuf.ProtoContract()]
	public class ServerItem
	{
		private uint _no;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint no
		{
			get { return _no; }
			set { _no = value; }
		}
		private string _name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _ip;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ip
		{
			get { return _ip; }
			set { _ip = value; }
		}
		private uint _port;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint port
		{
			get { return _port; }
			set { _port = value; }
		}
		private uint _userCntInPercent;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint userCntInPercent
		{
			get { return _userCntInPercent; }
			set { _userCntInPercent = value; }
		}
		/// <summary>
		/// state is required, so a State of 0 is still written.
		/// </summary>
		private State _state;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public State state
		{
			get { return _state; }
			set { _state = value; }
		}
		private ServerType _serverType = ServerType.e_DeathMatch;
		[global::System.ComponentModel.DefaultValue(ServerType.e_DeathMatch)]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ServerType serverType
		{
			get { return _serverType; }
			set { _serverType = value; }
		}
		/// <summary>
		/// State has three numbers with two names each: NORMAL and Reserve are 0, EVENT and Open
		/// are 1, MAINTAINANCE and Close are 2. The names in a pair compare equal, so a received 1
		/// matches both EVENT and Open.
		/// </summary>
		public enum State
		{
			NORMAL = 0,
			EVENT = 1,
			Reserve = 0,
			Open = 1,
			Close = 2,
			MAINTAINANCE = 2
		}
		
	}
}

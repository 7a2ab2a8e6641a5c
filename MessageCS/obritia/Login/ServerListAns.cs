/*
 * Holds the server list as repeated tag 1. The get-only list is filled by adding entries to it, so
 * it is never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace obritia.Login
{
	[global::ProtoBuf.ProtoContract()]
	public class ServerListAns
	{
		private readonly List<ServerItem> _servers = new List<ServerItem>();
		[global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ServerItem> servers
		{
			get { return _servers; }
		}
	}
}

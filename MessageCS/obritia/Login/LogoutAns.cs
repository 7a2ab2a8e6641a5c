/*
 * An empty reply to a logout; it serializes to zero bytes.
 */
using ProtoBuf;

namespace obritia.Login
{
	[global::ProtoBuf.ProtoContract()]
	public class LogoutAns
	{
	}
}

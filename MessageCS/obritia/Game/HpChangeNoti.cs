/*
 * A memberless protobuf-net contract; it serializes to zero bytes.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
	public class HpChangeNoti
	{
	}
}

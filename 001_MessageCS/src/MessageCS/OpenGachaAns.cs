using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class OpenGachaAns
	{
	}
}

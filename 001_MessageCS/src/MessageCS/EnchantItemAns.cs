using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class EnchantItemAns
	{
		public enum Error
		{
		}
	}
}

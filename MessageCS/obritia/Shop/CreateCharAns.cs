/*
 * A protobuf-net contract that only declares an Error enum; it writes no fields.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class CreateCharAns
	{
		public enum Error
		{
			AlreadyExistedChar = 1,
			LackOfMoney = 2,
			FullCharCount = 3,
			ItemFullInven = 4,
			UnknownItem = 5
		}
	}
}

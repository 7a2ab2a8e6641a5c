using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class DeleteCharAns
	{
		public enum Error
		{
			Success = 1,
			NoCharacter = 2,
			InternalFail = 3
		}
	}
}

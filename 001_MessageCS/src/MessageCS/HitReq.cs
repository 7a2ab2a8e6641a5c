using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
	public class HitReq
	{
		[global::ProtoBuf.ProtoContract()]
		public class TargetInfo
		{
		}
	}
}

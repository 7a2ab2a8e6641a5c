/*
 * Replies to a gift check with a required success flag, which is always written even when false.
 * giftGem is omitted when 0 and reads back as 0.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class CheckGiftAns
	{
		private bool _success;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		private uint _giftGem = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint giftGem
		{
			get { return _giftGem; }
			set { _giftGem = value; }
		}
	}
}

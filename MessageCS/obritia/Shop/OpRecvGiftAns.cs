/*
 * A protobuf-net answer holding a required bool and a repeated ItemInfo list at tag 2.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class OpRecvGiftAns
	{
		private bool _success;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		/// <summary>
		/// An empty list writes no tag 2 at all, and it reads back as an empty list, never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ItemInfo> _items = new global::System.Collections.Generic.List<ItemInfo>();
		[global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ItemInfo> items
		{
			get { return _items; }
		}
	}
}

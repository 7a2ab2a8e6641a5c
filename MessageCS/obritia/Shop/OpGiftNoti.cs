/*
 * A protobuf-net message carrying a repeated list of GiftInfo entries. Each entry has a required
 * text, a repeated list of ItemInfo and a required uint id at tag 3.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class OpGiftNoti
	{
		/// <summary>
		/// Both lists have getters only and are created up front, so reading fills them in place
		/// and they are never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<OpGiftNoti.GiftInfo> _gifts = new global::System.Collections.Generic.List<OpGiftNoti.GiftInfo>();
		[global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<OpGiftNoti.GiftInfo> gifts
		{
			get { return _gifts; }
		}
		[global::ProtoBuf.ProtoContract()]
		public class GiftInfo
		{
			private string _desc;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string desc
			{
				get { return _desc; }
				set { _desc = value; }
			}
			private readonly global::System.Collections.Generic.List<ItemInfo> _items = new global::System.Collections.Generic.List<ItemInfo>();
			[global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<ItemInfo> items
			{
				get { return _items; }
			}
			private uint _giftId;
			/// <summary>
			/// Tag numbers, not the order of declaration, identify fields on the wire; renumbering
			/// one breaks messages built with the old numbers.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint giftId
			{
				get { return _giftId; }
				set { _giftId = value; }
			}
		}
	}
}

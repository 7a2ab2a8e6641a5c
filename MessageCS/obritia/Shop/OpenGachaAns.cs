/*
 * A protobuf-net answer of a required bool, a required uint itemType and a repeated ItemInfo list
 * at tag 3.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class OpenGachaAns
	{
		private bool _success;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		private uint _itemType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		/// <summary>
		/// The list starts empty and is appended to while reading. Each entry is a full ItemInfo
		/// message with its own itemType and stackCount.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ItemInfo> _items = new global::System.Collections.Generic.List<ItemInfo>();
		[global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ItemInfo> items
		{
			get { return _items; }
		}
	}
}

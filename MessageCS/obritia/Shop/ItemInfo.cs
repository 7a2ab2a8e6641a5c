/*
 * A protobuf-net item record: two required uints, and an optional ulong iid at tag 3. The other
 * Shop messages here carry it in their item lists.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class ItemInfo
	{
		/// <summary>
		/// ItemOption declares no members, so it serializes as an empty message.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class ItemOption
		{
		}
		private uint _itemType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		private uint _stackCount;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint stackCount
		{
			get { return _stackCount; }
			set { _stackCount = value; }
		}
		/// <summary>
		/// Optional with a default of 0: an iid of 0 is left off the wire, and a missing iid reads
		/// back as 0.
		/// </summary>
		private ulong _iid = (ulong)0;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((ulong)0)]
		public ulong iid
		{
			get { return _iid; }
			set { _iid = value; }
		}
	}
}

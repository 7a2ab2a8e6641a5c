/*
 * Asks to compose an item. udid, itemIndex, itemType, charNo and useGem are all required at tags 1
 * to 5, so each is written every time and useGem is sent even when false. The tags differ from
 * ComposeItemAns: itemIndex is tag 2 here but 1 there, and useGem is 5 here but 4 there.
 */
using ProtoBuf;

namespace obritia.Shop
{	
	[global::ProtoBuf.ProtoContract()]
	public class ComposeItemReq
	{
		private string _udid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		private uint _itemIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemIndex
		{
			get { return _itemIndex; }
			set { _itemIndex = value; }
		}
		private uint _itemType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		private uint _charNo;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		private bool _useGem;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool useGem
		{
			get { return _useGem; }
			set { _useGem = value; }
		}
	}
	
}

/*
 * Replies to an item compose with the item index and type, a required errorCode and useGem, and
 * two optional values, iid and gem.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class ComposeItemAns
	{
		private uint _itemIndex;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemIndex
		{
			get { return _itemIndex; }
			set { _itemIndex = value; }
		}
		private uint _itemType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
		private Error _errorCode;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private bool _useGem;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool useGem
		{
			get { return _useGem; }
			set { _useGem = value; }
		}
		/// <summary>
		/// iid and gem are optional with no DefaultValue and no initializer. A missing tag leaves
		/// them at 0, so a reader cannot tell an absent value from a real 0.
		/// </summary>
		private ulong _iid;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong iid
		{
			get { return _iid; }
			set { _iid = value; }
		}
		private uint _gem;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gem
		{
			get { return _gem; }
			set { _gem = value; }
		}
		/// <summary>
		/// Codes start at 1 with E_OK, so an errorCode of 0 from a fresh object matches none of
		/// these names.
		/// </summary>
		public enum Error
		{
			E_OK = 1,
			E_NOT_ENOUGH_GEM = 2,
			E_FAILED = 3,
			E_INVALID_ITEM = 4,
			E_SYSTEM = 5
		}
		
	}
	
}

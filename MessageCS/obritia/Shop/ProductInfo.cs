/*
 * Describes one catalog entry as a protobuf-net contract; ProductListAns carries these in its
 * products list. It holds a product code, a repeated list of ItemInfo entries, name, desc and
 * iconName text, an iapId, a classType and several prices. goldPrice, gemPrice and bpPrice are
 * required uints, cashPrice is an optional string, and dollarPrice and piecePrice are optional
 * uints. Required fields are always written. Optional fields are skipped when they equal their
 * DefaultValue, and when absent they are restored from the field initializer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class ProductInfo
	{
		
		private uint _productCode;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint productCode
		{
			get { return this._productCode; }
			
			set { this._productCode = value; }
		}
		
		/// <summary>
		/// The list is created at construction and has no setter, so it is never null, and
		/// deserialization adds the entries of field 2 to it.
		/// </summary>
		private readonly List<obritia.Shop.ItemInfo> _items = new List<obritia.Shop.ItemInfo>();
		[ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<obritia.Shop.ItemInfo> items
		{
			get { return this._items; }
		}
		
		private string _name;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return this._name; }
			
			set { this._name = value; }
		}
		
		private string _desc;
		[ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string desc
		{
			get { return this._desc; }
			
			set { this._desc = value; }
		}
		
		private uint _classType;
		[ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return this._classType; }
			
			set { this._classType = value; }
		}
		
		/// <summary>
		/// A bool with DataFormat.Default is written as a varint 0 or 1, and because the field is
		/// required, false is still written.
		/// </summary>
		private bool _forceServer;
		[ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool forceServer
		{
			get { return this._forceServer; }
			
			set { this._forceServer = value; }
		}
		
		private uint _goldPrice;
		[ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goldPrice
		{
			get { return this._goldPrice; }
			
			set { this._goldPrice = value; }
		}
		
		private uint _gemPrice;
		[ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gemPrice
		{
			get { return this._gemPrice; }
			
			set { this._gemPrice = value; }
		}
		
		/// <summary>
		/// cashPrice is text rather than a number and defaults to the empty string, so an empty
		/// value is omitted and an absent field reads back as empty rather than null.
		/// </summary>
		private string _cashPrice = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string cashPrice
		{
			get { return this._cashPrice; }
			set { this._cashPrice = value; }
		}
		
		private uint _bpPrice;
		[ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint bpPrice
		{
			get { return this._bpPrice; }
			
			set { this._bpPrice = value; }
		}
		
		private string _iconName;
		[ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string iconName
		{
			get { return this._iconName; }
			
			set { this._iconName = value; }
		}
		
		/// <summary>
		/// iapId is a required string, and the same name is field 1 in both PurchaseVerificationReq
		/// and PurchaseVerificationAns.
		/// </summary>
		private string _iapId;
		[ProtoMember(12, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string iapId
		{
			get { return this._iapId; }
			
			set { this._iapId = value; }
		}
		
		private uint _dollarPrice = (uint)0;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint dollarPrice
		{
			get { return this._dollarPrice; }
			set { this._dollarPrice = value; }
		}
		
		/// <summary>
		/// flag is a plain uint that defaults to 0 and is omitted at 0, and this type declares no
		/// meanings for its bits.
		/// </summary>
		private uint _flag = (uint)0;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint flag
		{
			get { return this._flag; }
			set { this._flag = value; }
		}
		
		private uint _piecePrice = (uint)0;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint piecePrice
		{
			get { return this._piecePrice; }
			set { this._piecePrice = value; }
		}
	}
}

/*
 * Defines the reply to a product purchase as a protobuf-net contract, in which each property maps
 * to a numbered field. Required fields are written on every serialization. Optional fields with a
 * DefaultValue are left out when they equal that value, and take the field initializer's value
 * when absent. errorCode holds a value of the nested Error enum. The items list and the gem, bp,
 * piece and restTime values are returned alongside udid, productCode, charNo and trid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class ProductBuyAns
	{
		
		private string _udid;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return this._udid; }
			
			set { this._udid = value; }
		}
		
		private uint _productCode;
		[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint productCode
		{
			get { return this._productCode; }
			
			set { this._productCode = value; }
		}

		/// <summary>
		/// E_IAP and WaitIapAnswer both have the value 9, so a decoded 9 equals both names and one
		/// cannot be told from the other. The remaining names take the distinct values 1 to 11, and
		/// 0 has no name.
		/// </summary>
		public enum Error
		{
			
			E_OK = 1,
			
			E_INVALID_CODE = 2,
			
			E_NOT_ENOUGH_GEM = 3,
			
			E_PAYMENT_FAIL = 4,
			
			E_INVALID_CLASS = 5,
			
			E_SYSTEM = 6,
			
			E_NO_PRICE = 7,
			
			E_NOT_ENOUGH_BP = 8,
			
			E_IAP = 9,
			
			E_NOT_TODAY = 10,
			
			E_NOT_ENOUGH_PIECE = 11,
			
			WaitIapAnswer = 9
		}
		/// <summary>
		/// With no initializer, a new instance holds (Error)0, which matches no member. Field 3 is
		/// required, so that 0 is written unless a caller sets a code.
		/// </summary>
		private ProductBuyAns.Error _errorCode;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ProductBuyAns.Error errorCode
		{
			get { return this._errorCode; }
			
			set { this._errorCode = value; }
		}
		
		/// <summary>
		/// The list is created here and has no setter, so it is never null, and the entries of
		/// repeated field 4 are added to it on deserialization.
		/// </summary>
		private readonly List<obritia.Shop.ItemInfo> _items = new List<obritia.Shop.ItemInfo>();
		[ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<obritia.Shop.ItemInfo> items
		{
			get { return this._items; }
		}
		
		/// <summary>
		/// Default 0 with IsRequired = false means a gem of 0 is not written, and a reader that
		/// finds no field 5 keeps this 0, so a sent zero and an absent field look the same.
		/// </summary>
		private uint _gem = (uint)0;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint gem
		{
			get { return this._gem; }
			set { this._gem = value; }
		}
		
		private uint _bp = (uint)0;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint bp
		{
			get { return this._bp; }
			set { this._bp = value; }
		}
		
		private uint _charNo;
		[ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return this._charNo; }
			
			set { this._charNo = value; }
		}
		
		/// <summary>
		/// A ulong with TwosComplement is written as a plain varint, and 0 is omitted like the
		/// other optional fields here.
		/// </summary>
		private ulong _trid = default(ulong);
		[ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(ulong))]
		public ulong trid
		{
			get { return this._trid; }
			
			set { this._trid = value; }
		}
		
		private uint _restTime = (uint)0;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint restTime
		{
			get { return this._restTime; }
			set { this._restTime = value; }
		}
		
		private uint _piece = (uint)0;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint piece
		{
			get { return this._piece; }
			set { this._piece = value; }
		}
	}
}

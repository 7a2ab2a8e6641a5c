/*
 * Defines the request for buying a product as a protobuf-net contract whose seven fields are all
 * required, so each is written on every serialization even when it holds its default. It shares
 * the udid, productCode and charNo fields with ProductBuyAns. localDateTime is plain text, with no
 * format enforced by this type.
 */
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class ProductBuyReq
	{
		
		/// <summary>
		/// Field numbers 1 and 2 match those of udid and productCode in ProductBuyAns, but the two
		/// messages are separate contracts, and from field 3 on the numbers mean different things.
		/// </summary>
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
		
		private string _charName;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return this._charName; }
			
			set { this._charName = value; }
		}
		
		private uint _classType;
		[ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return this._classType; }
			
			set { this._classType = value; }
		}
		
		private uint _charNo;
		[ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return this._charNo; }
			
			set { this._charNo = value; }
		}
		
		private string _localDateTime;
		[ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string localDateTime
		{
			get { return this._localDateTime; }
			
			set { this._localDateTime = value; }
		}
		
		private uint _charLevel;
		[ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charLevel
		{
			get { return this._charLevel; }
			
			set { this._charLevel = value; }
		}
	}
}

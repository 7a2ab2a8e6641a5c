/*
 * Requests the product list for a classType, embedding a PurchaseSyncReq as field 2 and a Lang
 * value as field 3, all marked required.
 */
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class ProductListReq
	{
		
		private uint _classType;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return this._classType; }
			
			set { this._classType = value; }
		}
		
		/// <summary>
		/// The nested PurchaseSyncReq is written as a length-delimited sub-message, and it stays
		/// null until a caller assigns one.
		/// </summary>
		private PurchaseSyncReq _sync;
		[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PurchaseSyncReq sync
		{
			get { return this._sync; }
			
			set { this._sync = value; }
		}
		
		private Lang _lang;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Lang lang
		{
			get { return this._lang; }
			
			set { this._lang = value; }
		}
	}
}

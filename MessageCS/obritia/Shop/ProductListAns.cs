/*
 * Defines the reply that carries the product catalog for one classType. It holds a repeated list
 * of ProductInfo, the required gemCount, bpCount and purchaseId values, and a repeated list of
 * Transaction entries named incompleteTransactions. Both lists are read-only properties backed by
 * lists created at construction, so they are never null, and protobuf-net fills them by adding
 * items.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class ProductListAns
	{
		
		private uint _classType;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return this._classType; }
			
			set { this._classType = value; }
		}
		
		private readonly List<obritia.Shop.ProductInfo> _products = new List<obritia.Shop.ProductInfo>();
		[ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<obritia.Shop.ProductInfo> products
		{
			get { return this._products; }
		}
		
		private uint _gemCount;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gemCount
		{
			get { return this._gemCount; }
			
			set { this._gemCount = value; }
		}
		
		private uint _bpCount;
		[ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint bpCount
		{
			get { return this._bpCount; }
			
			set { this._bpCount = value; }
		}
		
		/// <summary>
		/// purchaseId is also a field of PurchaseInfo and of PurchaseSyncAns, under its own number
		/// in each message: 6 and 2 there, and 5 here.
		/// </summary>
		private uint _purchaseId;
		[ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint purchaseId
		{
			get { return this._purchaseId; }
			
			set { this._purchaseId = value; }
		}
		
		private readonly List<Transaction> _incompleteTransactions = new List<Transaction>();
		[ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Transaction> incompleteTransactions
		{
			get { return this._incompleteTransactions; }
		}
	}
}

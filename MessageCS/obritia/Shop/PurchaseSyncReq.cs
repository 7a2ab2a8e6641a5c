/*
 * Batches PurchaseInfo records into the repeated infos field, together with a required nowGem
 * count and a udid. It can be sent on its own or embedded as the sync field of ProductListReq.
 */
using System.Collections.Generic;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class PurchaseSyncReq
	{
		
		/// <summary>
		/// The list is created at construction and has no setter, so callers add records to it
		/// rather than replacing it, and an empty list writes no field 1 at all.
		/// </summary>
		private readonly List<obritia.Shop.PurchaseInfo> _infos = new List<obritia.Shop.PurchaseInfo>();
		[ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<obritia.Shop.PurchaseInfo> infos
		{
			get { return this._infos; }
		}
		
		private uint _nowGem;
		[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint nowGem
		{
			get { return this._nowGem; }
			
			set { this._nowGem = value; }
		}
		
		private string _udid;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return this._udid; }
			
			set { this._udid = value; }
		}
	}
}

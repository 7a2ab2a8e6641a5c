/*
 * Defines a message with three required fields, udid, purchaseId and gem, each written on every
 * serialization even when it is empty or zero.
 */
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class PurchaseSyncAns
	{
		
		private string _udid;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return this._udid; }
			
			set { this._udid = value; }
		}
		
		private uint _purchaseId;
		[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint purchaseId
		{
			get { return this._purchaseId; }
			
			set { this._purchaseId = value; }
		}
		
		/// <summary>
		/// gem is required here, whereas the gem field of ProductBuyAns is optional with a default
		/// of 0 and is left out at zero.
		/// </summary>
		private uint _gem;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gem
		{
			get { return this._gem; }
			
			set { this._gem = value; }
		}
	}
}

/*
 * Defines the verification reply: it carries the same iapId and orderId fields as
 * PurchaseVerificationReq and adds a success flag and the addGem and addGold amounts, all
 * required. It also has two optional fields, statusCode and trid.
 */
using System.ComponentModel;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class PurchaseVerificationAns
	{
		
		private string _iapId;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string iapId
		{
			get { return this._iapId; }
			
			set { this._iapId = value; }
		}
		
		private string _orderId;
		[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string orderId
		{
			get { return this._orderId; }
			
			set { this._orderId = value; }
		}
		
		private bool _success;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return this._success; }
			
			set { this._success = value; }
		}
		
		private uint _addGem;
		[ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint addGem
		{
			get { return this._addGem; }
			
			set { this._addGem = value; }
		}
		
		private uint _addGold;
		[ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint addGold
		{
			get { return this._addGold; }
			
			set { this._addGold = value; }
		}
		
		/// <summary>
		/// statusCode defaults to 0 and is omitted at 0, so a reader cannot tell a sent 0 from an
		/// absent field.
		/// </summary>
		private uint _statusCode = (uint)0;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint statusCode
		{
			get { return this._statusCode; }
			set { this._statusCode = value; }
		}
		
		/// <summary>
		/// trid here is an optional string that defaults to empty, whereas it is an optional ulong
		/// in ProductBuyAns and a required string in PurchaseVerificationReq.
		/// </summary>
		private string _trid = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string trid
		{
			get { return this._trid; }
			set { this._trid = value; }
		}
	}
}

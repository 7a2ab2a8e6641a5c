/*
 * Defines the verification request: it carries the iapId, orderId and trid strings, a signature
 * string and an originalData string, all required, along with a required price. The sandbox and
 * level fields are optional. Every required field is written on each serialization, and the
 * optional ones are skipped when they hold their defaults.
 */
using System.ComponentModel;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class PurchaseVerificationReq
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
		
		private string _trid;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string trid
		{
			get { return this._trid; }
			
			set { this._trid = value; }
		}
		
		private string _signature;
		[ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string signature
		{
			get { return this._signature; }
			
			set { this._signature = value; }
		}
		
		private string _originalData;
		[ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string originalData
		{
			get { return this._originalData; }
			
			set { this._originalData = value; }
		}
		
		/// <summary>
		/// sandbox defaults to false and is omitted when false, so field 6 appears on the wire only
		/// when it is true.
		/// </summary>
		private bool _sandbox = false;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(false)]
		public bool sandbox
		{
			get { return this._sandbox; }
			set { this._sandbox = value; }
		}
		
		/// <summary>
		/// price is a required uint, so a price of 0 is still written, unlike level, which is
		/// optional.
		/// </summary>
		private uint _price;
		[ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint price
		{
			get { return this._price; }
			
			set { this._price = value; }
		}
		
		/// <summary>
		/// level defaults to 0 and is left out at 0, so an absent field 8 reads back as 0.
		/// </summary>
		private uint _level = (uint)0;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint level
		{
			get { return this._level; }
			set { this._level = value; }
		}
	}
}

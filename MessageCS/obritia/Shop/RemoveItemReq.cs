/*
 * Defines the item removal request: it names an item by iid together with a udid, a required Type
 * that chooses between E_SELL and E_BREAK, and an optional charNo. charNo defaults to 0 and is
 * left out at 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class RemoveItemReq
	{
		
		private string _udid;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return this._udid; }
			
			set { this._udid = value; }
		}
		
		private ulong _iid;
		[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong iid
		{
			get { return this._iid; }
			
			set { this._iid = value; }
		}
		/// <summary>
		/// SELL and BREAK reuse the values 0 and 1 of E_SELL and E_BREAK, so each pair is one value
		/// under two names and both spellings encode the same.
		/// </summary>
		public enum Type
		{
			
			E_SELL = 0,
			
			E_BREAK = 1,
			SELL = 0,
			BREAK = 1
		}
		/// <summary>
		/// With no initializer, type starts at 0, which is E_SELL.
		/// </summary>
		private RemoveItemReq.Type _type;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public RemoveItemReq.Type type
		{
			get { return this._type; }
			
			set { this._type = value; }
		}
		
		private uint _charNo = (uint)0;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint charNo
		{
			get { return this._charNo; }
			set { this._charNo = value; }
		}
	}
}

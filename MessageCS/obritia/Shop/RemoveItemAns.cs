/*
 * Defines the answer to item removal: it carries an iid, a repeated list of ItemInfo entries, a
 * required errorCode from the nested Error enum, and an optional type that reuses
 * RemoveItemReq.Type. The items list is created at construction and has no setter, so it is never
 * null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class RemoveItemAns
	{
		
		private ulong _iid;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong iid
		{
			get { return this._iid; }
			
			set { this._iid = value; }
		}
		
		private readonly List<obritia.Shop.ItemInfo> _items = new List<obritia.Shop.ItemInfo>();
		[ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<obritia.Shop.ItemInfo> items
		{
			get { return this._items; }
		}

		/// <summary>
		/// Unlike ProductBuyAns.Error, E_OK is 0 here, so the errorCode of a new instance already
		/// reads as E_OK.
		/// </summary>
		public enum Error
		{
			
			E_OK = 0,
			
			E_NO_ITEM = 1,
			
			E_SYSTEM = 2
		}
		private RemoveItemAns.Error _errorCode;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public RemoveItemAns.Error errorCode
		{
			get { return this._errorCode; }
			
			set { this._errorCode = value; }
		}
		
		/// <summary>
		/// E_SELL (0) is the default, so it is not written, and an absent field 4 reads back as
		/// E_SELL from this initializer.
		/// </summary>
		private RemoveItemReq.Type _type = RemoveItemReq.Type.E_SELL;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(RemoveItemReq.Type.E_SELL)]
		public RemoveItemReq.Type type
		{
			get { return this._type; }
			set { this._type = value; }
		}
	}
}

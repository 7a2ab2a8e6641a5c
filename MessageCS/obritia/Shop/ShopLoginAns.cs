/*
 * Defines the login reply: it holds a required chatRoomNo, a repeated list of notice strings, and
 * the optional errorCode and usn fields. errorCode is left out when it is E_OK and usn when it is
 * 0. Both take those values back from their initializers when the fields are absent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class ShopLoginAns
	{
		
		private uint _chatRoomNo;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint chatRoomNo
		{
			get { return this._chatRoomNo; }
			
			set { this._chatRoomNo = value; }
		}
		
		private readonly List<string> _notice = new List<string>();
		[ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<string> notice
		{
			get { return this._notice; }
		}
		/// <summary>
		/// OK equals E_OK (0) and BLOCK_CHINA_IP equals E_CHINA_ANDROID (9), so each pair is a
		/// single value under two names, while BAD_DATA adds the value 12.
		/// </summary>
		public enum Error
		{
			
			E_OK = 0,
			
			E_ID = 1,
			
			E_PW = 2,
			
			E_VER = 3,
			
			E_DUP = 4,
			
			E_BLOCK_ID = 5,
			
			E_BLOCK_IP = 6,
			
			E_MAINTAINANCE = 7,
			
			E_UNKNOWN = 8,
			
			E_CHINA_ANDROID = 9,
			
			E_FULL = 10,
			
			E_ACCOUNT_REGISTERED_DEVICE = 11,
			OK = 0,
			BLOCK_CHINA_IP = 9,
			BAD_DATA = 12
		}
		/// <summary>
		/// A reply with E_OK sends no field 3 because E_OK is the default, and a reader then gets
		/// E_OK from this initializer.
		/// </summary>
		private ShopLoginAns.Error _errorCode = ShopLoginAns.Error.E_OK;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(ShopLoginAns.Error.E_OK)]
		public ShopLoginAns.Error errorCode
		{
			get { return this._errorCode; }
			set { this._errorCode = value; }
		}
		
		private uint _usn = (uint)0;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue((uint)0)]
		public uint usn
		{
			get { return this._usn; }
			set { this._usn = value; }
		}
	}
}

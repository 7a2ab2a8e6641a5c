/*
 * Replies to a tower key purchase with a required errorCode and an optional resultGem, which is
 * omitted when 0.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class BuyTowerKeyAns
	{
		private Error _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private uint _resultGem = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint resultGem
		{
			get { return _resultGem; }
			set { _resultGem = value; }
		}
		/// <summary>
		/// Numbering starts at 1, so a fresh object's errorCode of 0 matches no named member and is
		/// not E_OK.
		/// </summary>
		public enum Error
		{
			E_OK = 1,
			E_NOT_ENOUGH_GEM = 2,
			E_SYSTEM = 3
		}
		
	}
}

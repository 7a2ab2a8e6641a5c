/*
 * Sends a single optional uint at tag 1. A value of 0 is left off the wire, so the message is then
 * zero bytes; any nonzero value is written.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Shop
{
	//
	//--------------------------------------------------------------------------
	//	일일 한정 타워키에 대한 처리
	//	1. UseGem 타워키를 젬으로 구매시
	//--------------------------------------------------------------------------
	[global::ProtoBuf.ProtoContract()]
	public class BuyTowerKeyReq
	{
		private uint _useGem = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint useGem
		{
			get { return _useGem; }
			set { _useGem = value; }
		}
	}
}

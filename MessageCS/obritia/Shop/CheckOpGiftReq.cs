/*
 * Sends five required values at tags 1 to 5, so every one is written even when it is 0. charNo,
 * classType, level and stage are uint varints, and lang is a Lang enum sent as its number.
 */
using ProtoBuf;

namespace obritia.Shop
{	
	//
	//	1. CharNo 영웅의 고유 번호
	//	2. ClassType 영웅의 클래스 타입
	//	3. Lang 사용하는 언어
	//	4. Level 영웅의 레벨
	//	5. Stage 영웅이 도착한 마지막 스테이지
	//
	[global::ProtoBuf.ProtoContract()]
	public class CheckOpGiftReq
	{
		private uint _charNo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		private uint _classType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		/// <summary>
		/// A Lang member travels as its numeric value, so both ends must give each member the same
		/// number; renaming a member changes nothing on the wire.
		/// </summary>
		private Lang _lang;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Lang lang
		{
			get { return _lang; }
			set { _lang = value; }
		}
		private uint _level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}
		private uint _stage;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint stage
		{
			get { return _stage; }
			set { _stage = value; }
		}
	}
}

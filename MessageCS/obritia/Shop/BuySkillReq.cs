using ProtoBuf;

namespace obritia.Shop
{	
	/// <summary>
	/// Every field is required, so all five are always written, including useGem when false and any
	/// field at 0.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class BuySkillReq
	{
		//
		//	1. SkillIndex 업그레이드하려는 스킬이 소속된 그룹. (0=STR, 1=DEX, 2=spiritual)
		//	2. SkillLevel 업그레이드 하려는 스킬의 레벨
		//	3. UseGem 스킬 구매시 젬을 사용하는지 (true=젬, false=캐쉬)
		//	4. ClassType 영웅의 클래스 타입
		//	5. CharNo 업그레이드할 영웅 번호
		//
		private uint _skillIndex;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skillIndex
		{
			get { return _skillIndex; }
			set { _skillIndex = value; }
		}
		private uint _skillLevel;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skillLevel
		{
			get { return _skillLevel; }
			set { _skillLevel = value; }
		}
		private bool _useGem;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool useGem
		{
			get { return _useGem; }
			set { _useGem = value; }
		}
		private uint _classType;
		/// <summary>
		/// classType is a plain uint rather than an enum, so the wire holds only the number and no
		/// value is checked here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		private uint _charNo;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
	}
	
}

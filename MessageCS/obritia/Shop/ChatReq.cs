using System.ComponentModel;
using ProtoBuf;

namespace obritia.Shop
{
	//
	//	1. ChnlNo 채널 번호
	//	2. Lang 채팅 언어(1=English, 2=Japanese, 4=Korean, 8=China 이렇게 정의되어 있음. 
	//					비트 연산을 사용하여 하나의 채팅 메시지에 복수의 언어가 설정될 수 있도록 하기 위한.)
	//	3. ClassType 영웅의 클래스 타입
	//	4. ObjectId
	//	5. CharName 영웅 이름
	//	6. Message 채팅 메시지 (웹으로 가던 채팅이 APP 서버로 소켓을 이용하여 보내는 것으로 변경되면서 소켓으로 보내는 채팅메시지는 한글(UTF-8)이어서 바이트배열로 처리하도록 되어 있었습니다. 지금은 굳이 바이트 배열로 처리할 필요가 없고, 채팅 메시지가 (\0)으로 시작하는 형태인 경우(경고문)에만 경고문으로 인식하고 채팅 메시지는 영문/UTF-8로 처리하도록 \0이 없는 경우는 채팅메시지만으로 처리되도록 수정됨.)
	//	7. Category 영웅 카테고리
	//
	[global::ProtoBuf.ProtoContract()]
	public class ChatReq
	{
		private uint _chnlNo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint chnlNo
		{
			get { return _chnlNo; }
			set { _chnlNo = value; }
		}
		/// <summary>
		/// Per the comment above, languages are bit flags that combine, so English plus Korean is 1
		/// | 4 = 5.
		/// </summary>
		private Lang _lang;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Lang lang
		{
			get { return _lang; }
			set { _lang = value; }
		}
		private uint _classType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		/// <summary>
		/// An objectId of 0 is not written, and an absent one reads as 0.
		/// </summary>
		private uint _objectId = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		private string _charName;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		/// <summary>
		/// Protobuf strings are UTF-8 on the wire, so Korean text travels here as a plain string.
		/// </summary>
		private string _message;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string message
		{
			get { return _message; }
			set { _message = value; }
		}
		/// <summary>
		/// e_Chat is skipped on the wire and is what an absent field reads as, so keep the
		/// initializer and DefaultValue equal.
		/// </summary>
		private Category _category = Category.e_Chat;
		[global::System.ComponentModel.DefaultValue(Category.e_Chat)]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Category category
		{
			get { return _category; }
			set { _category = value; }
		}
		/// <summary>
		/// e_Chat and NORMAL are both 0, and e_System and SYSTEM are both 1.
		/// </summary>
		public enum Category
		{
			e_Chat = 0,
			e_System = 1,
			NORMAL = 0,
			SYSTEM = 1
		}
		
	}
	
}

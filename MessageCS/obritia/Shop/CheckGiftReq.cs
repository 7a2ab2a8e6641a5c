using ProtoBuf;

namespace obritia.Shop
{	
	//
	//--------------------------------------------------------------------------
	//	기프트카드에 대한 체크 처리
	//	1. JsonData 기프트카드를 Web SVR로 보내서 체크 후 결과를 JsonData로 받음.
	//--------------------------------------------------------------------------
	[global::ProtoBuf.ProtoContract()]
	public class CheckGiftReq
	{
		/// <summary>
		/// The JSON travels as one protobuf string; this class neither parses nor checks it.
		/// </summary>
		private string _jsonData;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string jsonData
		{
			get { return _jsonData; }
			set { _jsonData = value; }
		}
	}
	
}

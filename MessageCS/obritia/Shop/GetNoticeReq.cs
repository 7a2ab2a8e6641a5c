using ProtoBuf;

namespace obritia.Shop
{
	/// <summary>
	/// A protobuf-net message of two required enum fields, a Lang at tag 1 and a NoticeType at tag
	/// 2, each written as a varint.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class GetNoticeReq
	{
		private Lang _lang;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Lang lang
		{
			get { return _lang; }
			set { _lang = value; }
		}
		private obritia.Common.NoticeType _type;
		/// <summary>
		/// Being required, the field is written even when it holds the enum's zero value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Common.NoticeType type
		{
			get { return _type; }
			set { _type = value; }
		}
	}
}

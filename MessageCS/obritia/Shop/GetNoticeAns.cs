/*
 * A protobuf-net message holding one repeated string field, tag 1.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class GetNoticeAns
	{
		/// <summary>
		/// The list is created up front and has no setter, so reading a message appends each string
		/// to it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _notice = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> notice
		{
			get { return _notice; }
		}
	}
}

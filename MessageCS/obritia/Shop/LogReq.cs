/*
 * A protobuf-net message pairing a required uint code with a required string.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class LogReq
	{
		private uint _logCode;
		/// <summary>
		/// Both fields are required, so each is written even when the code is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint logCode
		{
			get { return _logCode; }
			set { _logCode = value; }
		}
		private string _message;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string message
		{
			get { return _message; }
			set { _message = value; }
		}
	}
}

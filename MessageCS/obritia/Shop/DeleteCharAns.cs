/*
 * A protobuf-net answer carrying one required error code. Success is 1, not 0, so a code of 0
 * matches none of the named values.
 */
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class DeleteCharAns
	{
		private Error _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		public enum Error
		{
			Success = 1,
			NoCharacter = 2,
			InternalFail = 3
		}
	}
}

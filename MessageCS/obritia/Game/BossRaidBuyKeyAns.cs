/*
 * Protobuf-net message carrying an Error code plus optional resultGem and restKey counts.
 * System.ComponentModel supplies the DefaultValue attribute that lets those two counts be left off
 * the wire.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class BossRaidBuyKeyAns
	{

		private BossRaidBuyKeyAns.Error _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public BossRaidBuyKeyAns.Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}

		private uint _resultGem = (uint)0;
		/// <summary>
		/// This field is optional with DefaultValue 0, so protobuf-net skips it when it equals 0.
		/// Because the initializer is also 0, a missing field reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
		public uint resultGem
		{
			get { return _resultGem; }
			set { _resultGem = value; }
		}

		private uint _restKey = (uint)0;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue((long)0)]
		public uint restKey
		{
			get { return _restKey; }
			set { _restKey = value; }
		}

		/// <summary>
		/// The wire carries these integer values, so renumbering a member changes what the peer
		/// decodes.
		/// </summary>
		public enum Error
		{
			E_OK = 1,
			E_NOT_ENOUGH_GEM = 2,
			E_SYSTEM = 3
		}
	}
}

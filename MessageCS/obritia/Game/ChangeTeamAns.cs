/*
 * Protobuf-net message carrying an objectId, a redTeam flag and a success flag, all required.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class ChangeTeamAns
	{

		private uint _objectId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}

		private bool _redTeam;
		/// <summary>
		/// Fields 1 and 2 match ChangeTeamReq in number and type, so bytes for those fields decode
		/// the same in either class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool redTeam
		{
			get { return _redTeam; }
			set { _redTeam = value; }
		}

		private bool _success;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
	}
}

/*
 * A protobuf-net option entry with an index, a signed value, a locked flag and a quest id with its
 * count. All are required, so each is written even at zero.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
	public class ItemOption
	{
		private uint _index;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint index
		{
			get { return _index; }
			set { _index = value; }
		}
		private int _val;
		/// <summary>
		/// val is signed with TwosComplement: 5 goes out as one byte, but -5 takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int val
		{
			get { return _val; }
			set { _val = value; }
		}
		private bool _locked;
		/// <summary>
		/// A bool is a one-byte varint, 0 or 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool locked
		{
			get { return _locked; }
			set { _locked = value; }
		}
		private uint _questId;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint questId
		{
			get { return _questId; }
			set { _questId = value; }
		}
		private uint _questCount;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint questCount
		{
			get { return _questCount; }
			set { _questCount = value; }
		}
	}
}

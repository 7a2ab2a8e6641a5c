/*
 * Protobuf-net message of eight required fields: ids, type and level as varint uints, exp as a
 * 64-bit varint, name and udid as strings, and langId as an enum from the obritia.Shop namespace.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class CharacterSimpleInfo
	{

		private uint _usn;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}

		private string _name;
		/// <summary>
		/// Strings go on the wire as length-prefixed UTF-8, and this field stays null until
		/// assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private uint _objectType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectType
		{
			get { return _objectType; }
			set { _objectType = value; }
		}

		private uint _level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}

		private ulong _exp;
		/// <summary>
		/// ulong lets exp go past the uint limit of 4,294,967,295. As a varint, a value of
		/// 5,000,000,000 needs 33 bits and so takes five bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong exp
		{
			get { return _exp; }
			set { _exp = value; }
		}

		private uint _charNo;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}

		private string _udid;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}

		private obritia.Shop.Lang _langId;
		/// <summary>
		/// langId's type lives in obritia.Shop, so this message depends on that namespace, and its
		/// integer values are written as varints.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.Lang langId
		{
			get { return _langId; }
			set { _langId = value; }
		}
	}
}

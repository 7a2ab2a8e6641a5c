/*
 * Protobuf-net message of seven fields, each marked required so protobuf-net writes it even when
 * it holds its default value. Callers fill the properties, and the serializer reads and writes
 * them by field numbers 1 to 7. The integers go out as plain varints, pos as a nested Vector
 * message and rot_y as a fixed four-byte float.
 */
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class AttackTargetNoti
	{

		private uint _objectId;
		/// <summary>
		/// TwosComplement on a uint writes a base-128 varint, so a value of 5 takes one byte and
		/// 300 takes two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}

		private uint _targetObjectId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint targetObjectId
		{
			get { return _targetObjectId; }
			set { _targetObjectId = value; }
		}

		private uint _skillIndex;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skillIndex
		{
			get { return _skillIndex; }
			set { _skillIndex = value; }
		}

		private Vector _pos;
		/// <summary>
		/// pos is a reference that stays null until a Vector is assigned, and it is written as a
		/// length-prefixed nested message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Vector pos
		{
			get { return _pos; }
			set { _pos = value; }
		}

		private float _rot_y;
		/// <summary>
		/// FixedSize on a float always takes four bytes on the wire, whatever the value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float rot_y
		{
			get { return _rot_y; }
			set { _rot_y = value; }
		}

		private bool _critical;
		/// <summary>
		/// A bool is written as a varint of 0 or 1, so false still costs a tag and one byte here
		/// because the field is required.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool critical
		{
			get { return _critical; }
			set { _critical = value; }
		}

		private uint _delay;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint delay
		{
			get { return _delay; }
			set { _delay = value; }
		}
	}
}

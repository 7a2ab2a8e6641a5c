/*
 * A protobuf-net hit request. Five required fields describe the attacker and which part of which
 * skill struck, then a repeated list holds one entry for each target hit.
 */
using ProtoBuf;

namespace obritia.Game
{
	// 타격 요청: 공격자가 맞힌 대상들 (서버가 데미지를 정해 DamageNoti 로 알린다)
	[global::ProtoBuf.ProtoContract()]
	public class HitReq
	{
		// 공격자의 객체ID
		private uint _objectId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}

		// 스킬인덱스
		private uint _skillIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skillIndex
		{
			get { return _skillIndex; }
			set { _skillIndex = value; }
		}

		// 콤보 인덱스
		private uint _comboIndex;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint comboIndex
		{
			get { return _comboIndex; }
			set { _comboIndex = value; }
		}

		// 타격판정 인덱스
		private uint _hitDetectIndex;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hitDetectIndex
		{
			get { return _hitDetectIndex; }
			set { _hitDetectIndex = value; }
		}

		// 공격자의 현재위치
		private Vector _attackPos;
		/// <summary>
		/// The Vector is written as a nested, length-prefixed message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Vector attackPos
		{
			get { return _attackPos; }
			set { _attackPos = value; }
		}

		// 타격대상 객체정보
		private readonly global::System.Collections.Generic.List<HitReq.TargetInfo> _targets = new global::System.Collections.Generic.List<HitReq.TargetInfo>();
		/// <summary>
		/// Get-only repeated field: while decoding, protobuf-net adds each entry to this list. Each
		/// target goes out as its own field-6 record, and an empty list writes nothing, so zero
		/// targets and a missing field read back the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<HitReq.TargetInfo> targets
		{
			get { return _targets; }
		}

		/// <summary>
		/// The nested contract numbers its own fields from 1, apart from HitReq's numbering.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class TargetInfo
		{
			// 타격대상 객체ID
			private uint _objectId;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint objectId
			{
				get { return _objectId; }
				set { _objectId = value; }
			}

			// 공격자가 정한 데미지 (공격력과 스킬 레벨)
			private int _damage;
			/// <summary>
			/// damage is a signed int written as TwosComplement: 100 takes one byte, but -1 takes
			/// ten bytes on the wire.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int damage
			{
				get { return _damage; }
				set { _damage = value; }
			}

			// 크리티컬 여부
			private bool _critical;
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool critical
			{
				get { return _critical; }
				set { _critical = value; }
			}

			// 클라이언트에서 본 대상의 현재위치
			private Vector _pos;
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
			public Vector pos
			{
				get { return _pos; }
				set { _pos = value; }
			}
		}
	}
}

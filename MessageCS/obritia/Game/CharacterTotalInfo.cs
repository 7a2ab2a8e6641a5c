/*
 * Protobuf-net message composing a required CharacterSimpleInfo and a required
 * CharacterInstanceInfo with lists of EquipedItemInfo and EquipedSkillInfo and two optional flags.
 * Because it nests those message types, changing their field numbers changes this message's
 * encoding too.
 */
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace obritia.Game
{
	[global::ProtoBuf.ProtoContract()]
		public class CharacterTotalInfo
	{

		private CharacterSimpleInfo _simpleInfo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterSimpleInfo simpleInfo
		{
			get { return _simpleInfo; }
			set { _simpleInfo = value; }
		}

		private CharacterInstanceInfo _instanceInfo;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterInstanceInfo instanceInfo
		{
			get { return _instanceInfo; }
			set { _instanceInfo = value; }
		}

		/// <summary>
		/// These getter-only lists are never null, and protobuf-net fills the same instances on
		/// decode. Each entry repeats field 3 or 4, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<EquipedItemInfo> _items = new global::System.Collections.Generic.List<EquipedItemInfo>();
		[global::ProtoBuf.ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<EquipedItemInfo> items
		{
			get { return _items; }
		}

		private readonly global::System.Collections.Generic.List<EquipedSkillInfo> _skills = new global::System.Collections.Generic.List<EquipedSkillInfo>();
		[global::ProtoBuf.ProtoMember(4, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<EquipedSkillInfo> skills
		{
			get { return _skills; }
		}

		private bool _redTeam = false;
		/// <summary>
		/// redTeam is optional with DefaultValue false, so protobuf-net writes it only when true,
		/// and the false initializer makes an absent field read as false. The ready flag below
		/// works the same way, unlike the required redTeam in ChangeTeamReq.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(false)]
		public bool redTeam
		{
			get { return _redTeam; }
			set { _redTeam = value; }
		}

		private bool _ready = false;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(false)]
		public bool ready
		{
			get { return _ready; }
			set { _ready = value; }
		}
	}
}

/*
 * Records one purchase as a protobuf-net message, collected in the infos list of PurchaseSyncReq.
 * The required fields localTime, purchaseType, charNo, classType, level and purchaseId are always
 * written. Two optional nested messages, ResurrectInfo under resurrect and SkillInfo under skill,
 * hold extra details. The class does not tie either of them to purchaseType, so both, one or
 * neither may be set.
 */
using System;
using System.ComponentModel;
using ProtoBuf;


namespace obritia.Shop {
	[ProtoContract()]
	public class PurchaseInfo
	{
		
		private string _localTime;
		[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string localTime
		{
			get { return this._localTime; }
			
			set { this._localTime = value; }
		}
		/// <summary>
		/// e_Resurrect is 0, so a purchaseType that is never set reads as e_Resurrect.
		/// </summary>
		public enum Type
		{
			
			e_Resurrect = 0,
			
			e_Skill = 1
		}
		private PurchaseInfo.Type _purchaseType;
		[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public PurchaseInfo.Type purchaseType
		{
			get { return this._purchaseType; }
			
			set { this._purchaseType = value; }
		}
		
		private uint _charNo;
		[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return this._charNo; }
			
			set { this._charNo = value; }
		}
		
		private uint _classType;
		[ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return this._classType; }
			
			set { this._classType = value; }
		}
		
		private uint _level;
		[ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return this._level; }
			
			set { this._level = value; }
		}
		
		private uint _purchaseId;
		[ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint purchaseId
		{
			get { return this._purchaseId; }
			
			set { this._purchaseId = value; }
		}
		
		/// <summary>
		/// This optional sub-message has DefaultValue(null), so when it is null nothing is written,
		/// and a reader that finds no field 7 leaves it null.
		/// </summary>
		private PurchaseInfo.ResurrectInfo _resurrect = null;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public PurchaseInfo.ResurrectInfo resurrect
		{
			get { return this._resurrect; }
			set { this._resurrect = value; }
		}
		
		/// <summary>
		/// Like resurrect, this sub-message is written as field 8 only when it is not null, and it
		/// stays null when the field is absent.
		/// </summary>
		private PurchaseInfo.SkillInfo _skill = null;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public PurchaseInfo.SkillInfo skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}
		/// <summary>
		/// The nested contract has its own field numbering starting at 1, independent of the
		/// numbers in the outer message.
		/// </summary>
		[ProtoContract()]
		public class ResurrectInfo
		{
			
			private uint _stageNo;
			[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint stageNo
			{
				get { return this._stageNo; }
				
				set { this._stageNo = value; }
			}
			
			private uint _roomType;
			[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint roomType
			{
				get { return this._roomType; }
				
				set { this._roomType = value; }
			}
		}
		[ProtoContract()]
		public class SkillInfo
		{
			
			private uint _skillIndex;
			[ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint skillIndex
			{
				get { return this._skillIndex; }
				
				set { this._skillIndex = value; }
			}
			
			private uint _skillLevel;
			[ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint skillLevel
			{
				get { return this._skillLevel; }
				
				set { this._skillLevel = value; }
			}
			
			/// <summary>
			/// useGem is a required bool, so false is written explicitly rather than omitted.
			/// </summary>
			private bool _useGem;
			[ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool useGem
			{
				get { return this._useGem; }
				
				set { this._useGem = value; }
			}
		}
	}
}

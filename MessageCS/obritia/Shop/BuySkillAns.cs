/*
 * Replies to a skill purchase. The required errorCode gives the outcome, and the optional
 * skillLevel, gem and bp carry amounts; each is omitted when 0 and reads back as 0.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class BuySkillAns
	{
		private Error _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private uint _skillLevel = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skillLevel
		{
			get { return _skillLevel; }
			set { _skillLevel = value; }
		}
		private uint _gem = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint gem
		{
			get { return _gem; }
			set { _gem = value; }
		}
		private uint _bp = (uint)0;
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint bp
		{
			get { return _bp; }
			set { _bp = value; }
		}
		/// <summary>
		/// Two naming sets share numbers: NONE is E_OK (0), NEED_PREV_SKILL is E_PREV_LEVEL (2),
		/// NOT_ENOUGH_GEM is E_NOT_ENOUGH_GEM (3) and NOT_ENOUGH_BP is E_NOT_ENOUGH_BP (4). Only
		/// E_SYSTEM (1) has a single name.
		/// </summary>
		public enum Error
		{
			E_OK = 0,
			E_SYSTEM = 1,
			E_PREV_LEVEL = 2,
			E_NOT_ENOUGH_GEM = 3,
			E_NOT_ENOUGH_BP = 4,
			NONE = 0,
			NEED_PREV_SKILL = 2,
			NOT_ENOUGH_GEM = 3,
			NOT_ENOUGH_BP = 4
		}
		
	}
	
}

/*
 * Declares protobuf-net message contracts: a login request, a statistics record, a chat on/off
 * request and answer, and a purchase transaction with its state enum. Each class keeps private
 * fields behind plain get/set properties, and only the properties carry ProtoMember tags, so the
 * tag numbers are what peers match on the wire. Required members are always written. Optional ones
 * pair a DefaultValue with a field initializer holding the same numeric value.
 */
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Shop
{
	/// <summary>
	/// Tags 1-5 and 7-12 are required, while 6 and 13-17 are optional and may be left out of the
	/// message when they keep their initial values.
	/// </summary>
	[ProtoContract]
	public class ShopLoginReq
	{
		private string _udid;
		private string _charName;
		private uint _charNo;
		private uint _classType;
		private bool _logined;
		private Lang _lang;
		private uint _platform;
		private string _phoneNumber;
		private string _phoneModel;
		private string _appVersion;
		private string _deviceId;
		/// <summary>
		/// Only the optional members have initializers, so an object that never sets them, or is
		/// decoded from a message without those tags, reads as empty string, 0 or false, while
		/// required string fields start as null.
		/// </summary>
		private string _id = "";
		private uint _level = 0;
		private bool _idbased = false;
		private string _accessToken = "";
		private bool _chatOff = false;
		private ulong _key = 0;

		/// <summary>
		/// Tag numbers, not property names, identify fields on the wire, so renumbering or reusing
		/// a tag breaks messages exchanged with existing peers.
		/// </summary>
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}

		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}

		/// <summary>
		/// TwosComplement writes the unsigned value as a plain varint, so a charNo of 300 takes two
		/// payload bytes.
		/// </summary>
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}

		[ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}

		[ProtoMember(5, IsRequired = true, DataFormat = DataFormat.Default)]
		public bool logined
		{
			get { return _logined; }
			set { _logined = value; }
		}

		/// <summary>
		/// Because of DefaultValue(""), protobuf-net skips writing id when it equals the empty
		/// string, and the receiver then keeps its own initializer value.
		/// </summary>
		[ProtoMember(6, IsRequired = false, DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// Lang travels as its numeric value, and its two name sets overlap, so ko and Cn both put
		/// 1 on the wire and the receiver cannot tell which name was meant.
		/// </summary>
		[ProtoMember(7, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public Lang lang
		{
			get { return _lang; }
			set { _lang = value; }
		}

		[ProtoMember(8, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint platform
		{
			get { return _platform; }
			set { _platform = value; }
		}

		[ProtoMember(9, IsRequired = true, DataFormat = DataFormat.Default)]
		public string phoneNumber
		{
			get { return _phoneNumber; }
			set { _phoneNumber = value; }
		}

		[ProtoMember(10, IsRequired = true, DataFormat = DataFormat.Default)]
		public string phoneModel
		{
			get { return _phoneModel; }
			set { _phoneModel = value; }
		}

		[ProtoMember(11, IsRequired = true, DataFormat = DataFormat.Default)]
		public string appVersion
		{
			get { return _appVersion; }
			set { _appVersion = value; }
		}

		[ProtoMember(12, IsRequired = true, DataFormat = DataFormat.Default)]
		public string deviceId
		{
			get { return _deviceId; }
			set { _deviceId = value; }
		}

		/// <summary>
		/// level, idbased, accessToken, chatOff and key follow the same optional pattern: each is
		/// written only when it differs from its initial value, so a level of 0 adds no bytes to
		/// the message.
		/// </summary>
		[ProtoMember(13, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0L)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}

		[ProtoMember(14, IsRequired = false, DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool idbased
		{
			get { return _idbased; }
			set { _idbased = value; }
		}

		[ProtoMember(15, IsRequired = false, DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string accessToken
		{
			get { return _accessToken; }
			set { _accessToken = value; }
		}

		[ProtoMember(16, IsRequired = false, DataFormat = DataFormat.Default)]
		[DefaultValue(false)]
		public bool chatOff
		{
			get { return _chatOff; }
			set { _chatOff = value; }
		}

		[ProtoMember(17, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0f)]
		public ulong key
		{
			get { return _key; }
			set { _key = value; }
		}
	}

	/// <summary>
	/// Thirteen counters, all required uints, so every counter is sent even when it is zero.
	/// </summary>
	[ProtoContract]
	public class Statistics
	{
		private uint _normalStageStartCount;
		private uint _timeAttackStartCount;
		private uint _towerStartCount;
		private uint _deathMatchStartCount;
		private uint _deathMatchWinCount;
		private uint _deathMatchLoseCount;
		private uint _goldUseHealthPotion;
		private uint _goldUseManaPotion;
		private uint _goldUseSkill;
		private uint _goldUseEnchant;
		private uint _goldUseBuyItem;
		private uint _goldUseStone;
		private uint _goldUseComposition;

		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint normalStageStartCount
		{
			get { return _normalStageStartCount; }
			set { _normalStageStartCount = value; }
		}

		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint timeAttackStartCount
		{
			get { return _timeAttackStartCount; }
			set { _timeAttackStartCount = value; }
		}

		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint towerStartCount
		{
			get { return _towerStartCount; }
			set { _towerStartCount = value; }
		}

		[ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint deathMatchStartCount
		{
			get { return _deathMatchStartCount; }
			set { _deathMatchStartCount = value; }
		}

		[ProtoMember(5, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint deathMatchWinCount
		{
			get { return _deathMatchWinCount; }
			set { _deathMatchWinCount = value; }
		}

		[ProtoMember(6, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint deathMatchLoseCount
		{
			get { return _deathMatchLoseCount; }
			set { _deathMatchLoseCount = value; }
		}

		[ProtoMember(7, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint goldUseHealthPotion
		{
			get { return _goldUseHealthPotion; }
			set { _goldUseHealthPotion = value; }
		}

		[ProtoMember(8, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint goldUseManaPotion
		{
			get { return _goldUseManaPotion; }
			set { _goldUseManaPotion = value; }
		}

		[ProtoMember(9, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint goldUseSkill
		{
			get { return _goldUseSkill; }
			set { _goldUseSkill = value; }
		}

		[ProtoMember(10, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint goldUseEnchant
		{
			get { return _goldUseEnchant; }
			set { _goldUseEnchant = value; }
		}

		[ProtoMember(11, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint goldUseBuyItem
		{
			get { return _goldUseBuyItem; }
			set { _goldUseBuyItem = value; }
		}

		[ProtoMember(12, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint goldUseStone
		{
			get { return _goldUseStone; }
			set { _goldUseStone = value; }
		}

		[ProtoMember(13, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public uint goldUseComposition
		{
			get { return _goldUseComposition; }
			set { _goldUseComposition = value; }
		}
	}

	/// <summary>
	/// chatRoomNo is optional and reads as 0 when the sender leaves it out.
	/// </summary>
	[ProtoContract]
	public class SwitchChatAns
	{
		private bool _onOff;
		private uint _chatRoomNo = 0;

		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public bool onOff
		{
			get { return _onOff; }
			set { _onOff = value; }
		}

		[ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0L)]
		public uint chatRoomNo
		{
			get { return _chatRoomNo; }
			set { _chatRoomNo = value; }
		}
	}

	/// <summary>
	/// Carries only the on/off flag, which is required and so is written even when false.
	/// </summary>
	[ProtoContract]
	public class SwitchChatReq
	{
		private bool _onOff;

		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public bool onOff
		{
			get { return _onOff; }
			set { _onOff = value; }
		}
	}

	/// <summary>
	/// A state plus five required strings, so every message carries the whole record, including its
	/// current state.
	/// </summary>
	[ProtoContract]
	public class Transaction
	{
		/// <summary>
		/// Values 0-10 have two names each, so e_VerifyOK and s_verification_done are both 6, and
		/// the wire carries only the number.
		/// </summary>
		public enum State
		{
			e_Begin = 0,
			e_Purchasing = 1,
			e_PurchaseFailed = 2,
			e_PurchaseCanceled = 3,
			e_Verifying = 4,
			e_VerifyFailed = 5,
			e_VerifyOK = 6,
			e_VerifyHack = 7,
			e_Consuming = 8,
			e_ConsumeOK = 9,
			e_ConsumeFailed = 10,
			/// <summary>
			/// e_VerifyRetry (11) has no s_ counterpart, and value 12 below has no e_ counterpart.
			/// </summary>
			e_VerifyRetry = 11,
			s_notyet = 0,
			s_purchasing = 1,
			s_purchase_failed = 2,
			s_purchase_canceled = 3,
			s_verification_sending = 4,
			s_verification_error = 5,
			s_verification_done = 6,
			s_verification_hacked = 7,
			s_consuming = 8,
			s_consume_done = 9,
			s_consume_failed = 10,
			s_verification_done_dummy = 12,		// 검증은 되었으나 받을 것이 없다 (이미 받음)
		}

		/// <summary>
		/// The backing fields start with two underscores so they do not clash with the public
		/// property names, which start with one.
		/// </summary>
		private State __state;
		private string __orderId;
		private string __productId;
		private string __signature;
		private string __developerPayload;
		private string __originalJson;

		/// <summary>
		/// _state is encoded as its enum number, so adding new State members leaves existing
		/// messages intact, but changing an existing number alters how peers decode it.
		/// </summary>
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public State _state
		{
			get { return __state; }
			set { __state = value; }
		}

		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
		public string _orderId
		{
			get { return __orderId; }
			set { __orderId = value; }
		}

		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default)]
		public string _productId
		{
			get { return __productId; }
			set { __productId = value; }
		}

		[ProtoMember(4, IsRequired = true, DataFormat = DataFormat.Default)]
		public string _signature
		{
			get { return __signature; }
			set { __signature = value; }
		}

		[ProtoMember(5, IsRequired = true, DataFormat = DataFormat.Default)]
		public string _developerPayload
		{
			get { return __developerPayload; }
			set { __developerPayload = value; }
		}

		[ProtoMember(6, IsRequired = true, DataFormat = DataFormat.Default)]
		public string _originalJson
		{
			get { return __originalJson; }
			set { __originalJson = value; }
		}
	}
}

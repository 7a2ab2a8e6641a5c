/*
 * Carries booster timers: a repeated list of BoosterInfo at tag 1, a required ver at tag 2, and
 * one optional BoosterInfo at tag 3 that is left off the wire while it is null. BoosterInfo is a
 * nested contract with its own tags 1 to 3, so its numbering does not clash with the outer
 * message's tags.
 */
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContract()]
	public class BoosterData
	{
		private readonly List<BoosterInfo> _expBoosterInfos = new List<BoosterInfo>();
		[global::ProtoBuf.ProtoContract()]
		public class BoosterInfo
		{
			private uint _charNo;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint charNo
			{
				get { return _charNo; }
				set { _charNo = value; }
			}
			/// <summary>
			/// startTick is a long encoded as a plain varint, so a negative tick takes 10 bytes.
			/// </summary>
			private long _startTick;
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long startTick
			{
				get { return _startTick; }
				set { _startTick = value; }
			}
			/// <summary>
			/// FixedSize writes the float as 4 raw bytes, so every value costs the same size,
			/// including 0.
			/// </summary>
			private float _restTimeInSec;
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float restTimeInSec
			{
				get { return _restTimeInSec; }
				set { _restTimeInSec = value; }
			}
		}
		
		[global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<BoosterInfo> expBoosterInfos
		{
			get { return _expBoosterInfos; }
		}
		
		private uint _ver;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ver
		{
			get { return _ver; }
			set { _ver = value; }
		}
		private BoosterInfo _antiAddiction = null;
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public BoosterInfo antiAddiction
		{
			get { return _antiAddiction; }
			set { _antiAddiction = value; }
		}
	}
	
}

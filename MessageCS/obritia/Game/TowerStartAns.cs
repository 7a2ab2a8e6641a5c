/*
 * Answers a tower start request with a required error code and optional keyCount, startLevel and
 * keyNo, each left off the wire when it is 0.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TowerStartAns
  {
    /// <summary>
    /// A fresh instance holds 0, a value that no Error name carries, so the sender sets errorCode
    /// before writing.
    /// </summary>
    private TowerStartAns.Error _errorCode;
    private uint _keyCount = (uint)0;
    private uint _startLevel = (uint)0;
    private uint _keyNo = (uint)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TowerStartAns.Error errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint keyCount
    {
      get { return _keyCount; }
      set { _keyCount = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint startLevel
    {
      get { return _startLevel; }
      set { _startLevel = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint keyNo
    {
      get { return _keyNo; }
      set { _keyNo = value; }
    }

    public enum Error
    {
      /// <summary>
      /// Names pair up by value: E_OK and SUCCESS are 1, and E_NOT_ENOUGH_KEY and KEY_NOT_ENOUGH
      /// are 2, while E_SYSTEM (3), E_NOT_ENOUGH_GEM (4) and REQUEST_DENY (5) stand alone.
      /// </summary>
      E_OK = 1,
      E_NOT_ENOUGH_KEY = 2,
      E_SYSTEM = 3,
      E_NOT_ENOUGH_GEM = 4,
      SUCCESS = 1,
      KEY_NOT_ENOUGH = 2,
      REQUEST_DENY = 5,		// 고를 수 없는 시작 층
    }
  }
}

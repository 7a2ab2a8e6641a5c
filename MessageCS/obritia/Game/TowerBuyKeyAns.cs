/*
 * Answers a key purchase with a required error code and two optional counts, resultGem and
 * keyCount, each dropped from the message when it is zero.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TowerBuyKeyAns
  {
    /// <summary>
    /// A new instance holds 0, a value that none of the Error names carries, so the sender sets
    /// errorCode before writing.
    /// </summary>
    private TowerBuyKeyAns.Error _errorCode;
    private uint _resultGem = (uint)0;
    private uint _keyCount = (uint)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TowerBuyKeyAns.Error errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint resultGem
    {
      get { return _resultGem; }
      set { _resultGem = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint keyCount
    {
      get { return _keyCount; }
      set { _keyCount = value; }
    }

    public enum Error
    {
      /// <summary>
      /// E_OK and SUCCESS are the same number 1, so either name matches a received success, and
      /// ToString on 1 may return either name.
      /// </summary>
      E_OK = 1,
      SUCCESS = 1,
      E_NOT_ENOUGH_GEM = 2,
      E_SYSTEM = 3,
    }
  }
}

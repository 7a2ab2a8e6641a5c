/*
 * Sends a chosen start level together with the same character fields as TowerInfoReq, numbered
 * from tag 2, plus an optional useElevator flag.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TowerStartReq
  {
    /// <summary>
    /// startLevel takes tag 1 here, which pushes charNo to tag 2, whereas charNo is tag 1 in both
    /// TowerInfoReq and TowerResultReq.
    /// </summary>
    private uint _startLevel;
    private uint _charNo;
    private string _charName;
    private uint _classType;
    private obritia.Shop.Lang _langId;
    /// <summary>
    /// False matches the declared default and is not written, so only a true value adds the tag 6
    /// field, at two bytes: key 48 and the value 1.
    /// </summary>
    private bool _useElevator = (bool)false;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint startLevel
    {
      get { return _startLevel; }
      set { _startLevel = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charNo
    {
      get { return _charNo; }
      set { _charNo = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string charName
    {
      get { return _charName; }
      set { _charName = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint classType
    {
      get { return _classType; }
      set { _classType = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public obritia.Shop.Lang langId
    {
      get { return _langId; }
      set { _langId = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool useElevator
    {
      get { return _useElevator; }
      set { _useElevator = value; }
    }
  }
}

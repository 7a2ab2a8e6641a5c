/*
 * Returns a required bonusBp count and an optional eventLevel that is omitted when 0, so a reader
 * cannot tell a 0 eventLevel from an absent one.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TowerResultAns
  {
    private uint _bonusBp;
    private uint _eventLevel = (uint)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint bonusBp
    {
      get { return _bonusBp; }
      set { _bonusBp = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint eventLevel
    {
      get { return _eventLevel; }
      set { _eventLevel = value; }
    }
  }
}

/*
 * Requests a key purchase with a single optional gem amount; a useGem of 0 is not written, and the
 * reader then sees 0.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TowerBuyKeyReq
  {
    private uint _useGem = (uint)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint useGem
    {
      get { return _useGem; }
      set { _useGem = value; }
    }
  }
}

/*
 * Sends a single object id, always written as a varint, so any id below 128 takes one byte after
 * its key.
 */
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TestAllKillReq
  {
    private uint _objectId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }
  }
}

/*
 * Holds integer x and z coordinates with no y, each ZigZag-encoded so that small negatives stay
 * short: -1 maps to 1 and 1 maps to 2, one byte each.
 */
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class Vector
  {
    private int _x;
    private int _z;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int z
    {
      get { return _z; }
      set { _z = value; }
    }
  }
}

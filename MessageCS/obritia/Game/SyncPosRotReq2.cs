/*
 * Holds the same four members as SyncPosRotReq but numbers them in a different order, and marks
 * each one as required so every member is written every time.
 */
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class SyncPosRotReq2
  {
    private float _rot_y;
    private obritia.Game.Vector _pos;
    private uint _objectId;
    private bool _actionEnded;
    /// <summary>
    /// Tag 1 here is a 4-byte float, while tag 1 in SyncPosRotReq is a varint object id, so bytes
    /// written by one class cannot be read as the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float rot_y
    {
      get { return _rot_y; }
      set { _rot_y = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public obritia.Game.Vector pos
    {
      get { return _pos; }
      set { _pos = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool actionEnded
    {
      get { return _actionEnded; }
      set { _actionEnded = value; }
    }
  }
}

/*
 * Carries one object's position on the x/z plane, its y rotation and an action-ended flag as a
 * protobuf-net message. Only objectId is required and always written; the other three members are
 * left off the wire while they hold their defaults.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class SyncPosRotReq
  {
    private uint _objectId;
    /// <summary>
    /// Starts null, and its declared default is null, so a null position adds nothing to the
    /// message and a reader that sees no tag 2 keeps null here rather than a zero vector.
    /// </summary>
    private obritia.Game.Vector _pos = null;
    private float _rot_y = (float)0F;
    private bool _actionEnded = (bool)false;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public obritia.Game.Vector pos
    {
      get { return _pos; }
      set { _pos = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float rot_y
    {
      get { return _rot_y; }
      set { _rot_y = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool actionEnded
    {
      get { return _actionEnded; }
      set { _actionEnded = value; }
    }
  }
}

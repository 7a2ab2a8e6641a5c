/*
 * Requests that one object use another, given by objectId and targetObjectId, with an optional
 * actionIndex.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class UseObjectReq
  {
    private uint _objectId;
    private uint _targetObjectId;
    /// <summary>
    /// Defaults to 0 and is dropped from the message at 0, so the receiver cannot tell an explicit
    /// index 0 from none at all.
    /// </summary>
    private uint _actionIndex = (uint)0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint targetObjectId
    {
      get { return _targetObjectId; }
      set { _targetObjectId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint actionIndex
    {
      get { return _actionIndex; }
      set { _actionIndex = value; }
    }
  }
}

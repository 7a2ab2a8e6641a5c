/*
 * Answers an object use with the acting object id, the target id and an error code that is either
 * E_OK (0) or E_FAIL (1); all three are always written.
 */
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class UseObjectAns
  {
    private uint _objectId;
    private uint _targetObjectId;
    /// <summary>
    /// Because E_OK is 0, a new instance reads as success until errorCode is set to E_FAIL.
    /// </summary>
    private UseObjectAns.Error _errorCode;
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

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public UseObjectAns.Error errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    public enum Error
    {
      E_OK = 0,
      E_FAIL = 1,
    }
  }
}

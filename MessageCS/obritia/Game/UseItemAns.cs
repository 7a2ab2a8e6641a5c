/*
 * Answers an item use with the acting object id, an error code, the item category and type, and
 * restCount; all five are required and written every time.
 */
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class UseItemAns
  {
    private uint _objectId;
    /// <summary>
    /// E_OK is 0, so a fresh instance reads as success until errorCode is set to E_NOT_NOW or
    /// E_INVALID_TARGET.
    /// </summary>
    private UseItemAns.Error _errorCode;
    private uint _itemCategory;
    private uint _itemType;
    /// <summary>
    /// As a uint it ranges from 0 to 4,294,967,295, and any value of 2^28 or more takes five varint
    /// bytes.
    /// </summary>
    private uint _restCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public UseItemAns.Error errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint itemCategory
    {
      get { return _itemCategory; }
      set { _itemCategory = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint itemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint restCount
    {
      get { return _restCount; }
      set { _restCount = value; }
    }

    public enum Error
    {
      E_OK = 0,
      E_NOT_NOW = 1,
      E_INVALID_TARGET = 2,
    }
  }
}

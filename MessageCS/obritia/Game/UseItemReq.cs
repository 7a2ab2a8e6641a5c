/*
 * Requests the use of an item with the acting objectId, a targetObjectId, the item category and
 * type, and a count; each is required and written as a varint.
 */
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class UseItemReq
  {
    private uint _objectId;
    private uint _targetObjectId;
    private uint _itemCategory;
    private uint _itemType;
    private uint _count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }

    /// <summary>
    /// The target has its own id field, separate from objectId at tag 1, and nothing here stops
    /// both from holding the same id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint targetObjectId
    {
      get { return _targetObjectId; }
      set { _targetObjectId = value; }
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

    /// <summary>
    /// Being unsigned, count cannot carry a negative amount; a count of 1 costs two bytes with its
    /// key, and 200 costs three.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint count
    {
      get { return _count; }
      set { _count = value; }
    }
  }
}

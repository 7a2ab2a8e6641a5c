/*
 * Carries a list of bonus items, a tower level and a timeout flag; the level and the flag are
 * required and always written.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TowerEndNoti
  {
    /// <summary>
    /// The list is created once and has no setter, so callers add items to it directly.
    /// protobuf-net appends each decoded item to this same list, so an empty list writes nothing,
    /// and reading into an instance that is already filled adds to what is there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<obritia.Shop.ItemInfo> _bonus = new global::System.Collections.Generic.List<obritia.Shop.ItemInfo>();
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<obritia.Shop.ItemInfo> bonus
    {
      get { return _bonus; }
    }

    private uint _towerLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint towerLevel
    {
      get { return _towerLevel; }
      set { _towerLevel = value; }
    }

    private bool _timeout;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool timeout
    {
      get { return _timeout; }
      set { _timeout = value; }
    }
  }
}

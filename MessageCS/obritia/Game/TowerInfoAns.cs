/*
 * Answers a tower info request with a required error code, a key count and two parallel groups of
 * eight counts: itemType* at tags 3 to 10 and stackCount* at tags 11 to 18. Each optional count is
 * omitted when it is zero, so a reader sees 0 for any count the sender left at zero or never set.
 */
using ProtoBuf;
using System.ComponentModel;

namespace obritia.Game
{
  [global::ProtoBuf.ProtoContract()]
  public class TowerInfoAns
  {
    /// <summary>
    /// Unlike TowerBuyKeyAns, 0 is a named value here (E_SUCCESS), so a fresh instance already
    /// reads as success.
    /// </summary>
    private TowerInfoAns.Error _errorCode;
    /// <summary>
    /// Varint-encoded: a keyCount of 5 takes one byte plus a one-byte key, while 300 takes two
    /// bytes (0xAC 0x02).
    /// </summary>
    private uint _keyCount = (uint)0;
    /// <summary>
    /// The eight itemType fields follow the suffix order 1, 2_10, 11_50, 10Per, 30Per, 50Per,
    /// 70Per, 100Per, and the stackCount fields repeat that same order.
    /// </summary>
    private uint _itemType1 = (uint)0;
    private uint _itemType2_10 = (uint)0;
    private uint _itemType11_50 = (uint)0;
    private uint _itemType10Per = (uint)0;
    private uint _itemType30Per = (uint)0;
    private uint _itemType50Per = (uint)0;
    private uint _itemType70Per = (uint)0;
    private uint _itemType100Per = (uint)0;
    /// <summary>
    /// Each stackCount tag is its matching itemType tag plus 8; for example, itemType30Per is tag 7
    /// and stackCount30Per is tag 15.
    /// </summary>
    private uint _stackCount1 = (uint)0;
    private uint _stackCount2_10 = (uint)0;
    private uint _stackCount11_50 = (uint)0;
    private uint _stackCount10Per = (uint)0;
    private uint _stackCount30Per = (uint)0;
    private uint _stackCount50Per = (uint)0;
    private uint _stackCount70Per = (uint)0;
    private uint _stackCount100Per = (uint)0;
    /// <summary>
    /// Written on every message, even at 0, because it is required; the other seventeen members are
    /// dropped whenever they are 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TowerInfoAns.Error errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint keyCount
    {
      get { return _keyCount; }
      set { _keyCount = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemType1
    {
      get { return _itemType1; }
      set { _itemType1 = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemType2_10
    {
      get { return _itemType2_10; }
      set { _itemType2_10 = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemType11_50
    {
      get { return _itemType11_50; }
      set { _itemType11_50 = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemType10Per
    {
      get { return _itemType10Per; }
      set { _itemType10Per = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemType30Per
    {
      get { return _itemType30Per; }
      set { _itemType30Per = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemType50Per
    {
      get { return _itemType50Per; }
      set { _itemType50Per = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemType70Per
    {
      get { return _itemType70Per; }
      set { _itemType70Per = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint itemType100Per
    {
      get { return _itemType100Per; }
      set { _itemType100Per = value; }
    }

    /// <summary>
    /// Pairs with itemType1 at tag 3. Both are optional and encoded separately, so a received
    /// message does not guarantee that the two halves of a pair are set together.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stackCount1
    {
      get { return _stackCount1; }
      set { _stackCount1 = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stackCount2_10
    {
      get { return _stackCount2_10; }
      set { _stackCount2_10 = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stackCount11_50
    {
      get { return _stackCount11_50; }
      set { _stackCount11_50 = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stackCount10Per
    {
      get { return _stackCount10Per; }
      set { _stackCount10Per = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stackCount30Per
    {
      get { return _stackCount30Per; }
      set { _stackCount30Per = value; }
    }

    /// <summary>
    /// From tag 16 on, the field key no longer fits in one byte. Tag 15 gives key 15*8 = 120, which
    /// is one byte, but tag 16 gives 128, which needs two varint bytes, so the last three counts
    /// each cost one extra byte when written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stackCount50Per
    {
      get { return _stackCount50Per; }
      set { _stackCount50Per = value; }
    }

    [global::ProtoBuf.ProtoMember(17, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stackCount70Per
    {
      get { return _stackCount70Per; }
      set { _stackCount70Per = value; }
    }

    [global::ProtoBuf.ProtoMember(18, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stackCount100Per
    {
      get { return _stackCount100Per; }
      set { _stackCount100Per = value; }
    }

    public enum Error
    {
      /// <summary>
      /// E_SUCCESS and SUCCESS both equal 0, and ToString on 0 may return either name, so compare
      /// values rather than names.
      /// </summary>
      E_SUCCESS = 0,
      SUCCESS = 0,
      E_SYSTEM = 1,
    }
  }
}

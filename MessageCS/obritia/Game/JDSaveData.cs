/*
 * Declares protobuf-net contracts: a save record, JDSaveData_v1, with its nested per-character,
 * per-item, per-skill and per-stage records, plus small request, answer and notification messages.
 * None of the classes has behavior beyond holding values. protobuf-net reads the ProtoMember
 * attributes to write and read them, so the tag numbers and formats fix the wire layout, not
 * declaration order or property names. LoadDataAns embeds a whole JDSaveData_v1 in its data field,
 * and LoadCharDataAns embeds a CharSyncData, so these records are written as sub-messages inside
 * those answers.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;

namespace obritia.Game
{
/// <summary>
/// Every scalar property of this record is marked IsRequired, so protobuf-net writes each one even
/// when it is zero or false. The two lists, chars and purchases, carry no such flag, and an empty
/// list writes nothing.
/// </summary>
[global::ProtoBuf.ProtoContract]
  public class JDSaveData_v1 {
    
      /// <summary>
      /// By default protobuf-net builds instances through this parameterless constructor. The field
      /// initializers, including the list allocations, therefore run before any wire values are
      /// applied.
      /// </summary>
      public JDSaveData_v1() {}
    
    private uint _dummy1 = default(uint);
    private uint _ver = default(uint);
    private uint _dummy2 = default(uint);
    private uint _gold = default(uint);
    private uint _dummy3 = default(uint);
    private uint _gem = default(uint);
    private uint _dummy4 = default(uint);
    private uint _curCharNo = default(uint);
    private uint _curPurchaseId = default(uint);
    private uint _curItemSerial = default(uint);
    private uint _lastRunDay = default(uint);
    private uint _battlePoint = default(uint);
    private bool _recvStarGrade = default(bool);
    /// <summary>
    /// The list is created once and exposed through a get-only property. Deserializing adds decoded
    /// elements into this instance rather than replacing it, so reading into an already filled
    /// object appends to what is there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<JDSaveData_v1.PerCharData> _chars = new global::System.Collections.Generic.List<JDSaveData_v1.PerCharData>();
    private readonly global::System.Collections.Generic.List<global::obritia.Shop.PurchaseInfo> _purchases = new global::System.Collections.Generic.List<global::obritia.Shop.PurchaseInfo>();

    /// <summary>
    /// A tag number is the field's identity in stored and transmitted bytes. Renumbering or reusing
    /// one makes data written earlier land in a different property when read back.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy1{
      get { return _dummy1; }
      set { _dummy1 = value; }
    }

    /// <summary>
    /// TwosComplement writes the uint as a plain varint. For example, ver = 300 goes out as the two
    /// bytes 0xAC 0x02 after the field key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ver{
      get { return _ver; }
      set { _ver = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy2{
      get { return _dummy2; }
      set { _dummy2 = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint gold{
      get { return _gold; }
      set { _gold = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy3{
      get { return _dummy3; }
      set { _dummy3 = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint gem{
      get { return _gem; }
      set { _gem = value; }
    }

    /// <summary>
    /// chars uses tag 7 even though it is declared between gem and dummy4. Each PerCharData is
    /// written as its own length-delimited sub-message under a repeated tag 7, one per element, in
    /// list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<JDSaveData_v1.PerCharData> chars{
      get { return _chars; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy4{
      get { return _dummy4; }
      set { _dummy4 = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curCharNo{
      get { return _curCharNo; }
      set { _curCharNo = value; }
    }

   /// <summary>
   /// Each PurchaseInfo element is written as its own tag-10 sub-message. When the list is empty,
   /// no bytes appear for this field.
   /// </summary>
   [global::ProtoBuf.ProtoMember(10, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<global::obritia.Shop.PurchaseInfo> purchases{
      get { return _purchases; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curPurchaseId{
      get { return _curPurchaseId; }
      set { _curPurchaseId = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curItemSerial{
      get { return _curItemSerial; }
      set { _curItemSerial = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lastRunDay{
      get { return _lastRunDay; }
      set { _lastRunDay = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint battlePoint{
      get { return _battlePoint; }
      set { _battlePoint = value; }
    }

    /// <summary>
    /// A bool with the Default format is a varint of 0 or 1. Because the field is required, false
    /// is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool recvStarGrade{
      get { return _recvStarGrade; }
      set { _recvStarGrade = value; }
    }
  
  /// <summary>
  /// Per-character record stored in chars. Tags 1 to 28 are either required scalars, which are
  /// always written, or lists, which are written only when they hold elements. Tag 29 is the single
  /// optional sub-message.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class PerCharData {
      public PerCharData() {}
    private uint _dummy1 = default(uint);
    private uint _towerLevel = default(uint);
    private uint _dummy2 = default(uint);
    private uint _towerBestScore = default(uint);
    private uint _dummy3 = default(uint);
    private uint _intl = default(uint);
    private uint _dummy4 = default(uint);
    private uint _def = default(uint);
    private uint _dummy5 = default(uint);
    /// <summary>
    /// Unlike the strings in the answer messages, this field starts as null, not empty. Code
    /// reading name from a freshly constructed instance has to allow for null.
    /// </summary>
    private string _name = default(string);
    private uint _dummy6 = default(uint);
    private uint _level = default(uint);
    private uint _dummy7 = default(uint);
    private uint _exp = default(uint);
    private uint _dummy8 = default(uint);
    /// <summary>
    /// As with the lists in the outer record, this collection and the other four below are filled
    /// in place during deserialization, never swapped for a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<JDSaveData_v1.PerItemInfo> _items = new global::System.Collections.Generic.List<JDSaveData_v1.PerItemInfo>();
    private uint _classType = default(uint);
    private uint _slotNo = default(uint);
    private readonly global::System.Collections.Generic.List<JDSaveData_v1.PerSkillInfo> _skills = new global::System.Collections.Generic.List<JDSaveData_v1.PerSkillInfo>();
    private uint _curStageNo = default(uint);
    /// <summary>
    /// Both flags are persisted under tags 21 and 22, so whatever value they hold survives a save
    /// and load round trip.
    /// </summary>
    private bool _dirtyInven = default(bool);
    private bool _dirtySkill = default(bool);
    private uint _charNo = default(uint);
    private readonly global::System.Collections.Generic.List<JDSaveData_v1.PerStageInfo> _stages = new global::System.Collections.Generic.List<JDSaveData_v1.PerStageInfo>();
    /// <summary>
    /// Holds plain uint values, not references to PerItemInfo objects.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _newItemSerials = new global::System.Collections.Generic.List<uint>();
    private uint _invenSize = default(uint);
    private readonly global::System.Collections.Generic.List<uint> _relocDirtySkills = new global::System.Collections.Generic.List<uint>();
    private uint _towerRestTryCount = default(uint);
    /// <summary>
    /// The only field in this record that can be missing on the wire. It stays null unless tag 29
    /// was read.
    /// </summary>
    private global::obritia.Shop.Statistics _statistics = null;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy1{
      get { return _dummy1; }
      set { _dummy1 = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint towerLevel{
      get { return _towerLevel; }
      set { _towerLevel = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy2{
      get { return _dummy2; }
      set { _dummy2 = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint towerBestScore{
      get { return _towerBestScore; }
      set { _towerBestScore = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy3{
      get { return _dummy3; }
      set { _dummy3 = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint intl{
      get { return _intl; }
      set { _intl = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy4{
      get { return _dummy4; }
      set { _dummy4 = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint def{
      get { return _def; }
      set { _def = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy5{
      get { return _dummy5; }
      set { _dummy5 = value; }
    }

    /// <summary>
    /// Required string under tag 10, written with the Default string format: a length prefix
    /// followed by UTF-8 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name{
      get { return _name; }
      set { _name = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy6{
      get { return _dummy6; }
      set { _dummy6 = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level{
      get { return _level; }
      set { _level = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy7{
      get { return _dummy7; }
      set { _dummy7 = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint exp{
      get { return _exp; }
      set { _exp = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy8{
      get { return _dummy8; }
      set { _dummy8 = value; }
    }

    /// <summary>
    /// Items are written as repeated tag-16 sub-messages. Each one follows the PerItemInfo layout
    /// declared further down.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<JDSaveData_v1.PerItemInfo> items{
      get { return _items; }
    }

    [global::ProtoBuf.ProtoMember(17, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint classType{
      get { return _classType; }
      set { _classType = value; }
    }

    [global::ProtoBuf.ProtoMember(18, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint slotNo{
      get { return _slotNo; }
      set { _slotNo = value; }
    }

  /// <summary>
  /// Skills are written under repeated tag 19 using the PerSkillInfo layout.
  /// </summary>
  [global::ProtoBuf.ProtoMember(19, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<JDSaveData_v1.PerSkillInfo> skills{
      get { return _skills; }
    }

    [global::ProtoBuf.ProtoMember(20, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curStageNo{
      get { return _curStageNo; }
      set { _curStageNo = value; }
    }

    [global::ProtoBuf.ProtoMember(21, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool dirtyInven{
      get { return _dirtyInven; }
      set { _dirtyInven = value; }
    }

    [global::ProtoBuf.ProtoMember(22, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool dirtySkill{
      get { return _dirtySkill; }
      set { _dirtySkill = value; }
    }

    [global::ProtoBuf.ProtoMember(23, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charNo{
      get { return _charNo; }
      set { _charNo = value; }
    }

    /// <summary>
    /// Stage records are written under repeated tag 24 using the PerStageInfo layout.
    /// </summary>
    [global::ProtoBuf.ProtoMember(24, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<JDSaveData_v1.PerStageInfo> stages{
      get { return _stages; }
    }

    /// <summary>
    /// No IsPacked is given, so each uint is written as its own tag-25 varint rather than as one
    /// packed block. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> newItemSerials{
      get { return _newItemSerials; }
    }

    [global::ProtoBuf.ProtoMember(26, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint invenSize{
       get { return _invenSize; }
        set { _invenSize = value; }
    }

    /// <summary>
    /// Same unpacked repeated-varint encoding as newItemSerials, under tag 27.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> relocDirtySkills{
      get { return _relocDirtySkills; }
    }

    [global::ProtoBuf.ProtoMember(28, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint towerRestTryCount{
      get { return _towerRestTryCount; }
      set { _towerRestTryCount = value; }
    }

    /// <summary>
    /// The null DefaultValue together with IsRequired = false means the sub-message is written only
    /// when statistics is non-null. Readers must null-check it, because data without tag 29 leaves
    /// it null.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::obritia.Shop.Statistics statistics{
      get { return _statistics; }
      set { _statistics = value;}
    }
  }
  
  /// <summary>
  /// Per-item record held in PerCharData.items. Tags 1 to 11, 13 and 14 are required scalars. Only
  /// options, under tag 12, may be absent.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class PerItemInfo {
      public PerItemInfo() {}
    private uint _dummy1 = default(uint);
    private uint _itemType = default(uint);
    private bool _equiped = default(bool);
    private uint _dummy2 = default(uint);
    private uint _stackCount = default(uint);
    private uint _dummy3 = default(uint);
    private uint _enchantLevel = default(uint);
    private uint _dummy4 = default(uint);
    private uint _minVal = default(uint);
    private uint _dummy5 = default(uint);
    private uint _maxVal = default(uint);
      /// <summary>
      /// Filled in place during deserialization, like the other get-only lists in this file.
      /// </summary>
      private readonly global::System.Collections.Generic.List<ItemOption> _options = new global::System.Collections.Generic.List<ItemOption>();
      /// <summary>
      /// The only 64-bit field in the document. As a TwosComplement varint it takes from 1 up to 10
      /// bytes depending on its magnitude.
      /// </summary>
      private ulong _iid = default(ulong);
      /// <summary>
      /// Has no initializer, but as a uint it still starts at 0, the same as the explicitly
      /// defaulted fields.
      /// </summary>
      private uint _serial;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy1{
      get { return _dummy1; }
      set { _dummy1 = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint itemType{
      get { return _itemType; }
      set { _itemType = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool equiped{
      get { return _equiped; }
      set { _equiped = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy2{
      get { return _dummy2; }
      set { _dummy2 = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint stackCount{
      get { return _stackCount; }
      set { _stackCount = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy3{
      get { return _dummy3; }
      set { _dummy3 = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enchantLevel{
      get { return _enchantLevel; }
      set { _enchantLevel = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy4{
      get { return _dummy4; }
      set { _dummy4 = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint minVal{
      get { return _minVal; }
      set { _minVal = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dummy5{
      get { return _dummy5; }
      set { _dummy5 = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint maxVal{
      get { return _maxVal; }
      set { _maxVal = value; }
    }

    [global::ProtoBuf.ProtoMember(12, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ItemOption> options{
      get { return _options; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong iid{
      get { return _iid; }
      set { _iid = value; }
      }

      /// <summary>
      /// serial is the highest tag here, so it is the last field protobuf-net writes for an item.
      /// </summary>
      [global::ProtoBuf.ProtoMember(14, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint serial
      {
          get { return _serial; }
          set { _serial = value; }
      }
  }
  
  /// <summary>
  /// Per-skill record with three required fields, so every element of PerCharData.skills always
  /// carries all three.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class PerSkillInfo {
      public PerSkillInfo() {}
    private uint _skillIndex = default(uint);
    private uint _skillLevel = default(uint);
    private bool _equiped = default(bool);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skillIndex{
      get { return _skillIndex; }
      set { _skillIndex = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skillLevel{
      get { return _skillLevel; }
      set { _skillLevel = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool equiped{
      get { return _equiped; }
      set { _equiped = value; }
    }
  }

  /// <summary>
  /// Per-stage record holding a stage number and two ranks, all required.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class PerStageInfo {
      public PerStageInfo() {}
    /// <summary>
    /// Rank has only four distinct values, 0 to 3, each reachable through several names. For
    /// example, F, None, E and UNRANKED are all 0, so a stored 0 compares equal to every one of
    /// them. Which name Enum.ToString returns for a shared value is not specified by .NET, so
    /// string forms of a Rank should not be relied on.
    /// </summary>
    public enum Rank {
      
      F = 0,
      
      B = 1,
      
      A = 2,
      
      S = 3,
      None = 0,
      Rank1 = 1,
      Rank2 = 2,
      Rank3 = 3,
      E = 0,
      UNRANKED = 0,
    }
  
    private uint _stageNo = default(uint);
    /// <summary>
    /// Both ranks start at the value 0 shared by F, None, E and UNRANKED.
    /// </summary>
    private JDSaveData_v1.PerStageInfo.Rank _normalRank = default(JDSaveData_v1.PerStageInfo.Rank);
    private JDSaveData_v1.PerStageInfo.Rank _timeAttackRank = default(JDSaveData_v1.PerStageInfo.Rank);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint stageNo{
      get { return _stageNo; }
      set { _stageNo = value; }
    }

    /// <summary>
    /// An enum with the TwosComplement format is written as a varint of its underlying integer. S,
    /// stored as 3, occupies a single byte after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public JDSaveData_v1.PerStageInfo.Rank normalRank{
      get { return _normalRank; }
      set { _normalRank = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public JDSaveData_v1.PerStageInfo.Rank timeAttackRank{
      get { return _timeAttackRank; }
      set { _timeAttackRank = value; }
    }
  }  
}


/// <summary>
/// Only objectId and changed are required. The other five fields are optional with a default of 0,
/// so a zero value is simply not written. A reader gets 0 either way and cannot tell a sent zero
/// from an omitted field.
/// </summary>
[global::ProtoBuf.ProtoContract]
  public class JuggernautChangeNoti {
      public JuggernautChangeNoti() {}
    private uint _objectId = default(uint);
    private bool _changed = default(bool);
    private uint _maxHp = default(uint);
    private uint _attack = default(uint);
    private float _speedFactor = default(float);
    private uint _state = default(uint);
    private uint _curHp = default(uint);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId{
      get { return _objectId; }
      set { _objectId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool changed{
      get { return _changed; }
      set { _changed = value; }
    }

    [global::System.ComponentModel.DefaultValue((uint) 0)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint maxHp{
      get { return _maxHp; }
      set { _maxHp = value;}
    }

    [global::System.ComponentModel.DefaultValue((uint) 0)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint attack{
      get { return _attack; }
      set { _attack = value;}
    }

    /// <summary>
    /// FixedSize writes the float as a 4-byte IEEE-754 value rather than as a varint. A speedFactor
    /// of 0 is omitted like the other defaults.
    /// </summary>
    [global::System.ComponentModel.DefaultValue((float) 0)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float speedFactor{
      get { return _speedFactor; }
      set { _speedFactor = value;}
    }

    [global::System.ComponentModel.DefaultValue((uint) 0)]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state{
      get { return _state; }
      set { _state = value;}
    }

    [global::System.ComponentModel.DefaultValue((uint) 0)]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curHp{
      get { return _curHp; }
      set { _curHp = value;}
    }
  }

  /// <summary>
  /// Single required field, so every encoded instance carries a usn, even when it is 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class KeepAliveReq {
      public KeepAliveReq() {}
    private uint _usn = default(uint);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint usn{
      get { return _usn; }
      set { _usn = value; }
    }
  }

  /// <summary>
  /// All three fields are required and always written, including zeros.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class LeaveRoomNoti {
      public LeaveRoomNoti() {}
    private uint _usn = default(uint);
    private uint _objectId = default(uint);
    private uint _hostObjectId = default(uint);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint usn{
      get { return _usn; }
      set { _usn = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId{
      get { return _objectId; }
      set { _objectId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hostObjectId{
      get { return _hostObjectId; }
      set { _hostObjectId = value; }
    }
  }

  /// <summary>
  /// Carries only the object id, under tag 1.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class LeaveRoomReq {
      public LeaveRoomReq() {}
    private uint _objectId = default(uint);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId{
      get { return _objectId; }
      set { _objectId = value; }
    }
  }

  /// <summary>
  /// Both fields are required: the object under tag 1 and the level under tag 2.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class LevelUpReq {
      public LevelUpReq() {}
    private uint _objectId = default(uint);
    private uint _level = default(uint);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId{
      get { return _objectId; }
      set { _objectId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level{
      get { return _level; }
      set { _level = value; }
    }
  }

  /// <summary>
  /// Only errorCode is required. The remaining seven fields are optional and omitted when equal to
  /// their defaults: empty string, 0 or null.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class LoadCharDataAns {
      public LoadCharDataAns() {}
    
    /// <summary>
    /// Several names share each value. Value 0 is E_OK, Success or None; 1 is E_NO_DATA, NeedCreate
    /// or SaveDataNotExists; 2 is E_SYSTEM, DBError or LoadCharData; 3 is only LoadCharDataAdd; 4
    /// to 6 each have four names. Testing errorCode == LoadCharData is therefore the same test as
    /// errorCode == E_SYSTEM.
    /// </summary>
    public enum Error {
      
      E_OK = 0,
      
      E_NO_DATA = 1,
      
      E_SYSTEM = 2,
      
      E_VERSION = 4,
      
      E_CORRUPTED = 5,
      
      E_NO_TODAY = 6,
      Success = 0,
      NeedCreate = 1,
      DBError = 2,
      SaveError1 = 4,
      SaveError2 = 5,
      SaveError3 = 6,
      None = 0,
      SaveDataNotExists = 1,
      LoadCharData = 2,
      LoadCharDataAdd = 3,
      SaveDataVersionMismatched = 4,
      E_WRONG_VERSION = 4,
      DecodeFail = 5,
      E_CORRUPTED_DATA = 5,
      SaveDataTimeStampNotToday = 6,
      E_ALREADY_SAME_DAY_DATA = 6,
    }
  
    /// <summary>
    /// Starts at 0, that is E_OK, Success or None. Because it is required, it is written even then.
    /// </summary>
    private LoadCharDataAns.Error _errorCode = default(LoadCharDataAns.Error);
    /// <summary>
    /// Each string initializer matches its DefaultValue(""). An empty value is therefore omitted on
    /// write, and an absent field reads back as "", not null. Changing one without the other would
    /// make omitted values read back differently.
    /// </summary>
    private string _id = "";
    private string _ver = "";
    private uint _dataVer = (uint) 0;
    private string _date = "";
    /// <summary>
    /// Stays null unless tag 6 was present, so callers must check it before use.
    /// </summary>
    private CharSyncData _charData = null;
    /// <summary>
    /// These two counters default to 0 and are written only when non-zero.
    /// </summary>
    private uint _totalCharCount = (uint) 0;
    private uint _curCharIndex = (uint) 0;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public LoadCharDataAns.Error errorCode{
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id{
      get { return _id; }
      set { _id = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ver{
      get { return _ver; }
      set { _ver = value; }
    }

    [global::System.ComponentModel.DefaultValue((uint) 0)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataVer{
      get { return _dataVer; }
      set { _dataVer = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string date{
      get { return _date; }
      set { _date = value; }
    }

    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CharSyncData charData{
      get { return _charData; }
      set { _charData = value; }
      }

      [global::System.ComponentModel.DefaultValue((uint)0)]
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint totalCharCount
      {
          get { return _totalCharCount; }
          set { _totalCharCount = value; }
      }

      [global::System.ComponentModel.DefaultValue((uint)0)]
      [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint curCharIndex
      {
          get { return _curCharIndex; }
          set { _curCharIndex = value; }
      }
  }

  /// <summary>
  /// Declaration order differs from tag order: ver is tag 2 and charNo is tag 3. Only the tags
  /// decide the wire layout.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class LoadCharDataReq {
      public LoadCharDataReq() {}
    private uint _dataVer = default(uint);
    private uint _charNo = default(uint);
    /// <summary>
    /// Initialized to "", matching the optional field's DefaultValue, so an omitted ver reads back
    /// as an empty string.
    /// </summary>
    private string _ver = "";

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataVer{
      get { return _dataVer; }
      set { _dataVer = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ver{
      get { return _ver; }
      set { _ver = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charNo{
      get { return _charNo; }
      set { _charNo = value; }
    }
  }
  
  /// <summary>
  /// Answer that embeds a whole JDSaveData_v1. Only errorCode is required; the other fields are
  /// omitted when empty or null.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class LoadDataAns {
    
      public LoadDataAns() {}
    /// <summary>
    /// Seven distinct values with no aliases. Value 3 here is E_NOT_REGISTER, while in
    /// LoadCharDataAns.Error it is LoadCharDataAdd. Casting one enum to the other by value
    /// therefore maps 3 to an unrelated name.
    /// </summary>
    public enum Error {
      
      E_OK = 0,
      
      E_NO_DATA = 1,
      
      E_SYSTEM = 2,
      
      E_NOT_REGISTER = 3,
      
      E_VERSION = 4,
      
      E_CORRUPTED = 5,
      
      E_NO_TODAY = 6,
    }
  
    private LoadDataAns.Error _errorCode = default(LoadDataAns.Error);
    private string _id = "";
    private string _ver = "";
    /// <summary>
    /// Null unless tag 4 was read. When present, it is decoded with the full JDSaveData_v1 layout,
    /// including all nested per-character lists.
    /// </summary>
    private JDSaveData_v1 _data = null;
    private string _date = "";

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public LoadDataAns.Error errorCode{
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id{
      get { return _id; }
      set { _id = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ver{
      get { return _ver; }
      set { _ver = value; }
    }

    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public JDSaveData_v1 data{
      get { return _data; }
      set { _data = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string date{
      get { return _date; }
      set { _date = value; }
    }
  }

  /// <summary>
  /// Single required string field under tag 1.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class LoadDataCompleteReq {
      public LoadDataCompleteReq() {}
    /// <summary>
    /// Has no initializer, so it is null until set.
    /// </summary>
    private string _localDateTime;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string localDateTime
    {
          get { return _localDateTime; }
          set { _localDateTime = value; }
      }
  }

/// <summary>
/// ver is required under tag 1. The other two strings are optional and omitted when empty.
/// </summary>
[global::ProtoBuf.ProtoContract]
  public class LoadDataReq {
      public LoadDataReq() {}
    /// <summary>
    /// Has no initializer, unlike the two optional strings below, so it starts as null rather than
    /// "".
    /// </summary>
    private string _ver;
    /// <summary>
    /// Initialized to "" to match DefaultValue(""), so an omitted value reads back as empty rather
    /// than null.
    /// </summary>
    private string _pub_id = "";
    private string _pub_pass = "";

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ver{
      get { return _ver; }
      set { _ver = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string pub_id{
      get { return _pub_id; }
      set { _pub_id = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string pub_pass{
      get { return _pub_pass; }
      set { _pub_pass = value; }
    }
  }

}

/*
 * Defines protobuf-net message contracts for death-match state, kill events, kill scoring, player
 * records, room entry results and notices, item drops and object removal. Each class only holds
 * data: properties get and set backing fields, and the number in each ProtoMemberAttribute is the
 * wire tag that identifies the value. Both ends must keep those tags stable, while property names
 * and declaration order do not matter on the wire. Nested types such as PerUserInfo are reused by
 * several messages, so changing them changes every message that embeds them. Optional members pair
 * a field initializer with a matching DefaultValue, so the serializer can omit a default value and
 * the receiver still ends up with the same value.
 */
namespace obritia.Game {

  /// <summary>
  /// Groups match-wide state: a float time, two PerTeamInfo blocks that each hold a team point and
  /// a list of PerUserInfo rows, a goal point, an end flag and an optional JuggernautChangeNoti.
  /// </summary>
  [ProtoBuf.ProtoContractAttribute()]
  public class DeathMatchInfoNoti {
    private float _restTime;
    private global::obritia.Game.DeathMatchInfoNoti.PerTeamInfo _redTeam;
    private global::obritia.Game.DeathMatchInfoNoti.PerTeamInfo _blueTeam;
    private uint _goalPoint;
    private bool _end;
    /// <summary>
    /// Starts null, matching DefaultValue(null) on tag 6, so while unset the sub-message is left
    /// off the wire and deserializes back to null.
    /// </summary>
    private obritia.Game.JuggernautChangeNoti _juggernautInfo = null;

    /// <summary>
    /// Nine required uint fields, all written as varints. The same type also serves as the
    /// attacker, victim and assister rows of DeathMatchKillNoti, so adding or renumbering a tag
    /// here changes both messages.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class PerUserInfo {
      private uint _killCount;
      private uint _deathCount;
      private uint _assistCount;
      private uint _revengeCount;
      private uint _maxStreakCount;
      private uint _curStreakCount;
      private uint _lastKillMeObjectId;
      private uint _point;
      private uint _objectId;

      /// <summary>
      /// IsRequired = true writes the value even when it is 0. TwosComplement writes the uint as a
      /// base-128 varint, so a count of 3 takes one byte while 300 takes two.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint killCount {
        get { return _killCount; }
        set { _killCount = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint deathCount {
        get { return _deathCount; }
        set { _deathCount = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint assistCount {
        get { return _assistCount; }
        set { _assistCount = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint revengeCount {
        get { return _revengeCount; }
        set { _revengeCount = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint maxStreakCount {
        get { return _maxStreakCount; }
        set { _maxStreakCount = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint curStreakCount {
        get { return _curStreakCount; }
        set { _curStreakCount = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint lastKillMeObjectId {
        get { return _lastKillMeObjectId; }
        set { _lastKillMeObjectId = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint point {
        get { return _point; }
        set { _point = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint objectId {
        get { return _objectId; }
        set { _objectId = value; }
      }
    }

    [global::ProtoBuf.ProtoContractAttribute()]
    public class PerTeamInfo {
      private uint _point;
      /// <summary>
      /// Readonly and created at construction, so the list is never null. The property has only a
      /// getter, so the deserializer adds items to this existing instance instead of replacing it.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::obritia.Game.DeathMatchInfoNoti.PerUserInfo> _userInfos = new global::System.Collections.Generic.List<global::obritia.Game.DeathMatchInfoNoti.PerUserInfo>();

      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint point {
        get { return _point; }
        set { _point = value; }
      }

      /// <summary>
      /// Tag 2 is repeated: each PerUserInfo is written as its own tag-2 entry. An empty list
      /// writes nothing, and the receiver then sees an empty list rather than null.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(2)]
      public global::System.Collections.Generic.List<global::obritia.Game.DeathMatchInfoNoti.PerUserInfo> userInfos {
        get { return _userInfos; }
      }
    }

    /// <summary>
    /// FixedSize stores the float in four bytes whatever its value. Because the field is required,
    /// a time of 0 is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float restTime {
      get { return _restTime; }
      set { _restTime = value; }
    }

    /// <summary>
    /// redTeam and blueTeam start null until a setter or the deserializer assigns them, so code
    /// reading a freshly built instance must allow for null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::obritia.Game.DeathMatchInfoNoti.PerTeamInfo redTeam {
      get { return _redTeam; }
      set { _redTeam = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::obritia.Game.DeathMatchInfoNoti.PerTeamInfo blueTeam {
      get { return _blueTeam; }
      set { _blueTeam = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goalPoint {
      get { return _goalPoint; }
      set { _goalPoint = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool end {
      get { return _end; }
      set { _end = value; }
    }

    /// <summary>
    /// Optional tag 6 is skipped entirely while the value is null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public obritia.Game.JuggernautChangeNoti juggernautInfo {
      get { return _juggernautInfo; }
      set { _juggernautInfo = value; }
    }
  }

  /// <summary>
  /// Five required values describing a character. langId uses an enum from obritia.Shop, and
  /// charName is the only string.
  /// </summary>
  [ProtoBuf.ProtoContractAttribute()]
  public class DeathMatchInfoReq {
    private uint _charNo;
    private string _charName;
    private uint _classType;
    private obritia.Shop.Lang _langId;
    private uint _level;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charNo {
      get { return _charNo; }
      set { _charNo = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string charName {
      get { return _charName; }
      set { _charName = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint classType {
      get { return _classType; }
      set { _classType = value; }
    }

    /// <summary>
    /// The enum travels as its underlying integer in varint form, so renumbering the members of
    /// Lang changes what the other side decodes.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public obritia.Shop.Lang langId {
      get { return _langId; }
      set { _langId = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level {
      get { return _level; }
      set { _level = value; }
    }
  }

  /// <summary>
  /// Describes one kill. The two team totals are plain uints here rather than PerTeamInfo blocks.
  /// Attacker and victim are single PerUserInfo rows, assisters is a list, and tags 8 to 10 are
  /// optional extras.
  /// </summary>
  [ProtoBuf.ProtoContractAttribute()]
  public class DeathMatchKillNoti {
    private float _restTime;
    private uint _redTeamPoint;
    private uint _blueTeamPoint;
    private bool _redTeamAttack;
    private global::obritia.Game.DeathMatchInfoNoti.PerUserInfo _attacker;
    private global::obritia.Game.DeathMatchInfoNoti.PerUserInfo _victim;
    /// <summary>
    /// Same getter-only, never-null pattern as PerTeamInfo.userInfos. With zero assisters, no tag 7
    /// is written.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::obritia.Game.DeathMatchInfoNoti.PerUserInfo> _assisters = new global::System.Collections.Generic.List<global::obritia.Game.DeathMatchInfoNoti.PerUserInfo>();
    /// <summary>
    /// false matches DefaultValue(false) on tag 8, so false is omitted and a missing tag 8 reads
    /// back as false. Only true costs bytes on the wire.
    /// </summary>
    private bool _ringOut = false;
    private obritia.Game.JuggernautChangeNoti _juggernaut = null;
    /// <summary>
    /// Null until set. While null, tag 10 is not written and the receiver keeps null.
    /// </summary>
    private obritia.Game.DeathMatchKillPointTable _pointTable = null;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float restTime {
      get { return _restTime; }
      set { _restTime = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint redTeamPoint {
      get { return _redTeamPoint; }
      set { _redTeamPoint = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint blueTeamPoint {
      get { return _blueTeamPoint; }
      set { _blueTeamPoint = value; }
    }

    /// <summary>
    /// A required bool, written as a one-byte varint 0 or 1, so false is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool redTeamAttack {
      get { return _redTeamAttack; }
      set { _redTeamAttack = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::obritia.Game.DeathMatchInfoNoti.PerUserInfo attacker {
      get { return _attacker; }
      set { _attacker = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::obritia.Game.DeathMatchInfoNoti.PerUserInfo victim {
      get { return _victim; }
      set { _victim = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(7, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::obritia.Game.DeathMatchInfoNoti.PerUserInfo> assisters {
      get { return _assisters; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool ringOut {
      get { return _ringOut; }
      set { _ringOut = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public obritia.Game.JuggernautChangeNoti juggernaut {
      get { return _juggernaut; }
      set { _juggernaut = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::obritia.Game.DeathMatchKillPointTable pointTable {
      get { return _pointTable; }
      set { _pointTable = value; }
    }
  }

  /// <summary>
  /// Seven optional uint point values. Each initializer of 0 matches DefaultValue(default(uint)),
  /// so zero entries are skipped. Example: with pointKill = 10 and the rest 0, only tag 1 is
  /// written, and the receiver reads 10 for pointKill and 0 for the other six.
  /// </summary>
  [ProtoBuf.ProtoContractAttribute()]
  public class DeathMatchKillPointTable {
    private uint _pointKill = 0;
    private uint _pointAssist = 0;
    private uint _pointRevenge = 0;
    private uint _pointStreaks = 0;
    private uint _pointRingOut = 0;
    private uint _pointJuggernautKill = 0;
    private uint _pointJuggernautKillBonus = 0;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pointKill {
      get { return _pointKill; }
      set { _pointKill = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pointAssist {
      get { return _pointAssist; }
      set { _pointAssist = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pointRevenge {
      get { return _pointRevenge; }
      set { _pointRevenge = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pointStreaks {
      get { return _pointStreaks; }
      set { _pointStreaks = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pointRingOut {
      get { return _pointRingOut; }
      set { _pointRingOut = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pointJuggernautKill {
      get { return _pointJuggernautKill; }
      set { _pointJuggernautKill = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pointJuggernautKillBonus {
      get { return _pointJuggernautKillBonus; }
      set { _pointJuggernautKillBonus = value; }
    }
  }

  /// <summary>
  /// Three required uints plus an optional room category.
  /// </summary>
  [ProtoBuf.ProtoContractAttribute()]
  public class DeathMatchRecord {
    private uint _objectId;
    private uint _kill;
    private uint _death;
    /// <summary>
    /// The initializer and the DefaultValue on tag 4 are both RMC_Novice. If they diverged, a
    /// sender holding the DefaultValue would omit the field and the receiver would keep its own
    /// different initializer, so the two must change together.
    /// </summary>
    private obritia.Game.RoomMatchingCategory _roomCat = RoomMatchingCategory.RMC_Novice;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId {
      get { return _objectId; }
      set { _objectId = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint kill {
      get { return _kill; }
      set { _kill = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint death {
      get { return _death; }
      set { _death = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::obritia.Game.RoomMatchingCategory.RMC_Novice)]
    public global::obritia.Game.RoomMatchingCategory roomCat {
      get { return _roomCat; }
      set { _roomCat = value; }
    }
  }

  /// <summary>
  /// Carries one required object id.
  /// </summary>
  [ProtoBuf.ProtoContractAttribute()]
  public class DestroyObjectNoti {
    private uint _objectId;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint objectId {
      get { return _objectId; }
      set { _objectId = value; }
    }
  }

  /// <summary>
  /// Holds a list of dropped entries. Each entry has an object id, a Vector position, an item id,
  /// an ItemInstance and a publicItem flag, all of them required.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class DropItemNoti {
    /// <summary>
    /// Never null; filled in place by the deserializer through the getter-only items property.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::obritia.Game.DropItemNoti.DropItemInfo> _items = new global::System.Collections.Generic.List<global::obritia.Game.DropItemNoti.DropItemInfo>();

    [global::ProtoBuf.ProtoContractAttribute()]
    public class DropItemInfo {
      private uint _objectId;
      /// <summary>
      /// pos and info are references that start null until assigned.
      /// </summary>
      private global::obritia.Game.Vector _pos;
      private uint _itemId;
      private global::obritia.Game.ItemInstance _info;
      private bool _publicItem;

      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint objectId {
        get { return _objectId; }
        set { _objectId = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::obritia.Game.Vector pos {
        get { return _pos; }
        set { _pos = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint itemId {
        get { return _itemId; }
        set { _itemId = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::obritia.Game.ItemInstance info {
        get { return _info; }
        set { _info = value; }
      }

      [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool publicItem {
        get { return _publicItem; }
        set { _publicItem = value; }
      }
    }

    [global::ProtoBuf.ProtoMemberAttribute(1, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::obritia.Game.DropItemNoti.DropItemInfo> items {
      get { return _items; }
    }
  }

  /// <summary>
  /// Reports the result of entering a room. Only errorCode, roomNo and fastEnter are required; the
  /// other members are optional scalars or repeated lists.
  /// </summary>
  [ProtoBuf.ProtoContractAttribute()]
  public class EnterRoomAns {
    private global::obritia.Game.EnterRoomAns.Error _errorCode;
    private uint _roomNo;
    private bool _fastEnter;
    private readonly global::System.Collections.Generic.List<global::obritia.Game.CharacterTotalInfo> _players = new global::System.Collections.Generic.List<global::obritia.Game.CharacterTotalInfo>();
    /// <summary>
    /// uint.MinValue is 0, the same as default(uint) in the DefaultValue on tag 4, so a host id of
    /// 0 is omitted and read back as 0. The same pairing holds for udpPort, timeLimitMin,
    /// targetScore, mapLevelIndex, hackItemType and hackSkillType.
    /// </summary>
    private uint _hostObjectId = uint.MinValue;
    private uint _udpPort = uint.MinValue;
    /// <summary>
    /// RS_Wait and Normal mirror the DefaultValue attributes on tags 6 and 7, so those defaults are
    /// omitted and rebuilt on receipt.
    /// </summary>
    private obritia.Game.RoomState _roomState = RoomState.RS_Wait;
    private obritia.Game.RoomType _type = RoomType.Normal;
    private readonly global::System.Collections.Generic.List<global::obritia.Game.DeathMatchRecord> _deathMatchRecs = new global::System.Collections.Generic.List<global::obritia.Game.DeathMatchRecord>();
    private readonly global::System.Collections.Generic.List<global::obritia.Game.BossRaidRecord> _bossRaidRecs = new global::System.Collections.Generic.List<global::obritia.Game.BossRaidRecord>();
    private bool _friendlyMatch = false;
    private uint _timeLimitMin = uint.MinValue;
    private uint _targetScore = uint.MinValue;
    private uint _mapLevelIndex = uint.MinValue;
    private uint _hackItemType = uint.MinValue;
    private uint _hackSkillType = uint.MinValue;
    private obritia.Game.RoomMatchingCategory _roomCat = RoomMatchingCategory.RMC_Novice;

    /// <summary>
    /// Codes travel as integers on tag 1. Values 0 to 8 are fixed numbers, so adding a member must
    /// not shift the existing ones.
    /// </summary>
    public enum Error {

      E_OK = 0,

      E_CANNOT_FIND_ROOM = 1,

      E_CANNOT_ENTER_ROOM = 2,

      E_CANNOT_FIND_CHAR = 3,

      E_BOSS_RAID_NEED_KEY = 4,

      E_BOSS_RAID_CLOSED = 5,

      E_VER = 6,

      E_HACK_ITEM = 7,

      E_HACK_SKILL = 8,

      // RoomListMenuController 의 이름들
      ERR_CanNotFindRoom = E_CANNOT_FIND_ROOM,
      /// <summary>
      /// These members reuse the numbers of E_ members, so for example ERR_ClientVersionLow and
      /// E_VER are both 6 and compare equal. ToString on such a value may return either name, so
      /// compare values, not strings.
      /// </summary>
      ERR_ClientVersionLow = E_VER,
      ERR_HackItemDetected = E_HACK_ITEM,
      ERR_HackSkillDetected = E_HACK_SKILL,
    }

    /// <summary>
    /// Required, so even E_OK is written as varint 0.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::obritia.Game.EnterRoomAns.Error errorCode {
      get { return _errorCode; }
      set { _errorCode = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roomNo {
      get { return _roomNo; }
      set { _roomNo = value; }
    }

    /// <summary>
    /// Repeated tag 3. An empty list writes nothing and reads back as an empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::obritia.Game.CharacterTotalInfo> players {
      get { return _players; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hostObjectId {
      get { return _hostObjectId; }
      set { _hostObjectId = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint udpPort {
      get { return _udpPort; }
      set { _udpPort = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::obritia.Game.RoomState.RS_Wait)]
    public obritia.Game.RoomState roomState {
      get { return _roomState; }
      set { _roomState = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::obritia.Game.RoomType.Normal)]
    public obritia.Game.RoomType type {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Declared after tag 7 in the source, but only tag numbers decide the wire layout. Being
    /// required, false is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool fastEnter {
      get { return _fastEnter; }
      set { _fastEnter = value; }
    }

    /// <summary>
    /// Repeated tags 9 and 10 work like players: each record is its own entry, and empty lists
    /// write nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(9, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::obritia.Game.DeathMatchRecord> deathMatchRecs {
      get { return _deathMatchRecs; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(10, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::obritia.Game.BossRaidRecord> bossRaidRecs {
      get { return _bossRaidRecs; }
    }

    /// <summary>
    /// The initializer false equals default(bool), so false is omitted and a missing tag 13 reads
    /// back as false.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool friendlyMatch {
      get { return _friendlyMatch; }
      set { _friendlyMatch = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint timeLimitMin {
      get { return _timeLimitMin; }
      set { _timeLimitMin = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint targetScore {
      get { return _targetScore; }
      set { _targetScore = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint mapLevelIndex {
      get { return _mapLevelIndex; }
      set { _mapLevelIndex = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hackItemType {
      get { return _hackItemType; }
      set { _hackItemType = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hackSkillType {
      get { return _hackSkillType; }
      set { _hackSkillType = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(global::obritia.Game.RoomMatchingCategory.RMC_Novice)]
    public obritia.Game.RoomMatchingCategory roomCat {
      get { return _roomCat; }
      set { _roomCat = value; }
    }
  }

  /// <summary>
  /// Announces one player's entry. usn and player are required; the two record fields on tags 10
  /// and 11 are optional.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class EnterRoomNoti {
    private uint _usn;
    private global::obritia.Game.CharacterTotalInfo _player;
    /// <summary>
    /// Both records start null, matching DefaultValue(null), so a notice that sets only one of them
    /// writes only that tag.
    /// </summary>
    private global::obritia.Game.DeathMatchRecord _deathMatchRec = null;
    private global::obritia.Game.BossRaidRecord _bossRaidRec = null;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint usn {
      get { return _usn; }
      set { _usn = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::obritia.Game.CharacterTotalInfo player {
      get { return _player; }
      set { _player = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::obritia.Game.DeathMatchRecord deathMatchRec {
      get { return _deathMatchRec; }
      set { _deathMatchRec = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::obritia.Game.BossRaidRecord bossRaidRec {
      get { return _bossRaidRec; }
      set { _bossRaidRec = value; }
    }
  }

}

/*
 * Serializes a set of game, shop and login messages to and from the protobuf wire format with
 * protobuf-net, using one Write and one Read overload per message type inside the partial
 * TypeModel. Write emits fields in ascending field-number order with explicit wire types, maps
 * each enum member to a fixed integer, and throws for any enum value it has no mapping for. Some
 * fields are left out when they hold null, empty or zero. Read loops over field headers until the
 * reader reports none, creates the target on demand and registers it with NoteObject before
 * setting members, skips field numbers it does not know, and returns a new empty instance when the
 * input has no fields. Each Write and Read pair must use the same field numbers, wire types and
 * enum tables, or a round trip breaks.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class MessageSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes RankRewardReq as five fields; field 5 is an enum that is translated through its own
    /// table rather than written as its CLR value.
    /// </summary>
    private static void Write(obritia.Game.RankRewardReq obj, ProtoBuf.ProtoWriter writer){
        // Rejects any instance whose runtime type is a subclass, so a derived object can never be
        // written as if it were the base type with only the base fields.
        if(obj.GetType() != typeof(obritia.Game.RankRewardReq)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.RankRewardReq), obj.GetType());uint number;
        // rankTable, charNo and classType are written even when zero, so a zero still costs a
        // header byte plus a one-byte varint.
        number = obj.rankTable;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteUInt32(number, writer);
        number = obj.charNo;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteUInt32(number, writer);
        string text;
        text = obj.charName;
        // Only a null charName is omitted; an empty string is still written as field 3 with length
        // 0, which is not how BanNoti.msg is handled.
        if(text != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(text, writer);
        }
        number = obj.classType;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteUInt32(number, writer);
        obritia.Shop.Lang lang;
        lang = obj.langId;
        // The header goes out before the switch, so an unmapped langId throws after field 5's
        // header is already in the output.
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
        // The wire numbers are fixed here and do not depend on the CLR values: Kr is 0 through Jp
        // is 5, so Thai writes 4. A new Lang member needs a case here and a matching case in Read
        // with the same number.
        switch(lang)
        {
            case obritia.Shop.Lang.Kr:
            ProtoWriter.WriteInt32(0, writer);
            break;
            case obritia.Shop.Lang.Cn:
            ProtoWriter.WriteInt32(1, writer);
            break;
            case obritia.Shop.Lang.En:
            ProtoWriter.WriteInt32(2, writer);
            break;
            case obritia.Shop.Lang.Tr:
            ProtoWriter.WriteInt32(3, writer);
            break;
            case obritia.Shop.Lang.Thai:
            ProtoWriter.WriteInt32(4, writer);
            break;
            case obritia.Shop.Lang.Jp:
            ProtoWriter.WriteInt32(5, writer);
            break;
            default:
            ProtoWriter.ThrowEnumException(writer, lang);
            break;
        }
    }
    /// <summary>
    /// When a non-null obj is passed in, fields are merged into it; otherwise a new instance is
    /// built. If a field number repeats, the later value overwrites the earlier one.
    /// </summary>
    private static obritia.Game.RankRewardReq Read(obritia.Game.RankRewardReq obj, ProtoBuf.ProtoReader reader){
        int field;
        // ReadFieldHeader returns 0 at the end of the message, and that ends the loop.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                // The instance is created only when the first field arrives and is handed to
                // NoteObject at once, so the reader can track it before any member is assigned.
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardReq(), reader);}obj.rankTable = reader.ReadUInt32();
                break;
                case 2:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardReq(), reader);}obj.charNo = reader.ReadUInt32();
                break;
                case 3:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardReq(), reader);}obritia.Game.RankRewardReq nameTarget = obj;string text;
                text = reader.ReadString();
                // A null result leaves any existing charName on a supplied obj as it was, rather
                // than clearing it.
                if(text != null)
                {
                    nameTarget.charName = text;
                }
                break;
                case 4:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardReq(), reader);}obj.classType = reader.ReadUInt32();
                break;
                case 5:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardReq(), reader);}obritia.Game.RankRewardReq langTarget = obj;obritia.Shop.Lang lang;
                // Wire value 2 becomes En; any value outside 0..5, such as 6 or -1, goes to the
                // default branch and throws.
                int wireValue = reader.ReadInt32();
                switch(wireValue)
                {
                    case 0: lang = obritia.Shop.Lang.Kr; break;
                    case 1: lang = obritia.Shop.Lang.Cn; break;
                    case 2: lang = obritia.Shop.Lang.En; break;
                    case 3: lang = obritia.Shop.Lang.Tr; break;
                    case 4: lang = obritia.Shop.Lang.Thai; break;
                    case 5: lang = obritia.Shop.Lang.Jp; break;
                    // The default assignment only satisfies the compiler's definite-assignment
                    // rule for lang, because ThrowEnumException ends the read before langId is
                    // set.
                    default: lang = default(obritia.Shop.Lang); reader.ThrowEnumException(typeof(obritia.Shop.Lang), wireValue); break;
                }
                langTarget.langId = lang;
                break;

                default:
                // Unknown field numbers are skipped according to their wire type, so extra fields
                // in the input do not stop the read. The object is still created so the method
                // never returns null.
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardReq(), reader);}reader.SkipField();
                break;
            }
        }
        // A message with no fields still yields a new instance with default members instead of
        // null, when obj was null.
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardReq(), reader);}return obj;
    }
    /// <summary>
    /// errorCode is always written, so Ok goes on the wire as field 1 with value 0 rather than
    /// being left out.
    /// </summary>
    private static void Write(obritia.Game.RankRewardAns obj, ProtoBuf.ProtoWriter writer){
        if(obj.GetType() != typeof(obritia.Game.RankRewardAns)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.RankRewardAns), obj.GetType());obritia.Game.RankRewardAns.Error error;
        error = obj.errorCode;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Ok is 0, UnvalidElement 1, InvalidCharNo 2 and NotRegisterRankLog 3; Read decodes with
        // the same table.
        switch(error)
        {
            case obritia.Game.RankRewardAns.Error.Ok:
            ProtoWriter.WriteInt32(0, writer);
            break;
            case obritia.Game.RankRewardAns.Error.UnvalidElement:
            ProtoWriter.WriteInt32(1, writer);
            break;
            case obritia.Game.RankRewardAns.Error.InvalidCharNo:
            ProtoWriter.WriteInt32(2, writer);
            break;
            case obritia.Game.RankRewardAns.Error.NotRegisterRankLog:
            ProtoWriter.WriteInt32(3, writer);
            break;
            default:
            ProtoWriter.ThrowEnumException(writer, error);
            break;
        }
    }
    /// <summary>
    /// Only field 1 is recognized; every other field number is skipped.
    /// </summary>
    private static obritia.Game.RankRewardAns Read(obritia.Game.RankRewardAns obj, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardAns(), reader);}obritia.Game.RankRewardAns target = obj;obritia.Game.RankRewardAns.Error error;
                // Wire 3 becomes NotRegisterRankLog; any other value outside 0..3, including
                // negatives, throws.
                int wireValue = reader.ReadInt32();
                switch(wireValue)
                {
                    case 0: error = obritia.Game.RankRewardAns.Error.Ok; break;
                    case 1: error = obritia.Game.RankRewardAns.Error.UnvalidElement; break;
                    case 2: error = obritia.Game.RankRewardAns.Error.InvalidCharNo; break;
                    case 3: error = obritia.Game.RankRewardAns.Error.NotRegisterRankLog; break;
                    default: error = default(obritia.Game.RankRewardAns.Error); reader.ThrowEnumException(typeof(obritia.Game.RankRewardAns.Error), wireValue); break;
                }
                target.errorCode = error;
                break;

                default:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardAns(), reader);}reader.SkipField();
                break;
            }
        }
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.RankRewardAns(), reader);}return obj;
    }
    /// <summary>
    /// Writes a single boolean; onOff is sent even when false, as field 1 with varint 0.
    /// </summary>
    private static void Write(obritia.Shop.SwitchChatReq obj, ProtoBuf.ProtoWriter writer){
        if(obj.GetType() != typeof(obritia.Shop.SwitchChatReq)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Shop.SwitchChatReq), obj.GetType());bool flag;
        flag = obj.onOff;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(flag, writer);
    }
    private static obritia.Shop.SwitchChatReq Read(obritia.Shop.SwitchChatReq obj, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                // If field 1 is absent, onOff keeps whatever value the instance starts with.
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Shop.SwitchChatReq(), reader);}obj.onOff = reader.ReadBoolean();
                break;

                default:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Shop.SwitchChatReq(), reader);}reader.SkipField();
                break;
            }
        }
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Shop.SwitchChatReq(), reader);}return obj;
    }
    /// <summary>
    /// onOff is always written, while chatRoomNo is sent only when it is non-zero.
    /// </summary>
    private static void Write(obritia.Shop.SwitchChatAns obj, ProtoBuf.ProtoWriter writer){
        if(obj.GetType() != typeof(obritia.Shop.SwitchChatAns)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Shop.SwitchChatAns), obj.GetType());bool flag;
        flag = obj.onOff;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(flag, writer);
        uint number;
        number = obj.chatRoomNo;
        // A chatRoomNo of 0 is omitted, so on the receiving side a zero room number and a missing
        // one look the same.
        if(number != 0u)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteUInt32(number, writer);
        }
    }
    private static obritia.Shop.SwitchChatAns Read(obritia.Shop.SwitchChatAns obj, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Shop.SwitchChatAns(), reader);}obj.onOff = reader.ReadBoolean();
                break;
                case 2:
                // Field 2 is set only if the sender wrote a non-zero chatRoomNo.
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Shop.SwitchChatAns(), reader);}obj.chatRoomNo = reader.ReadUInt32();
                break;

                default:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Shop.SwitchChatAns(), reader);}reader.SkipField();
                break;
            }
        }
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Shop.SwitchChatAns(), reader);}return obj;
    }
    /// <summary>
    /// Writes the reason enum as field 1 and then the optional msg as field 2.
    /// </summary>
    private static void Write(obritia.Login.BanNoti obj, ProtoBuf.ProtoWriter writer){
        if(obj.GetType() != typeof(obritia.Login.BanNoti)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Login.BanNoti), obj.GetType());obritia.Login.BanNoti.Reason reason;
        reason = obj.reason;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // PlatformChange is 0 and AccountChange is 1; any other value throws after the field 1
        // header has been written.
        switch(reason)
        {
            case obritia.Login.BanNoti.Reason.PlatformChange:
            ProtoWriter.WriteInt32(0, writer);
            break;
            case obritia.Login.BanNoti.Reason.AccountChange:
            ProtoWriter.WriteInt32(1, writer);
            break;
            default:
            ProtoWriter.ThrowEnumException(writer, reason);
            break;
        }
        string text;
        text = obj.msg;
        // msg is omitted when it is null or empty, so an empty msg arrives as whatever value the
        // receiving instance starts with, not as an empty string.
        if(text == null)
        { }
        else if (text == "")
        { }
        else
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(text, writer);
        }
    }
    /// <summary>
    /// Decodes reason with the same two-entry table as Write and takes msg as is; other fields are
    /// skipped.
    /// </summary>
    private static obritia.Login.BanNoti Read(obritia.Login.BanNoti obj, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.BanNoti(), reader);}obritia.Login.BanNoti reasonTarget = obj;obritia.Login.BanNoti.Reason reason;
                int wireValue = reader.ReadInt32();
                switch(wireValue)
                {
                    case 0: reason = obritia.Login.BanNoti.Reason.PlatformChange; break;
                    case 1: reason = obritia.Login.BanNoti.Reason.AccountChange; break;
                    // Any wire value other than 0 or 1 throws, so a reason this table does not
                    // know stops the read.
                    default: reason = default(obritia.Login.BanNoti.Reason); reader.ThrowEnumException(typeof(obritia.Login.BanNoti.Reason), wireValue); break;
                }
                reasonTarget.reason = reason;
                break;
                case 2:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.BanNoti(), reader);}obritia.Login.BanNoti msgTarget = obj;string text;
                text = reader.ReadString();
                if(text != null)
                {
                    msgTarget.msg = text;
                }
                break;

                default:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.BanNoti(), reader);}reader.SkipField();
                break;
            }
        }
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.BanNoti(), reader);}return obj;
    }
    /// <summary>
    /// cscode is omitted only when null; an empty string is sent as a zero-length field 1.
    /// </summary>
    private static void Write(obritia.Login.CheckDeviceLoginReq obj, ProtoBuf.ProtoWriter writer){
        if(obj.GetType() != typeof(obritia.Login.CheckDeviceLoginReq)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Login.CheckDeviceLoginReq), obj.GetType());string text;
        text = obj.cscode;
        if(text != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(text, writer);
        }
    }
    private static obritia.Login.CheckDeviceLoginReq Read(obritia.Login.CheckDeviceLoginReq obj, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                // A non-string payload under field 1 is read through ReadString, so the wire type
                // the sender used has to match.
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.CheckDeviceLoginReq(), reader);}obritia.Login.CheckDeviceLoginReq target = obj;string text;
                text = reader.ReadString();
                if(text != null)
                {
                    target.cscode = text;
                }
                break;

                default:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.CheckDeviceLoginReq(), reader);}reader.SkipField();
                break;
            }
        }
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.CheckDeviceLoginReq(), reader);}return obj;
    }
    /// <summary>
    /// Writes errorCode as field 1 every time and cscode as field 2 only when it has content.
    /// </summary>
    private static void Write(obritia.Login.CheckDeviceLoginAns obj, ProtoBuf.ProtoWriter writer){
        if(obj.GetType() != typeof(obritia.Login.CheckDeviceLoginAns)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Login.CheckDeviceLoginAns), obj.GetType());obritia.Login.CheckDeviceLoginAns.Error error;
        error = obj.errorCode;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Ok is 0, Invalid 1 and AlreadyLogin 2; any other value throws.
        switch(error)
        {
            case obritia.Login.CheckDeviceLoginAns.Error.Ok:
            ProtoWriter.WriteInt32(0, writer);
            break;
            case obritia.Login.CheckDeviceLoginAns.Error.Invalid:
            ProtoWriter.WriteInt32(1, writer);
            break;
            case obritia.Login.CheckDeviceLoginAns.Error.AlreadyLogin:
            ProtoWriter.WriteInt32(2, writer);
            break;
            default:
            ProtoWriter.ThrowEnumException(writer, error);
            break;
        }
        string text;
        text = obj.cscode;
        // Unlike CheckDeviceLoginReq, this answer drops an empty cscode as well as a null one.
        if(text == null)
        { }
        else if (text == "")
        { }
        else
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(text, writer);
        }
    }
    private static obritia.Login.CheckDeviceLoginAns Read(obritia.Login.CheckDeviceLoginAns obj, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.CheckDeviceLoginAns(), reader);}obritia.Login.CheckDeviceLoginAns errorTarget = obj;obritia.Login.CheckDeviceLoginAns.Error error;
                int wireValue = reader.ReadInt32();
                // Mirrors the Write table; wire 2 becomes AlreadyLogin and 3 or more throws.
                switch(wireValue)
                {
                    case 0: error = obritia.Login.CheckDeviceLoginAns.Error.Ok; break;
                    case 1: error = obritia.Login.CheckDeviceLoginAns.Error.Invalid; break;
                    case 2: error = obritia.Login.CheckDeviceLoginAns.Error.AlreadyLogin; break;
                    default: error = default(obritia.Login.CheckDeviceLoginAns.Error); reader.ThrowEnumException(typeof(obritia.Login.CheckDeviceLoginAns.Error), wireValue); break;
                }
                errorTarget.errorCode = error;
                break;
                case 2:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.CheckDeviceLoginAns(), reader);}obritia.Login.CheckDeviceLoginAns codeTarget = obj;string text;
                text = reader.ReadString();
                if(text != null)
                {
                    codeTarget.cscode = text;
                }
                break;

                default:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.CheckDeviceLoginAns(), reader);}reader.SkipField();
                break;
            }
        }
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Login.CheckDeviceLoginAns(), reader);}return obj;
    }
    /// <summary>
    /// objectId and changed are always written; the other five members are sent only when non-zero,
    /// so a notification with nothing else set carries just fields 1 and 2.
    /// </summary>
    private static void Write(obritia.Game.JuggernautChangeNoti obj, ProtoBuf.ProtoWriter writer){
        if(obj.GetType() != typeof(obritia.Game.JuggernautChangeNoti)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.JuggernautChangeNoti), obj.GetType());uint number;
        number = obj.objectId;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteUInt32(number, writer);
        bool flag;
        flag = obj.changed;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(flag, writer);
        number = obj.maxHp;
        if(number != 0u)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteUInt32(number, writer);
        }
        number = obj.attack;
        if(number != 0u)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteUInt32(number, writer);
        }
        float factor;
        factor = obj.speedFactor;
        // speedFactor is written as Fixed32, four bytes after the header. Because 0f and -0f
        // compare equal, both are omitted, while NaN compares unequal and is written.
        if(factor != 0f)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(factor, writer);
        }
        number = obj.state;
        if(number != 0u)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteUInt32(number, writer);
        }
        number = obj.curHp;
        if(number != 0u)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteUInt32(number, writer);
        }
    }
    /// <summary>
    /// Fields can arrive in any order and each case sets one member; members the sender left out
    /// keep their initial values, which is where the non-zero checks in Write matter.
    /// </summary>
    private static obritia.Game.JuggernautChangeNoti Read(obritia.Game.JuggernautChangeNoti obj, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}obj.objectId = reader.ReadUInt32();
                break;
                case 2:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}obj.changed = reader.ReadBoolean();
                break;
                case 3:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}obj.maxHp = reader.ReadUInt32();
                break;
                case 4:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}obj.attack = reader.ReadUInt32();
                break;
                case 5:
                // ReadSingle takes the four-byte Fixed32 payload that Write used for field 5.
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}obj.speedFactor = reader.ReadSingle();
                break;
                case 6:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}obj.state = reader.ReadUInt32();
                break;
                case 7:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}obj.curHp = reader.ReadUInt32();
                break;

                default:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}reader.SkipField();
                break;
            }
        }
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.JuggernautChangeNoti(), reader);}return obj;
    }
    /// <summary>
    /// Writes the reason enum as field 1 and then objectId as field 2, both every time.
    /// </summary>
    private static void Write(obritia.Game.BanPlayerNoti obj, ProtoBuf.ProtoWriter writer){
        if(obj.GetType() != typeof(obritia.Game.BanPlayerNoti)) TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.BanPlayerNoti), obj.GetType());obritia.Game.BanPlayerReason reason;
        reason = obj.reason;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // DrawEscape is 0 and LowWin is 1; any other value throws before objectId is written.
        switch(reason)
        {
            case obritia.Game.BanPlayerReason.DrawEscape:
            ProtoWriter.WriteInt32(0, writer);
            break;
            case obritia.Game.BanPlayerReason.LowWin:
            ProtoWriter.WriteInt32(1, writer);
            break;
            default:
            ProtoWriter.ThrowEnumException(writer, reason);
            break;
        }
        uint number;
        number = obj.objectId;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteUInt32(number, writer);
    }
    /// <summary>
    /// reason and objectId are read independently, so a message that has only one of them leaves
    /// the other at the instance's default.
    /// </summary>
    private static obritia.Game.BanPlayerNoti Read(obritia.Game.BanPlayerNoti obj, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.BanPlayerNoti(), reader);}obritia.Game.BanPlayerNoti target = obj;obritia.Game.BanPlayerReason reason;
                int wireValue = reader.ReadInt32();
                switch(wireValue)
                {
                    case 0: reason = obritia.Game.BanPlayerReason.DrawEscape; break;
                    case 1: reason = obritia.Game.BanPlayerReason.LowWin; break;
                    default: reason = default(obritia.Game.BanPlayerReason); reader.ThrowEnumException(typeof(obritia.Game.BanPlayerReason), wireValue); break;
                }
                target.reason = reason;
                break;
                case 2:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.BanPlayerNoti(), reader);}obj.objectId = reader.ReadUInt32();
                break;

                default:
                if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.BanPlayerNoti(), reader);}reader.SkipField();
                break;
            }
        }
        if(obj == null){ProtoReader.NoteObject(obj = new obritia.Game.BanPlayerNoti(), reader);}return obj;
    }
    /// <summary>
    /// Writes a bare enum value wrapped as field 1. There is no subtype check here because the enum
    /// is passed by value.
    /// </summary>
    private static void Write(obritia.Login.Platform platform, ProtoBuf.ProtoWriter writer){
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch(platform)
        {
            case obritia.Login.Platform.Invalid:
            // Invalid goes on the wire as -1. As a negative int32 varint, protobuf sign-extends it
            // to ten bytes, the longest value in this table.
            ProtoWriter.WriteInt32(-1, writer);
            break;
            case obritia.Login.Platform.Twitter:
            ProtoWriter.WriteInt32(0, writer);
            break;
            case obritia.Login.Platform.Google:
            ProtoWriter.WriteInt32(1, writer);
            break;
            case obritia.Login.Platform.Apple:
            ProtoWriter.WriteInt32(2, writer);
            break;
            case obritia.Login.Platform.Facebook:
            ProtoWriter.WriteInt32(3, writer);
            break;
            case obritia.Login.Platform.Device:
            ProtoWriter.WriteInt32(4, writer);
            break;
            default:
            ProtoWriter.ThrowEnumException(writer, platform);
            break;
        }
    }
    /// <summary>
    /// Returns the platform passed in unchanged when field 1 is absent; if field 1 repeats, the
    /// last value wins. There is no NoteObject call because no reference object is created.
    /// </summary>
    private static obritia.Login.Platform Read(obritia.Login.Platform platform, ProtoBuf.ProtoReader reader){
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                obritia.Login.Platform parsed;
                int wireValue = reader.ReadInt32();
                switch(wireValue)
                {
                    // -1 reads back as Invalid, matching Write; 5 or any other unlisted value
                    // throws.
                    case -1: parsed = obritia.Login.Platform.Invalid; break;
                    case 0: parsed = obritia.Login.Platform.Twitter; break;
                    case 1: parsed = obritia.Login.Platform.Google; break;
                    case 2: parsed = obritia.Login.Platform.Apple; break;
                    case 3: parsed = obritia.Login.Platform.Facebook; break;
                    case 4: parsed = obritia.Login.Platform.Device; break;
                    default: parsed = default(obritia.Login.Platform); reader.ThrowEnumException(typeof(obritia.Login.Platform), wireValue); break;
                }
                platform = parsed;
                break;

                default:
                // Other field numbers are skipped and have no effect on the result.
                reader.SkipField();
                break;
            }
        }
        return platform;
    }
}

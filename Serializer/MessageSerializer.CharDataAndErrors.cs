/*
 * Writes and reads the protobuf wire form of the character sync data, a stage result, an item
 * instance and several reply and state enums, one static Write and Read pair per type inside the
 * MessageSerializer type model. Each Write emits field headers and values straight to a
 * ProtoWriter, nesting sub-messages such as the current character and item options between
 * StartSubItem and EndSubItem. Each message Read loops over field headers until ReadFieldHeader
 * returns zero, fills the object it was given or one it creates on the first field, and skips
 * field numbers it does not know. Enums travel as a one-field message: field 1 holds a fixed
 * integer per member, and a member or integer outside that table throws.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MessageSerializer : TypeModel
{
	private static void Write(obritia.Game.CharSyncData value, ProtoWriter writer)
	{
		// Only the exact CharSyncData type is accepted: a derived type makes
		// ThrowUnexpectedSubtype throw before anything is written.
		if (value.GetType() != typeof(obritia.Game.CharSyncData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.CharSyncData), value.GetType());
		}
		// Fields 1, 2 and 5 are written even when zero, so the reader sees them every time; fields
		// 6 to 10 are written only when nonzero, and on reading the object then keeps the value it
		// already had.
		uint ver = value.ver;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(ver, writer);
		uint gold = value.gold;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(gold, writer);
		// The character numbers go out unpacked, one field-3 header per element, so the numbers 7,
		// 8, 9 become three header and varint pairs; a null list writes no field 3 at all, which
		// on the wire looks the same as an empty list.
		List<uint> list = value.existCharNos;
		if (list != null)
		{
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				uint charNo = list[i];
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(charNo, writer);
			}
		}
		// The current character is a length-prefixed sub-message under field 4, written by the
		// PerCharData overload of Write; the token from StartSubItem has to be handed back to
		// EndSubItem so the writer can close the length.
		obritia.Game.CharSyncData.PerCharData curChar = value.curChar;
		if (curChar != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(curChar, writer);
			Write(curChar, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		uint curCharNo = value.curCharNo;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(curCharNo, writer);
		uint curPurchaseId = value.curPurchaseId;
		if (curPurchaseId != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(curPurchaseId, writer);
		}
		uint curItemSerial = value.curItemSerial;
		if (curItemSerial != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(curItemSerial, writer);
		}
		uint lastRunDay = value.lastRunDay;
		if (lastRunDay != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(lastRunDay, writer);
		}
		uint gem = value.gem;
		if (gem != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(gem, writer);
		}
		uint battlePoint = value.battlePoint;
		if (battlePoint != 0)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(battlePoint, writer);
		}
	}

	private static obritia.Game.CharSyncData Read(obritia.Game.CharSyncData value, ProtoReader reader)
	{
		int field;
		// ReadFieldHeader returns zero at the end of the message or of the enclosing sub-item,
		// which ends the loop; the object is created only on the first field, so an instance
		// passed in by the caller is filled in place.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				// NoteObject registers the new instance with the reader as soon as it exists,
				// before any field is read into it.
				ProtoReader.NoteObject(value = new obritia.Game.CharSyncData(), reader);
			}
			switch (field)
			{
			case 1:
				value.ver = reader.ReadUInt32();
				break;
			case 2:
				value.gold = reader.ReadUInt32();
				break;
			case 3:
			{
				List<uint> list = value.existCharNos;
				if (list == null)
				{
					list = new List<uint>();
				}
				// Field 3 may arrive unpacked, a varint after each header, or packed, one
				// length-delimited block of varints; both forms are accepted whichever one the
				// writer used.
				if (reader.WireType != WireType.String)
				{
					int fieldNumber = reader.FieldNumber;
					// TryReadFieldHeader consumes the next header only if it is field 3 again, so
					// a run of consecutive unpacked entries is read in this one loop and any other
					// field falls back to the outer loop.
					do
					{
						list.Add(reader.ReadUInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// HasSubValue keeps yielding varints until the packed block's length is used
					// up.
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list.Add(reader.ReadUInt32());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				break;
			}
			case 4:
			{
				// The existing current character is passed to the PerCharData Read, so a repeated
				// field 4 merges into it instead of replacing it; the result is stored only when
				// it is non-null.
				obritia.Game.CharSyncData obj = value;
				obritia.Game.CharSyncData.PerCharData curChar = value.curChar;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				obritia.Game.CharSyncData.PerCharData perCharData = Read(curChar, reader);
				ProtoReader.EndSubItem(token, reader);
				if (perCharData != null)
				{
					obj.curChar = perCharData;
				}
				break;
			}
			case 5:
				value.curCharNo = reader.ReadUInt32();
				break;
			case 6:
				value.curPurchaseId = reader.ReadUInt32();
				break;
			case 7:
				value.curItemSerial = reader.ReadUInt32();
				break;
			case 8:
				value.lastRunDay = reader.ReadUInt32();
				break;
			case 9:
				value.gem = reader.ReadUInt32();
				break;
			case 10:
				value.battlePoint = reader.ReadUInt32();
				break;
			// Unknown field numbers are skipped, so a message carrying fields this reader does not
			// list still reads.
			default:
				reader.SkipField();
				break;
			}
		}
		// A message with no fields still yields a fresh CharSyncData rather than null.
		if (value == null)
		{
			ProtoReader.NoteObject(value = new obritia.Game.CharSyncData(), reader);
		}
		return value;
	}

	private static void Write(obritia.Game.SaveCharDataReq.StageResult value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(obritia.Game.SaveCharDataReq.StageResult))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.SaveCharDataReq.StageResult), value.GetType());
		}
		uint stageNo = value.stageNo;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(stageNo, writer);
		bool flag = value.timeAttack;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(flag, writer);
		// The rank is written as a fixed integer per member, None as 0 through Rank3 as 3; an
		// undefined rank throws after the field-3 header has already been written.
		obritia.Game.JDSaveData_v1.PerStageInfo.Rank rank = value.rank;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		switch (rank)
		{
		case obritia.Game.JDSaveData_v1.PerStageInfo.Rank.None:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Rank1:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Rank2:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Rank3:
			ProtoWriter.WriteInt32(3, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, rank);
			break;
		}
	}

	private static obritia.Game.SaveCharDataReq.StageResult Read(obritia.Game.SaveCharDataReq.StageResult value, ProtoReader reader)
	{
		// rank starts at the enum default and is assigned to the result only when field 3 arrives;
		// without field 3 the object keeps the rank it already had.
		obritia.Game.JDSaveData_v1.PerStageInfo.Rank rank = default(obritia.Game.JDSaveData_v1.PerStageInfo.Rank);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				ProtoReader.NoteObject(value = new obritia.Game.SaveCharDataReq.StageResult(), reader);
			}
			switch (field)
			{
			case 1:
				value.stageNo = reader.ReadUInt32();
				break;
			case 2:
				value.timeAttack = reader.ReadBoolean();
				break;
			case 3:
			{
				obritia.Game.SaveCharDataReq.StageResult obj = value;
				// Wire values 0 to 3 map back to None, Rank1, Rank2 and Rank3; for example a 2
				// becomes Rank2, and a 4 throws through ThrowEnumException.
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 0:
					rank = obritia.Game.JDSaveData_v1.PerStageInfo.Rank.None;
					break;
				case 1:
					rank = obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Rank1;
					break;
				case 2:
					rank = obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Rank2;
					break;
				case 3:
					rank = obritia.Game.JDSaveData_v1.PerStageInfo.Rank.Rank3;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Game.JDSaveData_v1.PerStageInfo.Rank), wireValue);
					break;
				}
				obj.rank = rank;
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		if (value == null)
		{
			ProtoReader.NoteObject(value = new obritia.Game.SaveCharDataReq.StageResult(), reader);
		}
		return value;
	}

	private static void Write(obritia.Game.SaveCharDataAns.Error value, ProtoWriter writer)
	{
		// The enum is sent as a message with one varint field 1: Success goes out as 0 and DBError
		// as 1, and any other value throws.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		case obritia.Game.SaveCharDataAns.Error.Success:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case obritia.Game.SaveCharDataAns.Error.DBError:
			ProtoWriter.WriteInt32(1, writer);
			break;
		}
	}

	private static obritia.Game.SaveCharDataAns.Error Read(obritia.Game.SaveCharDataAns.Error value, ProtoReader reader)
	{
		// If the stream holds no field 1, the value passed in is returned unchanged; when field 1
		// repeats, the last one read wins.
		obritia.Game.SaveCharDataAns.Error error = default(obritia.Game.SaveCharDataAns.Error);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 0:
					error = obritia.Game.SaveCharDataAns.Error.Success;
					break;
				case 1:
					error = obritia.Game.SaveCharDataAns.Error.DBError;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Game.SaveCharDataAns.Error), wireValue);
					break;
				}
				value = error;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Game.LoadCharDataAns.Error value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		// The wire numbers are not contiguous: 3 is not used, so SaveError1 to SaveError3 go out
		// as 4, 5 and 6.
		case obritia.Game.LoadCharDataAns.Error.Success:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case obritia.Game.LoadCharDataAns.Error.NeedCreate:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case obritia.Game.LoadCharDataAns.Error.DBError:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case obritia.Game.LoadCharDataAns.Error.SaveError1:
			ProtoWriter.WriteInt32(4, writer);
			break;
		case obritia.Game.LoadCharDataAns.Error.SaveError2:
			ProtoWriter.WriteInt32(5, writer);
			break;
		case obritia.Game.LoadCharDataAns.Error.SaveError3:
			ProtoWriter.WriteInt32(6, writer);
			break;
		}
	}

	private static obritia.Game.LoadCharDataAns.Error Read(obritia.Game.LoadCharDataAns.Error value, ProtoReader reader)
	{
		obritia.Game.LoadCharDataAns.Error error = default(obritia.Game.LoadCharDataAns.Error);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				// A wire value of 3, like any other unlisted number, throws instead of mapping to
				// a member.
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 0:
					error = obritia.Game.LoadCharDataAns.Error.Success;
					break;
				case 1:
					error = obritia.Game.LoadCharDataAns.Error.NeedCreate;
					break;
				case 2:
					error = obritia.Game.LoadCharDataAns.Error.DBError;
					break;
				case 4:
					error = obritia.Game.LoadCharDataAns.Error.SaveError1;
					break;
				case 5:
					error = obritia.Game.LoadCharDataAns.Error.SaveError2;
					break;
				case 6:
					error = obritia.Game.LoadCharDataAns.Error.SaveError3;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Game.LoadCharDataAns.Error), wireValue);
					break;
				}
				value = error;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Shop.CreateCharAns.Error value, ProtoWriter writer)
	{
		// This table starts at 1: no member is written as 0, and the Read below throws on a wire
		// 0.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		case obritia.Shop.CreateCharAns.Error.AlreadyExistedChar:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case obritia.Shop.CreateCharAns.Error.LackOfMoney:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case obritia.Shop.CreateCharAns.Error.FullCharCount:
			ProtoWriter.WriteInt32(3, writer);
			break;
		case obritia.Shop.CreateCharAns.Error.ItemFullInven:
			ProtoWriter.WriteInt32(4, writer);
			break;
		case obritia.Shop.CreateCharAns.Error.UnknownItem:
			ProtoWriter.WriteInt32(5, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	private static obritia.Shop.CreateCharAns.Error Read(obritia.Shop.CreateCharAns.Error value, ProtoReader reader)
	{
		obritia.Shop.CreateCharAns.Error error = default(obritia.Shop.CreateCharAns.Error);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				// Only 1 to 5 are accepted; for example a 3 becomes FullCharCount, while a 0 on
				// the wire throws.
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 1:
					error = obritia.Shop.CreateCharAns.Error.AlreadyExistedChar;
					break;
				case 2:
					error = obritia.Shop.CreateCharAns.Error.LackOfMoney;
					break;
				case 3:
					error = obritia.Shop.CreateCharAns.Error.FullCharCount;
					break;
				case 4:
					error = obritia.Shop.CreateCharAns.Error.ItemFullInven;
					break;
				case 5:
					error = obritia.Shop.CreateCharAns.Error.UnknownItem;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Shop.CreateCharAns.Error), wireValue);
					break;
				}
				value = error;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Shop.DeleteCharAns.Error value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		// Success is written as 1, not 0, and the Read below maps 1 back to Success; both sides
		// have to keep the same table.
		case obritia.Shop.DeleteCharAns.Error.Success:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case obritia.Shop.DeleteCharAns.Error.NoCharacter:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case obritia.Shop.DeleteCharAns.Error.InternalFail:
			ProtoWriter.WriteInt32(3, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	private static obritia.Shop.DeleteCharAns.Error Read(obritia.Shop.DeleteCharAns.Error value, ProtoReader reader)
	{
		obritia.Shop.DeleteCharAns.Error error = default(obritia.Shop.DeleteCharAns.Error);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				int wireValue = reader.ReadInt32();
				// A wire 0 is not in this table and throws.
				switch (wireValue)
				{
				case 1:
					error = obritia.Shop.DeleteCharAns.Error.Success;
					break;
				case 2:
					error = obritia.Shop.DeleteCharAns.Error.NoCharacter;
					break;
				case 3:
					error = obritia.Shop.DeleteCharAns.Error.InternalFail;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Shop.DeleteCharAns.Error), wireValue);
					break;
				}
				value = error;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Game.RankRewardAns.Error value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		// Here Success is 0, then Unknown 1, NeverGetReward 2 and DBError 3.
		case obritia.Game.RankRewardAns.Error.Success:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case obritia.Game.RankRewardAns.Error.Unknown:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case obritia.Game.RankRewardAns.Error.NeverGetReward:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case obritia.Game.RankRewardAns.Error.DBError:
			ProtoWriter.WriteInt32(3, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	private static obritia.Game.RankRewardAns.Error Read(obritia.Game.RankRewardAns.Error value, ProtoReader reader)
	{
		obritia.Game.RankRewardAns.Error error = default(obritia.Game.RankRewardAns.Error);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 0:
					error = obritia.Game.RankRewardAns.Error.Success;
					break;
				case 1:
					error = obritia.Game.RankRewardAns.Error.Unknown;
					break;
				case 2:
					error = obritia.Game.RankRewardAns.Error.NeverGetReward;
					break;
				case 3:
					error = obritia.Game.RankRewardAns.Error.DBError;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Game.RankRewardAns.Error), wireValue);
					break;
				}
				value = error;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Login.BanNoti.Reason value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		// TemporaryBan travels as 0 and PermanentBan as 1; any other Reason throws.
		case obritia.Login.BanNoti.Reason.TemporaryBan:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case obritia.Login.BanNoti.Reason.PermanentBan:
			ProtoWriter.WriteInt32(1, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	private static obritia.Login.BanNoti.Reason Read(obritia.Login.BanNoti.Reason value, ProtoReader reader)
	{
		obritia.Login.BanNoti.Reason reason = default(obritia.Login.BanNoti.Reason);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 0:
					reason = obritia.Login.BanNoti.Reason.TemporaryBan;
					break;
				case 1:
					reason = obritia.Login.BanNoti.Reason.PermanentBan;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Login.BanNoti.Reason), wireValue);
					break;
				}
				value = reason;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Login.CheckDeviceLoginAns.Error value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		// NoDevice travels as 0, HasDevice as 1 and BlockVersion as 2; the Read below inverts the
		// same table.
		case obritia.Login.CheckDeviceLoginAns.Error.NoDevice:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case obritia.Login.CheckDeviceLoginAns.Error.HasDevice:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case obritia.Login.CheckDeviceLoginAns.Error.BlockVersion:
			ProtoWriter.WriteInt32(2, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	private static obritia.Login.CheckDeviceLoginAns.Error Read(obritia.Login.CheckDeviceLoginAns.Error value, ProtoReader reader)
	{
		obritia.Login.CheckDeviceLoginAns.Error error = default(obritia.Login.CheckDeviceLoginAns.Error);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 0:
					error = obritia.Login.CheckDeviceLoginAns.Error.NoDevice;
					break;
				case 1:
					error = obritia.Login.CheckDeviceLoginAns.Error.HasDevice;
					break;
				case 2:
					error = obritia.Login.CheckDeviceLoginAns.Error.BlockVersion;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Login.CheckDeviceLoginAns.Error), wireValue);
					break;
				}
				value = error;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Game.BanPlayerReason value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		// Hacking travels as 0 and Abuse as 1; any other reason throws.
		case obritia.Game.BanPlayerReason.Hacking:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case obritia.Game.BanPlayerReason.Abuse:
			ProtoWriter.WriteInt32(1, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	private static obritia.Game.BanPlayerReason Read(obritia.Game.BanPlayerReason value, ProtoReader reader)
	{
		obritia.Game.BanPlayerReason banPlayerReason = default(obritia.Game.BanPlayerReason);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 0:
					banPlayerReason = obritia.Game.BanPlayerReason.Hacking;
					break;
				case 1:
					banPlayerReason = obritia.Game.BanPlayerReason.Abuse;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Game.BanPlayerReason), wireValue);
					break;
				}
				value = banPlayerReason;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Login.ServerItem.State value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (value)
		{
		// Reserve travels as 0, Open as 1 and Close as 2; the Read below inverts this same table.
		case obritia.Login.ServerItem.State.Reserve:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case obritia.Login.ServerItem.State.Open:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case obritia.Login.ServerItem.State.Close:
			ProtoWriter.WriteInt32(2, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, value);
			break;
		}
	}

	private static obritia.Login.ServerItem.State Read(obritia.Login.ServerItem.State value, ProtoReader reader)
	{
		obritia.Login.ServerItem.State state = default(obritia.Login.ServerItem.State);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field == 1)
			{
				int wireValue = reader.ReadInt32();
				switch (wireValue)
				{
				case 0:
					state = obritia.Login.ServerItem.State.Reserve;
					break;
				case 1:
					state = obritia.Login.ServerItem.State.Open;
					break;
				case 2:
					state = obritia.Login.ServerItem.State.Close;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Login.ServerItem.State), wireValue);
					break;
				}
				value = state;
			}
			else
			{
				reader.SkipField();
			}
		}
		return value;
	}

	private static void Write(obritia.Game.ItemInstance value, ProtoWriter writer)
	{
		// As with the other message writers, only the exact ItemInstance type passes; a subtype
		// throws before any field is written.
		if (value.GetType() != typeof(obritia.Game.ItemInstance))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.ItemInstance), value.GetType());
		}
		// Fields 1 to 5 are written every time, zeros included.
		uint itemType = value.itemType;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(itemType, writer);
		uint stackCount = value.stackCount;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(stackCount, writer);
		uint enchantLevel = value.enchantLevel;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(enchantLevel, writer);
		uint minVal = value.minVal;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(minVal, writer);
		uint maxVal = value.maxVal;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(maxVal, writer);
		// Each option becomes its own field-6 sub-message, one per list element in list order; a
		// null list writes nothing.
		List<obritia.Game.ItemOption> list = value.options;
		if (list != null)
		{
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				obritia.Game.ItemOption item = list[i];
				ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MessageSerializer : TypeModel
{
	private static void Write(obritia.Game.CharSyncData value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(obritia.Game.CharSyncData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.CharSyncData), value.GetType());
		}
		uint num = value.ver;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num, writer);
		uint num2 = value.gold;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num2, writer);
		List<uint> list = value.existCharNos;
		if (list != null)
		{
			List<uint> list2 = list;
			int count = list2.Count;
			for (int i = 0; i < count; i++)
			{
				uint num3 = list2[i];
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(num3, writer);
			}
		}
		obritia.Game.CharSyncData.PerCharData curChar = value.curChar;
		if (curChar != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(curChar, writer);
			Write(curChar, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		uint num4 = value.curCharNo;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num4, writer);
		uint num5 = value.curPurchaseId;
		if (num5 != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(num5, writer);
		}
		uint num6 = value.curItemSerial;
		if (num6 != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(num6, writer);
		}
		uint num7 = value.lastRunDay;
		if (num7 != 0)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(num7, writer);
		}
		uint num8 = value.gem;
		if (num8 != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(num8, writer);
		}
		uint num9 = value.battlePoint;
		if (num9 != 0)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			ProtoWriter.WriteUInt32(num9, writer);
		}
	}

	private static obritia.Game.CharSyncData Read(obritia.Game.CharSyncData value, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				ProtoReader.NoteObject(value = new obritia.Game.CharSyncData(), reader);
			}
			switch (num)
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
				if (reader.WireType != WireType.String)
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadUInt32());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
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
				obritia.Game.CharSyncData obj = value;
				obritia.Game.CharSyncData.PerCharData field = value.curChar;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				obritia.Game.CharSyncData.PerCharData perCharData = Read(field, reader);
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
			default:
				reader.SkipField();
				break;
			}
		}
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
		uint num = value.stageNo;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num, writer);
		bool flag = value.timeAttack;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(flag, writer);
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
		obritia.Game.JDSaveData_v1.PerStageInfo.Rank rank = default(obritia.Game.JDSaveData_v1.PerStageInfo.Rank);
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				ProtoReader.NoteObject(value = new obritia.Game.SaveCharDataReq.StageResult(), reader);
			}
			switch (num)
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
				int num2 = reader.ReadInt32();
				switch (num2)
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
					reader.ThrowEnumException(typeof(obritia.Game.JDSaveData_v1.PerStageInfo.Rank), num2);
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
		obritia.Game.SaveCharDataAns.Error error = default(obritia.Game.SaveCharDataAns.Error);
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
				{
				case 0:
					error = obritia.Game.SaveCharDataAns.Error.Success;
					break;
				case 1:
					error = obritia.Game.SaveCharDataAns.Error.DBError;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Game.SaveCharDataAns.Error), num2);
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
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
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
					reader.ThrowEnumException(typeof(obritia.Game.LoadCharDataAns.Error), num2);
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
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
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
					reader.ThrowEnumException(typeof(obritia.Shop.CreateCharAns.Error), num2);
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
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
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
					reader.ThrowEnumException(typeof(obritia.Shop.DeleteCharAns.Error), num2);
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
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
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
					reader.ThrowEnumException(typeof(obritia.Game.RankRewardAns.Error), num2);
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
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
				{
				case 0:
					reason = obritia.Login.BanNoti.Reason.TemporaryBan;
					break;
				case 1:
					reason = obritia.Login.BanNoti.Reason.PermanentBan;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Login.BanNoti.Reason), num2);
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
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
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
					reader.ThrowEnumException(typeof(obritia.Login.CheckDeviceLoginAns.Error), num2);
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
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
				{
				case 0:
					banPlayerReason = obritia.Game.BanPlayerReason.Hacking;
					break;
				case 1:
					banPlayerReason = obritia.Game.BanPlayerReason.Abuse;
					break;
				default:
					reader.ThrowEnumException(typeof(obritia.Game.BanPlayerReason), num2);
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
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num == 1)
			{
				int num2 = reader.ReadInt32();
				switch (num2)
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
					reader.ThrowEnumException(typeof(obritia.Login.ServerItem.State), num2);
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
		if (value.GetType() != typeof(obritia.Game.ItemInstance))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(obritia.Game.ItemInstance), value.GetType());
		}
		uint num = value.itemType;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num, writer);
		uint num2 = value.stackCount;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num2, writer);
		uint num3 = value.enchantLevel;
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num3, writer);
		uint num4 = value.minVal;
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num4, writer);
		uint num5 = value.maxVal;
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteUInt32(num5, writer);
		List<obritia.Game.ItemOption> list = value.options;
		if (list != null)
		{
			List<obritia.Game.ItemOption> list2 = list;
			int count = list2.Count;
			for (int i = 0; i < count; i++)
			{
				obritia.Game.ItemOption item = list2[i];
				ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}

	protected override int GetKeyImpl(Type key)
	{
		return Array.IndexOf(knownTypes, key);
	}

	protected override void Serialize(int key, object value, ProtoWriter writer)
	{
		switch (key)
		{
		case 0: Write((obritia.MessageId.MessageId)value, writer); break;
		case 1: Write((obritia.Login.LoginReq)value, writer); break;
		case 2: Write((obritia.Login.LogoutReq)value, writer); break;
		case 3: Write((obritia.Login.LogoutAns)value, writer); break;
		case 4: Write((obritia.Login.ServerListReq)value, writer); break;
		case 5: Write((obritia.Login.ServerListAns)value, writer); break;
		case 6: Write((obritia.Login.LoginByKeyReq)value, writer); break;
		case 7: Write((obritia.Login.LoginAns)value, writer); break;
		case 8: Write((obritia.Game.CharacterSimpleInfo)value, writer); break;
		case 9: Write((obritia.Game.MoveReq)value, writer); break;
		case 10: Write((obritia.Game.MoveNoti)value, writer); break;
		case 11: Write((obritia.Game.LeaveRoomReq)value, writer); break;
		case 12: Write((obritia.Game.LeaveRoomNoti)value, writer); break;
		case 13: Write((obritia.Game.DropItemNoti)value, writer); break;
		case 14: Write((obritia.Game.PickUpItemReq)value, writer); break;
		case 15: Write((obritia.Game.PickUpItemAns)value, writer); break;
		case 16: Write((obritia.Game.EnterRoomReq)value, writer); break;
		case 17: Write((obritia.Game.EnterRoomAns)value, writer); break;
		case 18: Write((obritia.Game.EnterRoomNoti)value, writer); break;
		case 19: Write((obritia.Game.SkillReq)value, writer); break;
		case 20: Write((obritia.Game.SpawnObjectInfo)value, writer); break;
		case 21: Write((obritia.Game.SpawnObjectNoti)value, writer); break;
		case 22: Write((obritia.Game.DestroyObjectNoti)value, writer); break;
		case 23: Write((obritia.Game.UseObjectReq)value, writer); break;
		case 24: Write((obritia.Game.UseObjectAns)value, writer); break;
		case 25: Write((obritia.Game.RegenObjectNoti)value, writer); break;
		case 26: Write((obritia.Game.TriggerNoti)value, writer); break;
		case 27: Write((obritia.Game.HpChangeNoti)value, writer); break;
		case 28: Write((obritia.Game.MpChangeNoti)value, writer); break;
		case 29: Write((obritia.Game.ChaseTargetNoti)value, writer); break;
		case 30: Write((obritia.Game.AttackTargetNoti)value, writer); break;
		case 31: Write((obritia.Game.HitReq)value, writer); break;
		case 32: Write((obritia.Game.DamageNoti)value, writer); break;
		case 33: Write((obritia.Game.SyncPosNoti)value, writer); break;
		case 34: Write((obritia.Game.SyncPosRotReq)value, writer); break;
		case 35: Write((obritia.Game.UseItemReq)value, writer); break;
		case 36: Write((obritia.Game.UseItemAns)value, writer); break;
		case 37: Write((obritia.Game.RoomListReq)value, writer); break;
		case 38: Write((obritia.Game.RoomListAns)value, writer); break;
		case 39: Write((obritia.Game.LevelUpReq)value, writer); break;
		case 40: Write((obritia.Game.SkillEndReq)value, writer); break;
		case 41: Write((obritia.Game.ResurrectReq)value, writer); break;
		case 42: Write((obritia.Game.ResurrectNoti)value, writer); break;
		case 43: Write((obritia.Game.JDSaveData_v1)value, writer); break;
		case 44: Write((obritia.Shop.SavedTransactions)value, writer); break;
		case 45: Write((obritia.Shop.ProductBuyReq)value, writer); break;
		case 46: Write((obritia.Shop.ProductBuyAns)value, writer); break;
		case 47: Write((obritia.Shop.ProductListReq)value, writer); break;
		case 48: Write((obritia.Shop.ProductListAns)value, writer); break;
		case 49: Write((obritia.Shop.PurchaseInfo)value, writer); break;
		case 50: Write((obritia.Shop.PurchaseSyncReq)value, writer); break;
		case 51: Write((obritia.Shop.PurchaseSyncAns)value, writer); break;
		case 52: Write((obritia.Shop.EnchantItemReq)value, writer); break;
		case 53: Write((obritia.Shop.EnchantItemAns)value, writer); break;
		case 54: Write((obritia.Shop.ComposeItemReq)value, writer); break;
		case 55: Write((obritia.Shop.ComposeItemAns)value, writer); break;
		case 56: Write((obritia.Shop.ChatReq)value, writer); break;
		case 57: Write((obritia.Shop.ShopLoginReq)value, writer); break;
		case 58: Write((obritia.Shop.ShopLoginAns)value, writer); break;
		case 59: Write((obritia.Shop.LogReq)value, writer); break;
		case 60: Write((obritia.Shop.RemoveItemReq)value, writer); break;
		case 61: Write((obritia.Shop.RemoveItemAns)value, writer); break;
		case 62: Write((obritia.Shop.CheckGiftReq)value, writer); break;
		case 63: Write((obritia.Shop.CheckGiftAns)value, writer); break;
		case 64: Write((obritia.Shop.PurchaseVerificationReq)value, writer); break;
		case 65: Write((obritia.Shop.PurchaseVerificationAns)value, writer); break;
		case 66: Write((obritia.Shop.BuyTowerKeyReq)value, writer); break;
		case 67: Write((obritia.Shop.BuyTowerKeyAns)value, writer); break;
		case 68: Write((obritia.Shop.DailyReportReq)value, writer); break;
		case 69: Write((obritia.Shop.OpGiftNoti)value, writer); break;
		case 70: Write((obritia.Shop.OpRecvGiftReq)value, writer); break;
		case 71: Write((obritia.Shop.OpRecvGiftAns)value, writer); break;
		case 72: Write((obritia.Shop.OpenGachaReq)value, writer); break;
		case 73: Write((obritia.Shop.OpenGachaAns)value, writer); break;
		case 74: Write((obritia.Shop.BuySkillReq)value, writer); break;
		case 75: Write((obritia.Shop.BuySkillAns)value, writer); break;
		case 76: Write((obritia.Shop.GetNoticeReq)value, writer); break;
		case 77: Write((obritia.Shop.GetNoticeAns)value, writer); break;
		case 78: Write((obritia.Shop.BoosterData)value, writer); break;
		case 79: Write((obritia.Shop.CheckOpGiftReq)value, writer); break;
		case 80: Write((obritia.Game.RegisterUDPReq)value, writer); break;
		case 81: Write((obritia.Game.RegisterUDPAns)value, writer); break;
		case 82: Write((obritia.Game.KeepAliveReq)value, writer); break;
		case 83: Write((obritia.Game.TestAllKillReq)value, writer); break;
		case 84: Write((obritia.Game.ReadyGameReq)value, writer); break;
		case 85: Write((obritia.Game.StartGameReq)value, writer); break;
		case 86: Write((obritia.Game.StartGameNoti)value, writer); break;
		case 87: Write((obritia.Game.ChangeTeamReq)value, writer); break;
		case 88: Write((obritia.Game.ChangeTeamAns)value, writer); break;
		case 89: Write((obritia.Game.LoadSceneCompleteReq)value, writer); break;
		case 90: Write((obritia.Game.LoadSceneCompleteAns)value, writer); break;
		case 91: Write((obritia.Game.LoadSceneCompleteNoti)value, writer); break;
		case 92: Write((obritia.Game.RageReq)value, writer); break;
		case 93: Write((obritia.Game.DeathMatchInfoNoti)value, writer); break;
		case 94: Write((obritia.Game.DeathMatchKillNoti)value, writer); break;
		case 95: Write((obritia.Game.DeathMatchEndNoti)value, writer); break;
		case 96: Write((obritia.Game.ResetRoomNoti)value, writer); break;
		case 97: Write((obritia.Game.TimeSyncNoti)value, writer); break;
		case 98: Write((obritia.Game.TimeAttackStartNoti)value, writer); break;
		case 99: Write((obritia.Game.TimeAttackEndNoti)value, writer); break;
		case 100: Write((obritia.Game.RankRangeReq)value, writer); break;
		case 101: Write((obritia.Game.RankRangeAns)value, writer); break;
		case 102: Write((obritia.Game.TowerResultReq)value, writer); break;
		case 103: Write((obritia.Game.TowerResultAns)value, writer); break;
		case 104: Write((obritia.Game.RankListReq)value, writer); break;
		case 105: Write((obritia.Game.RankListAns)value, writer); break;
		case 106: Write((obritia.Game.BossRaidPhaseNoti)value, writer); break;
		case 107: Write((obritia.Game.BossRaidInfoReq)value, writer); break;
		case 108: Write((obritia.Game.BossRaidInfoAns)value, writer); break;
		case 109: Write((obritia.Game.BossRaidEndNoti)value, writer); break;
		case 110: Write((obritia.Game.BossRaidBuyKeyReq)value, writer); break;
		case 111: Write((obritia.Game.BossRaidBuyKeyAns)value, writer); break;
		case 112: Write((obritia.Game.ObjectStateChangeNoti)value, writer); break;
		case 113: Write((obritia.Game.SaveDataReq)value, writer); break;
		case 114: Write((obritia.Game.SaveDataAns)value, writer); break;
		case 115: Write((obritia.Game.LoadDataReq)value, writer); break;
		case 116: Write((obritia.Game.LoadDataAns)value, writer); break;
		case 117: Write((obritia.Game.LoadDataCompleteReq)value, writer); break;
		case 118: Write((obritia.Game.SaveDataMoveRegisterReq)value, writer); break;
		case 119: Write((obritia.Game.SaveDataMoveRegisterAns)value, writer); break;
		case 120: Write((obritia.Game.SkillAttachReq)value, writer); break;
		case 121: Write((obritia.Game.SkillReq2)value, writer); break;
		case 122: Write((obritia.Game.SkillEndReq2)value, writer); break;
		case 123: Write((obritia.Game.MoveReq2)value, writer); break;
		case 124: Write((obritia.Game.SyncPosRotReq2)value, writer); break;
		case 125: Write((obritia.Game.TowerInfoReq)value, writer); break;
		case 126: Write((obritia.Game.TowerInfoAns)value, writer); break;
		case 127: Write((obritia.Game.TowerBuyKeyReq)value, writer); break;
		case 128: Write((obritia.Game.TowerBuyKeyAns)value, writer); break;
		case 129: Write((obritia.Game.TowerStartReq)value, writer); break;
		case 130: Write((obritia.Game.TowerStartAns)value, writer); break;
		case 131: Write((obritia.Game.TowerEndNoti)value, writer); break;
		case 132: Write((obritia.Game.DeathMatchInfoReq)value, writer); break;
		case 133: Write((obritia.Game.DeathMatchInfoAns)value, writer); break;
		case 134: Write((obritia.Game.SaveCharDataReq)value, writer); break;
		case 135: Write((obritia.Game.SaveCharDataAns)value, writer); break;
		case 136: Write((obritia.Game.LoadCharDataReq)value, writer); break;
		case 137: Write((obritia.Game.LoadCharDataAns)value, writer); break;
		case 138: Write((obritia.Shop.CreateCharReq)value, writer); break;
		case 139: Write((obritia.Shop.CreateCharAns)value, writer); break;
		case 140: Write((obritia.Shop.DeleteCharReq)value, writer); break;
		case 141: Write((obritia.Shop.DeleteCharAns)value, writer); break;
		case 142: Write((obritia.Game.RankRewardReq)value, writer); break;
		case 143: Write((obritia.Game.RankRewardAns)value, writer); break;
		case 144: Write((obritia.Shop.SwitchChatReq)value, writer); break;
		case 145: Write((obritia.Shop.SwitchChatAns)value, writer); break;
		case 146: Write((obritia.Login.BanNoti)value, writer); break;
		case 147: Write((obritia.Login.CheckDeviceLoginReq)value, writer); break;
		case 148: Write((obritia.Login.CheckDeviceLoginAns)value, writer); break;
		case 149: Write((obritia.Game.JuggernautChangeNoti)value, writer); break;
		case 150: Write((obritia.Game.BanPlayerNoti)value, writer); break;
		case 151: Write((obritia.Login.Platform)value, writer); break;
		case 152: Write((obritia.Common.ServerType)value, writer); break;
		case 153: Write((obritia.Login.ServerItem)value, writer); break;
		case 154: Write((obritia.Login.LoginAns.Error)value, writer); break;
		case 155: Write((obritia.Shop.Lang)value, writer); break;
		case 156: Write((obritia.Game.Vector)value, writer); break;
		case 157: Write((obritia.Game.DropItemNoti.DropItemInfo)value, writer); break;
		case 158: Write((obritia.Game.CharacterTotalInfo)value, writer); break;
		case 159: Write((obritia.Game.RoomType)value, writer); break;
		case 160: Write((obritia.Game.RoomMatchingCategory)value, writer); break;
		case 161: Write((obritia.Game.EnterRoomAns.Error)value, writer); break;
		case 162: Write((obritia.Game.RoomState)value, writer); break;
		case 163: Write((obritia.Game.DeathMatchRecord)value, writer); break;
		case 164: Write((obritia.Game.BossRaidRecord)value, writer); break;
		case 165: Write((obritia.Game.AIState)value, writer); break;
		case 166: Write((obritia.Game.SpawnObjectInfo.DefenceModeContext)value, writer); break;
		case 167: Write((obritia.Game.UseObjectAns.Error)value, writer); break;
		case 168: Write((obritia.Game.HitReq.TargetInfo)value, writer); break;
		case 169: Write((obritia.Game.DamageNoti.TargetInfo)value, writer); break;
		case 170: Write((obritia.Game.UseItemAns.Error)value, writer); break;
		case 171: Write((obritia.Game.RoomItem)value, writer); break;
		case 172: Write((obritia.Game.ResurrectNoti.Error)value, writer); break;
		case 173: Write((obritia.Game.JDSaveData_v1.PerCharData)value, writer); break;
		case 174: Write((obritia.Shop.Transaction)value, writer); break;
		case 175: Write((obritia.Shop.ProductBuyAns.Error)value, writer); break;
		case 176: Write((obritia.Shop.ItemInfo)value, writer); break;
		case 177: Write((obritia.Shop.ProductInfo)value, writer); break;
		case 178: Write((obritia.Shop.PurchaseInfo.Type)value, writer); break;
		case 179: Write((obritia.Shop.PurchaseInfo.ResurrectInfo)value, writer); break;
		case 180: Write((obritia.Shop.PurchaseInfo.SkillInfo)value, writer); break;
		case 181: Write((obritia.Shop.EnchantItemAns.Error)value, writer); break;
		case 182: Write((obritia.Shop.ComposeItemAns.Error)value, writer); break;
		case 183: Write((obritia.Shop.ChatReq.Category)value, writer); break;
		case 184: Write((obritia.Shop.ShopLoginAns.Error)value, writer); break;
		case 185: Write((obritia.Shop.RemoveItemReq.Type)value, writer); break;
		case 186: Write((obritia.Shop.RemoveItemAns.Error)value, writer); break;
		case 187: Write((obritia.Shop.BuyTowerKeyAns.Error)value, writer); break;
		case 188: Write((obritia.Shop.DailyReportReq.CharInfo)value, writer); break;
		case 189: Write((obritia.Shop.OpGiftNoti.GiftInfo)value, writer); break;
		case 190: Write((obritia.Shop.BuySkillAns.Error)value, writer); break;
		case 191: Write((obritia.Common.NoticeType)value, writer); break;
		case 192: Write((obritia.Shop.BoosterData.BoosterInfo)value, writer); break;
		case 193: Write((obritia.Game.CharacterInstanceInfo)value, writer); break;
		case 194: Write((obritia.Game.LoadSceneCompleteAns.UsingItemInfo)value, writer); break;
		case 195: Write((obritia.Game.DeathMatchInfoNoti.PerTeamInfo)value, writer); break;
		case 196: Write((obritia.Game.DeathMatchInfoNoti.PerUserInfo)value, writer); break;
		case 197: Write((obritia.Game.DeathMatchKillPointTable)value, writer); break;
		case 198: Write((obritia.Game.DeathMatchEndNoti.EndType)value, writer); break;
		case 199: Write((obritia.Game.DeathMatchEndNoti.Winner)value, writer); break;
		case 200: Write((obritia.Game.DeathMatchEndNoti.BonusInfo)value, writer); break;
		case 201: Write((obritia.Game.RankInfo)value, writer); break;
		case 202: Write((obritia.Game.RankRangeAns.RankReward)value, writer); break;
		case 203: Write((obritia.Game.RankListReq.Item)value, writer); break;
		case 204: Write((obritia.Game.BossRaidInfoAns.ChannelItem)value, writer); break;
		case 205: Write((obritia.Game.BossRaidEndNoti.RewardInfo)value, writer); break;
		case 206: Write((obritia.Game.BossRaidBuyKeyAns.Error)value, writer); break;
		case 207: Write((obritia.Game.LoadDataAns.Error)value, writer); break;
		case 208: Write((obritia.Game.SaveDataMoveRegisterAns.Error)value, writer); break;
		case 209: Write((obritia.Game.TowerInfoAns.Error)value, writer); break;
		case 210: Write((obritia.Game.TowerBuyKeyAns.Error)value, writer); break;
		case 211: Write((obritia.Game.TowerStartAns.Error)value, writer); break;
		case 212: Write((obritia.Game.DeathMatchInfoAns.Error)value, writer); break;
		case 213: Write((obritia.Game.CharSyncData)value, writer); break;
		case 214: Write((obritia.Game.SaveCharDataReq.StageResult)value, writer); break;
		case 215: Write((obritia.Game.SaveCharDataAns.Error)value, writer); break;
		case 216: Write((obritia.Game.LoadCharDataAns.Error)value, writer); break;
		case 217: Write((obritia.Shop.CreateCharAns.Error)value, writer); break;
		case 218: Write((obritia.Shop.DeleteCharAns.Error)value, writer); break;
		case 219: Write((obritia.Game.RankRewardAns.Error)value, writer); break;
		case 220: Write((obritia.Login.BanNoti.Reason)value, writer); break;
		case 221: Write((obritia.Login.CheckDeviceLoginAns.Error)value, writer); break;
		case 222: Write((obritia.Game.BanPlayerReason)value, writer); break;
		case 223: Write((obritia.Login.ServerItem.State)value, writer); break;
		case 224: Write((obritia.Game.ItemInstance)value, writer); break;
		case 225: Write((obritia.Game.EquipedItemInfo)value, writer); break;
		case 226: Write((obritia.Game.EquipedSkillInfo)value, writer); break;
		case 227: Write((obritia.Game.JDSaveData_v1.PerItemInfo)value, writer); break;
		case 228: Write((obritia.Game.JDSaveData_v1.PerSkillInfo)value, writer); break;
		case 229: Write((obritia.Game.JDSaveData_v1.PerStageInfo)value, writer); break;
		case 230: Write((obritia.Shop.Statistics)value, writer); break;
		case 231: Write((obritia.Shop.Transaction.State)value, writer); break;
		case 232: Write((obritia.Shop.ItemInfo.ItemOption)value, writer); break;
		case 233: Write((obritia.Shop.DailyReportReq.EquipedItemInfo)value, writer); break;
		case 234: Write((obritia.Game.MoveCommand)value, writer); break;
		case 235: Write((obritia.Game.BossRaidInfoAns.RewardInfo)value, writer); break;
		case 236: Write((obritia.Game.CharSyncData.PerCharData)value, writer); break;
		case 237: Write((obritia.Game.JDSaveData_v1.PerStageInfo.Rank)value, writer); break;
		case 238: Write((obritia.Game.ItemOption)value, writer); break;
		case 239: Write((obritia.Game.CharSyncData.PerItemInfo)value, writer); break;
		case 240: Write((obritia.Game.CharSyncData.PerOption)value, writer); break;
		default:
			TypeModel.ThrowUnexpectedType(value.GetType());
			break;
		}
	}

	// 직접 작성된 Write/Read 가 없는 타입: [ProtoMember] 를 번호 순으로 따라가며 RuntimeTypeModel 과 같은 바이트를 쓰고 읽는다.
	private static IEnumerable<KeyValuePair<ProtoMemberAttribute, PropertyInfo>> Members(Type type)
	{
		return type.GetProperties()
			.Select(p => new KeyValuePair<ProtoMemberAttribute, PropertyInfo>(p.GetCustomAttribute<ProtoMemberAttribute>(), p))
			.Where(m => m.Key != null)
			.OrderBy(m => m.Key.Tag);
	}

	private static void Write<T>(T value, ProtoWriter writer)
	{
		if (typeof(T).IsEnum)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(Convert.ToInt32(value), writer);
			return;
		}
		foreach (KeyValuePair<ProtoMemberAttribute, PropertyInfo> m in Members(typeof(T)))
		{
			object field = m.Value.GetValue(value);
			if (field is IList list && !(field is byte[]))
			{
				foreach (object item in list)
				{
					WriteField(m.Key, item, writer);
				}
				continue;
			}
			if (field == null || (!m.Key.IsRequired && field.Equals(DefaultOf(m.Value))))
			{
				continue;
			}
			WriteField(m.Key, field, writer);
		}
	}

	private static object DefaultOf(PropertyInfo property)
	{
		Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
		DefaultValueAttribute attr = property.GetCustomAttribute<DefaultValueAttribute>();
		if (attr == null)
		{
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
		if (attr.Value == null || attr.Value.GetType() == type)
		{
			return attr.Value;
		}
		return type.IsEnum ? Enum.ToObject(type, attr.Value) : Convert.ChangeType(attr.Value, type);
	}

	private static void WriteField(ProtoMemberAttribute member, object field, ProtoWriter writer)
	{
		bool zigZag = member.DataFormat == DataFormat.ZigZag;
		bool fixedSize = member.DataFormat == DataFormat.FixedSize;
		switch (field)
		{
		case string text:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
			break;
		case byte[] bytes:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.String, writer);
			ProtoWriter.WriteBytes(bytes, writer);
			break;
		case bool flag:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(flag, writer);
			break;
		case int num:
			ProtoWriter.WriteFieldHeader(member.Tag, zigZag ? WireType.SignedVariant : fixedSize ? WireType.Fixed32 : WireType.Variant, writer);
			ProtoWriter.WriteInt32(num, writer);
			break;
		case uint num:
			ProtoWriter.WriteFieldHeader(member.Tag, fixedSize ? WireType.Fixed32 : WireType.Variant, writer);
			ProtoWriter.WriteUInt32(num, writer);
			break;
		case long num:
			ProtoWriter.WriteFieldHeader(member.Tag, zigZag ? WireType.SignedVariant : fixedSize ? WireType.Fixed64 : WireType.Variant, writer);
			ProtoWriter.WriteInt64(num, writer);
			break;
		case ulong num:
			ProtoWriter.WriteFieldHeader(member.Tag, fixedSize ? WireType.Fixed64 : WireType.Variant, writer);
			ProtoWriter.WriteUInt64(num, writer);
			break;
		case float num:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(num, writer);
			break;
		case double num:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.Fixed64, writer);
			ProtoWriter.WriteDouble(num, writer);
			break;
		case Enum e:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.Variant, writer);
			ProtoWriter.WriteInt32(Convert.ToInt32(e), writer);
			break;
		default:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.String, writer);
			ProtoWriter.WriteObject(field, ((MessageSerializer)writer.Model).GetKeyImpl(field.GetType()), writer);
			break;
		}
	}

	private static T Read<T>(T value, ProtoReader reader)
	{
		if (typeof(T).IsEnum)
		{
			// protobuf-net 2.4.4 은 최상위 enum 의 필드 헤더(1)를 먼저 읽고 값만 남겨 넘긴다.
			return (T)Enum.ToObject(typeof(T), reader.ReadInt32());
		}
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				ProtoReader.NoteObject(value = Activator.CreateInstance<T>(), reader);
			}
			PropertyInfo property = Members(typeof(T)).Where(m => m.Key.Tag == num).Select(m => m.Value).FirstOrDefault();
			if (property == null)
			{
				reader.SkipField();
				continue;
			}
			if (property.GetCustomAttribute<ProtoMemberAttribute>().DataFormat == DataFormat.ZigZag)
			{
				reader.Hint(WireType.SignedVariant);
			}
			Type type = property.PropertyType;
			if (typeof(IList).IsAssignableFrom(type) && type != typeof(byte[]))
			{
				IList list = (IList)property.GetValue(value);
				if (list == null)
				{
					property.SetValue(value, list = (IList)Activator.CreateInstance(type));
				}
				Type itemType = type.GetGenericArguments()[0];
				if (reader.WireType == WireType.String && itemType != typeof(string) && itemType != typeof(byte[]) && (itemType.IsValueType))
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list.Add(ReadField(itemType, null, reader));
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					list.Add(ReadField(itemType, null, reader));
				}
				continue;
			}
			property.SetValue(value, ReadField(Nullable.GetUnderlyingType(type) ?? type, property.GetValue(value), reader));
		}
		if (value == null)
		{
			ProtoReader.NoteObject(value = Activator.CreateInstance<T>(), reader);
		}
		return value;
	}

	private static object ReadField(Type type, object field, ProtoReader reader)
	{
		if (type.IsEnum)
		{
			return Enum.ToObject(type, reader.ReadInt32());
		}
		switch (Type.GetTypeCode(type))
		{
		case TypeCode.String: return reader.ReadString();
		case TypeCode.Boolean: return reader.ReadBoolean();
		case TypeCode.Int32: return reader.ReadInt32();
		case TypeCode.UInt32: return reader.ReadUInt32();
		case TypeCode.Int64: return reader.ReadInt64();
		case TypeCode.UInt64: return reader.ReadUInt64();
		case TypeCode.Single: return reader.ReadSingle();
		case TypeCode.Double: return reader.ReadDouble();
		}
		if (type == typeof(byte[]))
		{
			return ProtoReader.AppendBytes(null, reader);
		}
		return ProtoReader.ReadObject(field, ((MessageSerializer)reader.Model).GetKeyImpl(type), reader);
	}
}

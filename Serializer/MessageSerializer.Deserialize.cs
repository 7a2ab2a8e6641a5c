/*
 * Reads protobuf-net data for the Login, Game, Shop and Common types and for MessageId, choosing
 * the target type by an integer key. Deserialize, the TypeModel override, switches on the key,
 * casts the incoming object to the type that key names, and passes it with the ProtoReader to a
 * Read overload for that type. Whatever that overload returns becomes the result. Some keys name
 * types that would throw on a null unbox, so those cases test for null first and fall back to
 * default(T). The static _NNN helpers wrap that same null-to-default step, one key each, and key 0
 * is routed through _0.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using MessageId = obritia.MessageId.MessageId;
using Login = obritia.Login;
using Game = obritia.Game;
using Shop = obritia.Shop;
using Common = obritia.Common;

public sealed partial class MessageSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Reads a Login.Platform for key 151; a null value becomes default(Login.Platform), the enum's
	/// zero value, because unboxing null into an enum throws NullReferenceException.
	/// </summary>
	internal static object _151(object value, ProtoReader reader)
	{
		return value != null ? Read((Login.Platform)value, reader) : Read(default(Login.Platform), reader);
	}
	/// <summary>
	/// Key 152, Common.ServerType, with the same null-to-default rule; a boxed value of an
	/// unrelated type, such as a string, throws InvalidCastException at the unbox before Read runs.
	/// </summary>
	internal static object _152(object value, ProtoReader reader)
	{
		return value != null ? Read((Common.ServerType)value, reader) : Read(default(Common.ServerType), reader);
	}
	/// <summary>
	/// Key 154, Login.LoginAns.Error; trace: value null, so the test is false and Read gets
	/// default(Login.LoginAns.Error), numerically 0; a boxed member is unboxed and passed as is.
	/// </summary>
	internal static object _154(object value, ProtoReader reader)
	{
		return value != null ? Read((Login.LoginAns.Error)value, reader) : Read(default(Login.LoginAns.Error), reader);
	}
	/// <summary>
	/// Key 155, Shop.Lang; the method reads no fields, so value and reader are its only inputs.
	/// </summary>
	internal static object _155(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.Lang)value, reader) : Read(default(Shop.Lang), reader);
	}
	/// <summary>
	/// Key 159, Game.RoomType; keys 156 to 158 have no helper and are cast in Deserialize without a
	/// null check.
	/// </summary>
	internal static object _159(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.RoomType)value, reader) : Read(default(Game.RoomType), reader);
	}
	/// <summary>
	/// Key 160, Game.RoomMatchingCategory, read from its zero value when value is null.
	/// </summary>
	internal static object _160(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.RoomMatchingCategory)value, reader) : Read(default(Game.RoomMatchingCategory), reader);
	}
	/// <summary>
	/// Key 161, Game.EnterRoomAns.Error, guarded against a null value like the other helpers.
	/// </summary>
	internal static object _161(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.EnterRoomAns.Error)value, reader) : Read(default(Game.EnterRoomAns.Error), reader);
	}
	/// <summary>
	/// Key 162, Game.RoomState; the next helper is 165 because keys 163 and 164 take the plain
	/// cast.
	/// </summary>
	internal static object _162(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.RoomState)value, reader) : Read(default(Game.RoomState), reader);
	}

	/// <summary>
	/// Key 165, Game.AIState; null maps to the enum default before the Read call.
	/// </summary>
	internal static object _165(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.AIState)value, reader) : Read(default(Game.AIState), reader);
	}
	/// <summary>
	/// Key 167, Game.UseObjectAns.Error; key 166 sits between and is cast plainly.
	/// </summary>
	internal static object _167(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.UseObjectAns.Error)value, reader) : Read(default(Game.UseObjectAns.Error), reader);
	}
	/// <summary>
	/// Key 170, Game.UseItemAns.Error; keys 168 and 169 are plain casts.
	/// </summary>
	internal static object _170(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.UseItemAns.Error)value, reader) : Read(default(Game.UseItemAns.Error), reader);
	}
	/// <summary>
	/// Key 172, Game.ResurrectNoti.Error; key 171 is a plain cast.
	/// </summary>
	internal static object _172(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.ResurrectNoti.Error)value, reader) : Read(default(Game.ResurrectNoti.Error), reader);
	}
	/// <summary>
	/// Key 175, Shop.ProductBuyAns.Error; keys 173 and 174 are plain casts.
	/// </summary>
	internal static object _175(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.ProductBuyAns.Error)value, reader) : Read(default(Shop.ProductBuyAns.Error), reader);
	}
	/// <summary>
	/// Key 178, Shop.PurchaseInfo.Type; keys 176 and 177 are plain casts.
	/// </summary>
	internal static object _178(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.PurchaseInfo.Type)value, reader) : Read(default(Shop.PurchaseInfo.Type), reader);
	}

	/// <summary>
	/// Key 181, Shop.EnchantItemAns.Error; keys 179 and 180 are plain casts.
	/// </summary>
	internal static object _181(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.EnchantItemAns.Error)value, reader) : Read(default(Shop.EnchantItemAns.Error), reader);
	}
	/// <summary>
	/// Key 182, Shop.ComposeItemAns.Error, null read as the zero value.
	/// </summary>
	internal static object _182(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.ComposeItemAns.Error)value, reader) : Read(default(Shop.ComposeItemAns.Error), reader);
	}
	/// <summary>
	/// Key 183, Shop.ChatReq.Category, null read as the zero value.
	/// </summary>
	internal static object _183(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.ChatReq.Category)value, reader) : Read(default(Shop.ChatReq.Category), reader);
	}
	/// <summary>
	/// Key 184, Shop.ShopLoginAns.Error, null read as the zero value.
	/// </summary>
	internal static object _184(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.ShopLoginAns.Error)value, reader) : Read(default(Shop.ShopLoginAns.Error), reader);
	}
	/// <summary>
	/// Key 185, Shop.RemoveItemReq.Type, null read as the zero value.
	/// </summary>
	internal static object _185(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.RemoveItemReq.Type)value, reader) : Read(default(Shop.RemoveItemReq.Type), reader);
	}
	/// <summary>
	/// Key 186, Shop.RemoveItemAns.Error, null read as the zero value.
	/// </summary>
	internal static object _186(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.RemoveItemAns.Error)value, reader) : Read(default(Shop.RemoveItemAns.Error), reader);
	}

	/// <summary>
	/// Key 187, Shop.BuyTowerKeyAns.Error; keys 188 and 189 after it are plain casts.
	/// </summary>
	internal static object _187(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.BuyTowerKeyAns.Error)value, reader) : Read(default(Shop.BuyTowerKeyAns.Error), reader);
	}

	/// <summary>
	/// Key 190, Shop.BuySkillAns.Error, null read as the zero value.
	/// </summary>
	internal static object _190(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.BuySkillAns.Error)value, reader) : Read(default(Shop.BuySkillAns.Error), reader);
	}
	/// <summary>
	/// Key 191, Common.NoticeType; keys 192 to 197 after it are plain casts.
	/// </summary>
	internal static object _191(object value, ProtoReader reader)
	{
		return value != null ? Read((Common.NoticeType)value, reader) : Read(default(Common.NoticeType), reader);
	}

	/// <summary>
	/// Key 0, MessageId; of all these helpers, only this one is called by name from Deserialize,
	/// while the other keys repeat the same expression inline.
	/// </summary>
	internal static object _0(object value, ProtoReader reader)
	{
		return value != null ? Read((MessageId)value, reader) : Read(default(MessageId), reader);
	}

	/// <summary>
	/// Key 198, Game.DeathMatchEndNoti.EndType, null read as default(EndType).
	/// </summary>
	internal static object _198(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.DeathMatchEndNoti.EndType)value, reader) : Read(default(Game.DeathMatchEndNoti.EndType), reader);
	}

	/// <summary>
	/// Key 199, Game.DeathMatchEndNoti.Winner; keys 200 to 205 after it are plain casts.
	/// </summary>
	internal static object _199(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.DeathMatchEndNoti.Winner)value, reader) : Read(default(Game.DeathMatchEndNoti.Winner), reader);
	}
	/// <summary>
	/// Key 206, Game.BossRaidBuyKeyAns.Error, null read as the zero value.
	/// </summary>
	internal static object _206(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.BossRaidBuyKeyAns.Error)value, reader) : Read(default(Game.BossRaidBuyKeyAns.Error), reader);
	}
	/// <summary>
	/// Key 207, Game.LoadDataAns.Error, null read as the zero value.
	/// </summary>
	internal static object _207(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.LoadDataAns.Error)value, reader) : Read(default(Game.LoadDataAns.Error), reader);
	}
	/// <summary>
	/// Key 208, Game.SaveDataMoveRegisterAns.Error, null read as the zero value.
	/// </summary>
	internal static object _208(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.SaveDataMoveRegisterAns.Error)value, reader) : Read(default(Game.SaveDataMoveRegisterAns.Error), reader);
	}
	/// <summary>
	/// Key 209, Game.TowerInfoAns.Error, null read as the zero value.
	/// </summary>
	internal static object _209(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.TowerInfoAns.Error)value, reader) : Read(default(Game.TowerInfoAns.Error), reader);
	}
	/// <summary>
	/// Key 210, Game.TowerBuyKeyAns.Error, null read as the zero value.
	/// </summary>
	internal static object _210(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.TowerBuyKeyAns.Error)value, reader) : Read(default(Game.TowerBuyKeyAns.Error), reader);
	}
	/// <summary>
	/// Key 211, Game.TowerStartAns.Error, null read as the zero value.
	/// </summary>
	internal static object _211(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.TowerStartAns.Error)value, reader) : Read(default(Game.TowerStartAns.Error), reader);
	}

	/// <summary>
	/// Key 212, Game.DeathMatchInfoAns.Error; keys 213 and 214 after it are plain casts.
	/// </summary>
	internal static object _212(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.DeathMatchInfoAns.Error)value, reader) : Read(default(Game.DeathMatchInfoAns.Error), reader);
	}
	/// <summary>
	/// Key 215, Game.SaveCharDataAns.Error, null read as the zero value.
	/// </summary>
	internal static object _215(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.SaveCharDataAns.Error)value, reader) : Read(default(Game.SaveCharDataAns.Error), reader);
	}
	/// <summary>
	/// Key 216, Game.LoadCharDataAns.Error, null read as the zero value.
	/// </summary>
	internal static object _216(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.LoadCharDataAns.Error)value, reader) : Read(default(Game.LoadCharDataAns.Error), reader);
	}
	/// <summary>
	/// Key 217, Shop.CreateCharAns.Error, null read as the zero value.
	/// </summary>
	internal static object _217(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.CreateCharAns.Error)value, reader) : Read(default(Shop.CreateCharAns.Error), reader);
	}
	/// <summary>
	/// Key 218, Shop.DeleteCharAns.Error, null read as the zero value.
	/// </summary>
	internal static object _218(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.DeleteCharAns.Error)value, reader) : Read(default(Shop.DeleteCharAns.Error), reader);
	}
	/// <summary>
	/// Key 219, Game.RankRewardAns.Error, null read as the zero value.
	/// </summary>
	internal static object _219(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.RankRewardAns.Error)value, reader) : Read(default(Game.RankRewardAns.Error), reader);
	}
	/// <summary>
	/// Key 220, Login.BanNoti.Reason, null read as the zero value.
	/// </summary>
	internal static object _220(object value, ProtoReader reader)
	{
		return value != null ? Read((Login.BanNoti.Reason)value, reader) : Read(default(Login.BanNoti.Reason), reader);
	}

	/// <summary>
	/// Key 221, Login.CheckDeviceLoginAns.Error, null read as the zero value.
	/// </summary>
	internal static object _221(object value, ProtoReader reader)
	{
		return value != null ? Read((Login.CheckDeviceLoginAns.Error)value, reader) : Read(default(Login.CheckDeviceLoginAns.Error), reader);
	}
	/// <summary>
	/// Key 222, Game.BanPlayerReason, null read as the zero value.
	/// </summary>
	internal static object _222(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.BanPlayerReason)value, reader) : Read(default(Game.BanPlayerReason), reader);
	}
	/// <summary>
	/// Key 223, Login.ServerItem.State; keys 224 to 230 after it are plain casts.
	/// </summary>
	internal static object _223(object value, ProtoReader reader)
	{
		return value != null ? Read((Login.ServerItem.State)value, reader) : Read(default(Login.ServerItem.State), reader);
	}
	/// <summary>
	/// Key 231, Shop.Transaction.State, null read as the zero value.
	/// </summary>
	internal static object _231(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.Transaction.State)value, reader) : Read(default(Shop.Transaction.State), reader);
	}
	/// <summary>
	/// Key 237, Game.JDSaveData_v1.PerStageInfo.Rank, the last guarded key; keys 238 to 240 are
	/// plain casts.
	/// </summary>
	internal static object _237(object value, ProtoReader reader)
	{
		return value != null ? Read((Game.JDSaveData_v1.PerStageInfo.Rank)value, reader) : Read(default(Game.JDSaveData_v1.PerStageInfo.Rank), reader);
	}

	/// <summary>
	/// The key selects the type and value is cast to it; a cast that fails throws before any bytes
	/// are read from the reader.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader reader)
	{
		// Every branch, default included, assigns result, so the single return below always has a
		// value.
		object result;
		// Each key from 0 through 240 has its own case; renumbering a case changes which type that
		// key reads as.
		switch (key)
		{
		// A key outside 0 to 240 returns null rather than throwing, so a caller cannot tell an
		// unknown key from a null Read result.
		default:
			result = null;
			break;
		// Key 0 is the only case that calls a helper instead of writing the cast inline.
		case 0:
			result = _0(value, reader);
			break;
		// Keys 1 to 150 cast with no null check: a null value reaches Read as null, and an object
		// of another type throws InvalidCastException.
		case 1: result = Read((Login.LoginReq)value, reader); break;
		case 2: result = Read((Login.LogoutReq)value, reader); break;
		case 3: result = Read((Login.LogoutAns)value, reader); break;
		case 4: result = Read((Login.ServerListReq)value, reader); break;
		case 5: result = Read((Login.ServerListAns)value, reader); break;
		case 6: result = Read((Login.LoginByKeyReq)value, reader); break;
		case 7: result = Read((Login.LoginAns)value, reader); break;
		case 8: result = Read((Game.CharacterSimpleInfo)value, reader); break;
		case 9: result = Read((Game.MoveReq)value, reader); break;
		case 10: result = Read((Game.MoveNoti)value, reader); break;
		case 11: result = Read((Game.LeaveRoomReq)value, reader); break;
		case 12: result = Read((Game.LeaveRoomNoti)value, reader); break;
		case 13: result = Read((Game.DropItemNoti)value, reader); break;
		case 14: result = Read((Game.PickUpItemReq)value, reader); break;
		case 15: result = Read((Game.PickUpItemAns)value, reader); break;
		case 16: result = Read((Game.EnterRoomReq)value, reader); break;
		case 17: result = Read((Game.EnterRoomAns)value, reader); break;
		case 18: result = Read((Game.EnterRoomNoti)value, reader); break;
		case 19: result = Read((Game.SkillReq)value, reader); break;
		case 20: result = Read((Game.SpawnObjectInfo)value, reader); break;
		case 21: result = Read((Game.SpawnObjectNoti)value, reader); break;
		case 22: result = Read((Game.DestroyObjectNoti)value, reader); break;
		case 23: result = Read((Game.UseObjectReq)value, reader); break;
		case 24: result = Read((Game.UseObjectAns)value, reader); break;
		case 25: result = Read((Game.RegenObjectNoti)value, reader); break;
		case 26: result = Read((Game.TriggerNoti)value, reader); break;
		case 27: result = Read((Game.HpChangeNoti)value, reader); break;
		case 28: result = Read((Game.MpChangeNoti)value, reader); break;
		case 29: result = Read((Game.ChaseTargetNoti)value, reader); break;
		case 30: result = Read((Game.AttackTargetNoti)value, reader); break;
		case 31: result = Read((Game.HitReq)value, reader); break;
		case 32: result = Read((Game.DamageNoti)value, reader); break;
		case 33: result = Read((Game.SyncPosNoti)value, reader); break;
		case 34: result = Read((Game.SyncPosRotReq)value, reader); break;
		case 35: result = Read((Game.UseItemReq)value, reader); break;
		case 36: result = Read((Game.UseItemAns)value, reader); break;
		case 37: result = Read((Game.RoomListReq)value, reader); break;
		case 38: result = Read((Game.RoomListAns)value, reader); break;
		case 39: result = Read((Game.LevelUpReq)value, reader); break;
		case 40: result = Read((Game.SkillEndReq)value, reader); break;
		case 41: result = Read((Game.ResurrectReq)value, reader); break;
		case 42: result = Read((Game.ResurrectNoti)value, reader); break;
		// JDSaveData_v1 is key 43, while its nested types are keys 173, 227 to 229 and 237, so
		// nested types are not numbered next to their parent.
		case 43: result = Read((Game.JDSaveData_v1)value, reader); break;
		case 44: result = Read((Shop.SavedTransactions)value, reader); break;
		case 45: result = Read((Shop.ProductBuyReq)value, reader); break;
		case 46: result = Read((Shop.ProductBuyAns)value, reader); break;
		case 47: result = Read((Shop.ProductListReq)value, reader); break;
		case 48: result = Read((Shop.ProductListAns)value, reader); break;
		case 49: result = Read((Shop.PurchaseInfo)value, reader); break;
		case 50: result = Read((Shop.PurchaseSyncReq)value, reader); break;
		case 51: result = Read((Shop.PurchaseSyncAns)value, reader); break;
		case 52: result = Read((Shop.EnchantItemReq)value, reader); break;
		case 53: result = Read((Shop.EnchantItemAns)value, reader); break;
		case 54: result = Read((Shop.ComposeItemReq)value, reader); break;
		case 55: result = Read((Shop.ComposeItemAns)value, reader); break;
		case 56: result = Read((Shop.ChatReq)value, reader); break;
		case 57: result = Read((Shop.ShopLoginReq)value, reader); break;
		case 58: result = Read((Shop.ShopLoginAns)value, reader); break;
		case 59: result = Read((Shop.LogReq)value, reader); break;
		case 60: result = Read((Shop.RemoveItemReq)value, reader); break;
		case 61: result = Read((Shop.RemoveItemAns)value, reader); break;
		case 62: result = Read((Shop.CheckGiftReq)value, reader); break;
		case 63: result = Read((Shop.CheckGiftAns)value, reader); break;
		case 64: result = Read((Shop.PurchaseVerificationReq)value, reader); break;
		case 65: result = Read((Shop.PurchaseVerificationAns)value, reader); break;
		case 66: result = Read((Shop.BuyTowerKeyReq)value, reader); break;
		case 67: result = Read((Shop.BuyTowerKeyAns)value, reader); break;
		case 68: result = Read((Shop.DailyReportReq)value, reader); break;
		case 69: result = Read((Shop.OpGiftNoti)value, reader); break;
		case 70: result = Read((Shop.OpRecvGiftReq)value, reader); break;
		case 71: result = Read((Shop.OpRecvGiftAns)value, reader); break;
		case 72: result = Read((Shop.OpenGachaReq)value, reader); break;
		case 73: result = Read((Shop.OpenGachaAns)value, reader); break;
		case 74: result = Read((Shop.BuySkillReq)value, reader); break;
		case 75: result = Read((Shop.BuySkillAns)value, reader); break;
		case 76: result = Read((Shop.GetNoticeReq)value, reader); break;
		case 77: result = Read((Shop.GetNoticeAns)value, reader); break;
		case 78: result = Read((Shop.BoosterData)value, reader); break;
		case 79: result = Read((Shop.CheckOpGiftReq)value, reader); break;
		case 80: result = Read((Game.RegisterUDPReq)value, reader); break;
		case 81: result = Read((Game.RegisterUDPAns)value, reader); break;
		case 82: result = Read((Game.KeepAliveReq)value, reader); break;
		case 83: result = Read((Game.TestAllKillReq)value, reader); break;
		case 84: result = Read((Game.ReadyGameReq)value, reader); break;
		case 85: result = Read((Game.StartGameReq)value, reader); break;
		case 86: result = Read((Game.StartGameNoti)value, reader); break;
		case 87: result = Read((Game.ChangeTeamReq)value, reader); break;
		case 88: result = Read((Game.ChangeTeamAns)value, reader); break;
		case 89: result = Read((Game.LoadSceneCompleteReq)value, reader); break;
		case 90: result = Read((Game.LoadSceneCompleteAns)value, reader); break;
		case 91: result = Read((Game.LoadSceneCompleteNoti)value, reader); break;
		case 92: result = Read((Game.RageReq)value, reader); break;
		case 93: result = Read((Game.DeathMatchInfoNoti)value, reader); break;
		case 94: result = Read((Game.DeathMatchKillNoti)value, reader); break;
		case 95: result = Read((Game.DeathMatchEndNoti)value, reader); break;
		case 96: result = Read((Game.ResetRoomNoti)value, reader); break;
		case 97: result = Read((Game.TimeSyncNoti)value, reader); break;
		case 98: result = Read((Game.TimeAttackStartNoti)value, reader); break;
		case 99: result = Read((Game.TimeAttackEndNoti)value, reader); break;
		case 100: result = Read((Game.RankRangeReq)value, reader); break;
		case 101: result = Read((Game.RankRangeAns)value, reader); break;
		case 102: result = Read((Game.TowerResultReq)value, reader); break;
		case 103: result = Read((Game.TowerResultAns)value, reader); break;
		case 104: result = Read((Game.RankListReq)value, reader); break;
		case 105: result = Read((Game.RankListAns)value, reader); break;
		case 106: result = Read((Game.BossRaidPhaseNoti)value, reader); break;
		case 107: result = Read((Game.BossRaidInfoReq)value, reader); break;
		case 108: result = Read((Game.BossRaidInfoAns)value, reader); break;
		case 109: result = Read((Game.BossRaidEndNoti)value, reader); break;
		case 110: result = Read((Game.BossRaidBuyKeyReq)value, reader); break;
		case 111: result = Read((Game.BossRaidBuyKeyAns)value, reader); break;
		case 112: result = Read((Game.ObjectStateChangeNoti)value, reader); break;
		case 113: result = Read((Game.SaveDataReq)value, reader); break;
		case 114: result = Read((Game.SaveDataAns)value, reader); break;
		case 115: result = Read((Game.LoadDataReq)value, reader); break;
		case 116: result = Read((Game.LoadDataAns)value, reader); break;
		case 117: result = Read((Game.LoadDataCompleteReq)value, reader); break;
		case 118: result = Read((Game.SaveDataMoveRegisterReq)value, reader); break;
		case 119: result = Read((Game.SaveDataMoveRegisterAns)value, reader); break;
		case 120: result = Read((Game.SkillAttachReq)value, reader); break;
		case 121: result = Read((Game.SkillReq2)value, reader); break;
		case 122: result = Read((Game.SkillEndReq2)value, reader); break;
		case 123: result = Read((Game.MoveReq2)value, reader); break;
		case 124: result = Read((Game.SyncPosRotReq2)value, reader); break;
		case 125: result = Read((Game.TowerInfoReq)value, reader); break;
		case 126: result = Read((Game.TowerInfoAns)value, reader); break;
		case 127: result = Read((Game.TowerBuyKeyReq)value, reader); break;
		case 128: result = Read((Game.TowerBuyKeyAns)value, reader); break;
		case 129: result = Read((Game.TowerStartReq)value, reader); break;
		case 130: result = Read((Game.TowerStartAns)value, reader); break;
		case 131: result = Read((Game.TowerEndNoti)value, reader); break;
		case 132: result = Read((Game.DeathMatchInfoReq)value, reader); break;
		case 133: result = Read((Game.DeathMatchInfoAns)value, reader); break;
		case 134: result = Read((Game.SaveCharDataReq)value, reader); break;
		case 135: result = Read((Game.SaveCharDataAns)value, reader); break;
		case 136: result = Read((Game.LoadCharDataReq)value, reader); break;
		case 137: result = Read((Game.LoadCharDataAns)value, reader); break;
		case 138: result = Read((Shop.CreateCharReq)value, reader); break;
		case 139: result = Read((Shop.CreateCharAns)value, reader); break;
		case 140: result = Read((Shop.DeleteCharReq)value, reader); break;
		case 141: result = Read((Shop.DeleteCharAns)value, reader); break;
		case 142: result = Read((Game.RankRewardReq)value, reader); break;
		case 143: result = Read((Game.RankRewardAns)value, reader); break;
		case 144: result = Read((Shop.SwitchChatReq)value, reader); break;
		case 145: result = Read((Shop.SwitchChatAns)value, reader); break;
		case 146: result = Read((Login.BanNoti)value, reader); break;
		case 147: result = Read((Login.CheckDeviceLoginReq)value, reader); break;
		case 148: result = Read((Login.CheckDeviceLoginAns)value, reader); break;
		case 149: result = Read((Game.JuggernautChangeNoti)value, reader); break;
		case 150: result = Read((Game.BanPlayerNoti)value, reader); break;
		// From key 151 on, cases that need a null test use this guarded ternary inline; it matches
		// the body of _151, so a change to the null rule must be made in both places.
		case 151:
			result = value != null ? Read((Login.Platform)value, reader) : Read(default(Login.Platform), reader);
			break;
		case 152:
			result = value != null ? Read((Common.ServerType)value, reader) : Read(default(Common.ServerType), reader);
			break;
		// Login.ServerItem takes a plain cast here, while its nested State at key 223 takes the
		// guarded form.
		case 153: result = Read((Login.ServerItem)value, reader); break;
		case 154:
			result = value != null ? Read((Login.LoginAns.Error)value, reader) : Read(default(Login.LoginAns.Error), reader);
			break;
		case 155:
			result = value != null ? Read((Shop.Lang)value, reader) : Read(default(Shop.Lang), reader);
			break;
		case 156: result = Read((Game.Vector)value, reader); break;
		case 157: result = Read((Game.DropItemNoti.DropItemInfo)value, reader); break;
		case 158: result = Read((Game.CharacterTotalInfo)value, reader); break;
		// Trace for key 159 with value null: value != null is false, so Read receives
		// default(Game.RoomType), numerically 0; with a boxed RoomType, that member is unboxed and
		// passed on.
		case 159:
			result = value != null ? Read((Game.RoomType)value, reader) : Read(default(Game.RoomType), reader);
			break;
		case 160:
			result = value != null ? Read((Game.RoomMatchingCategory)value, reader) : Read(default(Game.RoomMatchingCategory), reader);
			break;
		case 161:
			result = value != null ? Read((Game.EnterRoomAns.Error)value, reader) : Read(default(Game.EnterRoomAns.Error), reader);
			break;
		case 162:
			result = value != null ? Read((Game.RoomState)value, reader) : Read(default(Game.RoomState), reader);
			break;
		case 163: result = Read((Game.DeathMatchRecord)value, reader); break;
		case 164: result = Read((Game.BossRaidRecord)value, reader); break;
		case 165:
			result = value != null ? Read((Game.AIState)value, reader) : Read(default(Game.AIState), reader);
			break;
		case 166: result = Read((Game.SpawnObjectInfo.DefenceModeContext)value, reader); break;
		case 167:
			result = value != null ? Read((Game.UseObjectAns.Error)value, reader) : Read(default(Game.UseObjectAns.Error), reader);
			break;
		case 168: result = Read((Game.HitReq.TargetInfo)value, reader); break;
		case 169: result = Read((Game.DamageNoti.TargetInfo)value, reader); break;
		case 170:
			result = value != null ? Read((Game.UseItemAns.Error)value, reader) : Read(default(Game.UseItemAns.Error), reader);
			break;
		case 171: result = Read((Game.RoomItem)value, reader); break;
		case 172:
			result = value != null ? Read((Game.ResurrectNoti.Error)value, reader) : Read(default(Game.ResurrectNoti.Error), reader);
			break;
		case 173: result = Read((Game.JDSaveData_v1.PerCharData)value, reader); break;
		case 174: result = Read((Shop.Transaction)value, reader); break;
		case 175:
			result = value != null ? Read((Shop.ProductBuyAns.Error)value, reader) : Read(default(Shop.ProductBuyAns.Error), reader);
			break;
		case 176: result = Read((Shop.ItemInfo)value, reader); break;
		case 177: result = Read((Shop.ProductInfo)value, reader); break;
		case 178:
			result = value != null ? Read((Shop.PurchaseInfo.Type)value, reader) : Read(default(Shop.PurchaseInfo.Type), reader);
			break;
		case 179: result = Read((Shop.PurchaseInfo.ResurrectInfo)value, reader); break;
		case 180: result = Read((Shop.PurchaseInfo.SkillInfo)value, reader); break;
		case 181:
			result = value != null ? Read((Shop.EnchantItemAns.Error)value, reader) : Read(default(Shop.EnchantItemAns.Error), reader);
			break;
		case 182:
			result = value != null ? Read((Shop.ComposeItemAns.Error)value, reader) : Read(default(Shop.ComposeItemAns.Error), reader);
			break;
		case 183:
			result = value != null ? Read((Shop.ChatReq.Category)value, reader) : Read(default(Shop.ChatReq.Category), reader);
			break;
		case 184:
			result = value != null ? Read((Shop.ShopLoginAns.Error)value, reader) : Read(default(Shop.ShopLoginAns.Error), reader);
			break;
		case 185:
			result = value != null ? Read((Shop.RemoveItemReq.Type)value, reader) : Read(default(Shop.RemoveItemReq.Type), reader);
			break;
		case 186:
			result = value != null ? Read((Shop.RemoveItemAns.Error)value, reader) : Read(default(Shop.RemoveItemAns.Error), reader);
			break;
		case 187:
			result = value != null ? Read((Shop.BuyTowerKeyAns.Error)value, reader) : Read(default(Shop.BuyTowerKeyAns.Error), reader);
			break;
		case 188: result = Read((Shop.DailyReportReq.CharInfo)value, reader); break;
		case 189: result = Read((Shop.OpGiftNoti.GiftInfo)value, reader); break;
		case 190:
			result = value != null ? Read((Shop.BuySkillAns.Error)value, reader) : Read(default(Shop.BuySkillAns.Error), reader);
			break;
		case 191:
			result = value != null ? Read((Common.NoticeType)value, reader) : Read(default(Common.NoticeType), reader);
			break;
		case 192: result = Read((Shop.BoosterData.BoosterInfo)value, reader); break;
		case 193: result = Read((Game.CharacterInstanceInfo)value, reader); break;
		case 194: result = Read((Game.LoadSceneCompleteAns.UsingItemInfo)value, reader); break;
		case 195: result = Read((Game.DeathMatchInfoNoti.PerTeamInfo)value, reader); break;
		case 196: result = Read((Game.DeathMatchInfoNoti.PerUserInfo)value, reader); break;
		case 197: result = Read((Game.DeathMatchKillPointTable)value, reader); break;
		case 198:
			result = value != null ? Read((Game.DeathMatchEndNoti.EndType)value, reader) : Read(default(Game.DeathMatchEndNoti.EndType), reader);
			break;
		case 199:
			result = value != null ? Read((Game.DeathMatchEndNoti.Winner)value, reader) : Read(default(Game.DeathMatchEndNoti.Winner), reader);
			break;
		case 200: result = Read((Game.DeathMatchEndNoti.BonusInfo)value, reader); break;
		case 201: result = Read((Game.RankInfo)value, reader); break;
		case 202: result = Read((Game.RankRangeAns.RankReward)value, reader); break;
		case 203: result = Read((Game.RankListReq.Item)value, reader); break;
		case 204: result = Read((Game.BossRaidInfoAns.ChannelItem)value, reader); break;
		case 205: result = Read((Game.BossRaidEndNoti.RewardInfo)value, reader); break;
		case 206:
			result = value != null ? Read((Game.BossRaidBuyKeyAns.Error)value, reader) : Read(default(Game.BossRaidBuyKeyAns.Error), reader);
			break;
		case 207:
			result = value != null ? Read((Game.LoadDataAns.Error)value, reader) : Read(default(Game.LoadDataAns.Error), reader);
			break;
		case 208:
			result = value != null ? Read((Game.SaveDataMoveRegisterAns.Error)value, reader) : Read(default(Game.SaveDataMoveRegisterAns.Error), reader);
			break;
		case 209:
			result = value != null ? Read((Game.TowerInfoAns.Error)value, reader) : Read(default(Game.TowerInfoAns.Error), reader);
			break;
		case 210:
			result = value != null ? Read((Game.TowerBuyKeyAns.Error)value, reader) : Read(default(Game.TowerBuyKeyAns.Error), reader);
			break;
		case 211:
			result = value != null ? Read((Game.TowerStartAns.Error)value, reader) : Read(default(Game.TowerStartAns.Error), reader);
			break;
		case 212:
			result = value != null ? Read((Game.DeathMatchInfoAns.Error)value, reader) : Read(default(Game.DeathMatchInfoAns.Error), reader);
			break;
		case 213: result = Read((Game.CharSyncData)value, reader); break;
		case 214: result = Read((Game.SaveCharDataReq.StageResult)value, reader); break;
		case 215:
			result = value != null ? Read((Game.SaveCharDataAns.Error)value, reader) : Read(default(Game.SaveCharDataAns.Error), reader);
			break;
		case 216:
			result = value != null ? Read((Game.LoadCharDataAns.Error)value, reader) : Read(default(Game.LoadCharDataAns.Error), reader);
			break;
		case 217:
			result = value != null ? Read((Shop.CreateCharAns.Error)value, reader) : Read(default(Shop.CreateCharAns.Error), reader);
			break;
		case 218:
			result = value != null ? Read((Shop.DeleteCharAns.Error)value, reader) : Read(default(Shop.DeleteCharAns.Error), reader);
			break;
		case 219:
			result = value != null ? Read((Game.RankRewardAns.Error)value, reader) : Read(default(Game.RankRewardAns.Error), reader);
			break;
		case 220:
			result = value != null ? Read((Login.BanNoti.Reason)value, reader) : Read(default(Login.BanNoti.Reason), reader);
			break;
		case 221:
			result = value != null ? Read((Login.CheckDeviceLoginAns.Error)value, reader) : Read(default(Login.CheckDeviceLoginAns.Error), reader);
			break;
		case 222:
			result = value != null ? Read((Game.BanPlayerReason)value, reader) : Read(default(Game.BanPlayerReason), reader);
			break;
		case 223:
			result = value != null ? Read((Login.ServerItem.State)value, reader) : Read(default(Login.ServerItem.State), reader);
			break;
		// Keys 224 to 240 are mostly plain casts; only 231 and 237 use the guarded form.
		case 224: result = Read((Game.ItemInstance)value, reader); break;
		case 225: result = Read((Game.EquipedItemInfo)value, reader); break;
		case 226: result = Read((Game.EquipedSkillInfo)value, reader); break;
		case 227: result = Read((Game.JDSaveData_v1.PerItemInfo)value, reader); break;
		case 228: result = Read((Game.JDSaveData_v1.PerSkillInfo)value, reader); break;
		case 229: result = Read((Game.JDSaveData_v1.PerStageInfo)value, reader); break;
		case 230: result = Read((Shop.Statistics)value, reader); break;
		case 231:
			result = value != null ? Read((Shop.Transaction.State)value, reader) : Read(default(Shop.Transaction.State), reader);
			break;
		case 232: result = Read((Shop.ItemInfo.ItemOption)value, reader); break;
		case 233: result = Read((Shop.DailyReportReq.EquipedItemInfo)value, reader); break;
		case 234: result = Read((Game.MoveCommand)value, reader); break;
		case 235: result = Read((Game.BossRaidInfoAns.RewardInfo)value, reader); break;
		case 236: result = Read((Game.CharSyncData.PerCharData)value, reader); break;
		case 237:
			result = value != null ? Read((Game.JDSaveData_v1.PerStageInfo.Rank)value, reader) : Read(default(Game.JDSaveData_v1.PerStageInfo.Rank), reader);
			break;
		case 238: result = Read((Game.ItemOption)value, reader); break;
		case 239: result = Read((Game.CharSyncData.PerItemInfo)value, reader); break;
		// Key 240 is the highest key handled; a new type needs its own case here, and a guarded
		// form if a null value cannot be unboxed into it.
		case 240: result = Read((Game.CharSyncData.PerOption)value, reader); break;
		}
		// The only exit from the method, returning either the Read result or null from the default
		// branch.
		return result;
	}
}

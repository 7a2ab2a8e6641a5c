using System;
using ProtoBuf;
using ProtoBuf.Meta;
using MessageId = obritia.MessageId.MessageId;
using Log = obritia.Login;
using Player = obritia.Game;
using Shop = obritia.Shop;
using Common = obritia.Common;

public sealed partial class MessageSerializer : ProtoBuf.Meta.TypeModel
{
	#region Nested type: Type151
	internal static object _151(object value, ProtoReader reader)
	{
		return value != null ? Read((Log.Platform)value, reader) : Read(default(Log.Platform), reader);
	}
	#endregion
	#region Nested type: Type152
	internal static object _152(object value, ProtoReader reader)
	{
		return value != null ? Read((Common.ServerType)value, reader) : Read(default(Common.ServerType), reader);
	}
	#endregion
	#region Nested type: Type154
	internal static object _154(object value, ProtoReader reader)
	{
		return value != null ? Read((Log.LoginAns.Error)value, reader) : Read(default(Log.LoginAns.Error), reader);
	}
	#endregion
	#region Nested type: Type155
	internal static object _155(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.Lang)value, reader) : Read(default(Shop.Lang), reader);
	}
	#endregion
	#region Nested type: Type159
	internal static object _159(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.RoomType)value, reader) : Read(default(Player.RoomType), reader);
	}
	#endregion
	#region Nested type: Type160
	internal static object _160(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.RoomMatchingCategory)value, reader) : Read(default(Player.RoomMatchingCategory), reader);
	}
	#endregion
	#region Nested type: Type161
	internal static object _161(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.EnterRoomAns.Error)value, reader) : Read(default(Player.EnterRoomAns.Error), reader);
	}
	#endregion
	#region Nested type: Type162
	internal static object _162(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.RoomState)value, reader) : Read(default(Player.RoomState), reader);
	}
	#endregion

	#region Nested type: Type165
	internal static object _165(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.AIState)value, reader) : Read(default(Player.AIState), reader);
	}
	#endregion
	#region Nested type: Type167
	internal static object _167(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.UseObjectAns.Error)value, reader) : Read(default(Player.UseObjectAns.Error), reader);
	}
	#endregion
	#region Nested type: Type170
	internal static object _170(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.UseItemAns.Error)value, reader) : Read(default(Player.UseItemAns.Error), reader);
	}
	#endregion
	#region Nested type: Type172
	internal static object _172(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.ResurrectNoti.Error)value, reader) : Read(default(Player.ResurrectNoti.Error), reader);
	}
	#endregion
	#region Nested type: Type175
	internal static object _175(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.ProductBuyAns.Error)value, reader) : Read(default(Shop.ProductBuyAns.Error), reader);
	}
	#endregion
	#region Nested type: Type178
	internal static object _178(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.PurchaseInfo.Type)value, reader) : Read(default(Shop.PurchaseInfo.Type), reader);
	}
	#endregion

	#region Nested type: Type181
	internal static object _181(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.EnchantItemAns.Error)value, reader) : Read(default(Shop.EnchantItemAns.Error), reader);
	}
	#endregion
	#region Nested type: Type182
	internal static object _182(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.ComposeItemAns.Error)value, reader) : Read(default(Shop.ComposeItemAns.Error), reader);
	}
	#endregion
	#region Nested type: Type183
	internal static object _183(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.ChatReq.Category)value, reader) : Read(default(Shop.ChatReq.Category), reader);
	}
	#endregion
	#region Nested type: Type184
	internal static object _184(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.ShopLoginAns.Error)value, reader) : Read(default(Shop.ShopLoginAns.Error), reader);
	}
	#endregion
	#region Nested type: Type185
	internal static object _185(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.RemoveItemReq.Type)value, reader) : Read(default(Shop.RemoveItemReq.Type), reader);
	}
	#endregion
	#region Nested type: Type186
	internal static object _186(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.RemoveItemAns.Error)value, reader) : Read(default(Shop.RemoveItemAns.Error), reader);
	}
	#endregion

	#region Nested type: Type187
	internal static object _187(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.BuyTowerKeyAns.Error)value, reader) : Read(default(Shop.BuyTowerKeyAns.Error), reader);
	}
	#endregion

	#region Nested type: Type190
	internal static object _190(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.BuySkillAns.Error)value, reader) : Read(default(Shop.BuySkillAns.Error), reader);
	}
	#endregion
	#region Nested type: Type191
	internal static object _191(object value, ProtoReader reader)
	{
		return value != null ? Read((Common.NoticeType)value, reader) : Read(default(Common.NoticeType), reader);
	}
	#endregion

	#region Nested type: Type0
	internal static object _0(object value, ProtoReader reader)
	{
		return value != null ? Read((MessageId)value, reader) : Read(default(MessageId), reader);
	}
	#endregion

	#region Nested type: Type198
	internal static object _198(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.DeathMatchEndNoti.EndType)value, reader) : Read(default(Player.DeathMatchEndNoti.EndType), reader);
	}
	#endregion

	#region Nested type: Type199
	internal static object _199(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.DeathMatchEndNoti.Winner)value, reader) : Read(default(Player.DeathMatchEndNoti.Winner), reader);
	}
	#endregion
	#region Nested type: Type206
	internal static object _206(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.BossRaidBuyKeyAns.Error)value, reader) : Read(default(Player.BossRaidBuyKeyAns.Error), reader);
	}
	#endregion
	#region Nested type: Type207
	internal static object _207(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.LoadDataAns.Error)value, reader) : Read(default(Player.LoadDataAns.Error), reader);
	}
	#endregion
	#region Nested type: Type208
	internal static object _208(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.SaveDataMoveRegisterAns.Error)value, reader) : Read(default(Player.SaveDataMoveRegisterAns.Error), reader);
	}
	#endregion
	#region Nested type: Type209
	internal static object _209(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.TowerInfoAns.Error)value, reader) : Read(default(Player.TowerInfoAns.Error), reader);
	}
	#endregion
	#region Nested type: Type210
	internal static object _210(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.TowerBuyKeyAns.Error)value, reader) : Read(default(Player.TowerBuyKeyAns.Error), reader);
	}
	#endregion
	#region Nested type: Type211
	internal static object _211(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.TowerStartAns.Error)value, reader) : Read(default(Player.TowerStartAns.Error), reader);
	}
	#endregion

	#region Nested type: Type212
	internal static object _212(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.DeathMatchInfoAns.Error)value, reader) : Read(default(Player.DeathMatchInfoAns.Error), reader);
	}
	#endregion
	#region Nested type: Type215
	internal static object _215(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.SaveCharDataAns.Error)value, reader) : Read(default(Player.SaveCharDataAns.Error), reader);
	}
	#endregion
	#region Nested type: Type216
	internal static object _216(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.LoadCharDataAns.Error)value, reader) : Read(default(Player.LoadCharDataAns.Error), reader);
	}
	#endregion
	#region Nested type: Type217
	internal static object _217(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.CreateCharAns.Error)value, reader) : Read(default(Shop.CreateCharAns.Error), reader);
	}
	#endregion
	#region Nested type: Type218
	internal static object _218(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.DeleteCharAns.Error)value, reader) : Read(default(Shop.DeleteCharAns.Error), reader);
	}
	#endregion
	#region Nested type: Type219
	internal static object _219(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.RankRewardAns.Error)value, reader) : Read(default(Player.RankRewardAns.Error), reader);
	}
	#endregion
	#region Nested type: Type220
	internal static object _220(object value, ProtoReader reader)
	{
		return value != null ? Read((Log.BanNoti.Reason)value, reader) : Read(default(Log.BanNoti.Reason), reader);
	}
	#endregion

	#region Nested type: Type221
	internal static object _221(object value, ProtoReader reader)
	{
		return value != null ? Read((Log.CheckDeviceLoginAns.Error)value, reader) : Read(default(Log.CheckDeviceLoginAns.Error), reader);
	}
	#endregion
	#region Nested type: Type222
	internal static object _222(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.BanPlayerReason)value, reader) : Read(default(Player.BanPlayerReason), reader);
	}
	#endregion
	#region Nested type: Type223
	internal static object _223(object value, ProtoReader reader)
	{
		return value != null ? Read((Log.ServerItem.State)value, reader) : Read(default(Log.ServerItem.State), reader);
	}
	#endregion
	#region Nested type: Type231
	internal static object _231(object value, ProtoReader reader)
	{
		return value != null ? Read((Shop.Transaction.State)value, reader) : Read(default(Shop.Transaction.State), reader);
	}
	#endregion
	#region Nested type: Type237
	internal static object _237(object value, ProtoReader reader)
	{
		return value != null ? Read((Player.JDSaveData_v1.PerStageInfo.Rank)value, reader) : Read(default(Player.JDSaveData_v1.PerStageInfo.Rank), reader);
	}
	#endregion

	protected override object Deserialize(int key, object value, ProtoReader reader)
	{
		object result;
		switch (key)
		{
		default:
			result = null;
			break;
		case 0:
			result = _0(value, reader);
			break;
		case 1: result = Read((Log.LoginReq)value, reader); break;
		case 2: result = Read((Log.LogoutReq)value, reader); break;
		case 3: result = Read((Log.LogoutAns)value, reader); break;
		case 4: result = Read((Log.ServerListReq)value, reader); break;
		case 5: result = Read((Log.ServerListAns)value, reader); break;
		case 6: result = Read((Log.LoginByKeyReq)value, reader); break;
		case 7: result = Read((Log.LoginAns)value, reader); break;
		case 8: result = Read((Player.CharacterSimpleInfo)value, reader); break;
		case 9: result = Read((Player.MoveReq)value, reader); break;
		case 10: result = Read((Player.MoveNoti)value, reader); break;
		case 11: result = Read((Player.LeaveRoomReq)value, reader); break;
		case 12: result = Read((Player.LeaveRoomNoti)value, reader); break;
		case 13: result = Read((Player.DropItemNoti)value, reader); break;
		case 14: result = Read((Player.PickUpItemReq)value, reader); break;
		case 15: result = Read((Player.PickUpItemAns)value, reader); break;
		case 16: result = Read((Player.EnterRoomReq)value, reader); break;
		case 17: result = Read((Player.EnterRoomAns)value, reader); break;
		case 18: result = Read((Player.EnterRoomNoti)value, reader); break;
		case 19: result = Read((Player.SkillReq)value, reader); break;
		case 20: result = Read((Player.SpawnObjectInfo)value, reader); break;
		case 21: result = Read((Player.SpawnObjectNoti)value, reader); break;
		case 22: result = Read((Player.DestroyObjectNoti)value, reader); break;
		case 23: result = Read((Player.UseObjectReq)value, reader); break;
		case 24: result = Read((Player.UseObjectAns)value, reader); break;
		case 25: result = Read((Player.RegenObjectNoti)value, reader); break;
		case 26: result = Read((Player.TriggerNoti)value, reader); break;
		case 27: result = Read((Player.HpChangeNoti)value, reader); break;
		case 28: result = Read((Player.MpChangeNoti)value, reader); break;
		case 29: result = Read((Player.ChaseTargetNoti)value, reader); break;
		case 30: result = Read((Player.AttackTargetNoti)value, reader); break;
		case 31: result = Read((Player.HitReq)value, reader); break;
		case 32: result = Read((Player.DamageNoti)value, reader); break;
		case 33: result = Read((Player.SyncPosNoti)value, reader); break;
		case 34: result = Read((Player.SyncPosRotReq)value, reader); break;
		case 35: result = Read((Player.UseItemReq)value, reader); break;
		case 36: result = Read((Player.UseItemAns)value, reader); break;
		case 37: result = Read((Player.RoomListReq)value, reader); break;
		case 38: result = Read((Player.RoomListAns)value, reader); break;
		case 39: result = Read((Player.LevelUpReq)value, reader); break;
		case 40: result = Read((Player.SkillEndReq)value, reader); break;
		case 41: result = Read((Player.ResurrectReq)value, reader); break;
		case 42: result = Read((Player.ResurrectNoti)value, reader); break;
		case 43: result = Read((Player.JDSaveData_v1)value, reader); break;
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
		case 80: result = Read((Player.RegisterUDPReq)value, reader); break;
		case 81: result = Read((Player.RegisterUDPAns)value, reader); break;
		case 82: result = Read((Player.KeepAliveReq)value, reader); break;
		case 83: result = Read((Player.TestAllKillReq)value, reader); break;
		case 84: result = Read((Player.ReadyGameReq)value, reader); break;
		case 85: result = Read((Player.StartGameReq)value, reader); break;
		case 86: result = Read((Player.StartGameNoti)value, reader); break;
		case 87: result = Read((Player.ChangeTeamReq)value, reader); break;
		case 88: result = Read((Player.ChangeTeamAns)value, reader); break;
		case 89: result = Read((Player.LoadSceneCompleteReq)value, reader); break;
		case 90: result = Read((Player.LoadSceneCompleteAns)value, reader); break;
		case 91: result = Read((Player.LoadSceneCompleteNoti)value, reader); break;
		case 92: result = Read((Player.RageReq)value, reader); break;
		case 93: result = Read((Player.DeathMatchInfoNoti)value, reader); break;
		case 94: result = Read((Player.DeathMatchKillNoti)value, reader); break;
		case 95: result = Read((Player.DeathMatchEndNoti)value, reader); break;
		case 96: result = Read((Player.ResetRoomNoti)value, reader); break;
		case 97: result = Read((Player.TimeSyncNoti)value, reader); break;
		case 98: result = Read((Player.TimeAttackStartNoti)value, reader); break;
		case 99: result = Read((Player.TimeAttackEndNoti)value, reader); break;
		case 100: result = Read((Player.RankRangeReq)value, reader); break;
		case 101: result = Read((Player.RankRangeAns)value, reader); break;
		case 102: result = Read((Player.TowerResultReq)value, reader); break;
		case 103: result = Read((Player.TowerResultAns)value, reader); break;
		case 104: result = Read((Player.RankListReq)value, reader); break;
		case 105: result = Read((Player.RankListAns)value, reader); break;
		case 106: result = Read((Player.BossRaidPhaseNoti)value, reader); break;
		case 107: result = Read((Player.BossRaidInfoReq)value, reader); break;
		case 108: result = Read((Player.BossRaidInfoAns)value, reader); break;
		case 109: result = Read((Player.BossRaidEndNoti)value, reader); break;
		case 110: result = Read((Player.BossRaidBuyKeyReq)value, reader); break;
		case 111: result = Read((Player.BossRaidBuyKeyAns)value, reader); break;
		case 112: result = Read((Player.ObjectStateChangeNoti)value, reader); break;
		case 113: result = Read((Player.SaveDataReq)value, reader); break;
		case 114: result = Read((Player.SaveDataAns)value, reader); break;
		case 115: result = Read((Player.LoadDataReq)value, reader); break;
		case 116: result = Read((Player.LoadDataAns)value, reader); break;
		case 117: result = Read((Player.LoadDataCompleteReq)value, reader); break;
		case 118: result = Read((Player.SaveDataMoveRegisterReq)value, reader); break;
		case 119: result = Read((Player.SaveDataMoveRegisterAns)value, reader); break;
		case 120: result = Read((Player.SkillAttachReq)value, reader); break;
		case 121: result = Read((Player.SkillReq2)value, reader); break;
		case 122: result = Read((Player.SkillEndReq2)value, reader); break;
		case 123: result = Read((Player.MoveReq2)value, reader); break;
		case 124: result = Read((Player.SyncPosRotReq2)value, reader); break;
		case 125: result = Read((Player.TowerInfoReq)value, reader); break;
		case 126: result = Read((Player.TowerInfoAns)value, reader); break;
		case 127: result = Read((Player.TowerBuyKeyReq)value, reader); break;
		case 128: result = Read((Player.TowerBuyKeyAns)value, reader); break;
		case 129: result = Read((Player.TowerStartReq)value, reader); break;
		case 130: result = Read((Player.TowerStartAns)value, reader); break;
		case 131: result = Read((Player.TowerEndNoti)value, reader); break;
		case 132: result = Read((Player.DeathMatchInfoReq)value, reader); break;
		case 133: result = Read((Player.DeathMatchInfoAns)value, reader); break;
		case 134: result = Read((Player.SaveCharDataReq)value, reader); break;
		case 135: result = Read((Player.SaveCharDataAns)value, reader); break;
		case 136: result = Read((Player.LoadCharDataReq)value, reader); break;
		case 137: result = Read((Player.LoadCharDataAns)value, reader); break;
		case 138: result = Read((Shop.CreateCharReq)value, reader); break;
		case 139: result = Read((Shop.CreateCharAns)value, reader); break;
		case 140: result = Read((Shop.DeleteCharReq)value, reader); break;
		case 141: result = Read((Shop.DeleteCharAns)value, reader); break;
		case 142: result = Read((Player.RankRewardReq)value, reader); break;
		case 143: result = Read((Player.RankRewardAns)value, reader); break;
		case 144: result = Read((Shop.SwitchChatReq)value, reader); break;
		case 145: result = Read((Shop.SwitchChatAns)value, reader); break;
		case 146: result = Read((Log.BanNoti)value, reader); break;
		case 147: result = Read((Log.CheckDeviceLoginReq)value, reader); break;
		case 148: result = Read((Log.CheckDeviceLoginAns)value, reader); break;
		case 149: result = Read((Player.JuggernautChangeNoti)value, reader); break;
		case 150: result = Read((Player.BanPlayerNoti)value, reader); break;
		case 151:
			result = value != null ? Read((Log.Platform)value, reader) : Read(default(Log.Platform), reader);
			break;
		case 152:
			result = value != null ? Read((Common.ServerType)value, reader) : Read(default(Common.ServerType), reader);
			break;
		case 153: result = Read((Log.ServerItem)value, reader); break;
		case 154:
			result = value != null ? Read((Log.LoginAns.Error)value, reader) : Read(default(Log.LoginAns.Error), reader);
			break;
		case 155:
			result = value != null ? Read((Shop.Lang)value, reader) : Read(default(Shop.Lang), reader);
			break;
		case 156: result = Read((Player.Vector)value, reader); break;
		case 157: result = Read((Player.DropItemNoti.DropItemInfo)value, reader); break;
		case 158: result = Read((Player.CharacterTotalInfo)value, reader); break;
		case 159:
			result = value != null ? Read((Player.RoomType)value, reader) : Read(default(Player.RoomType), reader);
			break;
		case 160:
			result = value != null ? Read((Player.RoomMatchingCategory)value, reader) : Read(default(Player.RoomMatchingCategory), reader);
			break;
		case 161:
			result = value != null ? Read((Player.EnterRoomAns.Error)value, reader) : Read(default(Player.EnterRoomAns.Error), reader);
			break;
		case 162:
			result = value != null ? Read((Player.RoomState)value, reader) : Read(default(Player.RoomState), reader);
			break;
		case 163: result = Read((Player.DeathMatchRecord)value, reader); break;
		case 164: result = Read((Player.BossRaidRecord)value, reader); break;
		case 165:
			result = value != null ? Read((Player.AIState)value, reader) : Read(default(Player.AIState), reader);
			break;
		case 166: result = Read((Player.SpawnObjectInfo.DefenceModeContext)value, reader); break;
		case 167:
			result = value != null ? Read((Player.UseObjectAns.Error)value, reader) : Read(default(Player.UseObjectAns.Error), reader);
			break;
		case 168: result = Read((Player.HitReq.TargetInfo)value, reader); break;
		case 169: result = Read((Player.DamageNoti.TargetInfo)value, reader); break;
		case 170:
			result = value != null ? Read((Player.UseItemAns.Error)value, reader) : Read(default(Player.UseItemAns.Error), reader);
			break;
		case 171: result = Read((Player.RoomItem)value, reader); break;
		case 172:
			result = value != null ? Read((Player.ResurrectNoti.Error)value, reader) : Read(default(Player.ResurrectNoti.Error), reader);
			break;
		case 173: result = Read((Player.JDSaveData_v1.PerCharData)value, reader); break;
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
		case 193: result = Read((Player.CharacterInstanceInfo)value, reader); break;
		case 194: result = Read((Player.LoadSceneCompleteAns.UsingItemInfo)value, reader); break;
		case 195: result = Read((Player.DeathMatchInfoNoti.PerTeamInfo)value, reader); break;
		case 196: result = Read((Player.DeathMatchInfoNoti.PerUserInfo)value, reader); break;
		case 197: result = Read((Player.DeathMatchKillPointTable)value, reader); break;
		case 198:
			result = value != null ? Read((Player.DeathMatchEndNoti.EndType)value, reader) : Read(default(Player.DeathMatchEndNoti.EndType), reader);
			break;
		case 199:
			result = value != null ? Read((Player.DeathMatchEndNoti.Winner)value, reader) : Read(default(Player.DeathMatchEndNoti.Winner), reader);
			break;
		case 200: result = Read((Player.DeathMatchEndNoti.BonusInfo)value, reader); break;
		case 201: result = Read((Player.RankInfo)value, reader); break;
		case 202: result = Read((Player.RankRangeAns.RankReward)value, reader); break;
		case 203: result = Read((Player.RankListReq.Item)value, reader); break;
		case 204: result = Read((Player.BossRaidInfoAns.ChannelItem)value, reader); break;
		case 205: result = Read((Player.BossRaidEndNoti.RewardInfo)value, reader); break;
		case 206:
			result = value != null ? Read((Player.BossRaidBuyKeyAns.Error)value, reader) : Read(default(Player.BossRaidBuyKeyAns.Error), reader);
			break;
		case 207:
			result = value != null ? Read((Player.LoadDataAns.Error)value, reader) : Read(default(Player.LoadDataAns.Error), reader);
			break;
		case 208:
			result = value != null ? Read((Player.SaveDataMoveRegisterAns.Error)value, reader) : Read(default(Player.SaveDataMoveRegisterAns.Error), reader);
			break;
		case 209:
			result = value != null ? Read((Player.TowerInfoAns.Error)value, reader) : Read(default(Player.TowerInfoAns.Error), reader);
			break;
		case 210:
			result = value != null ? Read((Player.TowerBuyKeyAns.Error)value, reader) : Read(default(Player.TowerBuyKeyAns.Error), reader);
			break;
		case 211:
			result = value != null ? Read((Player.TowerStartAns.Error)value, reader) : Read(default(Player.TowerStartAns.Error), reader);
			break;
		case 212:
			result = value != null ? Read((Player.DeathMatchInfoAns.Error)value, reader) : Read(default(Player.DeathMatchInfoAns.Error), reader);
			break;
		case 213: result = Read((Player.CharSyncData)value, reader); break;
		case 214: result = Read((Player.SaveCharDataReq.StageResult)value, reader); break;
		case 215:
			result = value != null ? Read((Player.SaveCharDataAns.Error)value, reader) : Read(default(Player.SaveCharDataAns.Error), reader);
			break;
		case 216:
			result = value != null ? Read((Player.LoadCharDataAns.Error)value, reader) : Read(default(Player.LoadCharDataAns.Error), reader);
			break;
		case 217:
			result = value != null ? Read((Shop.CreateCharAns.Error)value, reader) : Read(default(Shop.CreateCharAns.Error), reader);
			break;
		case 218:
			result = value != null ? Read((Shop.DeleteCharAns.Error)value, reader) : Read(default(Shop.DeleteCharAns.Error), reader);
			break;
		case 219:
			result = value != null ? Read((Player.RankRewardAns.Error)value, reader) : Read(default(Player.RankRewardAns.Error), reader);
			break;
		case 220:
			result = value != null ? Read((Log.BanNoti.Reason)value, reader) : Read(default(Log.BanNoti.Reason), reader);
			break;
		case 221:
			result = value != null ? Read((Log.CheckDeviceLoginAns.Error)value, reader) : Read(default(Log.CheckDeviceLoginAns.Error), reader);
			break;
		case 222:
			result = value != null ? Read((Player.BanPlayerReason)value, reader) : Read(default(Player.BanPlayerReason), reader);
			break;
		case 223:
			result = value != null ? Read((Log.ServerItem.State)value, reader) : Read(default(Log.ServerItem.State), reader);
			break;
		case 224: result = Read((Player.ItemInstance)value, reader); break;
		case 225: result = Read((Player.EquipedItemInfo)value, reader); break;
		case 226: result = Read((Player.EquipedSkillInfo)value, reader); break;
		case 227: result = Read((Player.JDSaveData_v1.PerItemInfo)value, reader); break;
		case 228: result = Read((Player.JDSaveData_v1.PerSkillInfo)value, reader); break;
		case 229: result = Read((Player.JDSaveData_v1.PerStageInfo)value, reader); break;
		case 230: result = Read((Shop.Statistics)value, reader); break;
		case 231:
			result = value != null ? Read((Shop.Transaction.State)value, reader) : Read(default(Shop.Transaction.State), reader);
			break;
		case 232: result = Read((Shop.ItemInfo.ItemOption)value, reader); break;
		case 233: result = Read((Shop.DailyReportReq.EquipedItemInfo)value, reader); break;
		case 234: result = Read((Player.MoveCommand)value, reader); break;
		case 235: result = Read((Player.BossRaidInfoAns.RewardInfo)value, reader); break;
		case 236: result = Read((Player.CharSyncData.PerCharData)value, reader); break;
		case 237:
			result = value != null ? Read((Player.JDSaveData_v1.PerStageInfo.Rank)value, reader) : Read(default(Player.JDSaveData_v1.PerStageInfo.Rank), reader);
			break;
		case 238: result = Read((Player.ItemOption)value, reader); break;
		case 239: result = Read((Player.CharSyncData.PerItemInfo)value, reader); break;
		case 240: result = Read((Player.CharSyncData.PerOption)value, reader); break;
		}
		return result;
	}
}

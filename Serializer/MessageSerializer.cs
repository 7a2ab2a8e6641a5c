/*
 * Implements a protobuf-net TypeModel that encodes and decodes the message and enum types listed
 * in knownTypes by reflecting over their [ProtoMember] properties. A type's position in knownTypes
 * is its integer key. GetKeyImpl maps a Type to that index, and Serialize switches on the key to
 * cast the object and call the generic Write<T>. Write<T> walks the tagged public properties in
 * tag order, and WriteField picks a wire type for each value, sending nested objects back through
 * the model under their own key so the same switch handles them. Read<T> and ReadField do the
 * reverse: they match each incoming field header to a property by tag, skip unknown tags, and
 * create lists and the target object on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

using obritia.Login;
using obritia.Game;
using obritia.MessageId;
using obritia.Shop;

public sealed partial class MessageSerializer : TypeModel
{
	/// <summary>
	/// A type's position in this array is the key that Serialize switches on, so the order must
	/// match the case numbers there. A new type belongs at the end together with a new case of the
	/// same number; inserting one in the middle would shift the key of every later type.
	/// </summary>
	Type[] knownTypes;
	public MessageSerializer()
	{
		// Enums are listed alongside messages so that a top-level enum value also gets a key and
		// reaches the enum branch of Write<T>. The array is built once per instance, and every
		// GetKeyImpl call scans it.
		knownTypes = new Type[]{typeof(obritia.MessageId.MessageId), typeof(obritia.Login.LoginReq), typeof(obritia.Login.LogoutReq), typeof(obritia.Login.LogoutAns), typeof(obritia.Login.ServerListReq), typeof(obritia.Login.ServerListAns), typeof(obritia.Login.LoginByKeyReq), typeof(obritia.Login.LoginAns), typeof(obritia.Game.CharacterSimpleInfo), typeof(obritia.Game.MoveReq), typeof(obritia.Game.MoveNoti), typeof(obritia.Game.LeaveRoomReq), typeof(obritia.Game.LeaveRoomNoti), typeof(obritia.Game.DropItemNoti), typeof(obritia.Game.PickUpItemReq), typeof(obritia.Game.PickUpItemAns), typeof(obritia.Game.EnterRoomReq), typeof(obritia.Game.EnterRoomAns), typeof(obritia.Game.EnterRoomNoti), typeof(obritia.Game.SkillReq), typeof(obritia.Game.SpawnObjectInfo), typeof(obritia.Game.SpawnObjectNoti), typeof(obritia.Game.DestroyObjectNoti), typeof(obritia.Game.UseObjectReq), typeof(obritia.Game.UseObjectAns), typeof(obritia.Game.RegenObjectNoti), typeof(obritia.Game.TriggerNoti), typeof(obritia.Game.HpChangeNoti), typeof(obritia.Game.MpChangeNoti), typeof(obritia.Game.ChaseTargetNoti), typeof(obritia.Game.AttackTargetNoti), typeof(obritia.Game.HitReq), typeof(obritia.Game.DamageNoti), typeof(obritia.Game.SyncPosNoti), typeof(obritia.Game.SyncPosRotReq), typeof(obritia.Game.UseItemReq), typeof(obritia.Game.UseItemAns), typeof(obritia.Game.RoomListReq), typeof(obritia.Game.RoomListAns), typeof(obritia.Game.LevelUpReq), typeof(obritia.Game.SkillEndReq), typeof(obritia.Game.ResurrectReq), typeof(obritia.Game.ResurrectNoti), typeof(obritia.Game.JDSaveData_v1), typeof(obritia.Shop.SavedTransactions), typeof(obritia.Shop.ProductBuyReq), typeof(obritia.Shop.ProductBuyAns), typeof(obritia.Shop.ProductListReq), typeof(obritia.Shop.ProductListAns), typeof(obritia.Shop.PurchaseInfo), typeof(obritia.Shop.PurchaseSyncReq), typeof(obritia.Shop.PurchaseSyncAns), typeof(obritia.Shop.EnchantItemReq), typeof(obritia.Shop.EnchantItemAns), typeof(obritia.Shop.ComposeItemReq), typeof(obritia.Shop.ComposeItemAns), typeof(obritia.Shop.ChatReq), typeof(obritia.Shop.ShopLoginReq), typeof(obritia.Shop.ShopLoginAns), typeof(obritia.Shop.LogReq), typeof(obritia.Shop.RemoveItemReq), typeof(obritia.Shop.RemoveItemAns), typeof(obritia.Shop.CheckGiftReq), typeof(obritia.Shop.CheckGiftAns), typeof(obritia.Shop.PurchaseVerificationReq), typeof(obritia.Shop.PurchaseVerificationAns), typeof(obritia.Shop.BuyTowerKeyReq), typeof(obritia.Shop.BuyTowerKeyAns), typeof(obritia.Shop.DailyReportReq), typeof(obritia.Shop.OpGiftNoti), typeof(obritia.Shop.OpRecvGiftReq), typeof(obritia.Shop.OpRecvGiftAns), typeof(obritia.Shop.OpenGachaReq), typeof(obritia.Shop.OpenGachaAns), typeof(obritia.Shop.BuySkillReq), typeof(obritia.Shop.BuySkillAns), typeof(obritia.Shop.GetNoticeReq), typeof(obritia.Shop.GetNoticeAns), typeof(obritia.Shop.BoosterData), typeof(obritia.Shop.CheckOpGiftReq), typeof(obritia.Game.RegisterUDPReq), typeof(obritia.Game.RegisterUDPAns), typeof(obritia.Game.KeepAliveReq), typeof(obritia.Game.TestAllKillReq), typeof(obritia.Game.ReadyGameReq), typeof(obritia.Game.StartGameReq), typeof(obritia.Game.StartGameNoti), typeof(obritia.Game.ChangeTeamReq), typeof(obritia.Game.ChangeTeamAns), typeof(obritia.Game.LoadSceneCompleteReq), typeof(obritia.Game.LoadSceneCompleteAns), typeof(obritia.Game.LoadSceneCompleteNoti), typeof(obritia.Game.RageReq), typeof(obritia.Game.DeathMatchInfoNoti), typeof(obritia.Game.DeathMatchKillNoti), typeof(obritia.Game.DeathMatchEndNoti), typeof(obritia.Game.ResetRoomNoti), typeof(obritia.Game.TimeSyncNoti), typeof(obritia.Game.TimeAttackStartNoti), typeof(obritia.Game.TimeAttackEndNoti), typeof(obritia.Game.RankRangeReq), typeof(obritia.Game.RankRangeAns), typeof(obritia.Game.TowerResultReq), typeof(obritia.Game.TowerResultAns), typeof(obritia.Game.RankListReq), typeof(obritia.Game.RankListAns), typeof(obritia.Game.BossRaidPhaseNoti), typeof(obritia.Game.BossRaidInfoReq), typeof(obritia.Game.BossRaidInfoAns), typeof(obritia.Game.BossRaidEndNoti), typeof(obritia.Game.BossRaidBuyKeyReq), typeof(obritia.Game.BossRaidBuyKeyAns), typeof(obritia.Game.ObjectStateChangeNoti), typeof(obritia.Game.SaveDataReq), typeof(obritia.Game.SaveDataAns), typeof(obritia.Game.LoadDataReq), typeof(obritia.Game.LoadDataAns), typeof(obritia.Game.LoadDataCompleteReq), typeof(obritia.Game.SaveDataMoveRegisterReq), typeof(obritia.Game.SaveDataMoveRegisterAns), typeof(obritia.Game.SkillAttachReq), typeof(obritia.Game.SkillReq2), typeof(obritia.Game.SkillEndReq2), typeof(obritia.Game.MoveReq2), typeof(obritia.Game.SyncPosRotReq2), typeof(obritia.Game.TowerInfoReq), typeof(obritia.Game.TowerInfoAns), typeof(obritia.Game.TowerBuyKeyReq), typeof(obritia.Game.TowerBuyKeyAns), typeof(obritia.Game.TowerStartReq), typeof(obritia.Game.TowerStartAns), typeof(obritia.Game.TowerEndNoti), typeof(obritia.Game.DeathMatchInfoReq), typeof(obritia.Game.DeathMatchInfoAns), typeof(obritia.Game.SaveCharDataReq), typeof(obritia.Game.SaveCharDataAns), typeof(obritia.Game.LoadCharDataReq), typeof(obritia.Game.LoadCharDataAns), typeof(obritia.Shop.CreateCharReq), typeof(obritia.Shop.CreateCharAns), typeof(obritia.Shop.DeleteCharReq), typeof(obritia.Shop.DeleteCharAns), typeof(obritia.Game.RankRewardReq), typeof(obritia.Game.RankRewardAns), typeof(obritia.Shop.SwitchChatReq), typeof(obritia.Shop.SwitchChatAns), typeof(obritia.Login.BanNoti), typeof(obritia.Login.CheckDeviceLoginReq), typeof(obritia.Login.CheckDeviceLoginAns), typeof(obritia.Game.JuggernautChangeNoti), typeof(obritia.Game.BanPlayerNoti), typeof(obritia.Login.Platform), typeof(obritia.Common.ServerType), typeof(obritia.Login.ServerItem), typeof(obritia.Login.LoginAns.Error), typeof(obritia.Shop.Lang), typeof(obritia.Game.Vector), typeof(obritia.Game.DropItemNoti.DropItemInfo), typeof(obritia.Game.CharacterTotalInfo), typeof(obritia.Game.RoomType), typeof(obritia.Game.RoomMatchingCategory), typeof(obritia.Game.EnterRoomAns.Error), typeof(obritia.Game.RoomState), typeof(obritia.Game.DeathMatchRecord), typeof(obritia.Game.BossRaidRecord), typeof(obritia.Game.AIState), typeof(obritia.Game.SpawnObjectInfo.DefenceModeContext), typeof(obritia.Game.UseObjectAns.Error), typeof(obritia.Game.HitReq.TargetInfo), typeof(obritia.Game.DamageNoti.TargetInfo), typeof(obritia.Game.UseItemAns.Error), typeof(obritia.Game.RoomItem), typeof(obritia.Game.ResurrectNoti.Error), typeof(obritia.Game.JDSaveData_v1.PerCharData), typeof(obritia.Shop.Transaction), typeof(obritia.Shop.ProductBuyAns.Error), typeof(obritia.Shop.ItemInfo), typeof(obritia.Shop.ProductInfo), typeof(obritia.Shop.PurchaseInfo.Type), typeof(obritia.Shop.PurchaseInfo.ResurrectInfo), typeof(obritia.Shop.PurchaseInfo.SkillInfo), typeof(obritia.Shop.EnchantItemAns.Error), typeof(obritia.Shop.ComposeItemAns.Error), typeof(obritia.Shop.ChatReq.Category), typeof(obritia.Shop.ShopLoginAns.Error), typeof(obritia.Shop.RemoveItemReq.Type), typeof(obritia.Shop.RemoveItemAns.Error), typeof(obritia.Shop.BuyTowerKeyAns.Error), typeof(obritia.Shop.DailyReportReq.CharInfo), typeof(obritia.Shop.OpGiftNoti.GiftInfo), typeof(obritia.Shop.BuySkillAns.Error), typeof(obritia.Common.NoticeType), typeof(obritia.Shop.BoosterData.BoosterInfo), typeof(obritia.Game.CharacterInstanceInfo), typeof(obritia.Game.LoadSceneCompleteAns.UsingItemInfo), typeof(obritia.Game.DeathMatchInfoNoti.PerTeamInfo), typeof(obritia.Game.DeathMatchInfoNoti.PerUserInfo), typeof(obritia.Game.DeathMatchKillPointTable), typeof(obritia.Game.DeathMatchEndNoti.EndType), typeof(obritia.Game.DeathMatchEndNoti.Winner), typeof(obritia.Game.DeathMatchEndNoti.BonusInfo), typeof(obritia.Game.RankInfo), typeof(obritia.Game.RankRangeAns.RankReward), typeof(obritia.Game.RankListReq.Item), typeof(obritia.Game.BossRaidInfoAns.ChannelItem), typeof(obritia.Game.BossRaidEndNoti.RewardInfo), typeof(obritia.Game.BossRaidBuyKeyAns.Error), typeof(obritia.Game.LoadDataAns.Error), typeof(obritia.Game.SaveDataMoveRegisterAns.Error), typeof(obritia.Game.TowerInfoAns.Error), typeof(obritia.Game.TowerBuyKeyAns.Error), typeof(obritia.Game.TowerStartAns.Error), typeof(obritia.Game.DeathMatchInfoAns.Error), typeof(obritia.Game.CharSyncData), typeof(obritia.Game.SaveCharDataReq.StageResult), typeof(obritia.Game.SaveCharDataAns.Error), typeof(obritia.Game.LoadCharDataAns.Error), typeof(obritia.Shop.CreateCharAns.Error), typeof(obritia.Shop.DeleteCharAns.Error), typeof(obritia.Game.RankRewardAns.Error), typeof(obritia.Login.BanNoti.Reason), typeof(obritia.Login.CheckDeviceLoginAns.Error), typeof(obritia.Game.BanPlayerReason), typeof(obritia.Login.ServerItem.State), typeof(obritia.Game.ItemInstance), typeof(obritia.Game.EquipedItemInfo), typeof(obritia.Game.EquipedSkillInfo), typeof(obritia.Game.JDSaveData_v1.PerItemInfo), typeof(obritia.Game.JDSaveData_v1.PerSkillInfo), typeof(obritia.Game.JDSaveData_v1.PerStageInfo), typeof(obritia.Shop.Statistics), typeof(obritia.Shop.Transaction.State), typeof(obritia.Shop.ItemInfo.ItemOption), typeof(obritia.Shop.DailyReportReq.EquipedItemInfo), typeof(obritia.Game.MoveCommand), typeof(obritia.Game.BossRaidInfoAns.RewardInfo), typeof(obritia.Game.CharSyncData.PerCharData), typeof(obritia.Game.JDSaveData_v1.PerStageInfo.Rank), typeof(obritia.Game.ItemOption), typeof(obritia.Game.CharSyncData.PerItemInfo), typeof(obritia.Game.CharSyncData.PerOption)};
	}

	/// <summary>
	/// Array.IndexOf compares Type objects for equality, so only the exact runtime type is found. A
	/// subclass or any type absent from knownTypes gets -1, and if a type were listed twice the
	/// first index would win. The result feeds Serialize and the nested-object paths in WriteField
	/// and ReadField.
	/// </summary>
	protected override int GetKeyImpl(Type key)
	{
		return Array.IndexOf(knownTypes, key);
	}

	/// <summary>
	/// The cast in each case fixes T for Write&lt;T&gt;, so the members reflected are those of the
	/// listed type. A key that does not match the value's actual type makes the cast throw
	/// InvalidCastException.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter writer)
	{
		switch (key)
		{
		// Example: LoginReq sits at index 1 of knownTypes, so GetKeyImpl returns 1 for it and case
		// 1 calls Write<LoginReq>.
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
		// Enum keys such as this one reach the enum branch of Write<T>, which wraps the value as
		// field 1.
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
		// Any key with no case ends here, including -1 from GetKeyImpl for a type missing from
		// knownTypes. ThrowUnexpectedType raises an exception that names the value's type.
		default:
			TypeModel.ThrowUnexpectedType(value.GetType());
			break;
		}
	}

	// 직접 작성된 Write/Read 가 없는 타입: [ProtoMember] 를 번호 순으로 따라가며 RuntimeTypeModel 과 같은 바이트를 쓰고 읽는다.
	private static IEnumerable<KeyValuePair<ProtoMemberAttribute, PropertyInfo>> Members(Type type)
	{
		// Reflection runs on every call, and only public properties are considered. Properties
		// without ProtoMemberAttribute drop out, and the rest are sorted by Tag, which fixes the
		// order in which fields are written. Read calls this once per incoming field to find the
		// property for a tag.
		return type.GetProperties()
			.Select(p => new KeyValuePair<ProtoMemberAttribute, PropertyInfo>(p.GetCustomAttribute<ProtoMemberAttribute>(), p))
			.Where(m => m.Key != null)
			.OrderBy(m => m.Key.Tag);
	}

	/// <summary>
	/// Writes a message body only, for the static type T. The length framing of nested messages
	/// comes from ProtoWriter.WriteObject in WriteField, not from here.
	/// </summary>
	private static void Write<T>(T value, ProtoWriter writer)
	{
		if (typeof(T).IsEnum)
		{
			// A top-level enum is written as if it were a message with a single varint field 1.
			// For example, a value numbered 3 becomes the bytes 0x08 0x03, where the header byte
			// is (1 << 3) | 0.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			// Convert.ToInt32 throws OverflowException for an enum whose underlying value does not
			// fit in an int.
			ProtoWriter.WriteInt32(Convert.ToInt32(value), writer);
			return;
		}
		foreach (KeyValuePair<ProtoMemberAttribute, PropertyInfo> m in Members(typeof(T)))
		{
			// Value-type members come back boxed, so the type switch in WriteField and the Equals
			// check below compare by value.
			object field = m.Value.GetValue(value);
			// byte[] implements IList but must go out as a single length-delimited field, so it is
			// excluded here. Any other list writes every element under the same tag, one header
			// per element with no packed block. An empty list writes nothing, and a null list
			// fails the 'is' test and is dropped by the null check below.
			if (field is IList list && !(field is byte[]))
			{
				// List elements are not filtered by the default-value check, so a 0 inside a list
				// of ints is still written.
				foreach (object item in list)
				{
					WriteField(m.Key, item, writer);
				}
				continue;
			}
			// Null is never written, even for IsRequired members. A non-required member is omitted
			// when it equals DefaultOf: with no DefaultValueAttribute an int of 0 is skipped,
			// while with [DefaultValue(5)] a 5 is skipped and a 0 is written. Required members are
			// written even when they hold the default.
			if (field == null || (!m.Key.IsRequired && field.Equals(DefaultOf(m.Value))))
			{
				continue;
			}
			WriteField(m.Key, field, writer);
		}
	}

	/// <summary>
	/// Returns the value a member counts as having when it is absent, boxed as the property's
	/// underlying type so that Equals in Write compares like with like.
	/// </summary>
	private static object DefaultOf(PropertyInfo property)
	{
		// A Nullable<T> property is compared against T's default, since a boxed Nullable that has
		// a value boxes as a plain T.
		Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
		DefaultValueAttribute attr = property.GetCustomAttribute<DefaultValueAttribute>();
		if (attr == null)
		{
			// Without the attribute, value types default to their zero value (0, false, or the
			// enum member numbered 0) and reference types to null. The null default is never
			// compared, because Write skips null values first.
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
		// An attribute value that is null or already of the property's type is used as is.
		if (attr.Value == null || attr.Value.GetType() == type)
		{
			return attr.Value;
		}
		// Otherwise the attribute value is converted. [DefaultValue(0)] on a long property stores
		// a boxed int, which would never Equals a boxed long, so Convert.ChangeType turns it into
		// 0L. For enum properties, Enum.ToObject turns a number into the enum value. An
		// unconvertible value makes Convert.ChangeType throw.
		return type.IsEnum ? Enum.ToObject(type, attr.Value) : Convert.ChangeType(attr.Value, type);
	}

	/// <summary>
	/// Writes one field: a header with the member's tag and a wire type chosen from the value's
	/// runtime type and the member's DataFormat, then the value itself. ProtoWriter encodes each
	/// Write call according to the wire type in the preceding header, so the header and the value
	/// must stay paired.
	/// </summary>
	private static void WriteField(ProtoMemberAttribute member, object field, ProtoWriter writer)
	{
		// ZigZag selects SignedVariant, and FixedSize selects Fixed32 or Fixed64. Any other format
		// falls back to Variant for integers, and ZigZag is ignored for unsigned types.
		bool zigZag = member.DataFormat == DataFormat.ZigZag;
		bool fixedSize = member.DataFormat == DataFormat.FixedSize;
		switch (field)
		{
		// Strings and byte arrays both use the length-delimited String wire type.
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
			// Example: an int of -1 under ZigZag is encoded as 1 and takes one byte. Under plain
			// Variant, the protobuf encoding sign-extends it to a ten-byte varint.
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
			// float and double always use fixed-width wire types, whatever the DataFormat.
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(num, writer);
			break;
		case double num:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.Fixed64, writer);
			ProtoWriter.WriteDouble(num, writer);
			break;
		case Enum e:
			// An enum member is written as its int value with Variant, the same form the top-level
			// enum branch of Write uses for field 1.
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.Variant, writer);
			ProtoWriter.WriteInt32(Convert.ToInt32(e), writer);
			break;
		// Any other value is treated as a nested message, so its runtime type must be listed in
		// knownTypes. WriteObject writes the length-delimited body through this model under that
		// key, which leads back into Serialize and Write<T> for the nested type.
		default:
			ProtoWriter.WriteFieldHeader(member.Tag, WireType.String, writer);
			// The cast assumes the writer's model is this MessageSerializer.
			ProtoWriter.WriteObject(field, ((MessageSerializer)writer.Model).GetKeyImpl(field.GetType()), writer);
			break;
		}
	}

	/// <summary>
	/// Reads one message body into value, or into a new T when value is null, and returns it.
	/// Passing an existing object merges the incoming fields into it.
	/// </summary>
	private static T Read<T>(T value, ProtoReader reader)
	{
		if (typeof(T).IsEnum)
		{
			// protobuf-net 2.4.4 은 최상위 enum 의 필드 헤더(1)를 먼저 읽고 값만 남겨 넘긴다.
			return (T)Enum.ToObject(typeof(T), reader.ReadInt32());
		}
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or sub-message, which ends
		// the loop.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				// The object is created on the first field rather than up front, and NoteObject
				// registers it with the reader before any of its fields are set.
				ProtoReader.NoteObject(value = Activator.CreateInstance<T>(), reader);
			}
			// Finds the property whose ProtoMember tag equals the incoming field number; the
			// Members scan repeats for every field read.
			PropertyInfo property = Members(typeof(T)).Where(m => m.Key.Tag == num).Select(m => m.Value).FirstOrDefault();
			if (property == null)
			{
				// Fields this type declares no property for are skipped, so data carrying extra
				// tags still reads without error.
				reader.SkipField();
				continue;
			}
			if (property.GetCustomAttribute<ProtoMemberAttribute>().DataFormat == DataFormat.ZigZag)
			{
				// The header shows Variant for both plain and ZigZag integers, so this hint makes
				// the next ReadInt32 or ReadInt64 decode the value as SignedVariant.
				reader.Hint(WireType.SignedVariant);
			}
			Type type = property.PropertyType;
			// byte[] is an IList too, but it is read as a single value by ReadField.
			if (typeof(IList).IsAssignableFrom(type) && type != typeof(byte[]))
			{
				// Items are appended to the list already on the object, so a merging read adds to
				// its prior contents.
				IList list = (IList)property.GetValue(value);
				if (list == null)
				{
					// A null list is replaced with a new instance of the declared property type,
					// which therefore needs a public parameterless constructor and cannot be an
					// interface.
					property.SetValue(value, list = (IList)Activator.CreateInstance(type));
				}
				// The element type is the first generic argument, so list properties must be
				// generic types such as List<int>.
				Type itemType = type.GetGenericArguments()[0];
				// A length-delimited header on a list of value types means a packed block, in
				// which all elements share one length prefix. Write never produces this form for
				// lists, but Read accepts it as well as one header per element.
				if (reader.WireType == WireType.String && itemType != typeof(string) && itemType != typeof(byte[]) && (itemType.IsValueType))
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// Each packed element is read as a varint until the block's length is used up.
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						list.Add(ReadField(itemType, null, reader));
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					// Unpacked form: this header carries exactly one element, and the next element
					// arrives under its own header with the same tag.
					list.Add(ReadField(itemType, null, reader));
				}
				continue;
			}
			// The current property value is passed along so that a nested message already present
			// is merged into rather than replaced. Nullable<T> properties are read as T.
			property.SetValue(value, ReadField(Nullable.GetUnderlyingType(type) ?? type, property.GetValue(value), reader));
		}
		// A message with no fields, such as an empty sub-message, still yields a new instance
		// rather than null.
		if (value == null)
		{
			ProtoReader.NoteObject(value = Activator.CreateInstance<T>(), reader);
		}
		return value;
	}

	/// <summary>
	/// Reads the current field's value as type. field is the existing value and is used only for
	/// nested messages.
	/// </summary>
	private static object ReadField(Type type, object field, ProtoReader reader)
	{
		// Enums are handled first because Type.GetTypeCode on an enum returns its underlying
		// type's code, which would otherwise send it through the Int32 case and return a plain
		// int.
		if (type.IsEnum)
		{
			return Enum.ToObject(type, reader.ReadInt32());
		}
		// Primitives are decoded with the wire type set by the field header, or by the ZigZag hint
		// in Read.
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
			// AppendBytes with null starts a new array, so a byte[] property is replaced rather
			// than appended to.
			return ProtoReader.AppendBytes(null, reader);
		}
		// Everything else is read as a nested message. Its key comes from the declared type rather
		// than a runtime subtype, and ReadObject reads the length-delimited body through this
		// model, merging into field when it is not null.
		return ProtoReader.ReadObject(field, ((MessageSerializer)reader.Model).GetKeyImpl(type), reader);
	}
}

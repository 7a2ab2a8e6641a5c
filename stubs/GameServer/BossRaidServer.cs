// The server stand-in's boss raid (a part of Server). The raid of the day (it ends at midnight UTC, when the
// channels' bosses and the players' keys come back): a channel is a boss raid stage for a range of character
// levels, with its bosses of the day, their race, HP and attack, and the ranking rewards. A room of a channel
// takes a key; the players' records (point, penalty) go with the room. When the raid starts the server's boss
// comes into each player's stage as it is loaded (SpawnObjectNoti); a player's hit on it takes its HP and is the
// player's points (DamageNoti.bossRaidPoint); the boss hits every player now and then, a player whose HP runs
// out is dead until a resurrect (the shop's, for gem) brings him back for a share of his reward. The raid ends
// when the boss is down (the rewards by point) or when its time is up (timeout); the points go to the boss raid
// ranking, whose reward (by rank, from the table of the player's channel) is paid once.
using System;
using System.Collections.Generic;
using System.Linq;
using obritia.Game;
using obritia.Shop;
using ProtocolNumber = obritia.MessageId.MessageId;

namespace GameServer
{
	public partial class Server
	{
		public const uint BossRaidRankTable = 3;
		public const uint BossRaidKeys = 3;				// 하루의 열쇠
		public const uint ResurrectPenaltyPer = 10;		// 부활 한 번에 깎이는 보상 (%)
		public const uint MaxPenaltyPer = 50;
		public double BossRaidSeconds = 90;				// 레이드 한 번의 제한 시간
		public const uint BossRaidPlayerHp = 500;		// 레이드에서 플레이어의 HP
		public double BossAttackSeconds = 3;			// 보스가 때리는 간격

		private class BossRaidChannel
		{
			public uint stageIndex, startLevel, endLevel, maxBossCount, restBossCount, bossHp, bossDamage;
			public uint bossRace;						// TorchMobDef.MobRace (1: Goblin, 2: Orc)
			public uint rewardScale;					// 순위 보상의 배수
		}

		private class BossRaid
		{
			public BossRaidChannel channel;
			public uint bossObjectId, bossHp;
			public DateTime endTime, nextAttack;
			public Dictionary<Session, uint> hp = new Dictionary<Session, uint>();	// 스테이지가 열린 플레이어들의 HP
		}

		// the channels: a stage for a range of levels, its bosses a day, their race, HP and damage
		private readonly BossRaidChannel[] _bossRaidChannels = {
			new BossRaidChannel { stageIndex = 902, startLevel = 1, endLevel = 30, maxBossCount = 3, bossRace = 2, bossHp = 500, bossDamage = 125, rewardScale = 1 },
			new BossRaidChannel { stageIndex = 903, startLevel = 31, endLevel = 99, maxBossCount = 3, bossRace = 2, bossHp = 3000, bossDamage = 200, rewardScale = 2 },
		};
		// the ranking rewards by bracket (1, 2, 3, 4-10th, top 10, 30, 50, 100%): item type (101: a small health potion) and
		// count (times the channel's scale)
		private static readonly uint[,] BossRaidRankRewards = {
			{ GEM, 30 }, { GEM, 20 }, { GEM, 10 }, { 101, 5 }, { BP, 100 }, { BP, 50 }, { GOLD, 1000 }, { GOLD, 500 } };

		private DateTime _bossRaidDay;
		private Dictionary<Account, uint> _bossRaidKeys = new Dictionary<Account, uint>();
		private Dictionary<Session, BossRaidRecord> _bossRaidRecords = new Dictionary<Session, BossRaidRecord>();
		private Dictionary<Room, BossRaid> _bossRaids = new Dictionary<Room, BossRaid>();
		private Dictionary<string, uint> _bossRaidStageOf = new Dictionary<string, uint>();	// 순위표 이름 -> 점수를 낸 채널

		private void registerBossRaid()
		{
			on<BossRaidInfoReq>(ProtocolNumber.BossRaidInfoReq, OnBossRaidInfo);
		}

		// a new day: the bosses and the keys come back
		private void bossRaidDay()
		{
			if (_bossRaidDay == DateTime.UtcNow.Date)
				return;
			_bossRaidDay = DateTime.UtcNow.Date;
			foreach (BossRaidChannel c in _bossRaidChannels)
				c.restBossCount = c.maxBossCount;
			_bossRaidKeys.Clear();
		}

		private uint bossRaidKeys(Account a)
		{
			uint keys;
			return _bossRaidKeys.TryGetValue(a, out keys) ? keys : BossRaidKeys;
		}

		private BossRaidChannel bossRaidChannel(uint stageIndex)
		{
			return _bossRaidChannels.FirstOrDefault(c => c.stageIndex == stageIndex);
		}

		private BossRaidInfoAns.RewardInfo bossRaidRewardInfo(BossRaidChannel c)
		{
			uint[] types = new uint[8], counts = new uint[8];
			for (int i = 0; i < 8; i++)
			{
				types[i] = BossRaidRankRewards[i, 0];
				counts[i] = BossRaidRankRewards[i, 1] * c.rewardScale;
			}
			return new BossRaidInfoAns.RewardInfo { startLevel = c.startLevel, endLevel = c.endLevel,
				itemType1 = types[0], itemType2 = types[1], itemType3 = types[2], itemType4_10 = types[3],
				itemType10Per = types[4], itemType30Per = types[5], itemType50Per = types[6], itemType100Per = types[7],
				stackCount1 = counts[0], stackCount2 = counts[1], stackCount3 = counts[2], stackCount4_10 = counts[3],
				stackCount10Per = counts[4], stackCount30Per = counts[5], stackCount50Per = counts[6], stackCount100Per = counts[7] };
		}

		private void OnBossRaidInfo(Session se, BossRaidInfoReq r)
		{
			bossRaidDay();
			BossRaidInfoAns ans = new BossRaidInfoAns { restTime = (float)(_bossRaidDay.AddDays(1) - DateTime.UtcNow).TotalSeconds,
				restKey = bossRaidKeys(account(se)), closed = _bossRaidChannels.All(c => c.restBossCount == 0) };
			foreach (BossRaidChannel c in _bossRaidChannels)
			{
				uint users = (uint)_rooms.Values.Where(x => x.item.roomType == RoomType.BossRaid && x.item.levelIndex == c.stageIndex).Sum(x => x.members.Count);
				ans.channels.Add(new BossRaidInfoAns.ChannelItem { stageIndex = c.stageIndex, userCount = users,
					restBossCount = c.restBossCount, maxBossCount = c.maxBossCount, reward = bossRaidRewardInfo(c) });
			}
			send(se, ProtocolNumber.BossRaidInfoAns, ans);
		}

		//---------------------------------
		// the room: a key to enter, the players' records

		// a boss raid room needs its channel with a boss left, and a key; else the refusal is sent
		private bool bossRaidCanEnter(Session se, EnterRoomReq r)
		{
			bossRaidDay();
			BossRaidChannel c = bossRaidChannel(r.mapLevelIndex);
			EnterRoomAns.Error error = EnterRoomAns.Error.E_OK;
			if (c == null)
				error = EnterRoomAns.Error.E_CANNOT_FIND_ROOM;
			else if (c.restBossCount == 0)
				error = EnterRoomAns.Error.E_BOSS_RAID_CLOSED;
			else if (bossRaidKeys(account(se)) == 0)
				error = EnterRoomAns.Error.E_BOSS_RAID_NEED_KEY;
			if (error != EnterRoomAns.Error.E_OK)
				send(se, ProtocolNumber.EnterRoomAns, new EnterRoomAns { errorCode = error, roomNo = r.roomNo, fastEnter = r.fastEnter, type = r.type });
			return error == EnterRoomAns.Error.E_OK;
		}

		// in a boss raid room: a key goes, the player's record starts; a lone raider gets one of the server's players on
		// the other team (the lobby starts with someone on each: it is always ready and stands); the answer holds
		// everyone's records
		private void bossRaidJoin(Session se, Room room, EnterRoomAns ans)
		{
			if (room.item.roomType != RoomType.BossRaid)
				return;
			_bossRaidKeys[account(se)] = bossRaidKeys(account(se)) - 1;
			_bossRaidRecords[se] = new BossRaidRecord { objectId = objectId(se) };
			if (room.item.state == RoomState.RS_Wait && room.members.Count < room.item.maxUser && room.members.All(m => m.player.redTeam == se.player.redTeam))
			{
				Session bot = newBot(room, !se.player.redTeam, se.player);
				room.members.Add(bot);
				room.item.curUser = (uint)room.members.Count;
				_bossRaidRecords[bot] = new BossRaidRecord { objectId = objectId(bot) };
				ans.players.Add(bot.player);
				sendRoom(room, ProtocolNumber.EnterRoomNoti, new EnterRoomNoti { usn = 0, player = bot.player, bossRaidRec = bossRaidRecord(bot) }, se);
			}
			foreach (Session m in room.members)
				ans.bossRaidRecs.Add(bossRaidRecord(m));
		}

		// the player's record in a boss raid room; null elsewhere
		private BossRaidRecord bossRaidRecord(Session se)
		{
			BossRaidRecord rec;
			return _bossRaidRecords.TryGetValue(se, out rec) ? rec : null;
		}

		private void bossRaidLeave(Session se, Room room)
		{
			_bossRaidRecords.Remove(se);
			BossRaid raid;
			if (_bossRaids.TryGetValue(room, out raid))
				raid.hp.Remove(se);
			if (room.item.roomType == RoomType.BossRaid && room.members.All(isBot))
			{
				foreach (Session bot in room.members)
					_bossRaidRecords.Remove(bot);
				room.members.Clear();	// 사람이 없으면 방도 없다
			}
			if (room.members.Count == 0)
				_bossRaids.Remove(room);
		}

		//---------------------------------
		// the raid

		private void bossRaidStart(Room room)
		{
			BossRaidChannel c = bossRaidChannel(room.item.levelIndex);
			if (room.item.roomType != RoomType.BossRaid || c == null)
				return;
			_bossRaids[room] = new BossRaid { channel = c, bossObjectId = _nextObjectId++, bossHp = c.bossHp,
				endTime = DateTime.Now.AddSeconds(BossRaidSeconds), nextAttack = DateTime.Now.AddSeconds(BossAttackSeconds) };
		}

		// a player's stage is loaded: the boss comes into it (the channel's boss up: its phase), the player at full HP
		private void bossRaidSceneLoaded(Session se)
		{
			BossRaid raid;
			if (se.room == null || !_bossRaids.TryGetValue(se.room, out raid) || raid.bossHp == 0)
				return;
			raid.hp[se] = BossRaidPlayerHp;
			BossRaidChannel c = raid.channel;
			SpawnObjectNoti noti = new SpawnObjectNoti { usn = se.player.simpleInfo.usn };
			noti.objects.Add(new SpawnObjectInfo { objectType = c.bossRace, objectId = raid.bossObjectId, pos = new Vector { x = 0, z = 200 }, rot_y = 180f,
				aiState = AIState.e_Idle, hp = raid.bossHp, maxHp = c.bossHp, level = c.endLevel, phaseIndex = c.maxBossCount - c.restBossCount + 1 });
			send(se, ProtocolNumber.SpawnObjectNoti, noti);
		}

		// the boss hits each player who is up; a player at no HP is dead
		private void bossAttack(Room room, BossRaid raid)
		{
			raid.nextAttack = DateTime.Now.AddSeconds(BossAttackSeconds);
			DamageNoti noti = new DamageNoti { objectId = raid.bossObjectId, attackPos = new Vector { x = 0, z = 200 } };
			foreach (Session m in raid.hp.Keys.ToList())
			{
				uint hp = raid.hp[m];
				if (hp == 0)
					continue;
				uint damage = Math.Min(raid.channel.bossDamage, hp);
				raid.hp[m] = hp - damage;
				noti.targets.Add(new DamageNoti.TargetInfo { objectId = objectId(m), hpDelta = -(int)damage, dead = hp == damage,
					pos = new Vector(), resultPos = new Vector(), gotoHitState = true, resultHp = hp - damage });
			}
			if (noti.targets.Count > 0)
				sendRoom(room, ProtocolNumber.DamageNoti, noti, null);
		}

		// a player's hit: on the boss (an object that is not a player) it takes the boss's HP and is the player's points
		private void OnHit(Session se, HitReq r)
		{
			BossRaid raid;
			if (se.room == null || !_bossRaids.TryGetValue(se.room, out raid))
				return;
			BossRaidRecord rec = bossRaidRecord(se);
			DamageNoti noti = new DamageNoti { objectId = objectId(se), attackPos = r.attackPos ?? new Vector(), skillIndex = r.skillIndex,
				comboIndex = r.comboIndex, hitDetectIndex = r.hitDetectIndex };
			foreach (HitReq.TargetInfo t in r.targets)
			{
				if (t.objectId != raid.bossObjectId || raid.bossHp == 0)
					continue;
				uint damage = (uint)Math.Min(Math.Max(0, t.damage), raid.bossHp);
				raid.bossHp -= damage;
				rec.point += damage;
				noti.targets.Add(new DamageNoti.TargetInfo { objectId = t.objectId, hpDelta = -(int)damage, critical = t.critical, dead = raid.bossHp == 0,
					pos = t.pos ?? new Vector(), resultPos = t.pos ?? new Vector(), gotoHitState = true, resultHp = raid.bossHp });
			}
			if (noti.targets.Count == 0)
				return;
			noti.bossRaidPoint = rec.point;
			sendRoom(se.room, ProtocolNumber.DamageNoti, noti, null);
			if (raid.bossHp == 0)
				endBossRaid(se.room, raid, false);
		}

		// a resurrect in the boss raid (the shop's): the account's player there is at full HP, and gets less of the reward
		private void bossRaidResurrected(Account a)
		{
			foreach (KeyValuePair<Session, BossRaidRecord> p in _bossRaidRecords)
			{
				BossRaid raid;
				if (p.Key.account != a || p.Key.room == null || !_bossRaids.TryGetValue(p.Key.room, out raid))
					continue;
				p.Value.paneltyPer = Math.Min(MaxPenaltyPer, p.Value.paneltyPer + ResurrectPenaltyPer);
				if (raid.hp.ContainsKey(p.Key))
					raid.hp[p.Key] = BossRaidPlayerHp;
			}
		}

		// the boss's attacks; the raids whose time is up end (timeout)
		private void tickBossRaids()
		{
			foreach (KeyValuePair<Room, BossRaid> p in _bossRaids.ToList())
			{
				if (DateTime.Now >= p.Value.endTime)
					endBossRaid(p.Key, p.Value, true);
				else if (DateTime.Now >= p.Value.nextAttack)
					bossAttack(p.Key, p.Value);
			}
		}

		// the end: each player's reward by point (BP a tenth, EXP a fifth, gold the point; less the penalty), the
		// points to the ranking; a boss down is one less of the channel's; the room waits for another raid
		private void endBossRaid(Room room, BossRaid raid, bool timeout)
		{
			_bossRaids.Remove(room);
			room.item.state = RoomState.RS_Wait;
			if (!timeout && raid.channel.restBossCount > 0)
				raid.channel.restBossCount--;

			BossRaidEndNoti noti = new BossRaidEndNoti { timeout = timeout };
			Dictionary<string, ulong> ranking = scores(BossRaidRankTable, null);
			foreach (Session m in room.members)
			{
				BossRaidRecord rec = bossRaidRecord(m);
				if (rec == null)
					continue;
				uint keep = 100 - rec.paneltyPer;
				noti.rewards.Add(new BossRaidEndNoti.RewardInfo { objectId = rec.objectId, point = rec.point, paneltyPer = rec.paneltyPer,
					bp = rec.point / 10 * keep / 100, xp = rec.point / 5 * keep / 100, gold = rec.point * keep / 100 });
				if (rec.point > 0)
				{
					string name = rankName(m, m.player.simpleInfo.name, m.player.simpleInfo.objectType);
					ulong total;
					ranking.TryGetValue(name, out total);
					ranking[name] = total + rec.point;
					_bossRaidStageOf[name] = raid.channel.stageIndex;
				}
				rec.point = 0;
				rec.paneltyPer = 0;
				m.player.ready = false;
			}
			sendRoom(room, ProtocolNumber.BossRaidEndNoti, noti, null);
		}

		//---------------------------------
		// the ranking's reward: the item of the player's bracket, from the table of the channel he scored in
		private RankRangeAns.RankReward bossRaidRankReward(Dictionary<string, ulong> table, string name)
		{
			RankInfo info = rankInfo(table, name);
			uint percent = (uint)(info.rank * 100 / Math.Max(1, table.Count));
			int bracket = info.rank <= 3 ? (int)info.rank - 1 : info.rank <= 10 ? 3 : percent <= 10 ? 4 : percent <= 30 ? 5 : percent <= 50 ? 6 : 7;
			uint stage;
			_bossRaidStageOf.TryGetValue(name, out stage);
			BossRaidChannel c = bossRaidChannel(stage) ?? _bossRaidChannels[0];
			uint itemType = BossRaidRankRewards[bracket, 0], count = BossRaidRankRewards[bracket, 1] * c.rewardScale;
			return new RankRangeAns.RankReward { lastRank = info.rank, itemType = itemType, stackCount = count,
				rewardGem = itemType == GEM ? count : 0, rewardBp = itemType == BP ? count : 0 };
		}

		// the reward paid: to the account's money, or the character's items
		private void payBossRaidRankReward(Session se, RankRewardReq r, string name)
		{
			RankRangeAns.RankReward reward = bossRaidRankReward(scores(BossRaidRankTable, null), name);
			ShopAccount sa = shop(se);
			give(se, sa, character(sa, r.charNo, r.charName, r.classType, 0), new ItemInfo[] { new ItemInfo { itemType = reward.itemType, stackCount = reward.stackCount } });
		}
	}
}

// The server stand-in's death match (a part of Server). The server plays the room's other side: a room
// that is not a friendly match gets players of its own (bots: always ready, they stand and take hits) so
// that each team has someone (a juggernaut room: three players). The host starts when all are ready; the
// start-game timer goes to the others. In the match (its time limit and target score from the room) a
// player's hit takes the target's HP; a kill gives the killer its points (a kill, a streak, a revenge;
// the juggernaut's bounty, and its killer is the next juggernaut), those who hit the victim too an assist, and the team
// the sum; the victim comes back after a while. The match ends when a team (a juggernaut player) reaches the target, when its time
// is up (the team ahead wins, else a draw; no points at all: no game), or when a team has nobody left;
// the BP goes to the account (and a claimed rank reward), the points to the death match rankings. Leaving a match in play is running away: the
// account may not enter for a while (its next login hears it). A client older than MinClientVersion may
// not enter.
using System;
using System.Collections.Generic;
using System.Linq;
using obritia.Game;
using obritia.Login;
using obritia.Shop;
using ProtocolNumber = obritia.MessageId.MessageId;

namespace GameServer
{
	public partial class Server
	{
		public const uint DeathMatchRankTable = 1;			// 데스매치 점수 (누적)
		public const uint DeathMatchKDRankTable = 2;		// 킬/데스: 누적, 이번 주 ("_weakly")
		public const string WeeklyModifier = "_weakly";
		public const uint DeathMatchHp = 500, DeathMatchMp = 100, JuggernautHp = 1500;
		public const uint PointKill = 100, PointAssist = 50, PointRevenge = 50, PointStreaks = 50;
		public const uint PointJuggernautKill = 200, PointJuggernautKillBonus = 100;
		public const uint WinBp = 30, DrawBp = 20, LoseBp = 10, KillBonusBp = 2;
		public const uint DefaultMaxUser = 6, DefaultTimeLimitMin = 3, DefaultTargetScore = 800;
		public const uint JuggernautMapLevel = 302;
		public double DeathMatchMinuteSeconds = 60;		// a minute of a match's time limit (tests shorten it)
		public double ResurrectSeconds = 5;				// a dead player comes back after this
		public double TimeSyncSeconds = 10;				// the rest time goes to the room this often
		public double RunawayBanSeconds = 300;			// who left a match in play may not enter a room this long
		public string MinClientVersion = "1.0.0";		// an older client (LoginByKeyReq.appVersion) may not enter a room

		private static readonly uint[] DeathMatchMaps = { 301, 302, 303 };
		private static readonly string[] BotNames = { "Grunt", "Raider", "Brute", "Stalker", "Hunter" };
		// the rank rewards (1st-5th, the top 10, 30, 50, 100%): item type (302, 301: a legend, a rare chest) and count; the top 3 get pieces too
		private static readonly uint[,] DeathMatchRankRewards = {
			{ GEM, 50 }, { GEM, 30 }, { GEM, 20 }, { 302, 1 }, { 301, 1 }, { BP, 300 }, { BP, 200 }, { BP, 100 }, { GOLD, 1000 } };
		private const uint SpecialRewardRanks = 3, SpecialRewardPieces = 10;

		private class DeathMatch
		{
			public DateTime endTime, nextSync;
			public uint goal, juggernaut;
			public Dictionary<uint, DeathMatchInfoNoti.PerUserInfo> users = new Dictionary<uint, DeathMatchInfoNoti.PerUserInfo>();
			public Dictionary<uint, uint> hp = new Dictionary<uint, uint>();
			public Dictionary<uint, HashSet<uint>> hitters = new Dictionary<uint, HashSet<uint>>();	// 죽기 전에 때린 사람들
			public List<KeyValuePair<DateTime, uint>> resurrects = new List<KeyValuePair<DateTime, uint>>();
			public HashSet<uint> startRed = new HashSet<uint>();		// the red team as each came in: the BP goes by it, as the client's result shows it
		}

		private Dictionary<Room, DeathMatch> _deathMatches = new Dictionary<Room, DeathMatch>();
		private Dictionary<Account, DateTime> _runaways = new Dictionary<Account, DateTime>();	// 이탈: 이때까지 못 들어온다
		private Dictionary<Account, string> _clientVersions = new Dictionary<Account, string>();
		private Dictionary<Account, obritia.Shop.Lang> _langs = new Dictionary<Account, obritia.Shop.Lang>();
		private uint _nextBot = 0;

		private void registerDeathMatch()
		{
			on<LoadSceneCompleteReq>(ProtocolNumber.LoadSceneCompleteReq, OnLoadSceneComplete);
			on<SyncPosRotReq>(ProtocolNumber.SyncPosRotReq, OnSyncPosRot);
			on<MoveReq>(ProtocolNumber.MoveReq, OnMove);
		}

		private static bool isDeathMatch(RoomType type)
		{
			return type == RoomType.DeathMatch || type == RoomType.DeathMatch_Juggernaut;
		}

		private static bool isBot(Session m)
		{
			return m.sock == null;
		}

		private static bool isJuggernautRoom(Room room)
		{
			return room.item.roomType == RoomType.DeathMatch_Juggernaut;
		}

		// the language the account's requests name (its rank name holds it)
		private obritia.Shop.Lang langOf(Session se)
		{
			obritia.Shop.Lang lang;
			return _langs.TryGetValue(account(se), out lang) ? lang : obritia.Shop.Lang.en;
		}

		//---------------------------------
		// login, entering

		// the game server's login: the client's version is kept; one that ran away from a match hears it first
		private void deathMatchLogin(Session se, LoginByKeyReq r, LoginAns ans)
		{
			if (ans.errorCode != LoginAns.Error.E_OK)
				return;
			_clientVersions[se.account] = r.appVersion ?? string.Empty;
			DateTime until;
			if (_runaways.TryGetValue(se.account, out until) && until > DateTime.Now)
				send(se, ProtocolNumber.BanPlayerNoti, new BanPlayerNoti { objectId = 0, reason = BanPlayerReason.BPR_RunawayInStage });
		}

		private static Version version(string v)
		{
			Version parsed;
			return Version.TryParse(v, out parsed) ? parsed : new Version(0, 0);
		}

		// a death match room the request may have: an old client, one that ran away lately, a fast enter that finds
		// no room are refused (the answer is sent; true). A random room is a death match or a juggernaut one; a new
		// room's empty settings are the defaults, a random map one of the maps (a juggernaut room has its own)
		private bool deathMatchRefused(Session se, EnterRoomReq r)
		{
			if (!isDeathMatch(r.type))
				return false;
			EnterRoomAns.Error error = EnterRoomAns.Error.E_OK;
			string clientVersion;
			DateTime until;
			if (_clientVersions.TryGetValue(account(se), out clientVersion) && version(clientVersion) < version(MinClientVersion))
				error = EnterRoomAns.Error.E_VER;
			else if (_runaways.TryGetValue(account(se), out until) && until > DateTime.Now)
				error = EnterRoomAns.Error.E_CANNOT_ENTER_ROOM;
			else if (r.roomNo == 0 && r.fastEnter)
			{
				Room found = _rooms.Values.FirstOrDefault(x => (x.item.roomType == r.type || (r.randomDeathMatchType && isDeathMatch(x.item.roomType)))
					&& !x.req.friendlyMatch && x.members.Count < x.item.maxUser && (r.mapLevelIndex == 0 || x.item.levelIndex == r.mapLevelIndex));
				if (found == null)
					error = EnterRoomAns.Error.E_CANNOT_FIND_ROOM;
				else
					r.type = found.item.roomType;
			}
			if (error != EnterRoomAns.Error.E_OK)
			{
				send(se, ProtocolNumber.EnterRoomAns, new EnterRoomAns { errorCode = error, roomNo = r.roomNo, fastEnter = r.fastEnter, type = r.type });
				return true;
			}

			if (r.player != null && r.player.simpleInfo != null)
				_langs[account(se)] = r.player.simpleInfo.langId;
			if (r.roomNo == 0 && !r.fastEnter)
			{
				if (r.randomDeathMatchType)
					r.type = _random.Next(2) == 0 ? RoomType.DeathMatch : RoomType.DeathMatch_Juggernaut;
				if (r.type == RoomType.DeathMatch_Juggernaut)
					r.mapLevelIndex = JuggernautMapLevel;
				else if (r.mapLevelIndex == 0)
					r.mapLevelIndex = DeathMatchMaps[_random.Next(DeathMatchMaps.Length)];
				if (r.maxUser == 0)
					r.maxUser = DefaultMaxUser;
				if (r.timeLimitMin == 0)
					r.timeLimitMin = DefaultTimeLimitMin;
				if (r.targetScore == 0)
					r.targetScore = DefaultTargetScore;
			}
			return false;
		}

		private static int teamCount(Room room, bool red)
		{
			return room.members.Count(m => m.player.redTeam == red);
		}

		// a player that the server plays, on that team
		private Session newBot(Room room, bool red, CharacterTotalInfo like)
		{
			string name = BotNames[_nextBot++ % BotNames.Length];
			CharacterTotalInfo p = new CharacterTotalInfo {
				simpleInfo = new CharacterSimpleInfo { usn = 0, name = name, objectType = (uint)(1 + _random.Next(3)), level = like.simpleInfo.level,
					langId = like.simpleInfo.langId },
				instanceInfo = new CharacterInstanceInfo { objectId = _nextObjectId++, curHp = DeathMatchHp, curMp = DeathMatchMp,
					move = startPlace(room.members.Count, red) },
				redTeam = red, ready = true };
			return new Session { player = p, room = room };
		}

		// a player came into a death match room: the server's players fill the room's other side (each team someone, a
		// juggernaut room three); they are in the answer, and the room's other players hear of them. In a match in play
		// the newcomer has its place in it
		private void deathMatchJoin(Session se, Room room, EnterRoomAns ans)
		{
			if (!isDeathMatch(room.item.roomType))
				return;
			List<Session> bots = new List<Session>();
			if (!room.req.friendlyMatch && room.item.state == RoomState.RS_Wait)
			{
				while (room.members.Count < room.item.maxUser && (teamCount(room, true) == 0 || teamCount(room, false) == 0
					|| (isJuggernautRoom(room) && room.members.Count < 3)))
				{
					Session bot = newBot(room, teamCount(room, true) < teamCount(room, false), se.player);
					room.members.Add(bot);
					bots.Add(bot);
				}
				room.item.curUser = (uint)room.members.Count;
			}
			foreach (Session bot in bots)
			{
				ans.players.Add(bot.player);
				ans.deathMatchRecs.Add(new DeathMatchRecord { objectId = objectId(bot), roomCat = room.cat });
				sendRoom(room, ProtocolNumber.EnterRoomNoti, new EnterRoomNoti { usn = 0, player = bot.player,
					deathMatchRec = new DeathMatchRecord { objectId = objectId(bot), roomCat = room.cat } }, se);
			}

			DeathMatch match;
			if (_deathMatches.TryGetValue(room, out match))
				addToMatch(match, se);
		}

		private void addToMatch(DeathMatch match, Session m)
		{
			uint id = objectId(m);
			match.users[id] = new DeathMatchInfoNoti.PerUserInfo { objectId = id };
			match.hp[id] = id == match.juggernaut ? JuggernautHp : DeathMatchHp;
			match.hitters[id] = new HashSet<uint>();
			if (m.player.redTeam)
				match.startRed.Add(id);
		}

		// a player left a death match room: from a match in play that is running away; with nobody but the server's
		// players left they go too; a team with nobody left in a match loses it; a waiting room's teams are evened out
		private void deathMatchLeave(Session se, Room room)
		{
			if (!isDeathMatch(room.item.roomType))
				return;
			DeathMatch match;
			bool playing = _deathMatches.TryGetValue(room, out match);
			if (playing && se.account != null)
				_runaways[se.account] = DateTime.Now.AddSeconds(RunawayBanSeconds);
			if (room.members.All(isBot))
			{
				room.members.Clear();
				_deathMatches.Remove(room);
				return;
			}
			room.members = room.members.OrderBy(isBot).ToList();	// 방장은 사람이다
			if (playing)
			{
				match.users.Remove(objectId(se));
				if (teamCount(room, true) == 0 || teamCount(room, false) == 0)
					endDeathMatch(room, match, DeathMatchEndNoti.EndType.E_NO_ENEMY);
				return;
			}
			// 팀을 고르게: 많은 팀의 마지막 사람이 옮긴다
			while (Math.Abs(teamCount(room, true) - teamCount(room, false)) >= 2)
			{
				bool fromRed = teamCount(room, true) > teamCount(room, false);
				Session moved = room.members.Last(m => m.player.redTeam == fromRed);
				moved.player.redTeam = !fromRed;
				sendRoom(room, ProtocolNumber.ChangeTeamAns, new ChangeTeamAns { objectId = objectId(moved), redTeam = !fromRed, success = true }, null);
			}
		}

		//---------------------------------
		// the match

		// the host started: the match's clock runs from now; in a juggernaut room the first player is the juggernaut,
		// alone in the red team (the others hear the team changes before the start)
		private void deathMatchStart(Room room)
		{
			if (!isDeathMatch(room.item.roomType))
				return;
			uint minutes = room.req.timeLimitMin > 0 ? room.req.timeLimitMin : DefaultTimeLimitMin;
			DeathMatch match = new DeathMatch { endTime = DateTime.Now.AddSeconds(minutes * DeathMatchMinuteSeconds),
				nextSync = DateTime.Now.AddSeconds(TimeSyncSeconds), goal = room.req.targetScore > 0 ? room.req.targetScore : DefaultTargetScore };
			if (isJuggernautRoom(room))
			{
				match.juggernaut = objectId(room.members[0]);
				foreach (Session m in room.members)
				{
					bool red = objectId(m) == match.juggernaut;
					if (m.player.redTeam == red)
						continue;
					m.player.redTeam = red;
					sendRoom(room, ProtocolNumber.ChangeTeamAns, new ChangeTeamAns { objectId = objectId(m), redTeam = red, success = true }, null);
				}
			}
			foreach (Session m in room.members)
				addToMatch(match, m);
			_deathMatches[room] = match;
		}

		private static float restTime(DeathMatch match)
		{
			return (float)Math.Max(0.0, (match.endTime - DateTime.Now).TotalSeconds);
		}

		private uint teamPoint(Room room, DeathMatch match, bool red)
		{
			uint point = 0;
			foreach (Session m in room.members)
			{
				DeathMatchInfoNoti.PerUserInfo user;
				if (m.player.redTeam == red && match.users.TryGetValue(objectId(m), out user))
					point += user.point;
			}
			return point;
		}

		// a player's stage is loaded: the match as it stands (the teams, their players and points, the time left)
		private void OnLoadSceneComplete(Session se, LoadSceneCompleteReq r)
		{
			bossRaidSceneLoaded(se);	// 보스 레이드: 보스가 나온다
			DeathMatch match;
			if (se.room == null || !_deathMatches.TryGetValue(se.room, out match))
				return;
			Room room = se.room;
			DeathMatchInfoNoti noti = new DeathMatchInfoNoti { restTime = restTime(match), goalPoint = match.goal,
				redTeam = new DeathMatchInfoNoti.PerTeamInfo { point = teamPoint(room, match, true) },
				blueTeam = new DeathMatchInfoNoti.PerTeamInfo { point = teamPoint(room, match, false) },
				juggernautInfo = juggernautInfo(match) };
			foreach (Session m in room.members)
			{
				DeathMatchInfoNoti.PerUserInfo user;
				if (match.users.TryGetValue(objectId(m), out user))
					(m.player.redTeam ? noti.redTeam : noti.blueTeam).userInfos.Add(user);
			}
			send(se, ProtocolNumber.DeathMatchInfoNoti, noti);
		}

		private static JuggernautChangeNoti juggernautInfo(DeathMatch match)
		{
			if (match.juggernaut == 0)
				return new JuggernautChangeNoti();
			uint hp;
			match.hp.TryGetValue(match.juggernaut, out hp);
			return new JuggernautChangeNoti { objectId = match.juggernaut, changed = true, maxHp = JuggernautHp, curHp = hp, speedFactor = 1.0f };
		}

		// where a player is goes to the others
		private void OnSyncPosRot(Session se, SyncPosRotReq r)
		{
			if (se.room == null)
				return;
			sendRoom(se.room, ProtocolNumber.SyncPosNoti, new SyncPosNoti { objectId = objectId(se), pos = r.pos, rot_y = r.rot_y, actionEnded = r.actionEnded }, se);
		}

		// where a player runs to goes to the others
		private void OnMove(Session se, MoveReq r)
		{
			if (se.room == null)
				return;
			sendRoom(se.room, ProtocolNumber.MoveNoti, new MoveNoti { objectId = objectId(se), destPos = r.destPos }, se);
		}

		// a hit in a room: the death match's here, the boss raid's (OnHit) otherwise
		private void OnRoomHit(Session se, HitReq r)
		{
			DeathMatch match;
			if (se.room != null && _deathMatches.TryGetValue(se.room, out match))
				deathMatchHit(se, se.room, match, r);
			else
				OnHit(se, r);
		}

		// a player's hit: each target of the other team that is up takes the damage; the room hears it, and of each kill
		private void deathMatchHit(Session se, Room room, DeathMatch match, HitReq r)
		{
			uint attackerId = objectId(se);
			DamageNoti noti = new DamageNoti { objectId = attackerId, attackPos = r.attackPos ?? new Vector(), skillIndex = r.skillIndex,
				comboIndex = r.comboIndex, hitDetectIndex = r.hitDetectIndex };
			List<Session> killed = new List<Session>();
			foreach (HitReq.TargetInfo t in r.targets)
			{
				Session target = room.members.FirstOrDefault(m => objectId(m) == t.objectId);
				uint hp;
				if (target == null || target.player.redTeam == se.player.redTeam || !match.hp.TryGetValue(t.objectId, out hp) || hp == 0)
					continue;
				uint damage = (uint)Math.Min(Math.Max(0, t.damage), hp);
				hp -= damage;
				match.hp[t.objectId] = hp;
				match.hitters[t.objectId].Add(attackerId);
				noti.targets.Add(new DamageNoti.TargetInfo { objectId = t.objectId, hpDelta = -(int)damage, critical = t.critical, dead = hp == 0,
					pos = t.pos ?? new Vector(), resultPos = t.pos ?? new Vector(), gotoHitState = true, resultHp = hp });
				if (hp == 0)
					killed.Add(target);
			}
			if (noti.targets.Count == 0)
				return;
			sendRoom(room, ProtocolNumber.DamageNoti, noti, null);
			foreach (Session victim in killed)
			{
				kill(room, match, se, victim);
				if (!_deathMatches.ContainsKey(room))
					return;		// 끝났다
			}
		}

		// the killer's points (a kill, its streak, a revenge; the juggernaut's bounty), the assists of the others who hit the
		// victim, the victim's death; the room hears it; the victim comes back later. The target reached ends the match
		private void kill(Room room, DeathMatch match, Session killer, Session victim)
		{
			uint killerId = objectId(killer), victimId = objectId(victim);
			DeathMatchInfoNoti.PerUserInfo a = match.users[killerId], v = match.users[victimId];
			DeathMatchKillPointTable table = new DeathMatchKillPointTable { pointKill = PointKill, pointAssist = PointAssist, pointRevenge = PointRevenge,
				pointStreaks = PointStreaks, pointJuggernautKill = PointJuggernautKill, pointJuggernautKillBonus = PointJuggernautKillBonus };
			a.killCount++;
			a.curStreakCount++;
			a.maxStreakCount = Math.Max(a.maxStreakCount, a.curStreakCount);
			a.point += victimId == match.juggernaut ? PointJuggernautKill + PointJuggernautKillBonus : PointKill;
			if (a.curStreakCount >= 2)
				a.point += PointStreaks;
			bool revenge = a.lastKillMeObjectId == victimId;
			if (revenge)
			{
				a.revengeCount++;
				a.point += PointRevenge;
			}
			DeathMatchKillNoti noti = new DeathMatchKillNoti { redTeamAttack = killer.player.redTeam, pointTable = table, juggernaut = juggernautInfo(match) };
			foreach (uint id in match.hitters[victimId])
			{
				DeathMatchInfoNoti.PerUserInfo helper;
				if (id == killerId || !match.users.TryGetValue(id, out helper))
					continue;
				helper.assistCount++;
				helper.point += PointAssist;
				noti.assisters.Add(helper);
			}
			match.hitters[victimId].Clear();
			v.deathCount++;
			v.curStreakCount = 0;
			v.lastKillMeObjectId = killerId;

			noti.attacker = a;
			noti.victim = v;
			noti.redTeamPoint = teamPoint(room, match, true);
			noti.blueTeamPoint = teamPoint(room, match, false);
			noti.restTime = restTime(match);
			sendRoom(room, ProtocolNumber.DeathMatchKillNoti, noti, null);
			if (victimId == match.juggernaut)
				handOnJuggernaut(room, match, killer, victim);
			if (revenge)
				a.lastKillMeObjectId = 0;		// 복수했다 (알림은 그것을 보였다)
			match.resurrects.Add(new KeyValuePair<DateTime, uint>(DateTime.Now.AddSeconds(ResurrectSeconds), victimId));

			bool reached = isJuggernautRoom(room) ? a.point >= match.goal : (killer.player.redTeam ? noti.redTeamPoint : noti.blueTeamPoint) >= match.goal;
			if (reached)
				endDeathMatch(room, match, DeathMatchEndNoti.EndType.E_POINT);
		}

		// the juggernaut's killer is the new juggernaut (alone in the red team, with the juggernaut's HP); the room hears it
		private void handOnJuggernaut(Room room, DeathMatch match, Session killer, Session victim)
		{
			match.juggernaut = objectId(killer);
			match.hp[match.juggernaut] = JuggernautHp;
			killer.player.redTeam = true;
			victim.player.redTeam = false;
			sendRoom(room, ProtocolNumber.JuggernautChangeNoti, juggernautInfo(match), null);
		}

		// the matches: the dead come back, the time left goes to the room now and then, the time up ends them
		private void tickDeathMatches()
		{
			foreach (KeyValuePair<Room, DeathMatch> p in _deathMatches.ToList())
			{
				Room room = p.Key;
				DeathMatch match = p.Value;
				foreach (KeyValuePair<DateTime, uint> due in match.resurrects.Where(x => x.Key <= DateTime.Now).ToList())
				{
					match.resurrects.Remove(due);
					if (!match.users.ContainsKey(due.Value))
						continue;
					uint hp = due.Value == match.juggernaut ? JuggernautHp : DeathMatchHp;
					match.hp[due.Value] = hp;
					sendRoom(room, ProtocolNumber.ResurrectNoti, new ResurrectNoti { objectId = due.Value, targetObjectId = due.Value,
						resultHp = hp, resultMp = DeathMatchMp, pos = new Vector(), gameType = room.item.roomType }, null);
				}
				if (DateTime.Now >= match.endTime)
				{
					endDeathMatch(room, match, DeathMatchEndNoti.EndType.E_TIMEOUT);
					continue;
				}
				if (DateTime.Now >= match.nextSync)
				{
					match.nextSync = DateTime.Now.AddSeconds(TimeSyncSeconds);
					sendRoom(room, ProtocolNumber.TimeSyncNoti, new TimeSyncNoti { restTime = restTime(match) }, null);
				}
			}
		}

		// the end: the winner (the team at the target, the team ahead; else a draw, or no game when nobody scored, or the
		// team left when the other is gone), each team's BP and each player's bonus; the room waits again; the players'
		// points and kills/deaths go to the rankings
		private void endDeathMatch(Room room, DeathMatch match, DeathMatchEndNoti.EndType endType)
		{
			_deathMatches.Remove(room);
			room.item.state = RoomState.RS_Wait;
			uint red = teamPoint(room, match, true), blue = teamPoint(room, match, false);
			DeathMatchEndNoti.Winner winner;
			if (endType == DeathMatchEndNoti.EndType.E_NO_ENEMY)
				winner = teamCount(room, true) > 0 ? DeathMatchEndNoti.Winner.E_RED : DeathMatchEndNoti.Winner.E_BLUE;
			else if (red + blue == 0)
				winner = DeathMatchEndNoti.Winner.E_NOGAME;
			else if (red != blue)
				winner = red > blue ? DeathMatchEndNoti.Winner.E_RED : DeathMatchEndNoti.Winner.E_BLUE;
			else
				winner = DeathMatchEndNoti.Winner.E_DRAW;

			DeathMatchEndNoti noti = new DeathMatchEndNoti { endType = endType, winner = winner,
				redBp = teamBp(winner, true), blueBp = teamBp(winner, false) };
			foreach (Session m in room.members)
			{
				DeathMatchInfoNoti.PerUserInfo user;
				if (!match.users.TryGetValue(objectId(m), out user))
					continue;
				noti.deathMatchRecs.Add(new DeathMatchRecord { objectId = user.objectId, kill = user.killCount, death = user.deathCount, roomCat = room.cat });
				noti.bonusInfos.Add(new DeathMatchEndNoti.BonusInfo { objectId = user.objectId, bonusBp = user.killCount * KillBonusBp });
				if (!isBot(m))
				{
					recordDeathMatch(m, user);
					shop(m).bp += (match.startRed.Contains(objectId(m)) ? noti.redBp : noti.blueBp) + user.killCount * KillBonusBp;	// 계정의 BP
				}
			}
			sendRoom(room, ProtocolNumber.DeathMatchEndNoti, noti, null);
		}

		private static uint teamBp(DeathMatchEndNoti.Winner winner, bool red)
		{
			if (winner == DeathMatchEndNoti.Winner.E_NOGAME)
				return 0;
			if (winner == DeathMatchEndNoti.Winner.E_DRAW)
				return DrawBp;
			return (winner == DeathMatchEndNoti.Winner.E_RED) == red ? WinBp : LoseBp;
		}

		// the death match score (points add up) and the kills/deaths (kill << 32 | ~death), all time and this week
		private void recordDeathMatch(Session m, DeathMatchInfoNoti.PerUserInfo user)
		{
			string name = rankName(m, m.player.simpleInfo.name, m.player.simpleInfo.objectType);
			ulong point;
			Dictionary<string, ulong> score = scores(DeathMatchRankTable, null);
			score.TryGetValue(name, out point);
			score[name] = point + user.point;
			foreach (string modifier in new string[] { null, WeeklyModifier })
			{
				Dictionary<string, ulong> kd = scores(DeathMatchKDRankTable, modifier);
				uint kills = 0, deaths = 0;
				if (kd.TryGetValue(name, out point))
				{
					kills = (uint)(point >> 32);
					deaths = uint.MaxValue - (uint)point;
				}
				kd[name] = ((ulong)(kills + user.killCount) << 32) | (uint.MaxValue - (deaths + user.deathCount));
			}
		}

		//---------------------------------
		// the death match's info and rank rewards

		// the rewards by rank, and the pieces of the top ranks
		private void deathMatchRewards(DeathMatchInfoAns ans)
		{
			uint[,] r = DeathMatchRankRewards;
			ans.specialEndRank = SpecialRewardRanks;
			ans.specialItemType = 4;		// PIECE
			ans.specialItemCount = SpecialRewardPieces;
			ans.itemType1 = r[0, 0]; ans.stackCount1 = r[0, 1];
			ans.itemType2 = r[1, 0]; ans.stackCount2 = r[1, 1];
			ans.itemType3 = r[2, 0]; ans.stackCount3 = r[2, 1];
			ans.itemType4 = r[3, 0]; ans.stackCount4 = r[3, 1];
			ans.itemType5 = r[4, 0]; ans.stackCount5 = r[4, 1];
			ans.itemType10Per = r[5, 0]; ans.stackCount10Per = r[5, 1];
			ans.itemType30Per = r[6, 0]; ans.stackCount30Per = r[6, 1];
			ans.itemType50Per = r[7, 0]; ans.stackCount50Per = r[7, 1];
			ans.itemType100Per = r[8, 0]; ans.stackCount100Per = r[8, 1];
		}

		// the death match ranking: the time to the week's end (the rewards); no rank of mine, none answered (the menu says so)
		private void deathMatchRankRange(RankRangeReq r, RankRangeAns ans)
		{
			if (r.rankTable != DeathMatchRankTable)
				return;
			DateTime now = DateTime.UtcNow;
			DateTime weekEnd = now.Date.AddDays(7 - ((int)now.DayOfWeek + 6) % 7);	// 다음 월요일 0시
			ans.restSeconds = (uint)(weekEnd - now).TotalSeconds;
			if (ans.reqMyRank && !ans.myRank.exist)
				ans.reqMyRank = false;
		}

		// the reward of my rank in the death match score (1st-5th their own, below that the top 10%'s)
		private RankRangeAns.RankReward deathMatchRankReward(Dictionary<string, ulong> table, string me)
		{
			RankInfo info = rankInfo(table, me);
			int row = (int)Math.Min(info.rank, 6) - 1;
			uint itemType = DeathMatchRankRewards[row, 0], count = DeathMatchRankRewards[row, 1];
			if (itemType == GEM || itemType == BP)		// 젬, BP 는 그 자리에
				return new RankRangeAns.RankReward { lastRank = info.rank, rewardGem = itemType == GEM ? count : 0, rewardBp = itemType == BP ? count : 0 };
			return new RankRangeAns.RankReward { lastRank = info.rank, itemType = itemType, stackCount = count };
		}

		// the claimed reward of my rank goes to the account: its gem, BP, gold, or the item to the character
		private void payDeathMatchRankReward(Session se, RankRewardReq r, string me)
		{
			RankRangeAns.RankReward reward = deathMatchRankReward(scores(DeathMatchRankTable, null), me);
			ShopAccount sa = shop(se);
			ItemInfo[] items = { new ItemInfo { itemType = GEM, stackCount = reward.rewardGem }, new ItemInfo { itemType = BP, stackCount = reward.rewardBp },
				new ItemInfo { itemType = reward.itemType, stackCount = reward.stackCount } };
			give(se, sa, character(sa, r.charNo, r.charName, r.classType, 0), items.Where(i => i.stackCount > 0));
		}
	}
}

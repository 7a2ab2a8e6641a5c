// Stand-in for the game's servers (login server, game server, shop server). Not a rebuilt server:
// it listens on loopback, reads the client's packets (SEPNetClient's framing, the message classes,
// MessageSerializer) and answers each request from the request and a small state in memory:
// accounts, seen devices, rooms with their players, scores, paid rank rewards, tower keys; the shop
// server's part (ShopServer.cs) its own: money, characters and their items, save data, gifts, chat.
// Tests start it in-process (Start with port 0 takes a free port).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using obritia.Common;
using obritia.Game;
using obritia.Login;
using ChatReq = obritia.Shop.ChatReq;
using ProtocolNumber = obritia.MessageId.MessageId;

namespace GameServer
{
	public partial class Server
	{
		public const uint StartGem = 30;			// 새 계정의 젬
		public const uint StartTowerKeys = 3;		// 새 계정의 탑 열쇠
		public const uint RewardRanks = 10;			// 순위 보상을 받는 등수
		public const uint TowerRankTable = 0;

		private class Account
		{
			public uint usn;
			public string id;
			public ulong key;
			public uint gem = StartGem;
			public uint towerKeys = StartTowerKeys;
			public uint towerKeyNo;
		}

		private class Session
		{
			public SEPNetClient sock;
			public IPAddress local;
			public Account account;
			public CharacterTotalInfo player;
			public Room room;
			public bool shop;				// 상점 서버 포트로 들어온 세션
			public uint chatRoom;			// 상점: 들어가 있는 전체 채팅 방 (0: 채팅 끔)
			public DateTime lastRecv = DateTime.Now;	// 마지막으로 받은 때 (상점: 오래 조용하면 끊는다)
		}

		private class Room
		{
			public RoomItem item = new RoomItem();
			public EnterRoomReq req;
			public RoomMatchingCategory cat;
			public uint hostObjectId;
			public List<Session> members = new List<Session>();
		}

		public Action<string> Log = delegate(string s) { };
		public int LoginPort, GamePort, ShopPort;
		public double ShopIdleSeconds = 30;		// a shop session that sends nothing (not even KeepAliveReq) this long is closed

		private List<TcpListener> _listeners = new List<TcpListener>();
		private List<Session> _sessions = new List<Session>();
		private Dictionary<UInt16, Action<Session, MemoryStream>> _handlers = new Dictionary<UInt16, Action<Session, MemoryStream>>();
		private MessageSerializer _serializer = new MessageSerializer();
		private Thread _thread;
		private volatile bool _running;
		private Random _random = new Random();

		private Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
		private HashSet<string> _devices = new HashSet<string>();
		private Dictionary<uint, Room> _rooms = new Dictionary<uint, Room>();
		private Dictionary<string, Dictionary<string, ulong>> _scores = new Dictionary<string, Dictionary<string, ulong>>();
		private HashSet<string> _paidRewards = new HashSet<string>();
		private uint _nextUsn = 1, _nextRoomNo = 1, _nextObjectId = 1;

		public Server()
		{
			on<CheckDeviceLoginReq>(ProtocolNumber.CheckDeviceLoginReq, OnCheckDeviceLogin);
			on<LoginReq>(ProtocolNumber.LoginReq, OnLogin);
			on<LoginByKeyReq>(ProtocolNumber.LoginByKeyReq, OnLoginByKey);
			on<RoomListReq>(ProtocolNumber.RoomListReq, OnRoomList);
			on<EnterRoomReq>(ProtocolNumber.EnterRoomReq, OnEnterRoom);
			on<ReadyGameReq>(ProtocolNumber.ReadyGameReq, OnReadyGame);
			on<StartGameReq>(ProtocolNumber.StartGameReq, OnStartGame);
			on<LeaveRoomReq>(ProtocolNumber.LeaveRoomReq, delegate(Session se, LeaveRoomReq r) { leaveRoom(se); });
			on<DeathMatchInfoReq>(ProtocolNumber.DeathMatchInfoReq, OnDeathMatchInfo);
			on<RankListReq>(ProtocolNumber.RankListReq, OnRankList);
			on<RankRangeReq>(ProtocolNumber.RankRangeReq, OnRankRange);
			on<RankRewardReq>(ProtocolNumber.RankRewardReq, OnRankReward);
			on<TowerInfoReq>(ProtocolNumber.TowerInfoReq, OnTowerInfo);
			on<TowerBuyKeyReq>(ProtocolNumber.TowerBuyKeyReq, OnTowerBuyKey);
			on<TowerStartReq>(ProtocolNumber.TowerStartReq, OnTowerStart);
			on<TowerResultReq>(ProtocolNumber.TowerResultReq, OnTowerResult);
			on<ChatReq>(ProtocolNumber.ChatReq, OnChat);
			on<KeepAliveReq>(ProtocolNumber.KeepAliveReq, delegate(Session se, KeepAliveReq r) { });
			on<HitReq>(ProtocolNumber.HitReq, OnRoomHit);	// 데스매치, 아니면 보스 레이드 (OnHit)
			registerShop();
			registerBossRaid();
			registerDeathMatch();
		}

		// port 0: a free port (read LoginPort, GamePort, ShopPort after)
		public void Start(int loginPort, int gamePort, int shopPort)
		{
			LoginPort = listen(loginPort);
			GamePort = listen(gamePort);
			ShopPort = listen(shopPort);
			_running = true;
			_thread = new Thread(run);
			_thread.IsBackground = true;
			_thread.Start();
		}

		public void Stop()
		{
			_running = false;
			if (_thread != null)
				_thread.Join();
			foreach (TcpListener l in _listeners)
				l.Stop();
			foreach (Session se in _sessions)
				se.sock.Close();
			_listeners.Clear();
			_sessions.Clear();
		}

		private int listen(int port)
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, port);
			l.Start();
			_listeners.Add(l);
			return ((IPEndPoint)l.LocalEndpoint).Port;
		}

		private void run()
		{
			while (_running)
			{
				foreach (TcpListener l in _listeners)
				{
					while (l.Pending())
					{
						Socket so = l.AcceptSocket();
						_sessions.Add(new Session { sock = new SEPNetClient(so), local = ((IPEndPoint)so.LocalEndPoint).Address,
							shop = ((IPEndPoint)so.LocalEndPoint).Port == ShopPort });
					}
				}
				foreach (Session se in _sessions.ToArray())
				{
					UInt16 type = 0;
					MemoryStream s;
					while ((s = se.sock.RecvPacket(ref type)) != null)
					{
						se.lastRecv = DateTime.Now;
						handle(se, type, s);
					}
					if (se.shop && (DateTime.Now - se.lastRecv).TotalSeconds > ShopIdleSeconds)
						se.sock.Close();
					if (!se.sock.IsConnected())
					{
						leaveRoom(se);
						leaveShop(se);
						_sessions.Remove(se);
					}
				}
				tickBossRaids();
				tickDeathMatches();
				Thread.Sleep(2);
			}
		}

		private void handle(Session se, UInt16 type, MemoryStream s)
		{
			Action<Session, MemoryStream> handler;
			if (!(se.shop ? _shopHandlers : _handlers).TryGetValue(type, out handler))
			{
				Log("not handled: " + (ProtocolNumber)type);
				return;
			}
			try
			{
				handler(se, s);
			}
			catch (Exception e)
			{
				Log((ProtocolNumber)type + ": " + e.Message);
			}
		}

		private void on<T>(ProtocolNumber id, Action<Session, T> handler) where T : class
		{
			_handlers[(UInt16)id] = delegate(Session se, MemoryStream s) {
				T req = (T)_serializer.Deserialize(s, null, typeof(T));
				Log("recv " + id);
				handler(se, req);
			};
		}

		private void send(Session se, ProtocolNumber id, object msg)
		{
			if (se.sock == null)
				return;		// 서버가 하는 사람 (데스매치)
			MemoryStream s = new MemoryStream();
			_serializer.Serialize(s, msg);
			se.sock.SendPacket((UInt16)id, 0, s.GetBuffer(), (UInt16)s.Length);
		}

		private void sendRoom(Room room, ProtocolNumber id, object msg, Session except)
		{
			foreach (Session m in room.members)
			{
				if (m != except)
					send(m, id, msg);
			}
		}

		//---------------------------------
		// 계정
		private Account newAccount(string id)
		{
			Account a = new Account { usn = _nextUsn++ };
			a.id = id ?? ("guest" + a.usn);
			_accounts[a.id] = a;
			return a;
		}

		private Account account(Session se)
		{
			if (se.account == null)
				se.account = newAccount(null);
			return se.account;
		}

		private uint objectId(Session se)
		{
			return se.player.instanceInfo.objectId;
		}

		// a player's start place in the room's stage, by its place in the room: 2 m apart, the red team facing the blue one
		private static MoveCommand startPlace(int index, bool red)
		{
			Vector pos = new Vector { x = 200 * index, z = red ? -100 : 100 };
			return new MoveCommand { curPos = pos, destPos = pos, rot_y = red ? 0f : 180f };
		}

		private ServerListAns serverList(Session se)
		{
			ServerListAns list = new ServerListAns();
			uint no = 1;
			foreach (ServerType t in new ServerType[] { ServerType.e_Tower, ServerType.e_DeathMatch, ServerType.e_BossRaid })
			{
				list.servers.Add(new ServerItem { no = no++, name = t.ToString(), ip = se.local.ToString(), port = (uint)GamePort,
					userCntInPercent = (uint)Math.Min(100, _sessions.Count), state = ServerItem.State.NORMAL, serverType = t });
			}
			return list;
		}

		private void OnCheckDeviceLogin(Session se, CheckDeviceLoginReq r)
		{
			// 전에 본 기기면 있다, 처음 보면 모른다
			bool seen = !string.IsNullOrEmpty(r.cscode) && !_devices.Add(r.cscode);
			send(se, ProtocolNumber.CheckDeviceLoginAns, new CheckDeviceLoginAns {
				errorCode = seen ? CheckDeviceLoginAns.Error.E_SAVEDATA_EXIST : CheckDeviceLoginAns.Error.E_SAVEDATA_NOT_EXIST, cscode = r.cscode ?? string.Empty });
		}

		private LoginAns loginAns(Session se, Account a, string accessToken)
		{
			se.account = a;
			return new LoginAns { errorCode = LoginAns.Error.E_OK, usn = a.usn, key = a.key, id = a.id, userName = a.id,
				accessToken = accessToken ?? string.Empty, serverList = serverList(se) };
		}

		private void OnLogin(Session se, LoginReq r)
		{
			// id 기반이면 id 가, 아니면 기기가 계정이다
			string name = r.idBased ? r.id : r.udid;
			LoginAns ans;
			if (string.IsNullOrEmpty(name))
				ans = new LoginAns { errorCode = LoginAns.Error.E_ID };
			else if (r.idBased && string.IsNullOrEmpty(r.pw))
				ans = new LoginAns { errorCode = LoginAns.Error.E_PW };
			else
			{
				Account a;
				if (!_accounts.TryGetValue(name, out a))
					a = newAccount(name);
				a.key = (ulong)_random.NextInt64(1, long.MaxValue);
				if (!string.IsNullOrEmpty(r.udid))
					_devices.Add(r.udid);
				ans = loginAns(se, a, r.pw);
			}
			send(se, ProtocolNumber.LoginAns, ans);
		}

		private void OnLoginByKey(Session se, LoginByKeyReq r)
		{
			Account a = _accounts.Values.FirstOrDefault(x => x.usn == r.usn || x.id == r.id);
			LoginAns ans;
			if (a == null)
				ans = new LoginAns { errorCode = LoginAns.Error.E_ID };
			else if (a.key == 0 || a.key != r.key)
				ans = new LoginAns { errorCode = LoginAns.Error.E_PW };
			else
				ans = loginAns(se, a, null);
			deathMatchLogin(se, r, ans);
			send(se, ProtocolNumber.LoginAns, ans);
		}

		//---------------------------------
		// 방
		private void OnRoomList(Session se, RoomListReq r)
		{
			RoomListAns ans = new RoomListAns();
			foreach (Room room in _rooms.Values)
			{
				if (room.item.roomType == r.type)
					ans.rooms.Add(room.item);
			}
			ans.totalRoomCount = (uint)_rooms.Count;
			ans.totalUserCount = (uint)_sessions.Count(x => x.room != null);
			send(se, ProtocolNumber.RoomListAns, ans);
		}

		private RoomMatchingCategory category(uint level)
		{
			return level < 20 ? RoomMatchingCategory.RMC_Novice : level < 40 ? RoomMatchingCategory.RMC_Intermediate
				: level < 60 ? RoomMatchingCategory.RMC_Advanced : RoomMatchingCategory.RMC_Highest;
		}

		private void OnEnterRoom(Session se, EnterRoomReq r)
		{
			leaveRoom(se);
			if (r.player == null || r.player.simpleInfo == null)
			{
				send(se, ProtocolNumber.EnterRoomAns, new EnterRoomAns { errorCode = EnterRoomAns.Error.E_CANNOT_FIND_CHAR, roomNo = r.roomNo, fastEnter = r.fastEnter });
				return;
			}
			if (r.type == RoomType.BossRaid && !bossRaidCanEnter(se, r))
				return;
			if (deathMatchRefused(se, r))
				return;
			// 방 번호가 있으면 그 방, 빠른 입장이면 자리가 있는 방 (없으면 새 방), 아니면 새 방
			Room room = null;
			if (r.roomNo != 0)
				_rooms.TryGetValue(r.roomNo, out room);
			else if (r.fastEnter)
				room = _rooms.Values.FirstOrDefault(x => x.item.roomType == r.type && !x.req.friendlyMatch && x.members.Count < x.item.maxUser
					&& (r.type != RoomType.BossRaid || x.item.levelIndex == r.mapLevelIndex));
			if (room == null && r.roomNo == 0)
			{
				room = new Room { req = r, cat = category(r.player.simpleInfo.level) };
				room.item = new RoomItem { roomNo = _nextRoomNo++, maxUser = r.maxUser > 0 ? r.maxUser : 8, levelIndex = r.mapLevelIndex,
					roomType = r.type, state = RoomState.RS_Wait, hostName = string.Empty };
				_rooms[room.item.roomNo] = room;
			}

			EnterRoomAns ans = new EnterRoomAns { roomNo = r.roomNo, fastEnter = r.fastEnter, type = r.type };
			if (room == null)
				ans.errorCode = EnterRoomAns.Error.E_CANNOT_FIND_ROOM;
			else if (room.members.Count >= room.item.maxUser)
				ans.errorCode = EnterRoomAns.Error.E_CANNOT_ENTER_ROOM;
			if (ans.errorCode != EnterRoomAns.Error.E_OK)
			{
				send(se, ProtocolNumber.EnterRoomAns, ans);
				return;
			}

			// 들어온 사람: 서버가 objectId 를 주고, 사람이 적은 팀에 넣는다
			CharacterTotalInfo p = r.player;
			p.simpleInfo.usn = account(se).usn;
			p.instanceInfo = new CharacterInstanceInfo { objectId = _nextObjectId++ };
			p.redTeam = room.members.Count(m => m.player.redTeam) * 2 <= room.members.Count;
			p.instanceInfo.move = startPlace(room.members.Count, p.redTeam);
			p.ready = false;
			se.player = p;
			se.room = room;
			if (room.members.Count == 0)
			{
				room.hostObjectId = objectId(se);
				room.item.hostName = p.simpleInfo.name;
			}
			room.members.Add(se);
			room.item.curUser = (uint)room.members.Count;

			ans.roomNo = room.item.roomNo;
			ans.hostObjectId = room.hostObjectId;
			ans.roomState = room.item.state;
			ans.type = room.item.roomType;
			ans.friendlyMatch = room.req.friendlyMatch;
			ans.timeLimitMin = room.req.timeLimitMin;
			ans.targetScore = room.req.targetScore;
			ans.mapLevelIndex = room.item.levelIndex;
			ans.roomCat = room.cat;
			foreach (Session m in room.members)
			{
				ans.players.Add(m.player);
				ans.deathMatchRecs.Add(new DeathMatchRecord { objectId = objectId(m), roomCat = room.cat });
			}
			bossRaidJoin(se, room, ans);
			deathMatchJoin(se, room, ans);
			send(se, ProtocolNumber.EnterRoomAns, ans);
			sendRoom(room, ProtocolNumber.EnterRoomNoti, new EnterRoomNoti { usn = p.simpleInfo.usn, player = p,
				deathMatchRec = new DeathMatchRecord { objectId = objectId(se), roomCat = room.cat }, bossRaidRec = bossRaidRecord(se) }, se);
		}

		private void OnReadyGame(Session se, ReadyGameReq r)
		{
			if (se.room == null)
				return;
			se.player.ready = r.ready;
			r.objectId = objectId(se);
			sendRoom(se.room, ProtocolNumber.ReadyGameReq, r, null);
		}

		private void OnStartGame(Session se, StartGameReq r)
		{
			Room room = se.room;
			if (room == null)
				return;
			r.objectId = objectId(se);
			if (r.timer)
			{
				// 방장이 시작 타이머를 켜면 다른 사람들에게 알린다
				if (r.objectId == room.hostObjectId)
					sendRoom(room, ProtocolNumber.StartGameReq, r, se);
				return;
			}
			if (room.item.state == RoomState.RS_Play)
			{
				// 난입
				send(se, ProtocolNumber.StartGameNoti, new StartGameNoti { objectId = r.objectId, success = true });
				return;
			}
			bool ok = r.objectId == room.hostObjectId && room.members.All(m => m.player.ready || m == se);
			if (!ok)
			{
				send(se, ProtocolNumber.StartGameNoti, new StartGameNoti { objectId = r.objectId, success = false });
				return;
			}
			room.item.state = RoomState.RS_Play;
			bossRaidStart(room);
			deathMatchStart(room);
			sendRoom(room, ProtocolNumber.StartGameNoti, new StartGameNoti { objectId = r.objectId, success = true }, null);
		}

		private void leaveRoom(Session se)
		{
			Room room = se.room;
			if (room == null)
				return;
			room.members.Remove(se);
			bossRaidLeave(se, room);
			deathMatchLeave(se, room);
			se.room = null;
			room.item.curUser = (uint)room.members.Count;
			if (room.members.Count == 0)
			{
				_rooms.Remove(room.item.roomNo);
				return;
			}
			if (room.hostObjectId == objectId(se))
			{
				room.hostObjectId = objectId(room.members[0]);
				room.item.hostName = room.members[0].player.simpleInfo.name;
			}
			sendRoom(room, ProtocolNumber.LeaveRoomNoti, new LeaveRoomNoti { usn = se.player.simpleInfo.usn, objectId = objectId(se), hostObjectId = room.hostObjectId }, null);
		}

		private void OnDeathMatchInfo(Session se, DeathMatchInfoReq r)
		{
			DeathMatchInfoAns ans = new DeathMatchInfoAns { errorCode = DeathMatchInfoAns.Error.E_OK,
				myRoomCat = category(r.level), specialEndRank = RewardRanks };
			deathMatchRewards(ans);
			_langs[account(se)] = r.langId;
			send(se, ProtocolNumber.DeathMatchInfoAns, ans);
		}

		private void OnChat(Session se, ChatReq r)
		{
			// 방 채팅: 같은 방의 다른 사람들에게
			if (se.room == null)
				return;
			r.objectId = objectId(se);
			sendRoom(se.room, ProtocolNumber.ChatReq, r, se);
		}

		//---------------------------------
		// 순위
		private Dictionary<string, ulong> scores(uint rankTable, string modifier)
		{
			string key = rankTable + (modifier ?? string.Empty);
			Dictionary<string, ulong> table;
			if (!_scores.TryGetValue(key, out table))
				_scores[key] = table = new Dictionary<string, ulong>();
			return table;
		}

		// 순위표의 이름: usn+캐릭터 이름+언어+클래스 (순위표를 보이는 메뉴들이 나눠 읽는다)
		private string rankName(Session se, string charName, uint classType)
		{
			return account(se).usn + "+" + charName + "+" + (int)langOf(se) + "+" + classType;
		}

		private RankInfo rankInfo(Dictionary<string, ulong> table, string name)
		{
			ulong point;
			if (!table.TryGetValue(name, out point))
				return new RankInfo { name = name, exist = false };
			return new RankInfo { name = name, point = point, exist = true, rank = 1 + (uint)table.Count(p => p.Value > point) };
		}

		private RankRewardAns.Error rewardState(uint rankTable, string name)
		{
			RankInfo info = rankInfo(scores(rankTable, null), name);
			bool paid = _paidRewards.Contains(rankTable + ":" + name);
			if (paid && !info.exist)		// 탑, 데스매치: 받은 보상이 새 시즌을 열었다, 다시 순위에 들 때까지
				return RankRewardAns.Error.E_ALREADY_PAYED;
			if (!info.exist || (info.rank > RewardRanks && rankTable != BossRaidRankTable && rankTable != TowerRankTable))	// 보스 레이드와 탑은 순위마다 보상이 있다
				return RankRewardAns.Error.E_NO_REWARD;
			if (paid && rankTable == BossRaidRankTable)
				return RankRewardAns.Error.E_ALREADY_PAYED;
			return RankRewardAns.Error.E_OK;
		}

		private void OnRankList(Session se, RankListReq r)
		{
			RankListAns ans = new RankListAns { modifier = r.items.Count > 0 ? r.items[0].modifier : string.Empty };
			foreach (RankListReq.Item item in r.items)
				ans.infos.Add(rankInfo(scores(item.rankTable, item.modifier), item.name));
			send(se, ProtocolNumber.RankListAns, ans);
		}

		private void OnRankRange(Session se, RankRangeReq r)
		{
			_langs[account(se)] = r.langId;
			Dictionary<string, ulong> table = scores(r.rankTable, null);
			RankRangeAns ans = new RankRangeAns { rankTable = r.rankTable, success = true, reqMyRank = r.reqMyRank, totalCount = (uint)table.Count };
			uint rank = 0;
			foreach (KeyValuePair<string, ulong> p in table.OrderByDescending(p => p.Value).ThenBy(p => p.Key))
			{
				if (++rank >= r.startRank && rank <= r.endRank)
					ans.infos.Add(rankInfo(table, p.Key));
			}
			string me = rankName(se, r.charName, r.classType);
			if (r.reqMyRank)
				ans.myRank = rankInfo(table, me);
			deathMatchRankRange(r, ans);
			ans.rewardExist = rewardState(r.rankTable, me) == RankRewardAns.Error.E_OK;
			if (ans.rewardExist && r.rankTable == BossRaidRankTable)
				ans.reward = bossRaidRankReward(table, me);
			if (ans.rewardExist && r.rankTable == DeathMatchRankTable)
				ans.reward = deathMatchRankReward(table, me);
			if (ans.rewardExist && r.rankTable == TowerRankTable)
				ans.reward = towerRankReward(table, me);
			if (r.rankTable == TowerRankTable)
				ans.restSeconds = towerRestSeconds();
			send(se, ProtocolNumber.RankRangeAns, ans);
		}

		private void OnRankReward(Session se, RankRewardReq r)
		{
			// 보상은 한번만 준다
			string me = rankName(se, r.charName, r.classType);
			RankRewardAns.Error error = rewardState(r.rankTable, me);
			if (error == RankRewardAns.Error.E_OK)
				_paidRewards.Add(r.rankTable + ":" + me);
			if (error == RankRewardAns.Error.E_OK && r.rankTable == TowerRankTable)
				payTowerRankReward(se, me);
			if (error == RankRewardAns.Error.E_OK && r.rankTable == BossRaidRankTable)
				payBossRaidRankReward(se, r, me);
			if (error == RankRewardAns.Error.E_OK && r.rankTable == DeathMatchRankTable)
				payDeathMatchRankReward(se, r, me);
			send(se, ProtocolNumber.RankRewardAns, new RankRewardAns { errorCode = error });
			if (error == RankRewardAns.Error.E_OK)
				newSeason(r.rankTable, me);
		}

		// a claimed tower or death match reward starts the player's new season: its best floor (its score and K/D)
		// goes back to zero, and no reward is due until it is ranked anew
		private void newSeason(uint rankTable, string me)
		{
			if (rankTable != TowerRankTable && rankTable != DeathMatchRankTable)
				return;
			scores(rankTable, null).Remove(me);
			if (rankTable == DeathMatchRankTable)
				foreach (string modifier in new string[] { null, WeeklyModifier })
					scores(DeathMatchKDRankTable, modifier).Remove(me);
		}

		//---------------------------------
		// 무한의 탑
		private void OnTowerInfo(Session se, TowerInfoReq r)
		{
			_langs[account(se)] = r.langId;
			TowerInfoAns ans = new TowerInfoAns { errorCode = TowerInfoAns.Error.E_SUCCESS, keyCount = account(se).towerKeys };
			towerRewards(ans);
			send(se, ProtocolNumber.TowerInfoAns, ans);
		}

		private void OnTowerBuyKey(Session se, TowerBuyKeyReq r)
		{
			Account a = account(se);
			TowerBuyKeyAns.Error error = TowerBuyKeyAns.Error.E_NOT_ENOUGH_GEM;
			if (a.gem >= r.useGem)
			{
				a.gem -= r.useGem;
				a.towerKeys++;
				error = TowerBuyKeyAns.Error.E_OK;
			}
			send(se, ProtocolNumber.TowerBuyKeyAns, new TowerBuyKeyAns { errorCode = error, resultGem = a.gem, keyCount = a.towerKeys });
		}

		private void OnTowerStart(Session se, TowerStartReq r)
		{
			// 처음 층, 또는 최고 기록 다음 층까지에서 시작할 수 있다 (엘리베이터는 열쇠가 더 든다)
			Account a = account(se);
			_langs[a] = r.langId;
			uint keys = towerStartKeys(se, r);
			TowerStartAns ans = new TowerStartAns { errorCode = TowerStartAns.Error.E_NOT_ENOUGH_KEY, startLevel = r.startLevel };
			if (keys == 0)
				ans.errorCode = TowerStartAns.Error.REQUEST_DENY;
			else if (a.towerKeys >= keys)
			{
				a.towerKeys -= keys;
				ans.errorCode = TowerStartAns.Error.E_OK;
				ans.keyNo = ++a.towerKeyNo;
				_towerRuns.Add(towerRun(se, ans.keyNo));
			}
			ans.keyCount = a.towerKeys;
			send(se, ProtocolNumber.TowerStartAns, ans);
		}

		private void OnTowerResult(Session se, TowerResultReq r)
		{
			// 탑 순위표에 최고 기록을 남긴다: 시작한 판의 결과 한 번, 한 층이라도 올랐으면
			_langs[account(se)] = r.langId;
			Dictionary<string, ulong> table = scores(TowerRankTable, null);
			string me = rankName(se, r.charName, r.classType);
			ulong point;
			table.TryGetValue(me, out point);
			if (_towerRuns.Remove(towerRun(se, r.keyNo)) && r.point >= TowerFloorPoint)
				table[me] = Math.Max(point, r.point);
			send(se, ProtocolNumber.TowerResultAns, new TowerResultAns());
		}
	}
}

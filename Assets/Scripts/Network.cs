/*
 * Holds one socket client, kept across scenes, for the login server and the game servers. Send
 * methods serialize a request into a reused stream and hand it to SEPNetClient; Update, on the
 * main thread, first finishes a pending game-server connect, then drains received packets through
 * NetDispatcher to the OnMessage handlers. Answers with a callback slot go to the caller that
 * asked; the others update _roomContext and tell whichever menu or game context is present. A
 * game-server login is a connect, a device login on the login server first when a device player
 * has no such server listed, then a login by key with the saved usn, key and id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using PridaRix;
using obritia.Common;
using obritia.Login;
using obritia.Shop;
using ChatReq = obritia.Shop.ChatReq;
using ProtocolNumber = obritia.MessageId.MessageId;

namespace obritia.Game
{
	//---------------------------------
	// Network.cs
	//
	// 로그인 서버와 게임 서버(방, 순위, 탑)로 가는 연결 하나.
	// 요청은 MessageSerializer 로 만들어 SEPNetClient 로 보내고, 응답은 Update 에서 받아
	// 요청한 쪽이 준 콜백에, 콜백이 없으면 그 응답을 받는 스크립트에 넘긴다.
	//---------------------------------
	public class Network : MonoBehaviour
	{
		/// <summary>
		/// A display name from _serverNames paired with an address; GetServerInfo builds a fresh
		/// one on each call, and every entry uses the same ServerAddress.
		/// </summary>
		public class ServerInfo
		{
			public string _name;
			public string _serverIp;

			public ServerInfo(string name, string serverIp)
			{
				_name = name;
				_serverIp = serverIp;
			}
		}

		// 로그인한 계정과 들어가 있는 방
		public class RoomContext
		{
			/// <summary>
			/// usn_, key_ and id_ come from the last LoginAns with E_OK and are what
			/// sendLoginByKeyReq presents to a game server; LeaveRoom keeps them, so leaving a room
			/// does not undo the login.
			/// </summary>
			public uint usn_ = 0;
			public ulong key_ = 0;
			public string id_ = string.Empty;
			public uint roomNo_ = 0;
			/// <summary>
			/// The local player's id inside the current room, found in OnMessage_EnterRoomAns by
			/// matching usn_ against the room's players; 0 when not in a room or not listed.
			/// </summary>
			public uint objectId_ = 0;
			public uint hostObjectId_ = 0;
			public RoomType type_ = RoomType.Normal;
			public RoomState state_ = RoomState.RS_Wait;
			public RoomMatchingCategory roomCat_ = RoomMatchingCategory.RMC_Novice;
			public List<CharacterTotalInfo> players_ = new List<CharacterTotalInfo>();
			public List<DeathMatchRecord> deathMatchRecs_ = new List<DeathMatchRecord>();
			public bool friendlyMatch_ = false;		// 친선전 방

			/// <summary>
			/// Resets only what belongs to the room just left; the login fields and the last room's
			/// type_, roomCat_ and friendlyMatch_ keep their values.
			/// </summary>
			public void LeaveRoom()
			{
				roomNo_ = 0;
				objectId_ = 0;
				hostObjectId_ = 0;
				state_ = RoomState.RS_Wait;
				players_.Clear();
				deathMatchRecs_.Clear();
			}

			/// <summary>
			/// Looks up by the server's object id and returns null when no player in the room has
			/// it, which each caller in this class checks.
			/// </summary>
			public CharacterTotalInfo GetPlayer(uint objectId)
			{
				return players_.Find(p => p.instanceInfo.objectId == objectId);
			}
		}

		// 네트워크 플레이에서 다른 사람의 캐릭터가 만들어지는 프리팹
		private const string SIMULATED_PC_PREFAB = "PC_Simulated";
		// 무한의 탑 순위표의 점수: 한 층에 1000 (UnlimitedTowerMenuController 가 점수 / 1000 을 층으로 보인다)
		private const uint TOWER_FLOOR_POINT = 1000;

		// 서버 주소: 플레이어의 설정 (--server HOST)
		public static string ServerAddress = "127.0.0.1";
		// JDGameData.Settings_Server 로 고르는 서버 목록
		private static readonly string[] _serverNames = { "asia", "northamerica", "europe", "korea" };

		/// <summary>
		/// One delegate type per answer a caller can wait on; each has a single pending slot below,
		/// so a second request of the same kind sent before the answer replaces the first caller's
		/// callback.
		/// </summary>
		public delegate void OnCheckDeviceLoginAns(CheckDeviceLoginAns ans);
		public delegate void OnLoginAns(LoginAns ans);
		public delegate void OnRoomListAns(RoomListAns ans);
		public delegate void OnEnterRoomAns(EnterRoomAns ans);
		public delegate void OnRankListAns(RankListAns ans);
		public delegate void OnRankRangeAns(RankRangeAns ans);
		public delegate void OnRankRewardAns(RankRewardAns ans);

		// 호출한 쪽이 콜백을 주지 않는 응답과 알림을 받는 곳.
		// 받는 스크립트가 빌드에 들어올 때 그 스크립트의 함수를 여기에 잇는다.
		// (the death match's answers and the lobby's notices go straight to RoomListMenuController,
		// NetworkLobbyMenuController and DeathMatchContext; the boss raid menu still takes its enter-room answer here)
		public OnEnterRoomAns			_onEnterRoomAns = null;			// BossRaidMenuController.OnEnterRoomAns

		/// <summary>
		/// Cleared by SpawnLocalPC when a network stage starts.
		/// </summary>
		public bool			_offlineMode = false;
		public RoomContext	_roomContext = new RoomContext();

		private static Network _instance = null;
		/// <summary>
		/// The one client used for the login server and every game server; all send methods go
		/// through it and Update reads every answer from it.
		/// </summary>
		private SEPNetClient _sock = new SEPNetClient();
		private NetDispatcher _dispatcher = new NetDispatcher();
		/// <summary>
		/// _serializer turns request objects into bytes and back; _sendStream is reused for every
		/// send, so no buffer is made per request.
		/// </summary>
		private MessageSerializer _serializer = new MessageSerializer();
		private MemoryStream _sendStream = new MemoryStream();
		/// <summary>
		/// Replaced from LoginAns.serverList on a good login; AsyncConnectGameServer picks its
		/// target from here by server type.
		/// </summary>
		private List<ServerItem> _gameServers = new List<ServerItem>();
		/// <summary>
		/// Set only when a ban notice names the local player's object id; it stays until
		/// ClearBanPlayerReason.
		/// </summary>
		private BanPlayerReason? _banPlayerReason = null;

		// 게임 서버 접속: 연결 결과는 소켓 스레드에서 오므로 Update 에서 처리한다
		private OnLoginAns _gameLoginCallback = null;
		/// <summary>
		/// OnGameServerConnected writes _gameConnected before _gameConnectDone, so when Update sees
		/// the done flag the success flag is already current; Update clears the done flag, so each
		/// connect result is handled once.
		/// </summary>
		private volatile bool _gameConnectDone = false;
		private volatile bool _gameConnected = false;
		private ServerType? _deviceLoginType = null;	// 기기로 로그인 서버에 들어가는 중: 그 다음의 게임 서버

		private OnCheckDeviceLoginAns _checkDeviceLoginCallback = null;
		/// <summary>
		/// Takes the next LoginAns: a game-login caller, OnDeviceLogin, or nothing, in which case
		/// AccountManager gets the answer.
		/// </summary>
		private OnLoginAns _loginCallback = null;
		private OnRoomListAns _roomListCallback = null;
		private OnRankListAns _rankListCallback = null;
		private OnRankRangeAns _rankRangeCallback = null;
		private OnRankRewardAns _rankRewardCallback = null;
		private uint _towerKeyNo = 0;		// 무한의 탑: 지금 판의 열쇠 번호 (TowerStartAns), 결과에 붙인다

		public static Network Instance
		{
			get {
				// Finds a Network in the scene, or makes a GameObject named Network to hold one,
				// so Instance works before any scene has placed it.
				if (null == _instance) {
					_instance = FindObjectOfType(typeof(Network)) as Network;
					if (null == _instance) {
						GameObject go = new GameObject("Network");
						_instance = go.AddComponent(typeof(Network)) as Network;
					}
				}
				return _instance;
			}
		}

		void Awake()
		{
			_instance = this;
			// Kept across scene loads, so the connection, the login data and the room context
			// outlive the switch between the menu and game scenes.
			DontDestroyOnLoad(transform.gameObject);

			// Each answer and notice id is tied to its handler here; an id registered twice would
			// keep only the later handler, and ids missing from this list are logged as not
			// handled in Update.
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.CheckDeviceLoginAns, OnMessage_CheckDeviceLoginAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.LoginAns, OnMessage_LoginAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.RoomListAns, OnMessage_RoomListAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.EnterRoomAns, OnMessage_EnterRoomAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.EnterRoomNoti, OnMessage_EnterRoomNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.LeaveRoomNoti, OnMessage_LeaveRoomNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.ReadyGameReq, OnMessage_ReadyGameReq);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.StartGameReq, OnMessage_StartGameReq);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.StartGameNoti, OnMessage_StartGameNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.DeathMatchInfoAns, OnMessage_DeathMatchInfoAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.RankListAns, OnMessage_RankListAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.RankRangeAns, OnMessage_RankRangeAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.RankRewardAns, OnMessage_RankRewardAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.TowerInfoAns, OnMessage_TowerInfoAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.TowerBuyKeyAns, OnMessage_TowerBuyKeyAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.TowerStartAns, OnMessage_TowerStartAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.ChatReq, OnMessage_ChatReq);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.BanPlayerNoti, OnMessage_BanPlayerNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.DeathMatchKillNoti, OnMessage_DeathMatchKillNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.DeathMatchInfoNoti, OnMessage_DeathMatchInfoNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.JuggernautChangeNoti, OnMessage_JuggernautChangeNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.DeathMatchEndNoti, OnMessage_DeathMatchEndNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.TimeSyncNoti, OnMessage_TimeSyncNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.ResurrectNoti, OnMessage_ResurrectNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.ChangeTeamAns, OnMessage_ChangeTeamAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.DamageNoti, OnMessage_DamageNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.MoveNoti, OnMessage_MoveNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.SyncPosNoti, OnMessage_SyncPosNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.BossRaidEndNoti, OnMessage_BossRaidEndNoti);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.BossRaidInfoAns, OnMessage_BossRaidInfoAns);
			_dispatcher.AddPacketHandler((UInt16)ProtocolNumber.SpawnObjectNoti, OnMessage_SpawnObjectNoti);
		}

		void Update()
		{
			// The connect result comes from the socket thread, so it is acted on here on the main
			// thread: a pending device login sends LoginReq to the login server, a plain connect
			// sends the login by key, and a failure hands null to the waiting caller.
			if (_gameConnectDone) {
				_gameConnectDone = false;
				if (_gameConnected && _deviceLoginType.HasValue)
					sendDeviceLoginReq();
				else if (_gameConnected)
					sendLoginByKeyReq();
				else
					callGameLogin(null);
			}

			UInt16 packetType = 0;
			MemoryStream s;
			// Drains every packet waiting this frame; each stream is rewound so its handler
			// deserializes from the first byte.
			while ((s = _sock.RecvPacket(ref packetType)) != null) {
				s.Position = 0;
				if (!_dispatcher.Dispatch(packetType, s))
					Debug.Log("[Network] not handled: " + (ProtocolNumber)packetType);
			}
		}

		void OnApplicationQuit()
		{
			_sock.Close();
		}

		//---------------------------------
		// 서버 목록과 연결
		public ServerInfo GetServerInfo()
		{
			// The setting is an index into _serverNames: for example 3 gives korea, while a
			// negative or too large setting gives null instead of throwing.
			int server = JDGameData.Settings_Server;
			if (server < 0 || server >= _serverNames.Length)
				return null;
			return new ServerInfo(_serverNames[server], ServerAddress);
		}

		public SEPNetClient GetSocket()
		{
			return _sock;
		}

		public bool AsyncConnectLoginServer(string ip, UInt16 port)
		{
			Debug.Log("[Network] connect to login server " + ip + ":" + port);
			// The login server connect has no connected callback, only OnClosed; false means
			// AsyncConnect refused to start, and the client's error message is logged.
			if (false == _sock.AsyncConnect(ip, port, null, OnClosed)) {
				Debug.LogError("[Network] fail to connect login server: " + _sock.GetErrorMessage());
				return false;
			}
			return true;
		}

		// 로그인 서버가 알려준 게임 서버에 접속해 키로 로그인한다. 결과(LoginAns, 접속 실패면 null)는 callback 으로.
		public bool AsyncConnectGameServer(ServerType type, OnLoginAns callback)
		{
			// The game server list comes from the last good LoginAns; an account-based player, or
			// one with no valid server setting, gets false here when the list has no server of
			// this type, and the callback is not called.
			ServerItem server = _gameServers.Find(x => x.serverType == type);
			if (null == server && !JDGameData.IsAccountBased() && null != GetServerInfo()) {
				// a device's player has not been to the login server this run: its login by the device brings the game servers and the key
				Debug.Log("[Network] login by the device first");
				// The type and callback are parked until the login server answers; Update then
				// sends the device LoginReq, and OnDeviceLogin comes back here with the fresh
				// server list.
				_deviceLoginType = type;
				_gameLoginCallback = callback;
				return _sock.AsyncConnect(GetServerInfo()._serverIp, 9997, OnGameServerConnected, OnClosed);
			}
			if (null == server)
				return false;
			Debug.Log("[Network] connect to game server " + server.ip + ":" + server.port);
			_gameLoginCallback = callback;
			return _sock.AsyncConnect(server.ip, (UInt16)server.port, OnGameServerConnected, OnClosed);
		}

		void OnGameServerConnected(SocketError errorCode)
		{
			if (errorCode != SocketError.Success)
				Debug.LogError("[Network] fail to connect game server: " + errorCode);
			// Runs on the socket thread, so it only sets flags for Update to act on.
			_gameConnected = (errorCode == SocketError.Success);
			_gameConnectDone = true;
		}

		void callGameLogin(LoginAns ans)
		{
			// The callback is taken out and its slot cleared before the call, so a callback that
			// starts another connect sets its own slot without having it wiped afterwards.
			_deviceLoginType = null;
			OnLoginAns callback = _gameLoginCallback;
			_gameLoginCallback = null;
			if (null != callback)
				callback(ans);
		}

		void OnClosed()
		{
			Debug.Log("[Network] disconnected");
			// Any disconnect drops the room state; the login fields stay.
			_roomContext.LeaveRoom();
		}

		// 보낼 것을 다 보내고 닫는다
		public void GracefulClose()
		{
			// The room context is cleared here too, as after a disconnect.
			_sock.Close();
			_roomContext.LeaveRoom();
		}

		public BanPlayerReason? GetBanPlayerReason()
		{
			return _banPlayerReason;
		}

		public void ClearBanPlayerReason()
		{
			_banPlayerReason = null;
		}

		//---------------------------------
		// 보내기
		private bool send(ProtocolNumber id, object req, UInt32 key = 0)
		{
			// Nothing is queued while disconnected: each send method returns false then. key is 0
			// for most requests, while chat and hit requests pass the room number.
			if (!_sock.IsConnected())
				return false;
			// The stream is rewound and overwritten rather than cleared, so only the first
			// Position bytes of GetBuffer are this request; older bytes past that point are cut
			// off by the length argument, cast to UInt16.
			_sendStream.Position = 0;
			_serializer.Serialize(_sendStream, req);
			return _sock.SendPacket((UInt16)id, key, _sendStream.GetBuffer(), (UInt16)_sendStream.Position, false);
		}

		private T Deserialize<T>(MemoryStream s) where T : class
		{
			// The result is taken with as, so an object that is not a T comes back as null.
			return _serializer.Deserialize(s, null, typeof(T)) as T;
		}

		private static Lang getLang()
		{
			// The string table's language id is cast straight to the protocol's Lang, so both must
			// number languages the same way.
			return (Lang)TorchStringTable.GetLangId();
		}

		// 고른 캐릭터 (JDGameData.GetSelectedCharData): 없으면 빈 캐릭터.
		private static JDSaveData_v1.PerCharData getChar()
		{
			// Requests that describe the character use this, so with no character selected they
			// still go out, with an empty name and the other fields at PerCharData's defaults.
			JDSaveData_v1.PerCharData selected = JDGameData.GetSelectedCharData();
			if (null != selected)
				return selected;

			JDSaveData_v1.PerCharData charData = new JDSaveData_v1.PerCharData();
			charData.name = string.Empty;
			return charData;
		}

		public bool SendCheckDeviceLoginReq(OnCheckDeviceLoginAns callback)
		{
			CheckDeviceLoginReq req = new CheckDeviceLoginReq();
			// The device's UUID is the only identity sent; the answer reaches callback through the
			// single _checkDeviceLoginCallback slot.
			req.cscode = JDGameData.GetUUID();
			_checkDeviceLoginCallback = callback;
			return send(ProtocolNumber.CheckDeviceLoginReq, req);
		}

		public bool SendLoginToLoginServer(string id, string authCode, string udid)
		{
			LoginReq req = new LoginReq();
			req.id = id;
			req.pw = authCode;
			req.udid = udid;
			req.appVersion = "1.2.6";
			req.platform = Platform.e_unity;
			req.serverType = ServerType.e_All;
			req.idBased = true;		// Ralratia ID 로그인
			// Clearing the slot routes this LoginAns to AccountManager's success or failure
			// handlers in OnMessage_LoginAns instead of to a caller.
			_loginCallback = null;
			return send(ProtocolNumber.LoginReq, req);
		}

		void sendLoginByKeyReq()
		{
			// Presents the usn, key and id saved from the login server's good LoginAns to the game
			// server just connected; with none saved they are 0 and empty.
			LoginByKeyReq req = new LoginByKeyReq();
			req.id = _roomContext.id_;
			req.key = _roomContext.key_;
			req.usn = _roomContext.usn_;
			req.udid = JDGameData.GetUUID();
			req.appVersion = "1.2.6";
			req.platform = Platform.e_unity;
			req.idBased = true;
			// Only a sent request moves the caller's callback into _loginCallback, so the game
			// server's LoginAns reaches that caller; if sending fails the caller hears null at
			// once.
			if (send(ProtocolNumber.LoginByKeyReq, req)) {
				_loginCallback = _gameLoginCallback;
				_gameLoginCallback = null;
			}
			else
				callGameLogin(null);
		}

		// the device's login to the login server (AsyncConnectGameServer of a player without an account)
		void sendDeviceLoginReq()
		{
			// An empty id and password with idBased false log in by the device's UUID alone.
			LoginReq req = new LoginReq();
			req.id = string.Empty;
			req.pw = string.Empty;
			req.udid = JDGameData.GetUUID();
			req.appVersion = "1.2.6";
			req.platform = Platform.e_unity;
			req.serverType = ServerType.e_All;
			req.idBased = false;
			if (send(ProtocolNumber.LoginReq, req))
				_loginCallback = OnDeviceLogin;
			else
				callGameLogin(null);
		}

		// the login server took the device: on to the game server (a refusal goes to the caller)
		void OnDeviceLogin(LoginAns ans)
		{
			// OnMessage_LoginAns has already saved usn, key, id and the server list from a good
			// answer, so the call to AsyncConnectGameServer below can now find a game server of
			// the remembered type.
			ServerType type = _deviceLoginType.Value;
			_deviceLoginType = null;
			OnLoginAns callback = _gameLoginCallback;
			_gameLoginCallback = null;
			if (LoginAns.Error.E_OK == ans.errorCode && AsyncConnectGameServer(type, callback))
				return;
			// The caller gets the refusal itself when the login server said no, and null, as for
			// any connect failure, when the login was good but the game server connect could not
			// start.
			if (null != callback)
				callback(LoginAns.Error.E_OK == ans.errorCode ? null : ans);
		}

		public bool SendGetRoomList(RoomType type, OnRoomListAns callback)
		{
			RoomListReq req = new RoomListReq();
			req.type = type;
			// The room list answer goes to callback; there is one slot, so only the latest caller
			// hears it.
			_roomListCallback = callback;
			return send(ProtocolNumber.RoomListReq, req);
		}

		public bool SendEnterRoomReq(uint roomNo, bool isFastEnter, RoomType roomType, uint maxUser, uint timeLimit, uint targetScore,
									bool isFriendlyMatch, uint levelIndex, bool randomDeathMatchType)
		{
			EnterRoomReq req = new EnterRoomReq();
			req.roomNo = roomNo;
			req.fastEnter = isFastEnter;
			req.type = roomType;
			req.maxUser = maxUser;
			req.timeLimitMin = timeLimit;
			req.targetScore = targetScore;
			req.friendlyMatch = isFriendlyMatch;
			req.mapLevelIndex = levelIndex;
			req.randomDeathMatchType = randomDeathMatchType;
			// The entering player's character goes with the request; the answer comes back without
			// a callback, through OnMessage_EnterRoomAns.
			req.player = getPlayer();
			return send(ProtocolNumber.EnterRoomReq, req);
		}

		// 방 사람들에게 보이는 내 캐릭터 (objectId 는 서버가 준다)
		private CharacterTotalInfo getPlayer()
		{
			JDSaveData_v1.PerCharData charData = getChar();
			CharacterTotalInfo info = new CharacterTotalInfo();
			info.simpleInfo = new CharacterSimpleInfo();
			info.simpleInfo.usn = _roomContext.usn_;
			info.simpleInfo.name = charData.name;
			info.simpleInfo.objectType = charData.classType;
			info.simpleInfo.level = charData.level;
			info.simpleInfo.exp = charData.exp;
			info.simpleInfo.charNo = charData.charNo;
			info.simpleInfo.udid = JDGameData.GetUUID();
			info.simpleInfo.langId = getLang();
			info.instanceInfo = new CharacterInstanceInfo();
			// Only equipped items are listed, each by its type and enchant level.
			foreach (JDSaveData_v1.PerItemInfo item in charData.items) {
				if (!item.equiped)
					continue;
				EquipedItemInfo equiped = new EquipedItemInfo();
				equiped.itemType = item.itemType;
				equiped.enchantLevel = item.enchantLevel;
				info.items.Add(equiped);
			}
			return info;
		}

		/// <summary>
		/// The answer goes to RoomListMenuController.Init when that menu is present, and is dropped
		/// otherwise.
		/// </summary>
		public bool SendDeathMatchInfoReq()
		{
			JDSaveData_v1.PerCharData charData = getChar();
			DeathMatchInfoReq req = new DeathMatchInfoReq();
			req.charNo = charData.charNo;
			req.charName = charData.name;
			req.classType = charData.classType;
			req.langId = getLang();
			req.level = charData.level;
			return send(ProtocolNumber.DeathMatchInfoReq, req);
		}

		public bool SendRankListReq(List<RankListReq.Item> items, OnRankListAns callback)
		{
			RankListReq req = new RankListReq();
			req.items.AddRange(items);
			_rankListCallback = callback;
			return send(ProtocolNumber.RankListReq, req);
		}

		public bool SendRankRangeReq(uint rankTable, int startRank, int endRank, bool reqMyRank, OnRankRangeAns callback)
		{
			JDSaveData_v1.PerCharData charData = getChar();
			RankRangeReq req = new RankRangeReq();
			req.rankTable = rankTable;
			req.startRank = (uint)startRank;
			req.endRank = (uint)endRank;
			req.charNo = charData.charNo;
			req.charName = charData.name;
			req.classType = charData.classType;
			req.reqMyRank = reqMyRank;
			req.langId = getLang();
			_rankRangeCallback = callback;
			return send(ProtocolNumber.RankRangeReq, req);
		}

		public bool SendRankRewardReq(uint rankTable, OnRankRewardAns callback)
		{
			JDSaveData_v1.PerCharData charData = getChar();
			RankRewardReq req = new RankRewardReq();
			req.rankTable = rankTable;
			req.charNo = charData.charNo;
			req.charName = charData.name;
			req.classType = charData.classType;
			req.langId = getLang();
			_rankRewardCallback = callback;
			return send(ProtocolNumber.RankRewardReq, req);
		}

		/// <summary>
		/// The room's echo of this request comes back through OnMessage_ReadyGameReq.
		/// </summary>
		public bool SendReadyGameReq(bool ready)
		{
			ReadyGameReq req = new ReadyGameReq();
			req.objectId = _roomContext.objectId_;
			req.ready = ready;
			return send(ProtocolNumber.ReadyGameReq, req);
		}

		public bool SendStartGameReq()
		{
			StartGameReq req = new StartGameReq();
			req.objectId = _roomContext.objectId_;
			// timer false asks for the start now; SendStartGameTimerReq sends the same request
			// with timer true.
			req.timer = false;
			return send(ProtocolNumber.StartGameReq, req);
		}

		// 방장이 자동 시작 타이머를 켰다고 알린다
		public bool SendStartGameTimerReq()
		{
			StartGameReq req = new StartGameReq();
			req.objectId = _roomContext.objectId_;
			req.timer = true;
			return send(ProtocolNumber.StartGameReq, req);
		}

		public bool SendLeaveRoom()
		{
			LeaveRoomReq req = new LeaveRoomReq();
			req.objectId = _roomContext.objectId_;
			// The object id is read before LeaveRoom resets it to 0, and the room state is dropped
			// whether or not the request was sent.
			bool success = send(ProtocolNumber.LeaveRoomReq, req);
			_roomContext.LeaveRoom();
			return success;
		}

		/// <summary>
		/// The answer goes to UnlimitedTowerMenuController.Init when the tower menu exists.
		/// </summary>
		public bool SendTowerInfoReq()
		{
			JDSaveData_v1.PerCharData charData = getChar();
			TowerInfoReq req = new TowerInfoReq();
			req.charNo = charData.charNo;
			req.charName = charData.name;
			req.classType = charData.classType;
			req.langId = getLang();
			req.level = charData.level;
			return send(ProtocolNumber.TowerInfoReq, req);
		}

		public bool SendTowerBuyKeyReq()
		{
			TowerBuyKeyReq req = new TowerBuyKeyReq();
			// The gem price comes from JDConfig.TowerKeyPriceGem; the answer goes to the tower
			// menu through OnMessage_TowerBuyKeyAns.
			req.useGem = JDConfig.TowerKeyPriceGem;
			return send(ProtocolNumber.TowerBuyKeyReq, req);
		}

		public bool SendTowerStartReq(uint startLevel, bool useElevator)
		{
			JDSaveData_v1.PerCharData charData = getChar();
			TowerStartReq req = new TowerStartReq();
			req.startLevel = startLevel;
			req.charNo = charData.charNo;
			req.charName = charData.name;
			req.classType = charData.classType;
			req.langId = getLang();
			req.useElevator = useElevator;
			// The answer, through OnMessage_TowerStartAns, records the key number that
			// SendTowerResultReq later attaches.
			return send(ProtocolNumber.TowerStartReq, req);
		}

		// the end of the tower run that the last TowerStartAns began: the floors cleared (the start floor, the one
		// before it when the run failed) as points, 1000 a floor
		public bool SendTowerResultReq(bool cleared)
		{
			JDSaveData_v1.PerCharData charData = getChar();
			// A cleared run counts the character's towerLevel in full, a failed one counts one
			// less, and 0 stays 0 so the uint cannot wrap below zero; for example towerLevel 5
			// failed gives 4 floors, or 4000 points.
			uint floors = (cleared || charData.towerLevel == 0) ? charData.towerLevel : charData.towerLevel - 1;
			TowerResultReq req = new TowerResultReq();
			req.charNo = charData.charNo;
			req.charName = charData.name;
			req.classType = charData.classType;
			req.point = floors * TOWER_FLOOR_POINT;
			req.langId = getLang();
			// The key number of the last successful TowerStartAns this run; 0 if none has
			// succeeded.
			req.keyNo = _towerKeyNo;
			return send(ProtocolNumber.TowerResultReq, req);
		}

		public bool SendBossRaidInfoReq()
		{
			BossRaidInfoReq req = new BossRaidInfoReq();
			// An empty request; its answer is handed to BossRaidContext.Init.
			return send(ProtocolNumber.BossRaidInfoReq, req);
		}

		// 방 채팅
		public bool SendChatReq(string message)
		{
			JDSaveData_v1.PerCharData charData = getChar();
			ChatReq req = new ChatReq();
			// The room number is both the chat channel and the packet key, so outside a room both
			// are 0.
			req.chnlNo = _roomContext.roomNo_;
			req.lang = getLang();
			req.classType = charData.classType;
			req.objectId = _roomContext.objectId_;
			req.charName = charData.name;
			req.message = message;
			req.category = ChatReq.Category.e_Chat;
			return send(ProtocolNumber.ChatReq, req, _roomContext.roomNo_);
		}

		//---------------------------------
		// 받기
		private void OnMessage_CheckDeviceLoginAns(MemoryStream s)
		{
			CheckDeviceLoginAns ans = Deserialize<CheckDeviceLoginAns>(s);
			// Each callback answer takes the waiting callback and clears its slot before calling
			// it, so a callback that sends the same request again keeps its new slot; with no
			// callback the answer is dropped.
			OnCheckDeviceLoginAns callback = _checkDeviceLoginCallback;
			_checkDeviceLoginCallback = null;
			if (null != callback)
				callback(ans);
		}

		private void OnMessage_LoginAns(MemoryStream s)
		{
			LoginAns ans = Deserialize<LoginAns>(s);
			// Only a good answer replaces the saved usn, key, id and game server list; a refusal
			// leaves the previous login data in place.
			if (ans.errorCode == LoginAns.Error.E_OK) {
				_roomContext.usn_ = ans.usn;
				_roomContext.key_ = ans.key;
				_roomContext.id_ = ans.id;
				if (null != ans.serverList)
					_gameServers = ans.serverList.servers;
			}

			// A waiting caller (a game login or OnDeviceLogin) takes the answer; otherwise it is
			// the login server's account login, and AccountManager hears success with id, access
			// token and user name, or the error code.
			OnLoginAns callback = _loginCallback;
			_loginCallback = null;
			if (null != callback)
				callback(ans);
			else if (ans.errorCode == LoginAns.Error.E_OK)
				AccountManager.Instance.OnServerLoginOK(ans.id, ans.accessToken, ans.userName);
			else
				AccountManager.Instance.OnServerLoginFail(ans.errorCode);
		}

		private void OnMessage_RoomListAns(MemoryStream s)
		{
			RoomListAns ans = Deserialize<RoomListAns>(s);
			OnRoomListAns callback = _roomListCallback;
			_roomListCallback = null;
			if (null != callback)
				callback(ans);
		}

		private void OnMessage_EnterRoomAns(MemoryStream s)
		{
			EnterRoomAns ans = Deserialize<EnterRoomAns>(s);
			// A good answer replaces the room context wholesale, copying the player and record
			// lists into new lists.
			if (ans.errorCode == EnterRoomAns.Error.E_OK) {
				_roomContext.roomNo_ = ans.roomNo;
				_roomContext.hostObjectId_ = ans.hostObjectId;
				_roomContext.type_ = ans.type;
				_roomContext.state_ = ans.roomState;
				_roomContext.roomCat_ = ans.roomCat;
				_roomContext.friendlyMatch_ = ans.friendlyMatch;
				_roomContext.players_ = new List<CharacterTotalInfo>(ans.players);
				_roomContext.deathMatchRecs_ = new List<DeathMatchRecord>(ans.deathMatchRecs);
				// The local player is found by usn among the room's players; if absent, objectId_
				// becomes 0.
				CharacterTotalInfo me = _roomContext.players_.Find(p => p.simpleInfo.usn == _roomContext.usn_);
				_roomContext.objectId_ = (null != me) ? me.instanceInfo.objectId : 0;
				// A boss raid room's records are cleared and refilled from the answer, so records
				// from an earlier room do not linger.
				if (RoomType.BossRaid == ans.type) {
					BossRaidContext.Instance.GetPlayerRecords().Clear();
					foreach (BossRaidRecord rec in ans.bossRaidRecs)
						BossRaidContext.Instance.AddPlayerRecord(rec);
				}
			}
			// A set _onEnterRoomAns takes every answer, good or refused, and the death match path
			// below is skipped.
			if (null != _onEnterRoomAns) {
				_onEnterRoomAns(ans);
				return;
			}

			// a death match's room: the room's settings for the lobby and the game, then the lobby (the enter-room
			// dialog closes); refused: the room list says why
			RoomListMenuController roomList = RoomListMenuController.Instance;
			// With neither a registered handler nor the room list menu, the answer's only effect
			// is the room context update above.
			if (null == roomList)
				return;
			// A refusal changes nothing in JDConfig; the room list is handed the answer with its
			// error.
			if (ans.errorCode != EnterRoomAns.Error.E_OK) {
				roomList.OnEnterRoomFailed(ans);
				return;
			}
			// The room's type and map go to JDConfig for the game scene, and its map, time limit
			// and target score to RoomListMenuController's static fields for the lobby; the local
			// PC takes the room's object id before the lobby opens.
			JDConfig.Instance._roomType = ans.type;
			JDConfig.Instance._levelIndex = ans.mapLevelIndex;
			RoomListMenuController._ansMapLevelIndex = ans.mapLevelIndex;
			RoomListMenuController._ansTimeLimitInMinutes = ans.timeLimitMin;
			RoomListMenuController._ansTargetScore = ans.targetScore;
			ObjectManager.Instance.ReplaceLocalPCObjectId(_roomContext.objectId_);
			roomList.CloseEnterRoomDialog();
			roomList.GotoLobby(ans.friendlyMatch);
		}

		// the room's lobby, while it shows
		private static NetworkLobbyMenuController lobby()
		{
			NetworkLobbyMenuController lobby = NetworkLobbyMenuController._instance;
			// Null when the lobby is absent or inactive, so room notices that arrive then change
			// only _roomContext.
			return (null != lobby && lobby.gameObject.active) ? lobby : null;
		}

		private void OnMessage_EnterRoomNoti(MemoryStream s)
		{
			EnterRoomNoti noti = Deserialize<EnterRoomNoti>(s);
			// A joining player is appended with its death match or boss raid record, whichever the
			// notice carries.
			_roomContext.players_.Add(noti.player);
			if (null != noti.deathMatchRec)
				_roomContext.deathMatchRecs_.Add(noti.deathMatchRec);
			if (null != noti.bossRaidRec)
				BossRaidContext.Instance.AddPlayerRecord(noti.bossRaidRec);
			if (null != lobby())
				lobby().RefreshPlayerList();
		}

		private void OnMessage_LeaveRoomNoti(MemoryStream s)
		{
			LeaveRoomNoti noti = Deserialize<LeaveRoomNoti>(s);
			// Everything tied to the leaving object id goes, and the host id is taken from the
			// notice, since the one who left may have been the host.
			_roomContext.players_.RemoveAll(p => p.instanceInfo.objectId == noti.objectId);
			_roomContext.deathMatchRecs_.RemoveAll(r => r.objectId == noti.objectId);
			if (RoomType.BossRaid == _roomContext.type_)
				BossRaidContext.Instance.RemovePlayerRecord(noti.objectId);
			_roomContext.hostObjectId_ = noti.hostObjectId;
			if (null != lobby())
				lobby().RefreshPlayerList();
		}

		// 방 사람의 준비 상태 (서버가 방에 돌려준다)
		private void OnMessage_ReadyGameReq(MemoryStream s)
		{
			// The context player's flag changes even when the lobby is hidden; a shown lobby is
			// told too.
			ReadyGameReq req = Deserialize<ReadyGameReq>(s);
			CharacterTotalInfo player = _roomContext.GetPlayer(req.objectId);
			if (null != player)
				player.ready = req.ready;
			if (null != lobby())
				lobby().SetReady(req.objectId, req.ready);
		}

		// the server moved a player of the room to the other team
		private void OnMessage_ChangeTeamAns(MemoryStream s)
		{
			ChangeTeamAns ans = Deserialize<ChangeTeamAns>(s);
			CharacterTotalInfo player = _roomContext.GetPlayer(ans.objectId);
			// A refused change or an unknown object id changes nothing; when the lobby shows it
			// takes the change, otherwise only the context player's redTeam is set.
			if (!ans.success || null == player)
				return;
			if (null != lobby())
				lobby().ChangeTeam(ans.objectId, ans.redTeam);
			else
				player.redTeam = ans.redTeam;
		}

		// 방장이 시작 타이머를 켰다 (서버가 방에 돌려준다)
		private void OnMessage_StartGameReq(MemoryStream s)
		{
			StartGameReq req = Deserialize<StartGameReq>(s);
			// Only echoes with timer set matter here; a plain start request echo is ignored.
			if (req.timer && null != lobby())
				lobby().StartGameTimer();
		}

		private void OnMessage_StartGameNoti(MemoryStream s)
		{
			StartGameNoti noti = Deserialize<StartGameNoti>(s);
			// The room counts as playing only on success, but a shown lobby gets the notice either
			// way.
			if (noti.success)
				_roomContext.state_ = RoomState.RS_Play;
			if (null != lobby())
				lobby().StartGameScene(noti);
		}

		private void OnMessage_DeathMatchInfoAns(MemoryStream s)
		{
			DeathMatchInfoAns ans = Deserialize<DeathMatchInfoAns>(s);
			if (null != RoomListMenuController.Instance)
				RoomListMenuController.Instance.Init(ans);
		}

		private void OnMessage_RankListAns(MemoryStream s)
		{
			RankListAns ans = Deserialize<RankListAns>(s);
			OnRankListAns callback = _rankListCallback;
			_rankListCallback = null;
			if (null != callback)
				callback(ans);
		}

		private void OnMessage_RankRangeAns(MemoryStream s)
		{
			RankRangeAns ans = Deserialize<RankRangeAns>(s);
			OnRankRangeAns callback = _rankRangeCallback;
			_rankRangeCallback = null;
			if (null != callback)
				callback(ans);
		}

		private void OnMessage_RankRewardAns(MemoryStream s)
		{
			RankRewardAns ans = Deserialize<RankRewardAns>(s);
			OnRankRewardAns callback = _rankRewardCallback;
			_rankRewardCallback = null;
			if (null != callback)
				callback(ans);
		}

		private void OnMessage_TowerInfoAns(MemoryStream s)
		{
			TowerInfoAns ans = Deserialize<TowerInfoAns>(s);
			if (null != UnlimitedTowerMenuController.Instance)
				UnlimitedTowerMenuController.Instance.Init(ans);
		}

		private void OnMessage_TowerBuyKeyAns(MemoryStream s)
		{
			TowerBuyKeyAns ans = Deserialize<TowerBuyKeyAns>(s);
			if (null != UnlimitedTowerMenuController.Instance)
				UnlimitedTowerMenuController.Instance.OnBuyKey_Ans(ans);
		}

		private void OnMessage_TowerStartAns(MemoryStream s)
		{
			TowerStartAns ans = Deserialize<TowerStartAns>(s);
			// Only a successful start replaces the key number; the tower menu gets every answer.
			if (ans.errorCode == TowerStartAns.Error.SUCCESS)
				_towerKeyNo = ans.keyNo;
			if (null != UnlimitedTowerMenuController.Instance)
				UnlimitedTowerMenuController.Instance.OnTowerStartAns(ans);
		}

		private void OnMessage_ChatReq(MemoryStream s)
		{
			ChatReq req = Deserialize<ChatReq>(s);
			if (null != ChatController.Instance)
				ChatController.Instance.AddMessage(req.charName, req.message, req.category == ChatReq.Category.SYSTEM);
		}

		// 방에서 쫓겨났다
		private void OnMessage_BanPlayerNoti(MemoryStream s)
		{
			BanPlayerNoti noti = Deserialize<BanPlayerNoti>(s);
			// Only a notice naming the local player's object id is kept; notices about others are
			// dropped.
			if (noti.objectId == _roomContext.objectId_)
				_banPlayerReason = noti.reason;
		}

		private void OnMessage_DeathMatchKillNoti(MemoryStream s)
		{
			DeathMatchKillNoti noti = Deserialize<DeathMatchKillNoti>(s);
			DeathMatchContext context = DeathMatchContext.Instance;
			if (null == context)
				return;
			context.AddKillNotice(noti);
			// Every kill goes to the kill notices; only the juggernaut mode also updates its score
			// board from it.
			if (JDConfig.Instance.IsPVP_JuggernautMode())
				context.UpdateJuggernautScoreBoard(noti);
		}

		// 데스매치의 시작 (팀, 점수, 남은 시간)
		private void OnMessage_DeathMatchInfoNoti(MemoryStream s)
		{
			DeathMatchInfoNoti noti = Deserialize<DeathMatchInfoNoti>(s);
			if (null != DeathMatchContext.Instance)
				DeathMatchContext.Instance.StartGame(noti);
		}

		// 저거너트가 바뀌었다: 데스매치가 옛 저거너트의 상태를 새 저거너트에게 옮긴다
		private void OnMessage_JuggernautChangeNoti(MemoryStream s)
		{
			JuggernautChangeNoti noti = Deserialize<JuggernautChangeNoti>(s);
			if (null != DeathMatchContext.Instance)
				DeathMatchContext.Instance.ChangeJuggernaut(noti);
		}

		private void OnMessage_DeathMatchEndNoti(MemoryStream s)
		{
			DeathMatchEndNoti noti = Deserialize<DeathMatchEndNoti>(s);
			_roomContext.state_ = RoomState.RS_Wait;		// the match is over: the room waits again
			// Each record in the context takes kill and death from the notice's record with the
			// same object id; records the notice lacks keep their old counts.
			foreach (DeathMatchRecord rec in _roomContext.deathMatchRecs_) {	// the lobby shows the match's kills
				DeathMatchRecord end = noti.deathMatchRecs.Find(r => r.objectId == rec.objectId);
				if (null != end) {
					rec.kill = end.kill;
					rec.death = end.death;
				}
			}
			if (null != DeathMatchContext.Instance)
				DeathMatchContext.Instance.EndGame(noti);
		}

		private void OnMessage_TimeSyncNoti(MemoryStream s)
		{
			TimeSyncNoti noti = Deserialize<TimeSyncNoti>(s);
			// Passes the remaining time and the juggernaut bounty increase to the death match.
			if (null != DeathMatchContext.Instance)
				DeathMatchContext.Instance.SyncTime(noti.restTime, noti.juggernautBountyUp);
		}

		// a player of the death match up again after its death (the server brings it back): its HP and MP
		private void OnMessage_ResurrectNoti(MemoryStream s)
		{
			ResurrectNoti noti = Deserialize<ResurrectNoti>(s);
			Transform t = ObjectManager.Instance.FindObject(noti.targetObjectId);
			TorchCharacterController controller = (null != t) ? t.GetComponent<TorchCharacterController>() : null;
			// An unknown object id, or one without a character controller, is skipped; HP and MP
			// are cast from the notice to int.
			if (null != controller)
				controller.Resurrect((int)noti.resultHp, (int)noti.resultMp);
		}

		//---------------------------------
		// 스테이지 (네트워크 플레이): 방 사람들의 캐릭터, 타격과 이동

		// 서버의 위치 (x, z: 1/100 단위) 를 스테이지의 위치로
		public static Vector3 ToVector(Vector v)
		{
			if (null == v)
				return Vector3.zero;
			// Server units are hundredths on x and z with no height: for example x 250, z -75
			// gives (2.5, 0, -0.75); a null vector gives the origin.
			return new Vector3(v.x / 100.0f, 0.0f, v.z / 100.0f);
		}

		public static Vector ToServerVector(Vector3 v)
		{
			Vector result = new Vector();
			// Rounds to the nearest hundredth and drops y; for example (1.234, 9, 0.5) becomes x
			// 123, z 50.
			result.x = Mathf.RoundToInt(v.x * 100.0f);
			result.z = Mathf.RoundToInt(v.z * 100.0f);
			return result;
		}

		// the room's players in the stage: the local PC takes the id, name and team the room gave it,
		// every other player comes in as a simulated PC of its class (the prefab PC_Simulated); each stands at the
		// start place the room gave it (instanceInfo.move), the same on every screen;
		// then the server hears that the scene is loaded
		public void SpawnLocalPC()
		{
			_offlineMode = false;
			Transform pc = ObjectManager.Instance.GetLocalPC();
			CharacterTotalInfo me = _roomContext.GetPlayer(_roomContext.objectId_);
			// The local PC is set up only when it exists and the room lists the local object id;
			// otherwise it stays as it was while the others still spawn.
			if (null != pc && null != me) {
				ObjectManager.Instance.ReplaceLocalPCObjectId(_roomContext.objectId_);
				TorchPCLocalController local = pc.GetComponent<TorchPCLocalController>();
				local._OwnerNetId = me.simpleInfo.name;
				local.SetTeamID(teamOf(me));
				pc.position = ToVector(me.instanceInfo.move.curPos);
				pc.rotation = Quaternion.Euler(0.0f, me.instanceInfo.move.rot_y, 0.0f);
			}

			GameObject prefab = Resources.Load(SIMULATED_PC_PREFAB) as GameObject;
			foreach (CharacterTotalInfo player in _roomContext.players_) {
				if (player.instanceInfo.objectId == _roomContext.objectId_)
					continue;
				// The prefab is loaded once before the loop; if it is missing the loop stops at
				// the first other player, but the scene-loaded request below is still sent.
				if (null == prefab) {
					Debug.LogError("[Network] cannot load " + SIMULATED_PC_PREFAB);
					break;
				}
				GameObject go = Instantiate(prefab, ToVector(player.instanceInfo.move.curPos), Quaternion.Euler(0.0f, player.instanceInfo.move.rot_y, 0.0f)) as GameObject;
				go.name = "PC_" + player.simpleInfo.name;
				TorchPCSimulatedController simulated = go.GetComponent<TorchPCSimulatedController>();
				simulated.SetPlayer(player, teamOf(player));
				// Registered under the server's object id, so the move, sync, damage and resurrect
				// notices can find it by that id.
				ObjectManager.Instance.AddObject(go.transform, player.instanceInfo.objectId);
			}

			// Sent after every player is placed, telling the server this client's scene is ready.
			LoadSceneCompleteReq req = new LoadSceneCompleteReq();
			req.objectId = _roomContext.objectId_;
			send(ProtocolNumber.LoadSceneCompleteReq, req);

			// a death match: its score board shows
			if (JDConfig.Instance.IsPVP() && null != DeathMatchContext.Instance)
				DeathMatchContext.Instance.Show(true);
		}

		private static TorchCharacterController.TeamID teamOf(CharacterTotalInfo player)
		{
			// Outside PVP every player is on one team; in PVP redTeam picks red or blue.
			if (!JDConfig.Instance.IsPVP())
				return TorchCharacterController.TeamID.e_SingleTeam;
			return player.redTeam ? TorchCharacterController.TeamID.e_RedTeam : TorchCharacterController.TeamID.e_BlueTeam;
		}

		// the local PC runs from curPos to destPos
		public bool SendMoveReq(uint objectId, Vector3 curPos, Vector3 destPos)
		{
			MoveReq req = new MoveReq();
			req.objectId = objectId;
			// Positions go out in hundredths through ToServerVector, so height is lost and the
			// server sees only x and z.
			req.curPos = ToServerVector(curPos);
			req.destPos = ToServerVector(destPos);
			return send(ProtocolNumber.MoveReq, req);
		}

		// where an object is (after it was pushed, or at the end of an action)
		public bool SendSyncPosRotReq(uint objectId, Vector3 pos, Quaternion rot, bool actionEnded)
		{
			SyncPosRotReq req = new SyncPosRotReq();
			req.objectId = objectId;
			req.pos = ToServerVector(pos);
			// Only the y rotation goes to the server, taken from the quaternion's Euler angles.
			req.rot_y = rot.eulerAngles.y;
			req.actionEnded = actionEnded;
			return send(ProtocolNumber.SyncPosRotReq, req);
		}

		// the local PC's hit on its targets, with the damage it reckoned; the server answers with DamageNoti
		public bool SendHitReq(uint objectId, uint skillIndex, uint comboIndex, uint hitDetectIndex, Vector3 attackPos,
							   List<TorchCharacterController> targets, int damage, bool critical)
		{
			HitReq req = new HitReq();
			req.objectId = objectId;
			req.skillIndex = skillIndex;
			req.comboIndex = comboIndex;
			req.hitDetectIndex = hitDetectIndex;
			req.attackPos = ToServerVector(attackPos);
			// Every target carries the same damage and critical flag, plus its own current
			// position.
			foreach (TorchCharacterController target in targets) {
				HitReq.TargetInfo info = new HitReq.TargetInfo();
				info.objectId = target.GetObjectId();
				info.damage = damage;
				info.critical = critical;
				info.pos = ToServerVector(target.transform.position);
				req.targets.Add(info);
			}
			return send(ProtocolNumber.HitReq, req, _roomContext.roomNo_);
		}

		// a hit the server reckoned: each target takes it (ProcessHit_Simulated)
		private void OnMessage_DamageNoti(MemoryStream s)
		{
			DamageNoti noti = Deserialize<DamageNoti>(s);
			// The boss raid point is recorded before the attacker is looked up, so it counts even
			// when the attacker object is not in the stage.
			if (noti.bossRaidPoint > 0)
				BossRaidContext.Instance.SetPoint(noti.objectId, noti.bossRaidPoint);	// 보스 레이드: 때린 사람의 점수
			Transform attacker = ObjectManager.Instance.FindObject(noti.objectId);
			// Without the attacker no target is processed, since ProcessHit_Simulated is given it.
			if (null == attacker) {
				Debug.LogError("[Network] DamageNoti: no attacker " + noti.objectId);
				return;
			}
			TorchPCSimulatedController simulated = attacker.GetComponent<TorchPCSimulatedController>();
			// Only a simulated attacker, another player's PC, ends its damage-sync projectile for
			// this skill and combo.
			if (null != simulated)
				simulated.EndDamageSyncProjectile(noti.skillIndex, noti.comboIndex);

			// Targets whose object id is unknown, or which lack a character controller, are
			// skipped.
			foreach (DamageNoti.TargetInfo target in noti.targets) {
				Transform t = ObjectManager.Instance.FindObject(target.objectId);
				TorchCharacterController controller = (null != t) ? t.GetComponent<TorchCharacterController>() : null;
				if (null != controller)
					controller.ProcessHit_Simulated(attacker, ToVector(noti.attackPos), noti.skillIndex, noti.comboIndex, noti.hitDetectIndex, target);
			}
		}

		// another player runs to a point
		private void OnMessage_MoveNoti(MemoryStream s)
		{
			MoveNoti noti = Deserialize<MoveNoti>(s);
			Transform t = ObjectManager.Instance.FindObject(noti.objectId);
			TorchCharacterController controller = (null != t) ? t.GetComponent<TorchCharacterController>() : null;
			// Only the destination is passed on to MoveChar_Simulated.
			if (null != controller)
				controller.MoveChar_Simulated(ToVector(noti.destPos));
		}

		// another player is put where it is
		private void OnMessage_SyncPosNoti(MemoryStream s)
		{
			SyncPosNoti noti = Deserialize<SyncPosNoti>(s);
			Transform t = ObjectManager.Instance.FindObject(noti.objectId);
			// Only an object with a TorchPCSimulatedController is moved; any other object with
			// that id is left alone.
			TorchPCSimulatedController simulated = (null != t) ? t.GetComponent<TorchPCSimulatedController>() : null;
			if (null != simulated)
				simulated.SyncPosRot(ToVector(noti.pos), noti.rot_y);
		}

		private void OnMessage_BossRaidEndNoti(MemoryStream s)
		{
			BossRaidEndNoti noti = Deserialize<BossRaidEndNoti>(s);
			BossRaidContext.Instance.End(noti);
		}

		// the boss raid (time left, keys, channels): BossRaidContext keeps it for the boss raid menu
		private void OnMessage_BossRaidInfoAns(MemoryStream s)
		{
			BossRaidInfoAns ans = Deserialize<BossRaidInfoAns>(s);
			BossRaidContext.Instance.Init(ans);
		}

		// the server's mobs come into the stage (the boss raid's boss): each of its race (the prefab Mob_<race>, as the
		// mob pools make them) under the server's id, with the server's HP
		private void OnMessage_SpawnObjectNoti(MemoryStream s)
		{
			SpawnObjectNoti noti = Deserialize<SpawnObjectNoti>(s);
			foreach (SpawnObjectInfo info in noti.objects) {
				// An id already in the stage is skipped, so a repeated notice does not spawn a
				// second copy.
				if (null != ObjectManager.Instance.FindObject(info.objectId))
					continue;
				// The prefab name is Mob_ followed by the MobRace enum name of objectType; a type
				// with no such prefab is logged and skipped.
				GameObject prefab = Resources.Load("Mob_" + (obritia.Spawn.TorchMobDef.MobRace)info.objectType) as GameObject;
				if (null == prefab) {
					Debug.LogError("[Network] SpawnObjectNoti: no mob of type " + info.objectType);
					continue;
				}
				GameObject go = Instantiate(prefab, ToVector(info.pos), Quaternion.Euler(0.0f, info.rot_y, 0.0f)) as GameObject;
				TorchMobAIController mob = go.GetComponent<TorchMobAIController>();
				mob.SetObjectId(info.objectId);
				// A maxHp of 0 keeps the prefab's own maximum.
				if (info.maxHp > 0)
					mob._MaxHP = info.maxHp;
				go.SetActiveRecursively(true);
				// Current HP is written after the object is activated, taking the server's value
				// as given.
				mob._currHP = info.hp;
			}
		}
	}
}

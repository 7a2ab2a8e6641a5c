/*
 * Drives the client networking over loopback sockets against an in-process GameServer.Server. One
 * test speaks directly to SEPNetClient framing. It checks frames sent whole, two to one write, and
 * one byte at a time. The other tests go through the Network singleton: login, game-server
 * connect, room entry and room list, each awaited by pumping PlayerSession.RunUntil until a
 * callback fires. The constructor and Dispose reset the shared Engine and start and stop the
 * server around each test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using obritia.Common;
using obritia.Game;
using obritia.Login;
using StandIn;
using Xunit;
using ProtocolNumber = obritia.MessageId.MessageId;

/// <summary>
/// Sharing the "Engine" collection keeps xUnit from running these in parallel with other classes
/// that touch the static Engine and singletons.
/// </summary>
[Collection("Engine")]
public class NetworkTests : IDisposable
{
	static readonly MessageSerializer Serializer = new MessageSerializer();
	readonly GameServer.Server _server = new GameServer.Server();

	public NetworkTests()
	{
		// Engine data goes to a fixed temp folder, and Reset runs after setting the path so the
		// fresh state uses it.
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "torch-network-tests");
		Engine.Reset();
		_server.Start(0, 0, 0);
	}

	public void Dispose()
	{
		// The Network connection closes before the server stops, and Engine.Reset runs last so no
		// singleton outlives the test.
		Network.Instance.GracefulClose();
		_server.Stop();
		Engine.Reset();
	}

	static byte[] Body(object msg)
	{
		MemoryStream s = new MemoryStream();
		Serializer.Serialize(s, msg);
		return s.ToArray();
	}

	static byte[] Frame(ProtocolNumber id, object msg)
	{
		byte[] body = Body(msg);
		// The header is 8 bytes: body length and message id as two-byte values, then four zero
		// bytes, in BitConverter's machine byte order. A 5-byte ChatReq body gives a 13-byte
		// frame.
		return BitConverter.GetBytes((ushort)body.Length).Concat(BitConverter.GetBytes((ushort)id))
			.Concat(BitConverter.GetBytes(0u)).Concat(body).ToArray();
	}

	static T Recv<T>(SEPNetClient sock, ProtocolNumber expected) where T : class
	{
		ushort type = 0;
		MemoryStream s = null;
		// RecvPacket returns null until a whole packet is buffered, so the engine is pumped until
		// it yields a stream. The id comes back through the ref argument.
		PlayerSession.RunUntil(() => (s = sock.RecvPacket(ref type)) != null);
		Assert.Equal(expected, (ProtocolNumber)type);
		return (T)Serializer.Deserialize(s, null, typeof(T));
	}

	[Fact]
	public void FramingCarriesMessagesBothWaysWholeTogetherOrInPieces()
	{
		// Port 0 lets the OS pick a free port, which is read back from LocalEndpoint for the
		// connect.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		SEPNetClient client = new SEPNetClient();
		Assert.True(client.Connect("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port, null));
		Socket raw = listener.AcceptSocket();
		SEPNetClient server = new SEPNetClient(raw);

		// client -> server, server -> client
		byte[] body = Body(new RankRangeReq { rankTable = 1, startRank = 11, endRank = 20, charName = "하나", reqMyRank = true });
		Assert.True(client.SendPacket((ushort)ProtocolNumber.RankRangeReq, 7, body, (ushort)body.Length, false));
		RankRangeReq req = Recv<RankRangeReq>(server, ProtocolNumber.RankRangeReq);
		Assert.Equal(new object[] { 1u, 11u, 20u, "하나", true }, new object[] { req.rankTable, req.startRank, req.endRank, req.charName, req.reqMyRank });
		body = Body(new TowerStartAns { keyCount = 2, startLevel = 5, keyNo = 9 });
		Assert.True(server.SendPacket((ushort)ProtocolNumber.TowerStartAns, 0, body, (ushort)body.Length, false));
		Assert.Equal(9u, Recv<TowerStartAns>(client, ProtocolNumber.TowerStartAns).keyNo);

		// two packets in one write come out as two
		raw.Send(Frame(ProtocolNumber.ChatReq, new obritia.Shop.ChatReq { message = "a", charName = "x" })
			.Concat(Frame(ProtocolNumber.StartGameNoti, new StartGameNoti { objectId = 3, success = true })).ToArray());
		Assert.Equal("a", Recv<obritia.Shop.ChatReq>(client, ProtocolNumber.ChatReq).message);
		Assert.Equal(3u, Recv<StartGameNoti>(client, ProtocolNumber.StartGameNoti).objectId);

		// a packet in pieces comes out once it is whole
		byte[] frame = Frame(ProtocolNumber.ChatReq, new obritia.Shop.ChatReq { message = "조각", charName = "y" });
		ushort type = 0;
		foreach (byte b in frame.Take(frame.Length - 1)) {
			raw.Send(new byte[] { b });
			// Each byte is polled right after it is sent. RecvPacket must keep returning null
			// while the frame is incomplete.
			Assert.Null(client.RecvPacket(ref type));
		}
		raw.Send(frame.Skip(frame.Length - 1).ToArray());
		Assert.Equal("조각", Recv<obritia.Shop.ChatReq>(client, ProtocolNumber.ChatReq).message);

		client.Close();
		server.Close();
		listener.Stop();
	}

	// the login server's answer goes to AccountManager (which turns the scene's back button on)
	void Login()
	{
		Network net = Network.Instance;
		// The UIManager object is created before login so AccountManager has it when the login
		// answer arrives.
		new UnityEngine.GameObject("UIManager").AddComponent<UIManager>();
		Assert.True(net.AsyncConnectLoginServer("127.0.0.1", (ushort)_server.LoginPort));
		PlayerSession.RunUntil(() => net.GetSocket().IsConnected());
		Assert.True(net.SendLoginToLoginServer("tester", "session-key", "device-1"));
		PlayerSession.RunUntil(() => AccountManager.Instance.IsLogined());
	}

	[Fact]
	public void RequestsSentByNetworkComeBackToTheCallersCallback()
	{
		Network net = Network.Instance;
		Assert.True(net.AsyncConnectLoginServer("127.0.0.1", (ushort)_server.LoginPort));
		PlayerSession.RunUntil(() => net.GetSocket().IsConnected());
		CheckDeviceLoginAns check = null;
		Assert.True(net.SendCheckDeviceLoginReq(ans => check = ans));
		PlayerSession.RunUntil(() => check != null);
		// The device-login check answers with the local device UUID as cscode.
		Assert.Equal(PridaRix.JDGameData.GetUUID(), check.cscode);

		// login server -> the game server it names -> a room list
		Login();
		Assert.Equal("tester", AccountManager.Instance.Id);
		// A nonzero usn in the room context shows the login answer was stored there.
		Assert.NotEqual(0u, net._roomContext.usn_);
		LoginAns gameLogin = null;
		Assert.True(net.AsyncConnectGameServer(ServerType.e_DeathMatch, ans => gameLogin = ans));
		PlayerSession.RunUntil(() => gameLogin != null);
		Assert.Equal(LoginAns.Error.E_OK, gameLogin.errorCode);

		// a new room: the answer fills the room context; the room list then holds it
		EnterRoomAns enter = null;
		// The enter-room answer is taken by assigning the Network's handler field directly, since
		// SendEnterRoomReq takes no callback.
		net._onEnterRoomAns = ans => enter = ans;
		Assert.True(net.SendEnterRoomReq(0, false, RoomType.DeathMatch, 4, 5, 20, false, 301, false));
		PlayerSession.RunUntil(() => enter != null);
		Assert.Equal(EnterRoomAns.Error.E_OK, enter.errorCode);
		Assert.NotEqual(0u, net._roomContext.roomNo_);
		// The player who creates the room is its host, so the host object id equals the player's
		// own.
		Assert.Equal(net._roomContext.hostObjectId_, net._roomContext.objectId_);
		Assert.Single(net._roomContext.players_, p => p.simpleInfo.usn == net._roomContext.usn_);	// and the server's players (the other side)
		RoomListAns rooms = null;
		Assert.True(net.SendGetRoomList(RoomType.DeathMatch, ans => rooms = ans));
		PlayerSession.RunUntil(() => rooms != null);
		Assert.Equal(net._roomContext.roomNo_, rooms.rooms.Single().roomNo);
	}

	[Fact]
	public void RefusedConnectionReachesTheCallerAsAFailure()
	{
		Login();
		_server.Stop();
		// gameLogin starts non-null. The wait below ends only when the callback delivers null, the
		// form a refused connect takes here.
		LoginAns gameLogin = new LoginAns();
		Assert.True(Network.Instance.AsyncConnectGameServer(ServerType.e_Tower, ans => gameLogin = ans));
		PlayerSession.RunUntil(() => gameLogin == null);
		Assert.False(Network.Instance.GetSocket().IsConnected());
		// With no connection, sending a request returns false instead of queuing it.
		Assert.False(Network.Instance.SendTowerInfoReq());
	}
}

using obritia.Game;
using Network = obritia.Game.Network;

// A player session against the server stand-in in-process on free ports (the client's login and shop ports led
// there); at its end the client's connections close, the server stops and the play the menus chose is forgotten.
public abstract class ServerSession : PlayerSession
{
	protected GameServer.Server _server = new GameServer.Server();

	protected ServerSession()
	{
		// The client's login and shop ports are read only after Start, once the server holds its
		// own.
		_server.Start(0, 0, 0);
		SEPNetClient.PortMap[9997] = (ushort)_server.LoginPort;
		SEPNetClient.PortMap[9995] = (ushort)_server.ShopPort;
	}

	public override void Dispose()
	{
		quit();
		_server.Stop();
		// Cleared after the server stops, so the next session maps its own ports.
		SEPNetClient.PortMap.Clear();
		// The menus set these shared settings; put back so the next test starts in normal single
		// play.
		JDConfig.Instance._roomType = RoomType.Normal;
		JDConfig.Instance._levelIndex = 0;
		JDConfig.Instance._isNetworkPlay = false;
		base.Dispose();
	}

	// the client's connections to the shop and the game servers closed, as the player's end closes them
	protected static void quit()
	{
		if (null != ShopClient.Instance)
			ShopClient.Instance.Uninit();
		Network.Instance.GracefulClose();
	}

	// frames in real time, as the player's wait, until the screen shows text (the servers answer in real time)
	protected string waitFor(string text)
	{
		string screen = null;
		// Polls every 0.1 s of waiting and keeps the screen that matched, so the caller can check
		// the rest of it.
		RunUntil(() => (screen = run("wait 0.1", "screen")).Contains(text));
		return screen;
	}
}

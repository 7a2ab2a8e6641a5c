// Stand-in for the game's servers: runs GameServer.Server on loopback until Ctrl+C.
//   dotnet run --project stubs/GameServer -- [--port-base N] [--game-port P] [--min-client-version V] [--cpi-gift UDID=GEM]
// Ports: shop N+5, game P (default N+6), login N+7; N is 9990 by default (shop 9995, login 9997).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int portBase = 9990;
			int gamePort = -1;
			string minClientVersion = null;		// 이보다 낮은 클라이언트는 방에 못 들어간다
			System.Collections.Generic.Dictionary<string, uint> cpiGifts = new System.Collections.Generic.Dictionary<string, uint>();	// CPI 광고로 설치한 기기의 젬
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port-base")
					portBase = int.Parse(args[i + 1]);
				else if (args[i] == "--game-port")
					gamePort = int.Parse(args[i + 1]);
				else if (args[i] == "--min-client-version")
					minClientVersion = args[i + 1];
				else if (args[i] == "--cpi-gift" && args[i + 1].Contains("="))
					cpiGifts[args[i + 1].Split('=')[0]] = uint.Parse(args[i + 1].Split('=')[1]);
				else
				{
					Console.Error.WriteLine("usage: GameServer [--port-base N] [--game-port P] [--min-client-version V] [--cpi-gift UDID=GEM]");
					return 2;
				}
			}
			if (gamePort < 0)
				gamePort = portBase + 6;

			Server server = new Server();
			server.Log = Console.WriteLine;
			if (null != minClientVersion)
				server.MinClientVersion = minClientVersion;
			foreach (System.Collections.Generic.KeyValuePair<string, uint> gift in cpiGifts)
				server.CpiGifts[gift.Key] = gift.Value;
			server.Start(portBase + 7, gamePort, portBase + 5);
			Console.WriteLine("server stand-in on 127.0.0.1: login {0}, game {1}, shop {2} (Ctrl+C ends)", server.LoginPort, server.GamePort, server.ShopPort);

			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; quit.Set(); };
			quit.WaitOne();
			server.Stop();
			return 0;
		}
	}
}

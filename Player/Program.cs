// The player: does the Unity player's part for the game's scripts. Loads the first scene from
// the scene table, runs frames with a fixed time step, and reads one command a line from
// standard input (see Commands).
//   dotnet run --project Player -- [--server HOST] [--login ID] [--lang en|ko|ja|zh-tw] [--data DIR]
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using StandIn;

namespace TorchPlayer
{
	public class Options
	{
		public string Server = "127.0.0.1";
		public string Login;
		public string Lang;
		public string Data;
		public int PortBase;

		/// <summary>
		/// Every option takes one value. A trailing flag with none, an unknown flag or a bad
		/// --port-base throws ArgumentException, and a repeated option keeps its last value. --lang
		/// is checked here so a bad one gets the usage text rather than failing after boot.
		/// </summary>
		public static Options Parse(string[] args)
		{
			Options options = new Options();
			for (int i = 0; i < args.Length; i++) {
				if (i + 1 >= args.Length)
					throw new ArgumentException("missing value for " + args[i]);
				string value = args[++i];
				switch (args[i - 1]) {
				case "--server": options.Server = value; break;
				case "--login": options.Login = value; break;
				case "--lang": options.Lang = value; break;
				case "--data": options.Data = value; break;
				case "--port-base": if (!int.TryParse(value, out options.PortBase)) throw new ArgumentException("bad value for --port-base: " + value); break;
				default: throw new ArgumentException("unknown option " + args[i - 1]);
				}
			}
			if (options.Lang != null)
				Languages.Parse(options.Lang);
			return options;
		}
	}

	public static class Program
	{
		public const string FIRST_SCENE = "Logo";

		// the options of this run, for the code that hands them on (server list, sign-in)
		public static Options Current = new Options();

		public static int Main(string[] args)
		{
			Options options;
			try {
				options = Options.Parse(args);
			}
			catch (ArgumentException e) {
				Console.Error.WriteLine(e.Message);
				Console.Error.WriteLine("usage: Player [--server HOST] [--login ID] [--lang en|ko|ja|zh-tw] [--data DIR] [--port-base N]");
				return 2;
			}
			Boot(options);
			run(Console.In, new Commands(Console.Out));
			return 0;
		}

		// a fresh start: the data folder, the tables, the first scene (another one for a test), the language asked for
		public static void Boot(Options options, string firstScene = FIRST_SCENE)
		{
			// Set first, so code called while the first scene loads reads this run's options.
			Current = options;
			Engine.Reset();
			if (options.Data != null)
				Engine.DataPath = Path.GetFullPath(options.Data);
			Directory.CreateDirectory(Engine.DataPath);
			Ralratia.RalratiaPlatform.Start(options.Login);
			obritia.Game.Network.ServerAddress = options.Server;
			// the server stand-in's --port-base: the ports the code names go where it listens
			if (options.PortBase != 0) {
				SEPNetClient.PortMap[9997] = (ushort)(options.PortBase + 7);
				SEPNetClient.PortMap[9996] = (ushort)(options.PortBase + 6);
				SEPNetClient.PortMap[9995] = (ushort)(options.PortBase + 5);
			}
			Engine.Built = Placeholders.Fill;
			SceneTable.Register();
			PrefabTable.Register();

			Engine.LoadLevelNow(firstScene);
			Engine.Frame();
			if (options.Lang != null)
				TorchStringTable.SetLangId(Languages.Parse(options.Lang));
		}

		// commands as they come; frames in real time while none is waiting
		private static void run(TextReader input, Commands commands)
		{
			// ReadLine blocks, so input is read on its own thread. As a background thread it does
			// not keep the process alive.
			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(() => {
				string line;
				while ((line = input.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			while (!Engine.QuitRequested) {
				string line;
				// Waits at most one fixed step (0.02 s gives 20 ms). A command takes the place of
				// that frame, and with no input left and nothing queued the loop ends.
				if (lines.TryTake(out line, (int)(Engine.FixedDeltaTime * 1000))) {
					if (!commands.Execute(line))
						break;
				}
				else if (lines.IsCompleted) {
					break;
				}
				else {
					Engine.Frame();
				}
			}
		}
	}

	public static class Languages
	{
		public static TorchStringTable.LangID Parse(string lang)
		{
			// Case-insensitive; lang must not be null.
			switch (lang.ToLowerInvariant()) {
			case "en": return TorchStringTable.LangID.e_English;
			case "ko": return TorchStringTable.LangID.e_Korean;
			case "ja": return TorchStringTable.LangID.e_Japanese;
			case "zh-tw": return TorchStringTable.LangID.e_Chinese_Traditional;
			default: throw new ArgumentException("unknown language " + lang + " (en, ko, ja, zh-tw)");
			}
		}
	}
}

using System;
using System.Diagnostics;
using System.IO;
using StandIn;
using TorchPlayer;
using UnityEngine;

// What the tests share: a fresh data folder, the player's commands in-process, and a fresh start of
// the player program on that folder.
public abstract class PlayerSession : IDisposable
{
	/// <summary>
	/// A new folder per test, since xUnit makes one instance per test.
	/// </summary>
	protected readonly string _data = Path.Combine(Path.GetTempPath(), "torch-test-" + Guid.NewGuid().ToString("N"));
	private readonly StringWriter _output = new StringWriter();

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(_data))
			Directory.Delete(_data, true);
	}

	// the boot scene that goes on to the menu without the title; the title's own tests start at Program.FIRST_SCENE
	protected void boot(string lang = null, string login = null, string scene = "Config")
	{
		Program.Boot(new Options { Data = _data, Lang = lang, Login = login }, scene);
	}

	protected string run(params string[] commands)
	{
		// The writer is shared, so it is cleared first and each call returns only its own
		// commands' output.
		_output.GetStringBuilder().Clear();
		Commands player = new Commands(_output);
		foreach (string command in commands)
			player.Execute(command);
		return _output.ToString();
	}

	protected static T opened<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	// frames of the player until the condition holds (the server answers in real time)
	public static void RunUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done()) {
			Xunit.Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
			Engine.Frame();
			// The sleep gives the server and socket threads time between frames.
			System.Threading.Thread.Sleep(1);
		}
	}

	// a fresh start of the player program on the test's data folder
	protected string start(string options, string commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" --data \"" + _data + "\" " + options);
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		// The child gets a UTF-8 locale whatever the machine's is.
		info.Environment["LANG"] = "C.UTF-8";
		info.Environment["LC_ALL"] = "C.UTF-8";
		using (Process player = Process.Start(info)) {
			// "quit" ends the command list and the input is closed, so the player never waits for
			// more.
			player.StandardInput.Write(commands + "quit\n");
			player.StandardInput.Close();
			// Output is read to the end before waiting for exit, because waiting first could block
			// on a full output pipe.
			string output = player.StandardOutput.ReadToEnd();
			player.WaitForExit();
			return output;
		}
	}
}

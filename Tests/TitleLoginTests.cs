using System;
using System.IO;
using PridaRix;
using StandIn;
using TorchPlayer;
using Xunit;

// J2 (the title) and J3 (the login to the main menu), from the player's first scene, against the server
// stand-in in-process on free ports (the client's login and shop ports led there).
[Collection("Engine")]
public class TitleLoginTests : ServerSession
{
	private string title(string login = null)
	{
		boot("en", login, Program.FIRST_SCENE);
		// Waits until the title is ready for a touch.
		return waitFor("_textTouchScreen  SpriteText  \"Touch the screen\"");
	}

	[Fact]
	public void TitleShowsTheLogosThenChecksTheDeviceAndWaitsForATouch()
	{
		boot("en", null, Program.FIRST_SCENE);
		Assert.Contains("_publisherLogo  UIButton", run("screen"));
		Engine.Run(1f);
		Assert.Contains("_booleanLogo  UIButton", run("screen"));

		// a device the server has not seen: the login will be account-based
		string screen = waitFor("\"Touch the screen\"");
		Assert.Contains("_langBI  UIButton  \"\"  NORMAL  material _matBI_English", screen);
		Assert.Contains("_textVersion  SpriteText  \"v 1.2.6\"", screen);
		Assert.True(JDGameData.IsAccountBased());
		RunUntil(() => !run("screen").Contains("_textTouchScreen"));

		// Output is captured to see the URL the client asks to open. The console is restored
		// before asserting.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		run("tap _btnPrivacyPolicy");
		Console.SetOut(console);
		Assert.Contains("[OpenURL] http://policy.example/news.php?m=policy", printed.ToString());

		// the back button: the banner goes first, then the game asks to exit
		Assert.DoesNotContain("Do you want to exit the game?", run("key Escape", "screen"));
		Assert.Contains("_textMessage  SpriteText  \"Do you want to exit the game?\"", run("key Escape", "screen"));
	}

	[Fact]
	public void TapOnTheTitleLogsInWithTheAccountAfterAFailedConnectionAndShowsTheMainMenu()
	{
		title("alice");
		run("open Dialog_ServerSelect", "tap _rdoEurope", "tap _btnOK");

		// the servers are down: the connection-failed popup, and the title waits for another touch
		_server.Stop();
		run("tap _gameLogo");
		Engine.Run(28f);
		// The popup is read before OK closes it.
		Assert.Contains("\"Failed to connect to the server.\\nPlease check your network.\"", run("screen", "tap _btnOK"));

		_server = new GameServer.Server();
		// Restarted on the ports the port map already leads to, so the client reaches it without
		// changes.
		_server.Start(SEPNetClient.PortMap[9997], 0, SEPNetClient.PortMap[9995]);
		run("tap _gameLogo");
		waitFor("_singleBtn  UIButton  \"Single Play\"  NORMAL");
		Assert.Equal("alice", AccountManager.Instance.Id);
		Assert.True(ShopClient.Instance.IsLogined());
		// Choosing Europe is saved in the settings as server 2.
		Assert.Contains("server=2", File.ReadAllText(Path.Combine(_data, "settings.jd")));
	}

	[Fact]
	public void TapOnTheTitleLogsInByTheDeviceWhenItHasASaveFile()
	{
		Engine.DataPath = _data;
		JDGameData.ResetGameData();
		Assert.Contains("_gameLogo", title());
		run("open Dialog_ServerSelect", "tap _rdoAsia", "tap _btnOK", "tap _gameLogo");

		Assert.True(MenuManager.Instance.IsInMainMenu());
		Assert.False(JDGameData.IsAccountBased());
		RunUntil(() => ShopClient.Instance.IsLogined());
		Assert.NotEqual(0u, AccountManager.Instance.USN);
	}

	[Fact]
	public void TapOnTheTitleStartsACorruptedSaveFileAnewAndLogsNoToken()
	{
		Directory.CreateDirectory(_data);
		File.WriteAllText(Path.Combine(_data, "savedata.jd"), "not a save file");
		TextWriter console = Console.Out, errors = Console.Error;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		// Errors are captured as well, so an exception printed during the start would be seen.
		Console.SetError(printed);
		try {
			title();
			run("open Dialog_ServerSelect", "tap _rdoAsia", "tap _btnOK", "tap _gameLogo");
		}
		finally {
			Console.SetOut(console);
			Console.SetError(errors);
		}

		Assert.True(MenuManager.Instance.IsInMainMenu());
		Assert.Contains("[JDGameData] save data: e_Corrupted", printed.ToString());
		// A corrupted save is logged by its error code, and no token is printed.
		Assert.DoesNotContain("token", printed.ToString());
		Assert.DoesNotContain("Exception:", printed.ToString());
	}
}

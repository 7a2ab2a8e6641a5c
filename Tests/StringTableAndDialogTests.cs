/*
 * Each test boots in the constructor. Language tests go through start, which does a new start with
 * the given options and a script that opens the menu scene and the simple modal dialog, then dumps
 * the screen. The expected texts come from the localized table builders through cancelText, not
 * from literals. Dialog tests open the dialog the way the game does through openDialog, whose
 * callbacks write to _calls, and then tap buttons or press keys to check which callback ran and
 * that the dialog closed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PridaRix;
using Xunit;

// J14 (first part): the string table and the modal dialog, run as the player joins them.
[Collection("Engine")]
public class StringTableAndDialogTests : PlayerSession
{
	/// <summary>
	/// The names of the callbacks that ran, in order; xUnit makes a new instance for each test, so
	/// it starts empty every time.
	/// </summary>
	private readonly List<string> _calls = new List<string>();

	public StringTableAndDialogTests()
	{
		boot();
	}

	private string start(string options)
	{
		// The returned text is the screen dump taken with the dialog open.
		return start(options, "scene JawDropper_Menu\nopen Dialog_SimpleModal\nscreen\n");
	}

	private static string cancelText(Action<Dictionary<string, string>> build)
	{
		Dictionary<string, string> table = new Dictionary<string, string>();
		build(table);
		// Quoted, as the screen dump shows texts.
		return "\"" + table["cancel"] + "\"";
	}

	// opened the way ErrorPopup and LogoSceneHandler open it
	private ModalDialogController openDialog(uint flag)
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("shop_disconnected");
		dialog._flag = flag;
		dialog._callbackOK = d => _calls.Add("ok");
		dialog._callbackCancel = d => _calls.Add("cancel");
		dialog.Show();
		return dialog;
	}

	[Theory]
	[InlineData("en")]
	[InlineData("ko")]
	[InlineData("ja")]
	[InlineData("zh-tw")]
	public void StringTableLoadsTheLanguageGiven(string lang)
	{
		Action<Dictionary<string, string>>[] tables = {
			TorchLocalizedStringTable.BuildStringTable_e_English, TorchLocalizedStringTable.BuildStringTable_e_Korean,
			TorchLocalizedStringTable.BuildStringTable_e_Japanese, TorchLocalizedStringTable.BuildStringTable_e_Chinese_Traditional };
		// Indexes the builders in the same order as the codes.
		int index = Array.IndexOf(new[] { "en", "ko", "ja", "zh-tw" }, lang);

		Assert.Contains("_btnCancel  UIButton  " + cancelText(tables[index]), start("--lang " + lang));
	}

	[Fact]
	public void LanguageSetIsLoadedAtTheNextStart()
	{
		string korean = cancelText(TorchLocalizedStringTable.BuildStringTable_e_Korean);
		Assert.Contains(korean, start("--lang ko"));

		// A start with no options uses the language set by the previous start.
		string next = start("");

		Assert.Contains(korean, next);
		Assert.DoesNotContain(cancelText(TorchLocalizedStringTable.BuildStringTable_e_English), next);
	}

	// a first start (no language set or saved): the device's language; simplified Chinese has no table and gets English
	[Theory]
	[InlineData("en-US", TorchStringTable.LangID.e_English)]
	[InlineData("zh-TW", TorchStringTable.LangID.e_Chinese_Traditional)]
	[InlineData("zh-CN", TorchStringTable.LangID.e_English)]
	public void FirstStartTakesTheDevicesLanguage(string culture, TorchStringTable.LangID expected)
	{
		CultureInfo machine = CultureInfo.CurrentUICulture;
		TorchStringTable.LangID before = TorchStringTable.GetLangId();
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		// The saved setting and the current language are both cleared, so GetLangId has to decide
		// from the culture.
		JDGameData.Settings_Lang = 0;
		TorchStringTable.SetLangId(TorchStringTable.LangID.e_None);

		TorchStringTable.LangID langId = TorchStringTable.GetLangId();
		int saved = JDGameData.Settings_Lang;
		// The machine's culture and language are put back before the asserts, so a failing assert
		// does not leave them changed.
		CultureInfo.CurrentUICulture = machine;
		TorchStringTable.SetLangId(before);

		Assert.Equal(expected, langId);
		// The language chosen is also saved as its number, for example zh-CN saves e_English.
		Assert.Equal((int)expected, saved);
	}

	[Fact]
	public void MissingKeyShowsNoKey()
	{
		Assert.Equal("[NO_KEY] no_such_key", TorchStringTable.Instance.GetString("no_such_key"));
	}

	[Fact]
	public void DialogShowsTitleMessageAndTheButtonsItsFlagAsks()
	{
		TorchStringTable.SetLangId(TorchStringTable.LangID.e_English);
		openDialog(ModalDialogController.MB_OK);

		string screen = run("screen");

		Assert.Contains("_btnBackground  UIButton  \"Notice\"", screen);
		// The screen dump writes a newline as \n.
		Assert.Contains("_textMessage  SpriteText  \"" + TorchStringTable.Instance.GetString("shop_disconnected").Replace("\n", "\\n") + "\"", screen);
		Assert.Contains("_btnOK  UIButton  \"OK\"  NORMAL", screen);
		Assert.DoesNotContain("_btnCancel", screen);
		openDialog(ModalDialogController.MB_OK | ModalDialogController.MB_CANCEL);
		Assert.Contains("_btnCancel  UIButton", run("screen"));
	}

	[Theory]
	[InlineData("_btnOK", "ok")]
	[InlineData("_btnCancel", "cancel")]
	public void ButtonsRunTheirCallbackAndClose(string button, string callback)
	{
		ModalDialogController dialog = openDialog(ModalDialogController.MB_OK | ModalDialogController.MB_CANCEL);

		run("tap " + button);

		Assert.Equal(new[] { callback }, _calls);
		// Closed means the dialog now compares equal to null.
		Assert.True(dialog == null);
		Assert.DoesNotContain("_btn", run("screen"));
	}

	[Theory]
	[InlineData(1u, "ok")]
	[InlineData(3u, "cancel")]
	public void EscapeDoesWhatTheBackButtonSays(uint flag, string callback)
	{
		ModalDialogController dialog = openDialog(flag);

		// Flag 1 gets OK and flag 3 gets Cancel, the same as the back button.
		run("key Escape");

		Assert.Equal(new[] { callback }, _calls);
		Assert.True(dialog == null);
	}
}

using UnityEngine;
using obritia.Shop;
using PridaRix;

// the settings menu (MenuManager's "settings", from the main menu's option button): chat on/off (the shop server
// takes the player out of its chat room or back in; on its answer the setting is saved), the background sound
// on/off (saved; the background music playing follows), the language (a radio button each, _rdoLangs[i] the
// language LANGS[i]; saved, the texts change) and the region (Dialog_ServerSelect).
public class SettingsMenuController : MonoBehaviour
{
	/// <summary>
	/// LANGS and LANG_NAMES are indexed by the position of the radio button in _rdoLangs, so
	/// _rdoLangs must not have more entries than these arrays and must list its buttons in the same
	/// order.
	/// </summary>
	private static readonly TorchStringTable.LangID[] LANGS = { TorchStringTable.LangID.e_English, TorchStringTable.LangID.e_Korean,
		TorchStringTable.LangID.e_Japanese, TorchStringTable.LangID.e_Chinese_Traditional };
	private static readonly string[] LANG_NAMES = { "English", "한국어", "日本語", "繁體中文" };

	public SpriteText _textTitle;
	public UIButton _btnShowChat;
	public UIButton _btnBgSound;
	public UIRadioBtn[] _rdoLangs = new UIRadioBtn[0];
	public UIButton _btnRegion;

	void Awake()
	{
		for (int i = 0; i < _rdoLangs.Length; ++i)
			_rdoLangs[i].SetValueChangedDelegate(OnSelectLang);
	}

	void OnEnable()
	{
		MenuManager.Instance.ShowMenuBackButton(true);
		refresh();
	}

	void OnDisable()
	{
		// MenuManager.Instance can be null by the time this runs, so the back button is only
		// hidden when it still exists.
		if (null != MenuManager.Instance)
			MenuManager.Instance.ShowMenuBackButton(false);
	}

	private void refresh()
	{
		TorchStringTable strings = TorchStringTable.Instance;
		_textTitle.Text = strings.GetString("settings");
		_btnShowChat.Text = strings.GetString("chat") + " " + strings.GetString(JDGameData.Settings_ShowChat ? "on" : "off");
		_btnBgSound.Text = strings.GetString("bg_sound") + " " + strings.GetString(JDGameData.Settings_BgSound ? "on" : "off");
		_btnRegion.Text = strings.GetString("server");
		for (int i = 0; i < _rdoLangs.Length; ++i) {
			_rdoLangs[i].Text = LANG_NAMES[i];
			_rdoLangs[i].Value = LANGS[i] == TorchStringTable.GetLangId();
		}
	}

	void OnBtnShowChat()
	{
		// the saved setting follows the server's onOff in the answer, not the value asked for;
		// when the send fails, nothing is saved.
		if (!ShopClient.Instance.SendSwitchChatReq(!JDGameData.Settings_ShowChat, delegate(SwitchChatAns ans) {
			JDGameData.Settings_ShowChat = ans.onOff;
			JDGameData.FlushSettings();
			refresh();
		}))
			ErrorPopup.ShowShopDisconnectedNotice();
	}

	void OnBtnBgSound()
	{
		JDGameData.Settings_BgSound = !JDGameData.Settings_BgSound;
		JDGameData.FlushSettings();
		AudioManager.Instance.ApplySettings();
		refresh();
	}

	void OnSelectLang(IUIObject obj)
	{
		int index = System.Array.IndexOf(_rdoLangs, obj);
		// a change to off is ignored; only the button that is now set applies its language, so a
		// switch changes the language once.
		if (!_rdoLangs[index].Value)
			return;
		TorchStringTable.SetLangId(LANGS[index]);
		refresh();
	}

	private ServerSelectMenuController _regionDialog;	// made on the first tap, shown again on the next

	void OnBtnRegion()
	{
		if (null == _regionDialog) {
			GameObject dialog = Instantiate(Resources.Load("Dialog_ServerSelect")) as GameObject;
			// the dialog goes under the first UI camera with its rotation reset, so it faces that
			// camera whatever the prefab holds.
			dialog.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
			dialog.transform.localRotation = Quaternion.identity;
			_regionDialog = dialog.GetComponent<ServerSelectMenuController>();
		}
		_regionDialog.Show(null);
	}
}

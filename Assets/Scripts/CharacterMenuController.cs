using UnityEngine;
using obritia.Game;
using obritia.Shop;
using PridaRix;

// the character menu (MenuManager's "char", from the main menu's character buttons): a button for each of the
// player's characters (_btnChars[i] the i-th of the save data), which selects it (saved, an account-based player's
// to the shop server too) and goes back to the main menu;
// and a new character: a class radio button each (_rdoClasses[i] the class i + 1, TorchRaceContext.eRaceID), the
// name field and the create button. Creating asks the shop server (CreateCharReq); on its answer the character
// is added to the save data with the first free number (1..4, as ShopClient counts them), selected.
// The delete button deletes the selected character (asked first) through the shop server (DeleteCharReq); on its
// answer it leaves the save data and the list, and the first one left is selected.
public class CharacterMenuController : MonoBehaviour
{
	public UIButton[] _btnChars = new UIButton[0];
	public UIRadioBtn[] _rdoClasses = new UIRadioBtn[0];
	public UITextField _editName;
	public UIButton _btnCreate;
	public UIButton _btnDelete;

	void Awake()
	{
		for (int i = 0; i < _btnChars.Length; ++i) {
			// Each delegate captures its own copy of the index. Capturing i would give every
			// button the value i has after the loop.
			int index = i;
			_btnChars[i].SetInputDelegate(delegate(ref POINTER_INFO ptr) {
				if (POINTER_INFO.INPUT_EVENT.TAP == ptr.evt)
					SelectChar(index);
			});
		}
	}

	void OnEnable()
	{
		MenuManager.Instance.ShowMenuBackButton(true);

		TorchStringTable strings = TorchStringTable.Instance;
		JDSaveData_v1 saveData = JDGameData.GetSaveData();
		for (int i = 0; i < _btnChars.Length; ++i) {
			bool exists = i < saveData.chars.Count;
			// Buttons past the saved characters are hidden.
			_btnChars[i].gameObject.SetActiveRecursively(exists);
			if (exists)
				_btnChars[i].Text = saveData.chars[i].name + " " + strings.GetString("level") + " " + saveData.chars[i].level;
		}
		for (int i = 0; i < _rdoClasses.Length; ++i)
			_rdoClasses[i].Text = ((TorchRaceContext.eRaceID)(i + 1)).ToString().Substring(2);
		_btnCreate.Text = strings.GetString("create");
		// At most four characters are allowed, and OnBtnCreate checks this again.
		_btnCreate.controlIsEnabled = saveData.chars.Count < 4;
		_btnDelete.Text = strings.GetString("delete");
		_btnDelete.gameObject.SetActiveRecursively(null != JDGameData.GetSelectedCharData());
	}

	void OnDisable()
	{
		if (null != MenuManager.Instance)
			MenuManager.Instance.ShowMenuBackButton(false);
	}

	public void SelectChar(int index)
	{
		JDGameData.SelectChar(index);
		JDGameData.Flush();
		ExpBoosterUI.Instance.Refresh();	// the widget stays up: the chosen character's booster
		if (JDGameData.IsAccountBased())
			AutoSaveManager.Instance.Show(true);	// an account's characters are its save data on the shop server
		MenuManager.Instance.ChangeMenu("main");
	}

	// the create button: the chosen class and the name typed, at level 1
	void OnBtnCreate()
	{
		int classIndex = System.Array.FindIndex(_rdoClasses, rdo => rdo.Value);
		string charName = _editName.Text.Trim();
		// With no class chosen, a blank name or four characters already, nothing is sent.
		if (classIndex < 0 || charName.Length == 0 || JDGameData.GetCharCount() >= 4)
			return;

		uint classType = (uint)(classIndex + 1);
		// The slot is the count before the new character, so 2 characters give slot 2.
		uint slotNo = (uint)JDGameData.GetCharCount();
		if (!ShopClient.Instance.SendCreateCharReq(charName, classType, slotNo, 1, 0, delegate(CreateCharAns ans) {
			// The lowest number from 1 not in use is taken. With 1 and 3 taken, the new character
			// gets 2.
			uint charNo = 1;
			while (null != JDGameData.GetCharData(charNo))
				++charNo;
			JDGameData.GetSaveData().chars.Add(new JDSaveData_v1.PerCharData { charNo = charNo, name = charName, classType = classType, slotNo = slotNo, level = 1 });
			// The new character is last in the list, so it is the one selected.
			SelectChar(JDGameData.GetCharCount() - 1);
		}))
			ErrorPopup.ShowShopDisconnectedNotice();
	}

	// the delete button: the selected character, once the player says yes
	void OnBtnDelete()
	{
		JDSaveData_v1.PerCharData selected = JDGameData.GetSelectedCharData();
		if (null == selected)
			return;
		TorchStringTable strings = TorchStringTable.Instance;
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
		dialog._btnBackground.Text = strings.GetString("notice");
		dialog._textMessage.Text = string.Format(strings.GetString("q_delete_char"), selected.name);
		dialog._btnOK.Text = strings.GetString("yes");
		dialog._btnCancel.Text = strings.GetString("no");
		// The character selected when asked is the one deleted, whatever is selected by the time
		// yes is tapped.
		dialog._callbackOK = delegate(ModalDialogController dlg) { deleteChar(selected); };
		dialog.Show(true);
	}

	private void deleteChar(JDSaveData_v1.PerCharData selected)
	{
		if (!ShopClient.Instance.SendDeleteCharReq(selected.name, selected.charNo, selected.slotNo, delegate(DeleteCharAns ans) {
			if (DeleteCharAns.Error.Success != ans.errorCode) {
				ErrorPopup.ShowRequestFailed();
				return;
			}
			BoosterManager.Instance.StopExpBooster();	// still the selected one: a new character may take its number
			BoosterManager.Instance.Flush();
			JDGameData.GetSaveData().chars.Remove(selected);
			JDGameData.GetSaveData().curCharNo = 0;
			JDGameData.SelectChar(0);
			JDGameData.Flush();
			ExpBoosterUI.Instance.Refresh();
			if (JDGameData.IsAccountBased())
				AutoSaveManager.Instance.Show(true);
			// OnEnable runs again to rebuild the buttons, the create state and the delete button
			// for the shorter list.
			OnEnable();
		}))
			ErrorPopup.ShowShopDisconnectedNotice();
	}
}

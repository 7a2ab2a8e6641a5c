/*
 * Runs a modal dialog that backs up the local characters to the shop server and restores them from
 * it. Backup and restore each send one request, show a spinner and run a named coroutine as a
 * timeout; the answer callback stops that coroutine by the same name, so whichever finishes first
 * decides the message. Restore collects one answer per character in _listLoadCharDatas, shows a
 * summary, asks twice for confirmation, then rewrites the local save from that list. Every notice
 * opened through showMessage closes the whole dialog when dismissed.
 */
using obritia.Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveDataMgmtDialog : MonoBehaviour
{
	public SpriteText _textTitle;
	public SpriteText _textMessage;
	public UIButton _btnSave;
	public UIButton _btnLoad;

	/// <summary>
	/// Set while a restore request is pending, so OnBtnLoad ignores repeated taps until an answer
	/// or the timeout clears it.
	/// </summary>
	private bool _isLoadingData;
	private bool _nowDataMoving;
	/// <summary>
	/// Holds the restore answers in arrival order; index 0 supplies the account-wide values and the
	/// date shown in the warning.
	/// </summary>
	private List<LoadCharDataAns> _listLoadCharDatas = new List<LoadCharDataAns>();

	void Awake()
	{	
	}
	
	void OnEnable()
	{
		_textTitle.Text = TorchStringTable.Instance.GetString("save_data_mgmt");
		_textMessage.Text = TorchStringTable.Instance.GetString("save_data_desc");
		_btnSave.Text = TorchStringTable.Instance.GetString("save_data_backup");
		_btnLoad.Text = TorchStringTable.Instance.GetString("save_data_restore");
	}
	
	void OnBtnExit()
	{
		Hide();
		GameObject.Destroy(this.gameObject);
	}
	
	void Hide()
	{
		UIRootController.ShowLikeModal(this.transform, false);
		UIManager.instance.RemoveTopMostCtrl(this.transform);
	}
	
	public void Show()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

		// Parents the dialog to the first UI camera and places it 2 units in front of it.
		transform.parent = UIManager.instance.uiCameras[0].camera.transform;
		transform.localRotation = Quaternion.identity;
		transform.localPosition = Vector3.forward * 2.0f;

		UIRootController.ShowLikeModal(this.transform, true);
		// Registers as top-most control so the back button reaches OnClickBackButton; Hide removes
		// this registration again.
		UIManager.instance.SetTopMostCtrl(this.transform, new UIManager.OnTopMostCtrlChanged(OnClickBackButton));
	}

	void OnClickBackButton(Transform topMostCtrl)
	{
		// The handler is called on top-most changes, so it exits only when this dialog itself is
		// on top.
		if (topMostCtrl == this.transform)
			OnBtnExit();
	}
	
	void OnBtnSave()
	{	
		// With no characters there is nothing to back up, so the dialog shows an error and closes
		// instead of asking.
		if (PridaRix.JDGameData.GetCharCount() == 0) {
			ErrorPopup.ShowNoCharacter();
			OnBtnExit();
			
			return;
		}
		
		showSaveWarning();
	}

	void OnSaveGoAhead(ModalDialogController dialog)
	{
		// Started by name so OnMessage_SaveDataAns can stop it with StopCoroutine using the same
		// string.
		StartCoroutine("Process_SaveData");
	}

	IEnumerator Process_SaveData()
	{
		// Checked again because characters may have changed while the warning was open.
		if (PridaRix.JDGameData.GetCharCount() == 0) {
			yield break;
		}

		bool tooLargeData = false;
		// A false return means nothing was sent; tooLargeData tells an oversized save apart from a
		// lost connection.
		if (!ShopClient.Instance.SendSaveDataReq(new OnSaveDataAns(OnMessage_SaveDataAns), ref tooLargeData)) {
			if (tooLargeData) {
				showMessage("save_data_large");
			} else {
				ShowDisconnected();
			}
			yield break;
		}

		TorchSpinner.Instance.ShowSpinner(true);

		// Waits 70 steps of 0.1 s, about 7 seconds; if no answer stops the coroutine first, the
		// request counts as failed.
		int timeout = 0;
		while (timeout < 70)
		{
			yield return new WaitForSeconds(0.1f);
			timeout++;
		}

		TorchSpinner.Instance.ShowSpinner(false);
		showMessage("request_failed");
	}
	
	public delegate void OnSaveDataAns(SaveCharDataAns ans);
	void OnMessage_SaveDataAns(SaveCharDataAns ans)
	{
		// Ends the timeout coroutine so its failure message is not shown after a real answer.
		StopCoroutine("Process_SaveData");
		TorchSpinner.Instance.ShowSpinner(false);

		if (ans.errorCode == SaveCharDataAns.Error.E_OK) {
			showMessage("save_data_success");
		} else {
			showMessage("request_failed");
		}
	}
	
	void OnBtnLoad()
	{
		if (_isLoadingData)
			return;

		// Restore is refused while any of slots 1 to 4 holds a character of level 5 or higher;
		// empty slots are skipped.
		bool hasLevel5Character = false;
		uint maxCharCount = 4;
		if (PridaRix.JDGameData.GetCharCount() > 0) {
			for (uint i = 1; i <= maxCharCount; ++i) {
				JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetCharData(i);
				if (charData == null)
					continue;

				if (charData.level >= 5) {
					hasLevel5Character = true;
					break;
				}
			}
		}

		if (hasLevel5Character) {
			ErrorPopup.ShowNeedNotRestore();
			return;
		}

		if (!ShopClient.Instance.SendLoadDataReq(new OnLoadDataAns(OnMessage_LoadDataAns))) {
			ShowDisconnected();
			return;
		}

		// Started only after the request was sent, so a send failure never leaves _isLoadingData
		// set.
		StartCoroutine("Process_LoadData");
	}

	IEnumerator Process_LoadData()
	{
		TorchSpinner.Instance.ShowSpinner(true);
 
		_isLoadingData = true;
		// Drops answers from an earlier restore so the list holds only this request's characters.
		_listLoadCharDatas.Clear();

		int timeout = 0;
		// Allows 200 steps of 0.1 s, about 20 seconds, for all character answers to arrive.
		while (timeout < 200)
		{
			yield return new WaitForSeconds(0.1f);
			timeout++;
		}

		TorchSpinner.Instance.ShowSpinner(false);
		showMessage("request_failed");
		_isLoadingData = false;
	}
	
	public delegate void OnLoadDataAns(LoadCharDataAns ans);
	void OnMessage_LoadDataAns(LoadCharDataAns ans)
	{
		_listLoadCharDatas.Add(ans);
		// Answers come one per character; for example with totalCharCount 3, an answer with
		// curCharIndex 2 is only stored, and the one with 3 finishes the restore.
		if (ans.curCharIndex < ans.totalCharCount) {
			// not completed
			return;
		}

		StopCoroutine("Process_LoadData");
		_isLoadingData = false;

		TorchSpinner.Instance.ShowSpinner(false);

		// The error code of the last answer decides which message or warning follows.
		if (ans.errorCode == LoadCharDataAns.Error.E_OK) {
			showLoadWarning();
		} else if (ans.errorCode == LoadCharDataAns.Error.E_NO_DATA) {
			showMessage("save_data_nodata");
		} else if (ans.errorCode == LoadCharDataAns.Error.E_WRONG_VERSION) {
			showMessage("save_data_version");
		} else if (ans.errorCode == LoadCharDataAns.Error.E_CORRUPTED_DATA) {
			showMessage("save_data_corrupted");
		} else if (ans.errorCode == LoadCharDataAns.Error.E_ALREADY_SAME_DAY_DATA) {
			showMessage("save_data_notoday");
		} else {
			showMessage("request_failed");
		}
	}

	/// <summary>
	/// Expects at least one answer, since the first entry is read unconditionally.
	/// </summary>
	public static void SaveLoadedDataList(List<LoadCharDataAns> listLoadCharData)
	{
		// apply load data
		PridaRix.JDGameData._install_id = listLoadCharData[0].id;
		PridaRix.JDGameData.SetTutorialCompleted();

		// Account-wide fields such as currency, counters and last run day all come from the first
		// answer.
		JDSaveData_v1 saveData = PridaRix.JDGameData.GetSaveData();
		saveData.ver = listLoadCharData[0].dataVer;

		PridaRix.JDGameData.Gold = listLoadCharData[0].charData.gold;
		PridaRix.JDGameData.Gem = listLoadCharData[0].charData.gem;
		PridaRix.JDGameData.BP = listLoadCharData[0].charData.battlePoint;
		saveData.curCharNo = listLoadCharData[0].charData.curCharNo;
		saveData.curPurchaseId = listLoadCharData[0].charData.curPurchaseId;
		saveData.curItemSerial = listLoadCharData[0].charData.curItemSerial;

		saveData.lastRunDay = listLoadCharData[0].charData.lastRunDay;

		// Local characters are discarded and rebuilt only from answers that carry a character, so
		// an answer with a null curChar adds nothing.
		saveData.chars.Clear();
		foreach (LoadCharDataAns info in listLoadCharData) {
			if (info.charData.curChar == null)
				continue;
			JDSaveData_v1.PerCharData charData = new JDSaveData_v1.PerCharData();
			charData.charNo = info.charData.curChar.charNo;
			charData.classType = info.charData.curChar.classType;
			charData.curStageNo = info.charData.curChar.curStageNo;
			charData.dirtyInven = info.charData.curChar.dirtyInven;
			charData.dirtySkill = info.charData.curChar.dirtySkill;
			charData.exp = info.charData.curChar.exp;
			charData.invenSize = info.charData.curChar.invenSize;
			foreach (CharSyncData.PerItemInfo itemInfo in info.charData.curChar.items) {
				JDSaveData_v1.PerItemInfo curPerItemInfo = new JDSaveData_v1.PerItemInfo();
				curPerItemInfo.enchantLevel = itemInfo.enchantLevel;
				curPerItemInfo.equiped = itemInfo.equiped;
				curPerItemInfo.iid = itemInfo.iid;
				curPerItemInfo.itemType = itemInfo.itemType;
				curPerItemInfo.maxVal = itemInfo.maxVal;
				curPerItemInfo.minVal = itemInfo.minVal;
				curPerItemInfo.stackCount = itemInfo.stackCount;
				foreach (CharSyncData.PerOption option in itemInfo.options) {
					ItemOption curItemOption = new ItemOption();
					curItemOption.index = option.index;
					curItemOption.val = option.val;
					// Restored item options start unlocked and with no quest progress, whatever
					// state they had when backed up.
					curItemOption.locked = false;
					curItemOption.questId = 0;
					curItemOption.questCount = 0;
					curPerItemInfo.options.Add(curItemOption);
				}
				charData.items.Add(curPerItemInfo);
			}
			charData.level = info.charData.curChar.level;
			charData.name = info.charData.curChar.name;
			charData.newItemSerials.AddRange(info.charData.curChar.newItemSerials);
			charData.relocDirtySkills.AddRange(info.charData.curChar.relocDirtySkills);
			charData.skills.AddRange(info.charData.curChar.skills);
			charData.slotNo = info.charData.curChar.slotNo;
			charData.stages.AddRange(info.charData.curChar.stages);
			charData.towerBestScore = 0;  // reset best score
			charData.towerLevel = info.charData.curChar.towerLevel;
			charData.towerRestTryCount = 0;  // reset try count
			saveData.chars.Add(charData);
		}

		// Selects the first character and writes the rebuilt save to storage.
		PridaRix.JDGameData.SelectChar(0);
		PridaRix.JDGameData.Flush();
	}
	
	void OnLoadGoAhead(ModalDialogController dialog)
	{
		Hide();

		// The local save is replaced before the server is told the restore is complete, then the
		// game returns to the main menu.
		SaveLoadedDataList(_listLoadCharDatas);

		ShopClient.Instance.SendLoadDataCompleteReq();

		MenuManager.BackToMainMenu("main");
	}

	public static void ShowDisconnected()
	{
		// Has no OK callback, so the management dialog stays open after this notice.
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("server_disconnected");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Show(true);
	}
	
	void showMessage(string key)
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString(key);
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		// Dismissing any of these notices closes the management dialog through OnCloseAll.
		dialog._callbackOK = new ModalDialogController.OnOK(OnCloseAll);
		dialog.Show(true);
	}
	
	void showSaveWarning()
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("save_data_backup");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("save_data_warning");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("save_data_backup");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("close");
		dialog._callbackOK = new ModalDialogController.OnOK(OnSaveGoAhead);
		dialog._callbackCancel = new ModalDialogController.OnCancel(OnCloseAll);
		dialog.Show(true);
	}
	
	void showLoadWarning()
	{
		string charInfo = string.Empty;
		foreach (LoadCharDataAns info in _listLoadCharDatas) {
			if (info.charData.curChar != null)
				charInfo += string.Format("Lv.{0} / {1}\n", info.charData.curChar.level, info.charData.curChar.name);
		}
		if (charInfo.Length == 0)
			charInfo = "[#FF0000]" + TorchStringTable.Instance.GetString("not_exist") + "[#FFFFFF]";

		ModalDialogController dialog = UIRootController.CreateLargeModalDialog();
		dialog.FontSize = 26.0f;
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("save_data_restore");
		// The localized format receives the date of the first answer and the character lines.
		dialog._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("load_data_warning"), _listLoadCharDatas[0].date, charInfo);
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("save_data_restore");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("close");
		dialog._callbackOK = new ModalDialogController.OnOK(OnLoadConfirm);
		dialog._callbackCancel = new ModalDialogController.OnCancel(OnCloseAll);
		dialog.Show(true);
	}
	
	void OnLoadConfirm(ModalDialogController d)
	{
		// A second confirmation is required before OnLoadGoAhead overwrites the local save.
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 0.9f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("save_data_restore");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("load_data_confirm");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
		dialog._callbackOK = new ModalDialogController.OnOK(OnLoadGoAhead);
		dialog._callbackCancel = new ModalDialogController.OnCancel(OnCloseAll);
		dialog.Show(true);
	}
	
	void OnCloseAll(ModalDialogController dialog)
	{
		OnBtnExit();
	}
	
	void OnBtnMoveDataToAccount()
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2.0f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("savedata_move_to_account");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("savedata_move_desc");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
		dialog._callbackOK = new ModalDialogController.OnOK(OnMoveDataYes);
		dialog.Show(true);
	}
	
	void OnMoveDataYes(ModalDialogController d)
	{
		// The login answer arrives later through OnRalratiaLoginAns.
		RalratiaManager.Instance.RequestLiveLogin(new RalratiaManager.OnLoginAns(OnRalratiaLoginAns));
	}

	void OnRalratiaLoginAns(RalratiaManager.LoginCode code)
	{
		switch (code)
		{
			case RalratiaManager.LoginCode.LIVE_PHONEBOOK_PROCESS_END:
				// Ignores a repeated login answer while a move is already running.
				if (_nowDataMoving)
					return;

				StartCoroutine("Process_MoveSaveDataToAccount", RalratiaManager.Instance.GetLoginId());
				break;

			case RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_FAIL:
			case RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_CANCEL:
				// Failure and cancel are only logged; other login codes are ignored.
				TorchLogger.LogError("[ERROR] Ralratia login failed - " + code.ToString());
				break;
		}
	}
	
	void OnTestLoginAns(string id)
	{
		if (_nowDataMoving)
			return;
		
		if (id.Length > 0) {
			StartCoroutine("Process_MoveSaveDataToAccount", id);
		}
	}
	
	IEnumerator Process_MoveSaveDataToAccount(string id)
	{
		if (id.Length == 0)
			yield break;
		
		_nowDataMoving = true;
		TorchSpinner.Instance.ShowSpinner(true);

		TorchSpinner.Instance.ShowSpinner(false);
		_nowDataMoving = false;
		yield break;
	}
}

/*
 * Moves the player's locally saved characters to a logged-in Ralratia live account. The flow is:
 * confirm dialog, then a coroutine that uploads each character slot one at a time, then a final
 * move request with the login id and session key. On success, the local save file is deleted and
 * the application quits. Server callbacks only store their answers in fields, and the coroutine
 * polls those fields. _nowDataMoving blocks a second run and blocks closing the dialog while a run
 * is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PridaRix;
using obritia.Game;

public class RalratiaLiveMoveDataDialog : MonoBehaviour
{
    public SpriteText _textTitle;
    public SpriteText _textLiveLogin;
    public SpriteText _textDesc;
    public UIButton _btnMoveData;
    public UIButton _btnLogin;

    /// <summary>
    /// Set by OnSaveDataAns. The coroutine clears it to null before each slot's upload, so an
    /// answer left over from an earlier slot cannot be mistaken for the current one.
    /// </summary>
    private SaveCharDataAns _saveDataAns = null;
    /// <summary>
    /// True from the start of the upload coroutine until any exit path. While it is true,
    /// OnMoveDataYES and OnBtnExit do nothing.
    /// </summary>
    private bool _nowDataMoving = false;
    /// <summary>
    /// The answer to the final move request, stored by OnMoveDataToAccountAns and polled by the
    /// coroutine. showError also reads this field for its error details.
    /// </summary>
    private SaveDataMoveRegisterAns _ans = null;
    /// <summary>
    /// Makes the first updateUI call after the dialog is created always disable the move button,
    /// whatever the login state. The flag is then cleared, so later calls (for example, after a
    /// login callback or a later OnEnable) check the real login state.
    /// </summary>
    private bool _isFirst = true;

    private string _testId = string.Empty;

    private void OnEnable()
    {
        _textDesc.Text = TorchStringTable.Instance.GetString("savedata_move_desc");
        _btnMoveData.Text = TorchStringTable.Instance.GetString("savedata_move");
        _textTitle.Text = TorchStringTable.Instance.GetString("set_account");
        _btnLogin.Text = TorchStringTable.Instance.GetString("change_account");

        updateUI();
    }

    private void updateUI()
    {
        // 첫 처리때는 로그인 안했더라도 창을 보여준다
        if (_isFirst)
        {
            _isFirst = false;
            _textLiveLogin.Text = TorchStringTable.Instance.GetString("need_login_live");
            _btnMoveData.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            return;
        }

        // 이미 로그인한 경우에는 로그인 계정과 함께 이전하기 버튼 보여준다
        if (RalratiaManager.Instance.IsLiveLogined())
        {
            _textLiveLogin.Text = string.Format(TorchStringTable.Instance.GetString("cur_account"), RalratiaManager.Instance.GetLoginId());
            _btnMoveData.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
        else // 로그인 안했다면 로그인하라는 문구와 함께 이전하기 버튼은 비활성화한다
        {
            _textLiveLogin.Text = TorchStringTable.Instance.GetString("need_login_live");
            _btnMoveData.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
    }

    private void OnBtnChangeAccount()
    {
        RalratiaManager.Instance.RequestLiveLogin(OnRalratiaLoginAns);
    }

    /// <summary>
    /// Nothing happens if no one is logged in. Otherwise the button opens a left-aligned large
    /// confirmation dialog showing the account id. Only the OK callback is wired up, so cancelling
    /// just closes the dialog.
    /// </summary>
    private void OnBtnMoveData()
    {
        string id = string.Empty;

        if (!RalratiaManager.Instance.IsLiveLogined())
        {
            return;
        }
        else
        {
            id = RalratiaManager.Instance.GetLoginId();
        }

        ModalDialogController dialog = UIRootController.CreateLargeModalDialog(null, 1.0f);
        dialog.FontSize = 26f;
        dialog._textMessage.alignment = SpriteText.Alignment_Type.Left;
        dialog._btnBackground.Text = TorchStringTable.Instance.GetString("set_account");
        dialog._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("savedata_move_id_confirm"), id);
        dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
        dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");

        dialog._callbackOK = OnMoveDataYES;
        dialog.Show(true);
    }

    private void OnMoveDataYES(ModalDialogController dialog)
    {
        // Re-checks the guard and the login state, because the session may have changed while the
        // confirmation dialog was open.
        if (_nowDataMoving == true)
            return;

        if (!RalratiaManager.Instance.IsLiveLogined())
            return;

        string id = RalratiaManager.Instance.GetLoginId();

        // The coroutine is started by its string name, which allows only the single id argument to
        // be passed.
        StartCoroutine("Process_MoveSaveDataToAccount", id);
    }

    private void OnRalratiaLoginAns(RalratiaManager.LoginCode code)
    {
        switch (code)
        {
            case RalratiaManager.LoginCode.LIVE_PHONEBOOK_PROCESS_END:
                updateUI();
                break;

            case RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_FAIL:
            case RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_CANCEL:
                TorchLogger.LogError("[ERROR] Ralratia login failed - " + code.ToString());
                break;
        }
    }

    private void OnTestLoginAns(string id)
    {
        if (id.Length <= 0)
            return;

        _testId = id;
        updateUI();
    }

    private void OnSaveDataAns(SaveCharDataAns ans)
    {
        _saveDataAns = ans;
    }

    private void showProcessing(bool isCompleted)
    {
        if (!isCompleted)
        {
            _textLiveLogin.Text = _textLiveLogin.Text + ".";
        }
        else
        {
            _textLiveLogin.Text = "[#00FF00]Completed!![#FFFFFF]";
        }
    }

    /// <summary>
    /// On every failure path, the coroutine resets the moving flag, hides the spinner, refreshes
    /// the UI, shows a popup and stops. It only reaches the final move request after each non-empty
    /// slot has saved without an error.
    /// </summary>
    private IEnumerator Process_MoveSaveDataToAccount(string id)
    {
        if (id.Length == 0)
            yield break;

        int count = 0;
        _nowDataMoving = true;
        TorchSpinner.Instance.ShowSpinner(true);
        _textLiveLogin.Text = "Processing..";

        // Walks slots 1 to 4 in order. Empty slots (where GetCharData returns null) are skipped,
        // and each occupied slot is uploaded and confirmed before the next one starts.
        for (uint slotNo = 1; slotNo <= 4; slotNo++)
        {
            JDSaveData_v1.PerCharData charData = JDGameData.GetCharData(slotNo);
            if (charData == null)
                continue;

            _saveDataAns = null;
            bool tooLargeData = false;
            // tooLargeData is an out-style flag filled in by the send call. It is checked only
            // after the send reports success.
            if (ShopClient.Instance.SendSaveDataReq(OnSaveDataAns, ref tooLargeData, false, charData, 0, default(JDSaveData_v1.PerStageInfo.Rank)) == false)
            {
                TorchLogger.LogError(string.Format("[MoveData] failed to save data (send error) - name: {0}", charData.name));
                _nowDataMoving = false;
                TorchSpinner.Instance.ShowSpinner(false);
                updateUI();

                ErrorPopup.ShowRequestFailed();
                yield break;
            }

            if (tooLargeData)
            {
                TorchLogger.LogError(string.Format("[MoveData] failed to save data (large data) - name: {0}", charData.name));
                _nowDataMoving = false;
                TorchSpinner.Instance.ShowSpinner(false);
                updateUI();

                ErrorPopup.ShowCustomError("set_account", "save_data_large");
                yield break;
            }

            count = 0;
            // Polls every 0.1 s. Because of the pre-increment, the timeout fires on the 151st
            // wait, after about 15.1 s without an answer.
            while (_saveDataAns == null)
            {
                yield return new WaitForSeconds(0.1f);
                if (++count > 150)
                {
                    TorchLogger.LogError(string.Format("[MoveData] failed to save data (timeout) - name: {0}", charData.name));
                    _nowDataMoving = false;
                    TorchSpinner.Instance.ShowSpinner(false);
                    updateUI();

                    ErrorPopup.ShowCustomError("set_account", "E_SYSTEM");
                    yield break;
                }
            }

            if (_saveDataAns.errorCode != SaveCharDataAns.Error.NONE)
            {
                TorchLogger.LogError(string.Format("[MoveData] failed to save data - name: {0}, errorCode: {1}", charData.name, _saveDataAns.errorCode));
                _nowDataMoving = false;
                TorchSpinner.Instance.ShowSpinner(false);
                updateUI();

                ErrorPopup.ShowRequestFailed();
                yield break;
            }

            // Each saved slot adds one dot to "Processing..", so three saved slots give
            // "Processing.....".
            showProcessing(false);
            TorchLogger.Log(string.Format("[MoveData] save data OK - name: {0}", charData.name));
        }

        // 클라이언트의 세션키 가져오기
        string sessionKey = RalratiaManager.Instance.GetSessionKey();
        // Cleared before sending, so the polling loop below waits only for this request's answer.
        _ans = null;
        if (ShopClient.Instance.SendMoveDataToAccount(id, sessionKey, OnMoveDataToAccountAns) == false)
        {
            TorchLogger.LogError(string.Format("[MoveData] failed to save data (send movedata failed)"));
            _nowDataMoving = false;
            TorchSpinner.Instance.ShowSpinner(false);
            updateUI();

            ErrorPopup.ShowRequestFailed();
            yield break;
        }

        count = 0;
        while (_ans == null)
        {
            yield return new WaitForSeconds(0.1f);
            // Because of the post-increment, the check compares the value from before the
            // increment. The loop gives up once that value reaches 301, which is after 302 waits,
            // or about 30.2 s.
            if (count++ > 300)
            {
                TorchLogger.LogError("[MoveData] failed to save data (movedata timeout)");
                _nowDataMoving = false;
                TorchSpinner.Instance.ShowSpinner(false);
                updateUI();

                ErrorPopup.ShowRequestFailed();
                yield break;
            }
        }

        

        showProcessing(false);
        TorchSpinner.Instance.ShowSpinner(false);

        // On an error, the spinner is already hidden and the local save file is kept. The user can
        // retry because the flag is reset.
        if (_ans.errorCode != SaveDataMoveRegisterAns.Error.NONE)
        {
            showError(_ans);

            _nowDataMoving = false;
            updateUI();
        }
        else
        {
            ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
            dialog._btnBackground.Text = TorchStringTable.Instance.GetString("set_account");
            dialog._textMessage.Text = TorchStringTable.Instance.GetString("savedata_move_ok");
            dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
            dialog._flag = ModalDialogController.MB_OK;
            // Pressing OK on the success dialog deletes the local save and quits the application.
            dialog._callbackOK = OnGameExit;
            dialog.Show(true);
            // Overwrites the dot progress with the completed text. updateUI is not called on this
            // path, so the text stays.
            showProcessing(true);
            _nowDataMoving = false;
        }
    }

    /// <summary>
    /// 에러 메세지 표시
    /// </summary>
    private void showError(SaveDataMoveRegisterAns ans)
    {
        // The first four codes pass their own enum name as the error key. Wrong password maps to
        // the E_PW key. Missing existing data shows a literal message. The two hack codes show
        // which item or skill was found and on which character. Any other code falls back to
        // E_SYSTEM.
        switch (_ans.errorCode)
        {
            case SaveDataMoveRegisterAns.Error.LENGTH:          ///< 받아온 데이터 길이오류
            case SaveDataMoveRegisterAns.Error.NAME_LENGTH:     ///< 계정 길이 오류
            case SaveDataMoveRegisterAns.Error.DB:              ///< DB 관련 오류
            case SaveDataMoveRegisterAns.Error.WRONG_SESSIONKEY:///< 잘못된 세션키
                ErrorPopup.ShowCustomError("set_account", _ans.errorCode.ToString());
                break;

            case SaveDataMoveRegisterAns.Error.WRONG_PW:        ///< 패스워드 오류
                ErrorPopup.ShowCustomError("set_account", "E_PW");
                break;

            case SaveDataMoveRegisterAns.Error.UNSATISFIED_DATA:///< 기존 데이터 없음 
                ErrorPopup.ShowCustomErrorMessage(TorchStringTable.Instance.GetString("savedata_move") + " - ERROR 9");
                break;

            case SaveDataMoveRegisterAns.Error.HACK_ITEM:       ///< 핵 아이템 발견
                ErrorPopup.ShowHackItemDetected(_ans.hackItemType, _ans.hackCharName);
                break;

            case SaveDataMoveRegisterAns.Error.HACK_SKILL:  ///< 핵 스킬착용 발견
                ErrorPopup.ShowHackSkillDetected(_ans.hackSkillType, _ans.hackCharName);
                break;

            default:                                            ///< 그 밖의 서버 오류
                ErrorPopup.ShowCustomError("set_account", "E_SYSTEM");
                break;
        }
    }

    private void OnMoveDataToAccountAns(SaveDataMoveRegisterAns ans)
    {
        _ans = ans;
    }

    private void OnGameExit(ModalDialogController dialog)
    {
        StartCoroutine("Process_DeleteSaveFile");
    }

    /// <summary>
    /// Deletes and re-checks up to six times, waiting 1 s after each of the first five attempts.
    /// The loop stops early once the file is gone. The application quits whether or not the
    /// deletion succeeded.
    /// </summary>
    private IEnumerator Process_DeleteSaveFile()
    {
        TorchSpinner.Instance.ShowSpinner(true);
        
        int count = 0;
        while (JDGameData.SaveFileExists())
        {
            JDGameData.DeleteSaveFile();

            if (++count > 5)
                break;

            yield return new WaitForSeconds(1.0f);
        }

        TorchSpinner.Instance.ShowSpinner(false);
        Application.Quit();
    }

    private void OnBtnExit()
    {
        // Closing is refused during an upload, so the running coroutine is not destroyed together
        // with the game object.
        if (_nowDataMoving)
            return;
        
        UIRootController.ShowLikeModal(transform, false);
        GameObject.Destroy(gameObject);
    }
}

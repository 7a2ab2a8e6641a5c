/*
 * Runs the end-of-stage sequence once per game. NoticeGameEnd marks the end on the local PC and
 * stops the timer; on a lost time attack or tower run it empties the PC's HP and kills it, then
 * starts Process_GameResult. That coroutine shows a clear effect, or a fail message with a
 * countdown, and hides the UI root's children. It then asks about a time-attack retry, reports the
 * tower failure, or shows the result menu.
 */
using UnityEngine;
using System.Collections;

public class TorchGameResult : MonoBehaviour
{
    /// <summary>
    /// Static, so one lookup serves every instance; Start skips the lookup once the field is set.
    /// </summary>
    protected static UIRootController _uiController = null;

    bool _isGameEnd = false;
    bool _success = true;

    void Start() {
        if (null == UIManager.instance)
            return; 

        if (null == _uiController)
        {
            Camera uiCamera = UIManager.instance.uiCameras[0].camera;
            if (null == uiCamera)
            {
                TorchLogger.LogError("invalid ui camera setting");
                return;
            }
            _uiController = uiCamera.GetComponent<UIRootController>();
        }
    }

    /// <summary>
    /// On failure, two seconds of the delay go to the fail title and the rest is counted down in
    /// notices. With a delay of 5, 3 s remain, so the first notice shows (int)(3 + 0.5) = 3. Each
    /// round subtracts whatever ShowNotice returns.
    /// </summary>
    IEnumerator Process_GameResult(bool isSuccess, float resultShowDelay)
    {
        if (isSuccess)
        {
            _uiController.ShowStageClearEffect();
            yield return new WaitForSeconds(resultShowDelay);
        }
        else
        {
            // 실패할 때 타이틀 메시지를 보여준다.
            TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("fail", true), TorchTitleMessage.BackColor.e_Red, 1.5f, false);
            yield return new WaitForSeconds(2.0f);

            resultShowDelay -= 2.0f;
            if (resultShowDelay < 0.0f)
                resultShowDelay = 0.0f;

            string resultFormat = TorchStringTable.Instance.GetString(isSuccess ? "stage_clear" : "stage_fail", true);
            while (resultShowDelay > 0.0f)
            {
                int remainingTime = System.Math.Max(0, (int)(resultShowDelay + 0.5f));
                string resultMsg = string.Format(resultFormat, remainingTime);
                float waitTime = _uiController.ShowNotice(resultMsg, 1.0f, false);
                yield return new WaitForSeconds(waitTime);
                resultShowDelay -= waitTime;
            }
        }

        int childCount = _uiController.transform.GetChildCount();
        for (int i = 0; i < childCount; i++)
        {
            Transform childTr = _uiController.transform.GetChild(i);
            childTr.gameObject.SetActiveRecursively(false);
        }

        // 실패하고 타임어택인 경우는 바로 GameResult 보여 주지 않고,
        // 다시 도전할 것 인지 물어 본다.
        if (JDConfig.Instance.IsSingleTimeAttack() && !isSuccess) {
            ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2.0f);
            dialog._btnBackground.Text = TorchStringTable.Instance.GetString("fail", true) + "!";
            dialog._textMessage.Text = TorchStringTable.Instance.GetString("do_u_retry_timeattack", true);
            dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes", true);
            dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no", true);
            dialog._callbackCancel = OnTimeAttackRetryNo;
            dialog._callbackOK = OnTimeAttackRetryYes;
            dialog.Show(true);
        } else if (JDConfig.Instance.IsUnlimitTower() && !isSuccess) {
            ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2.0f);
            dialog._btnBackground.Text = TorchStringTable.Instance.GetString("fail", true) + "!";
            dialog._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("tower_fail_a", true), TimeAttackContext.Instance.TowerLevel);
            dialog._flag = ModalDialogController.MB_OK;
            dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
            dialog._callbackOK = OnTowerFailOK;
            dialog.Show(true);
        } else {
            GameResultMenuController menu = _uiController._gameResultMenu.gameObject.GetComponent<GameResultMenuController>();
            menu.SetSuccess(isSuccess);
            _uiController._gameResultMenu.gameObject.SetActiveRecursively(true);            
        }
    }

    void OnTimeAttackRetryNo(ModalDialogController dialog) {
        MenuManager.BackToMainMenu("stage");
    }

    void OnTimeAttackRetryYes(ModalDialogController dialog) {
        MenuManager.RetryGameScene();
    }

    void OnTowerFailOK(ModalDialogController dialog) {
        MenuManager.BackToMainMenu("unlimitedtower");
    }

    /// <summary>
    /// Calls after the first are ignored, so the result sequence starts only once.
    /// </summary>
    public void NoticeGameEnd(bool isSuccess, float resultShowDelay)
    {
        if (_isGameEnd)
            return;

        _isGameEnd = true;
        _success = isSuccess;

        TorchPCLocalController pcController = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
        pcController._gameResult.isGameEnd = true;

        // timeattack 과 타워 모드일 때는 타이머를 삭제한다.
        if (JDConfig.Instance.IsSingleTimeAttack() || JDConfig.Instance.IsUnlimitTower()) {
            TimeAttackContext.Instance.StopTimer();

            // 타임어택 고유 퀘스트 완료 처리
            if (isSuccess && JDConfig.Instance.IsSingleTimeAttack())
                TorchItemQuestHelper.UpdateItemQuest(TorchItemQuestHelper._singleTimeAttackExecuter);
            else if (!isSuccess)
            {
                // HP drops by the maximum plus 0.1, truncated to an int: a maximum of 100 gives
                // -100. Kill runs after that.
                pcController.ChangeHp(null, -(int)(pcController._MaxHP + 0.1f), false, 0);
                pcController.Kill(null, pcController.transform.position);
            }
        }

        // 무한의 탑: 이번 판에 오른 층을 탑 서버의 순위표에 남긴다
        if (JDConfig.Instance.IsUnlimitTower())
            obritia.Game.Network.Instance.SendTowerResultReq(isSuccess);

        // The coroutine uses _uiController, so Start must have cached it before the game ends.
        StartCoroutine(Process_GameResult(isSuccess, resultShowDelay));
    }
}

using System.Text;
using UnityEngine;

public class RalratiaLiveDialog : MonoBehaviour
{
    public SpriteText _textTitle;
    public SpriteText _textLiveLogin;
    public SpriteText _textDesc;
    public UIButton _btnLiveInfo;
    public UIButton _btnLogin;

    private string _testId = string.Empty;

    private void OnEnable()
    {
        updateUI();
    }

    public void Show()
    {
        updateUI();
    }


    private void updateUI()
    {
        _textDesc.Text = TorchStringTable.Instance.GetString("login_live_desc");
        _textTitle.Text = TorchStringTable.Instance.GetString("set_account");

        _btnLogin.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        _btnLogin.Text = TorchStringTable.Instance.GetString("change_account");

        if (RalratiaManager.Instance.IsLiveLogined())
        {
            _btnLiveInfo.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            _btnLiveInfo.Text = TorchStringTable.Instance.GetString("show_live_info");

            _textLiveLogin.Text = string.Format(TorchStringTable.Instance.GetString("cur_account"), RalratiaManager.Instance.GetLoginId());
        }
        else
        {
            _btnLiveInfo.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            _btnLiveInfo.Text = "[#999999]"+TorchStringTable.Instance.GetString("show_live_info")+"[#FFFFFF]";

            _textLiveLogin.Text = TorchStringTable.Instance.GetString("need_login_live");
        }
    }

    private void OnBtnChangeAccount()
    {
        RalratiaManager.Instance.RequestLiveLogin(OnRalratiaLoginAns);
    }

    private void OnBtnLiveInfo()
    {
        RalratiaManager.Instance.ShowLivePage();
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

    private void OnBtnExit()
    {
        UIRootController.ShowLikeModal(transform, false);
        GameObject.Destroy(gameObject);
    }

#if UNITY_ANDROID && !UNITY_EDITOR
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            updateUI();
        }
    }
#endif
}

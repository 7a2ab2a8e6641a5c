/*
 * Drives the client login sequence and keeps the account identity it produces. StartLogin takes
 * the account path, where a Ralratia login result feeds OnClientLoginOK, or the device-based path,
 * which loads local game data and finishes at once. OnClientLoginOK starts connecting to the login
 * server and runs the Process_Login coroutine. That coroutine polls flags set by the server and
 * shop callbacks, then waits for OnRecvLoginData to stop it. Client, server and coroutine failures
 * are reported through the callback given to StartLogin; success ends in OnLoginComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using obritia.Game;
using obritia.Login;
using PridaRix;

public class AccountManager : MonoBehaviour
{
    // singletone
    private static AccountManager _instance = null;
    /// <summary>
    /// Finds the instance in the scene, or creates a GameObject named AccountManager and adds the
    /// component. AddComponent runs Awake at once, and Awake already assigns _instance, so the
    /// second lookup only confirms it.
    /// </summary>
    public static AccountManager Instance {
        get {
            if (null == _instance) {
                _instance = FindObjectOfType(typeof(AccountManager)) as AccountManager;
                if (null == _instance) {
                    GameObject tempobject = new GameObject();
                    tempobject.AddComponent(typeof(AccountManager));
                    tempobject.name = "AccountManager";
                    _instance = FindObjectOfType(typeof(AccountManager)) as AccountManager;
                }
            }
            return _instance;
        }
    }
    // data
    private string _id = string.Empty;
    private string _userName = string.Empty;
    private string _authCode = string.Empty;
    private string _accessToken = string.Empty;
    public string Id { get { return _id; } }
    public string UserName { get { return _userName; } }
    public string AuthCode { get { return _authCode; } }
    public string AccessToken { get { return _accessToken; } }
    private uint _usn = 0; // shared
    public uint USN { get { return _usn; } set { _usn = value; } }
    // logged in state for current clients
    private bool _logined = false;

    // login to server completed state
    private bool _loginCompleted = false;

    // login fail callback
    public delegate void LoginFailCallback(LoginAns.Error errorCode, int errorCode360, string errorMsg);
    /// <summary>
    /// Set when the server answers ForceLogin. While it is set, StartLogin skips the
    /// already-logged-in shortcut and requests a fresh Ralratia login; a finished Ralratia login
    /// clears it.
    /// </summary>
    private bool _forceLogin = false;
    private LoginFailCallback _onLoginFailed = null;
    private Transform _title = null;
    private GameObject _loginObj = null;
    /// <summary>
    /// Holds every LoadCharDataAns of one load. It is cleared when Process_Login starts and handed
    /// to SaveDataMgmtDialog once the last part arrives.
    /// </summary>
    private List<LoadCharDataAns> _listLoadCharDatas = new List<LoadCharDataAns>();

    public bool IsLogined()
    {
        return _logined;
    }

    public bool IsLoginCompleted()
    {
        return _loginCompleted;
    }

    bool _checkAntiAddiction = true;
    public bool CheckAntiAddiction
    {
        get { return _checkAntiAddiction; }
        set { _checkAntiAddiction = value; }
    }

    /// <summary>
    /// Claims the instance and keeps the object across scene loads, so the login state and any
    /// running coroutine survive them.
    /// </summary>
    void Awake() {
        _instance = this;
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(this);
    }

    public void StartLogin(Transform title, LoginFailCallback onLoginFailed)
    {
        _title = title;

        _logined = false;
        _onLoginFailed = onLoginFailed;
        TorchLogger.Log("[StartLogin] start");
        // If a live login already exists and no forced re-login is pending, its id and session key
        // are used directly, with the session key as the auth code.
        if (JDGameData.IsAccountBased()) {
            if (RalratiaManager.Instance.IsLiveLogined () && !_forceLogin) {
                TorchLogger.Log(string.Format("[StartLogin] live already logined... {0}",
                                RalratiaManager.Instance.GetLoginId()));
                OnClientLoginOK(RalratiaManager.Instance.GetLoginId(), RalratiaManager.Instance.GetSessionKey());
            } else {
                TorchLogger.Log("[StartLogin] request live login");
                RalratiaManager.Instance.RequestLiveLogin(OnRalratiaLoginAns);
            }
        } else {
            TorchLogger.Log("[StartLogin] device vased login...");
            StartDeviceBasedLogin();
        }
    }

    /// <summary>
    /// Only three result codes are handled, and any other is ignored. A user cancel only hides the
    /// spinner and does not call the fail callback.
    /// </summary>
    void OnRalratiaLoginAns(RalratiaManager.LoginCode code)
    {
        switch (code) {
            case RalratiaManager.LoginCode.LIVE_PHONEBOOK_PROCESS_END: 
                _forceLogin = false;
                OnClientLoginOK(RalratiaManager.Instance.GetLoginId(), RalratiaManager.Instance.GetSessionKey()); 
                break;
            case RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_CANCEL:
                TorchLogger.LogError("[ERROR] Ralratia login canceled by user");
                TorchSpinner.Instance.ShowSpinner(false);
                break;
            case RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_FAIL :
                TorchLogger.LogError("[ERROR] Ralratia login failed - " + code.ToString());
                OnClientLoginFail((int)code, string.Empty); 
                break;
        }
    }

    /// <summary>
    /// Finishes login with no server round-trip and returns at once in account-based builds. An
    /// out-of-memory load stops before login completes. If the token load also fails, game data is
    /// reset, and then the error, id and token are recorded.
    /// </summary>
    public void StartDeviceBasedLogin() {
        _logined = false;
        if (JDGameData.IsAccountBased()) {
            return;
        }
        string id = string.Empty;
        string accessToken = string.Empty;
        JDGameData.GameDataError error = JDGameData.LoadGameData(ref id);
        if (error != JDGameData.GameDataError.e_None) {
            if (error == JDGameData.GameDataError.e_OutOfMemory)
                return;
            // 로컬저장소에 토큰이 없으면 초기화
            if (JDGameData.LoadGameData(ref accessToken) != JDGameData.GameDataError.e_None) {
                JDGameData.ResetGameData();
            }
        }
        JDGameData.SetGameDataError(error, id, accessToken);
        ShopClient.Instance.Init();
        OnLoginComplete();
    }

    /// <summary>
    /// With no server info, Settings_Server is set to 1 and the info is read again. The connect
    /// call does not wait; Process_Login polls the socket for the result.
    /// </summary>
    public void OnClientLoginOK(string id, string authCode) {
        Network.ServerInfo si = Network.Instance.GetServerInfo();
        if (si == null)
        {
            JDGameData.Settings_Server = 1;
            si = Network.Instance.GetServerInfo();
        }
        TorchLogger.Log(string.Format("[Login] login OK - {0}", id));
        Network.Instance.AsyncConnectLoginServer(si._serverIp, 9997);
        _id = id;
        _authCode = authCode;

        // The coroutine is started by name so the string-based StopCoroutine calls in the fail
        // handlers and in OnRecvLoginData can stop it.
        StartCoroutine("Process_Login");
    }

    /// <summary>
    /// The Ralratia code goes out as the second callback argument, with RalratiaError as the login
    /// error.
    /// </summary>
    public void OnClientLoginFail(int errorCode, string errorMsg) {
        StopCoroutine("Process_Login");
        TorchSpinner.Instance.ShowSpinner(false);
        TorchLogger.LogError("[Login] 360 login error - " + errorCode.ToString());
        if (null != _onLoginFailed)
            _onLoginFailed(LoginAns.Error.RalratiaError, errorCode, errorMsg);
    }

    /// <summary>
    /// Setting _logined releases the ack wait in Process_Login. The login-server connection is then
    /// closed, and the coroutine moves on to ShopClient.
    /// </summary>
    public void OnServerLoginOK(string id, string accessToken, string userName) {
        UIManager.instance.EnableTopMostControl(true);

        _id = id;
        _accessToken = accessToken;
        _userName = userName;
        JDConfig.Instance._id = id;
        _logined = true;
        Network.Instance.GracefulClose();
    }

    public void OnServerLoginFail(LoginAns.Error errorCode) {
        StopCoroutine("Process_Login");
        TorchSpinner.Instance.ShowSpinner(false);
        Network.Instance.GracefulClose();
        if (null != _onLoginFailed)
            _onLoginFailed(errorCode, 0, string.Empty);

        // 서버 로그인 도중 강제로 로그인하기 선택한 경우에는 그 다음 로그인 시도는
        // 로그인 화면을 다시 띄운다.
        if (errorCode == LoginAns.Error.ForceLogin)                     // 중복 로그인
            _forceLogin = true;
    }

    public void OnLogout() {
        Application.Quit();
	}

    /// <summary>
    /// Every wait ticks at 0.1 s: about 20 s for the socket, about 20 s for the login ack, about 30
    /// s for ShopClient login, then a fixed 301 ticks for character data. Unless this coroutine is
    /// stopped from outside, it ends by reporting UnknownError.
    /// </summary>
    IEnumerator Process_Login()
    {
        _listLoadCharDatas.Clear();
        TorchSpinner.Instance.ShowSpinner(true);

        int count = 200;
        for (int i = 0; i < count; i++)
        {
            if (Network.Instance.GetSocket().IsConnected())
                break;
            yield return new WaitForSeconds(0.1f);
        }

        if (!Network.Instance.GetSocket().IsConnected())
        {
            if (null != _onLoginFailed)
                _onLoginFailed(LoginAns.Error.ConnectFail, 0, string.Empty);
            yield break;
        }

        TorchLogger.Log(string.Format("[Login] id = {0}, uuid = {1}", _id, RalratiaManager.Instance.GetUUID()));
        if (!Network.Instance.SendLoginToLoginServer(_id, _authCode, RalratiaManager.Instance.GetUUID()))
        {
            TorchLogger.Log("SendLoginToLoginServer failed");
            if (null != _onLoginFailed)
                _onLoginFailed(LoginAns.Error.ClsLoginSendFailed, 0, string.Empty);
            yield break;
        }

        // The count is checked after each wait, so the timeout fires on the 201st tick, about 20.1
        // s in.
        for (count = 0; false == _logined; count++)
        {
            yield return new WaitForSeconds(0.1f);
            if (count >= 200) {
                if (null != _onLoginFailed)
                    _onLoginFailed(LoginAns.Error.AckReceiveTimeout, 0, string.Empty);
                yield break;
            }
        }

        ShopClient.Instance.Init();
        for (count = 0; false == ShopClient.Instance.IsLogined(); count++)
        {
            yield return new WaitForSeconds(0.1f);
            if (count >= 300) {
                if (null != _onLoginFailed) {
                    ShopClient.Instance.Uninit();
                    _onLoginFailed(LoginAns.Error.ConnectFail, 0, string.Empty);
                }
                yield break;
            }
        }

        ShopClient.Instance.SendLoadDataReq(OnRecvLoginData);
        // This loop has no exit of its own. The StopCoroutine in OnRecvLoginData ends it when the
        // last part arrives; otherwise it runs out after about 30 s.
        for (count = 0; count <= 300; count++) {
            yield return new WaitForSeconds(0.1f);
        }

        if (null != _onLoginFailed)
        {
            ShopClient.Instance.Uninit();
            _onLoginFailed(LoginAns.Error.UnknownError, 0, string.Empty);
        }
    }

    void showMessage(string key) {
        ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
        dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice", true);
        dialog._textMessage.Text = TorchStringTable.Instance.GetString(key, true);
        dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
        dialog._flag = ModalDialogController.MB_OK;
        dialog.Show(true);
    }

    /// <summary>
    /// Every part is stored, but only an answer whose curCharIndex has reached totalCharCount
    /// finishes login. With totalCharCount 3, parts carrying index 1 and 2 just return. The final
    /// part's error code decides the outcome.
    /// </summary>
    public void OnRecvLoginData(LoadCharDataAns ans)
    {
        _listLoadCharDatas.Add(ans);

        if (ans.curCharIndex < ans.totalCharCount)
            return;

        StopCoroutine("Process_Login");
        TorchSpinner.Instance.ShowSpinner(false);

        // SaveDataNotExists is not a failure here. It leads to resetting game data instead of
        // loading the collected list.
        if (ans.errorCode != LoadCharDataAns.Error.None &&
            ans.errorCode != LoadCharDataAns.Error.SaveDataNotExists) {
            switch (ans.errorCode)
            {
                case LoadCharDataAns.Error.DecodeFail:
                    showMessage("save_data_corrupted");
                    break;
                case LoadCharDataAns.Error.SaveDataVersionMismatched:
                    showMessage("save_data_version");
                    break;
                case LoadCharDataAns.Error.SaveDataTimeStampNotToday:
                    showMessage("save_data_notoday");
                    break;
                case LoadCharDataAns.Error.LoadCharDataAdd:
                case LoadCharDataAns.Error.LoadCharData:
                default:
                    showMessage("request_failed");
                    break;
            }
            ShopClient.Instance.Uninit();
            return;
        }

        if (ans.errorCode == LoadCharDataAns.Error.SaveDataNotExists) {
            JDGameData.ResetGameData();        // 서버에 저장된 데이터가 없으면 초기값으로 새로 만든다.
        } else {
            SaveDataMgmtDialog.SaveLoadedDataList(_listLoadCharDatas);
        }

        OnLoginComplete();
    }

    /// <summary>
    /// Device-based login also reaches this method directly. The title given to StartLogin is
    /// destroyed here, and IsLoginCompleted starts returning true.
    /// </summary>
    void OnLoginComplete() {
        MenuManager.Instance.Create();
        MenuManager.Instance.Show();

        if (null != _title)
            Destroy(_title.gameObject);

        _loginCompleted = true;

        if (null != RalratiaManager.Instance)
            RalratiaManager.Instance.ShowFullBanner_2(true);
    }
}

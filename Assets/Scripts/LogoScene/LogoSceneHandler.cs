/*
 * Runs the startup logo sequence. Process_ShowLogo shows the publisher logo, then a second logo,
 * then the game logo, while the start scene loads additively behind a progress bar. If a local
 * save exists, it goes straight to ReadyToStart. Otherwise it runs Process_CheckDeviceLogin, which
 * asks the login server whether this device has server save data and also ends in ReadyToStart.
 * ReadyToStart makes a tap on the game logo call OnStartGame, which begins login. Update places
 * the logos in front of the UI camera once UIManager appears, and UpdateInput handles the back
 * key. The logo objects outlive scene loads and are destroyed explicitly in OnDestroy.
 */
using System.Collections;
using UnityEngine;
using PridaRix;
using obritia.Login;
using Network = obritia.Game.Network;

public class LogoSceneHandler : MonoBehaviour
{
    public UIButton _publisherLogo;
    public UIButton _booleanLogo;
    public UIButton _gameLogo;
    public UIButton _langBI;
    public UIButton _btnPrivacyPolicy;
    public UIButton _imgLoading;
    public UIButton _imgLoadingBg;
    public UIButton _btnLogin;
    public SpriteText _textVersion;
    public GameObject _uiManager;
    public Transform _uiCamera;
    public SpriteText _textTouchScreen;
    public Material _matBI_English;
    public Material _matBI_Korean;
    public Material _matBI_Japanese;
    public Material _matBI_Chinese_Simplified;
    public Material _matBI_Chinese_Traditional;
    /// <summary>
    /// Handle of the additive start-scene load. Process_ShowLogo waits on it, and Update reads its
    /// progress to fill the loading bar.
    /// </summary>
    AsyncOperation _op;
    /// <summary>
    /// Set only when ReadyToStart opens the full banner, so the back key closes the banner only if
    /// this handler opened it.
    /// </summary>
    bool _fullBanner1Show = false;
    /// <summary>
    /// Filled by the network callback. Null means no answer yet; Process_CheckDeviceLogin polls it,
    /// and a retry resets it.
    /// </summary>
    private CheckDeviceLoginAns _checkAns = null;

    /// <summary>
    /// Prefab cached after the first successful Resources.Load; the instance below is reused by
    /// later presses and destroyed in OnDestroy.
    /// </summary>
    private GameObject _liveDialogPrefab;
    private GameObject _liveDialogObj;


    #region Unity_callback
    /// <summary>
    /// The logos are kept across scene loads and hidden until Process_ShowLogo reveals them in
    /// turn. Widths are scaled by how far the camera aspect differs from the UI default; for
    /// example, an aspect twice the default doubles each width.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(_gameLogo.gameObject);
        DontDestroyOnLoad(_publisherLogo.gameObject);
        DontDestroyOnLoad(_booleanLogo.gameObject);
        DontDestroyOnLoad(_langBI.gameObject);
        DontDestroyOnLoad(_btnLogin.gameObject);

        float ratio = Camera.mainCamera.aspect / UIManager._defaultAspectRatio;
        _publisherLogo.width *= ratio;
        _booleanLogo.width *= ratio;
        _langBI.width *= ratio;

        _publisherLogo.gameObject.SetActiveRecursively(false);
        _booleanLogo.gameObject.SetActiveRecursively(false);
        _gameLogo.gameObject.SetActiveRecursively(false);
        _langBI.gameObject.SetActiveRecursively(false);
        _btnLogin.gameObject.SetActiveRecursively(false);
    }

    void Start()
    {
        // Detached to the scene root. Update later parents them under the UI camera only long
        // enough to place them, then detaches them again.
        _publisherLogo.transform.parent = null;
        _booleanLogo.transform.parent = null;
        _gameLogo.transform.parent = null;

        // Process_ShowLogo spins until this initialisation reports done.
        RalratiaManager.Instance.Init();

        StartCoroutine("Process_ShowLogo");
    }

    /// <summary>
    /// Picks the title material for the current string-table language; any language other than the
    /// four listed falls back to English.
    /// </summary>
    private void changeTitleImgByLangId()
    {
        JDGameData.GetInstallId();

        TorchStringTable.LangID langId = TorchStringTable.GetLangId();
        if (langId == TorchStringTable.LangID.e_Korean)
        {
            _langBI.SetMaterial(_matBI_Korean);
        }
        else if (langId == TorchStringTable.LangID.e_Japanese)
        {
            _langBI.SetMaterial(_matBI_Japanese);
        }
        else if (langId == TorchStringTable.LangID.e_Chinese_Simplified)
        {
            _langBI.SetMaterial(_matBI_Chinese_Simplified);
        }
        else if (langId == TorchStringTable.LangID.e_Chinese_Traditional)
        {
            _langBI.SetMaterial(_matBI_Chinese_Traditional);
        }
        else
        {
            _langBI.SetMaterial(_matBI_English);
        }
    }

    /// <summary>
    /// The privacy button is visible when the device language code starts with "en" or the string
    /// table language is English; otherwise it stays hidden.
    /// </summary>
    void showPrivacyButton()
    {
        TorchStringTable.LangID langId = TorchStringTable.GetLangId();
        if (RalratiaManager.Instance.GetDeviceLanguage().Substring(0, 2) == "en" || langId == TorchStringTable.LangID.e_English)
        {
            _btnPrivacyPolicy.gameObject.SetActiveRecursively(true);
        }
        else
        {
            _btnPrivacyPolicy.gameObject.SetActiveRecursively(false);
        }
    }

    // NW_CALLBACK
    void OnCheckDeviceLoginAns(CheckDeviceLoginAns ans)
    {
        _checkAns = ans;
    }

    /// <summary>
    /// Timeline: the publisher logo shows for 0.8s, then the second logo for 1.5s, then the game
    /// logo with an empty loading bar until the start scene, string table and MenuManager are all
    /// available.
    /// </summary>
    IEnumerator Process_ShowLogo()
    {
        while (false == RalratiaManager.Instance.IsInited())
        {
            yield return null;
        }

        _publisherLogo.gameObject.SetActiveRecursively(true);
        _btnLogin.transform.parent = null;

        Destroy(_uiManager);
        _uiManager = null;
        yield return new WaitForSeconds(0.8f);

        _publisherLogo.gameObject.SetActiveRecursively(false);
        _booleanLogo.gameObject.SetActiveRecursively(true);
        TorchLogger.Log("[DEBUG] here wait 2.5 seconds.");
        yield return new WaitForSeconds(1.5f);

        // langBI is displayed by languageId
        changeTitleImgByLangId();

        _booleanLogo.gameObject.SetActiveRecursively(false);
        _gameLogo.gameObject.SetActiveRecursively(true);
        _btnLogin.gameObject.SetActiveRecursively(false);
        _btnPrivacyPolicy.gameObject.SetActiveRecursively(false);
        // Starts the bar empty; Update then grows it with _op.progress.
        _imgLoading.TruncateRight(0.0f);
        _imgLoadingBg.gameObject.active = true;

        _textVersion.Text = "v 1.2.6";

        showPrivacyButton();

        // Loaded additively so the logo objects of this scene stay on screen while the start scene
        // arrives.
        _op = Application.LoadLevelAdditiveAsync("JawDropper_Start");

        // wait stringtable load
        while (null == TorchStringTable.Instance)
        {
            yield return null;
        }

        _textTouchScreen.gameObject.active = true;
        _textTouchScreen.Text = string.Empty;
        while (!_op.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // wait menumanager load
        while (null == MenuManager.Instance)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // With a local save the server check is skipped; without one, the server decides between
        // device login and account-based login.
        if (false == JDGameData.SaveFileExists())
        {
            StartCoroutine("Process_CheckDeviceLogin");
        }
        else
        {
            ReadyToStart();
        }
    }

    /// <summary>
    /// Connects, sends the check, then waits. Each wait allows 100 polls of 0.1s, so the loop
    /// breaks on the 101st poll, after about 10.1s. Failures open a retry/exit dialog with code -1
    /// (no connection), -2 (no answer) or -3 (server error).
    /// </summary>
    IEnumerator Process_CheckDeviceLogin()
    {
        TorchSpinner.Instance.ShowSpinner(true);

        Network.ServerInfo svr = Network.Instance.GetServerInfo();
        // With no server info selected, the server setting is changed and the info is fetched
        // again before connecting.
        if (null == svr)
        {
            JDGameData.Settings_Server = 1;
            svr = Network.Instance.GetServerInfo();
        }

        TorchLogger.Log("connecting to check whether savadata exist...");
        Network.Instance.AsyncConnectLoginServer(svr._serverIp, 9997);

        int count = 0;

        while (false == Network.Instance.GetSocket().IsConnected())
        {
            yield return new WaitForSeconds(0.1f);
            if (++count > 100)
            {
                break;
            }
        }

        if (!Network.Instance.GetSocket().IsConnected())
        {
            TorchLogger.LogError("Failed connecting to check whether savadata exist...");
            ShowCheckDeviceLoginFail(-1);
            yield break;
        }

        Network.Instance.SendCheckDeviceLoginReq(OnCheckDeviceLoginAns);

        // Reset so the answer wait gets its own full budget of about 10 seconds.
        count = 0;

        // Relies on _checkAns being null on entry; OnRetryCheckDeviceLogin clears it before
        // restarting this coroutine.
        while (_checkAns == null)
        {
            yield return new WaitForSeconds(0.1f);
            if (++count > 100)
            {
                TorchLogger.LogError("Failed to recv CheckDeviceLoginAns");
                ShowCheckDeviceLoginFail(-2);
                yield break;
            }
        }

        // NOERROR continues to device login. UNKNOWN_DEVICE reveals the login button and sets
        // account-based mode, which OnBtnLogin requires. Any other code ends here;
        // ShowCheckDeviceLoginFail hides the spinner.
        switch (_checkAns.errorCode)
        {
            case CheckDeviceLoginAns.Error.NOERROR:
                {
                    TorchLogger.Log("[Login] savedata exist in server -> device login");
                }
                break;
            case CheckDeviceLoginAns.Error.UNKNOWN_DEVICE:
                {
                    TorchLogger.Log("[Login] savedata not exist in server -> id-based login");

                    // do not use device-id login : go to id-based login
                    _btnLogin.gameObject.SetActiveRecursively(true);
                    JDGameData.SetAccountBased(true);
                }
                break;
            default:
                {
                    TorchLogger.LogError("CheckDeviceLoginAns error by server....");
                    ShowCheckDeviceLoginFail(-3);
                    yield break;
                }
           
        }

        TorchSpinner.Instance.ShowSpinner(false);
        ReadyToStart();
    }

    /// <summary>
    /// OK retries the server check and Cancel quits. The code is appended in brackets, so a missing
    /// answer reads as the connect-fail text followed by " [-2]".
    /// </summary>
    void ShowCheckDeviceLoginFail(int errorCode)
    {
        TorchSpinner.Instance.ShowSpinner(false);

        ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
        dialog._btnBackground.Text = TorchStringTable.Instance.GetString("error", true);
        dialog._btnOK.Text = TorchStringTable.Instance.GetString("retry", true);
        dialog._btnCancel.Text = TorchStringTable.Instance.GetString("exit", true);
        dialog._textMessage.Text = TorchStringTable.Instance.GetString("connect_fail", true) + string.Format(" [{0}]", errorCode);
        dialog._callbackOK = OnRetryCheckDeviceLogin;
        dialog._callbackCancel = OnExitGame;
        dialog.Show(true);
    }

    void OnRetryCheckDeviceLogin(ModalDialogController dialog)
    {
        // Cleared so the restarted wait loop does not accept the previous answer.
        _checkAns = null;
        StartCoroutine("Process_CheckDeviceLogin");
    }

    /// <summary>
    /// Disables top-most control until OnStartGame re-enables it. It opens the full banner, with
    /// the partial banner queued after it, and starts the blinking prompt. Setting methodToInvoke
    /// makes a tap on the game logo call OnStartGame. UpdateInput also reads those two fields to
    /// tell that this state has been reached.
    /// </summary>
    void ReadyToStart()
    {
        UIManager.instance.EnableTopMostControl(false);

        RalratiaManager.Instance.ShowFullBanner_1(true);
        _fullBanner1Show = true;
        StartCoroutine("Process_ShowPartialBanner");

        _textTouchScreen.GetComponentInChildren<SpriteText>().SetFont(TorchStringTable.Instance.GetDefaultFont(), TorchStringTable.Instance.GetDefaultFontMaterial());
        _textTouchScreen.Text = TorchStringTable.Instance.GetString("touch_screen", true);
        _gameLogo.methodToInvoke = "OnStartGame";
        _gameLogo.scriptWithMethodToInvoke = this;
        _imgLoading.gameObject.SetActiveRecursively(false);

        StartCoroutine("Process_FlickingTouchScreen");
    }

    /// <summary>
    /// Blinks forever at 0.5s off and 0.5s on. It ends only through StopCoroutine in OnStartGame,
    /// and OnFailToLogin restarts it.
    /// </summary>
    IEnumerator Process_FlickingTouchScreen()
    {
        while (true)
        {
            _textTouchScreen.gameObject.active = false;
            yield return new WaitForSeconds(0.5f);
            _textTouchScreen.gameObject.active = true;
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// The partial banner appears no sooner than 2s after ReadyToStart and only once the full
    /// banner has closed.
    /// </summary>
    IEnumerator Process_ShowPartialBanner()
    {
        yield return new WaitForSeconds(2.0f);

        while (RalratiaManager.Instance.IsShowFullBanner_1())
        {
            yield return null;
        }

        RalratiaManager.Instance.ShowPartialBanner(true);
    }

    /// <summary>
    /// The coroutines are stopped by name, which works because they were started by name. All
    /// banners and the live button are hidden, and login starts only if it has not already
    /// completed.
    /// </summary>
    void OnStartGame()
    {
        _textTouchScreen.gameObject.active = false;
        StopCoroutine("Process_FlickingTouchScreen");
        StopCoroutine("Process_ShowPartialBanner");

        UIManager.instance.EnableTopMostControl(true);
        RalratiaManager.Instance.ShowLiveButton(false);
        RalratiaManager.Instance.ShowPartialBanner(false);
        RalratiaManager.Instance.ShowFullBanner_1(false);

        if (!AccountManager.Instance.IsLoginCompleted())
        {
            AccountManager.Instance.StartLogin(transform, OnFailToLogin);
        }
        
    }

    /// <summary>
    /// Restarts the prompt so the player can tap again. A nonzero 360 code takes priority; 5
    /// becomes "360-5". A connection failure uses its own popup. Otherwise, only codes above 100
    /// are shown, so codes up to 100 produce no dialog. The server message is appended only when it
    /// is longer than one character.
    /// </summary>
    void OnFailToLogin(LoginAns.Error errorCode, int errorCode360, string errorMsg)
    {
        TorchSpinner.Instance.ShowSpinner(false);

        StartCoroutine("Process_FlickingTouchScreen");

        string errTxt = string.Empty;
        if (0 != errorCode360)
        {   // for 360 server error change.
            errTxt = "360-" + errorCode360.ToString();
        }
        else
        {
            if (errorCode == LoginAns.Error.CONNECTION_FAILED)
            {
                ErrorPopup.ShowConnectionFailed();
                return;
            }
            else if ((uint)errorCode > 100)
            {
                errTxt = ((uint)errorCode).ToString();
            }
        }

        if (0 < errTxt.Length)
        {
            ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
            dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice", true);
            dialog._flag = ModalDialogController.MB_OK;
            dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
            dialog._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("login_fail_a", true), errTxt);
            if (errorMsg.Length > 1)
            {
                dialog._textMessage.Text += string.Format("\n(msg: {0})", errorMsg);
            }
            dialog.Show(true);   
        }
    }

    #endregion

    /// <summary>
    /// These logos were kept across loads and detached from this object, so they would not go away
    /// with it; they are destroyed here explicitly.
    /// </summary>
    void OnDestroy()
    {
        Destroy(_gameLogo.gameObject);
        Destroy(_publisherLogo.gameObject);
        Destroy(_booleanLogo.gameObject);
        Destroy(_langBI.gameObject);
        Destroy(_btnLogin.gameObject);

        if (null != _liveDialogObj)
        {
            Destroy(_liveDialogObj);
        }
    }

    /// <summary>
    /// A null _uiCamera acts as a one-time flag. The block runs on the first frame UIManager
    /// exists.
    /// </summary>
    void Update()
    {
        UpdateInput();
        
        // waiting loaded:null -> ok
        if (null == _uiCamera && null != UIManager.instance)
        {
            Camera guiCamera = UIManager.instance.uiCameras[0].camera;
            _uiCamera = guiCamera.transform;
            // Each logo is parented to the camera for a moment so it lands 4 units in front of it
            // with the same facing, then detached so it keeps that world pose.
            _publisherLogo.transform.parent = _uiCamera;
            _publisherLogo.transform.localRotation = Quaternion.identity;
            _publisherLogo.transform.localPosition = Vector3.forward * 4;
            _publisherLogo.RenderCamera = guiCamera;
            _publisherLogo.transform.parent = null;

            _booleanLogo.transform.parent = _uiCamera;
            _booleanLogo.transform.localRotation = Quaternion.identity;
            _booleanLogo.transform.localPosition = Vector3.forward * 4;
            _booleanLogo.RenderCamera = guiCamera;
            _booleanLogo.transform.parent = null;

            _gameLogo.transform.parent = _uiCamera;
            _gameLogo.transform.localRotation = Quaternion.identity;
            _gameLogo.transform.localPosition = Vector3.forward * 4;
            _gameLogo.RenderCamera = guiCamera;

            _btnPrivacyPolicy.RenderCamera = guiCamera;

            _btnLogin.RenderCamera = guiCamera;

            // The login button only gets its rotation matched; its position stays as it was.
            _btnLogin.transform.parent = _uiCamera;
            _btnLogin.transform.localRotation = Quaternion.identity;

            _imgLoading.RenderCamera = guiCamera;
            _imgLoadingBg.RenderCamera = guiCamera;

            _textVersion.RenderCamera = guiCamera;

            _gameLogo.transform.parent = null;
            _btnLogin.transform.parent = null;
        }

        // AsyncOperation.progress runs from 0 to 1, so the bar grows with the load; it stops
        // updating once ReadyToStart hides it.
        if (_op != null && _imgLoading.gameObject.active)
        {
            _imgLoading.TruncateRight(_op.progress);
        }
    }

    /// <summary>
    /// On Escape, the first press closes the full banner if this handler opened it. After that, the
    /// exit confirmation appears only once ReadyToStart has wired the logo tap.
    /// </summary>
    void UpdateInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TorchLogger.Log("[LogoScene] recv back button");

            if (RalratiaManager.Instance.IsShowFullBanner_1() && _fullBanner1Show)
            {
                RalratiaManager.Instance.ShowFullBanner_1(false);
                _fullBanner1Show = false;
                TorchLogger.Log("[LogoScene] full banner 1 is closed.");
                return;
            }

            if (null != _gameLogo.scriptWithMethodToInvoke && _gameLogo.methodToInvoke.Length > 0)
            {   // 메인 메뉴 버튼 정상 등장 시에만
                MenuManager.Instance.ShowExitConfirmDialog();
            }
        }
    }

    void OnExitGame(ModalDialogController dialog)
    {
        AudioManager.Instance.Pause();
        Application.Quit();
    }

    void OnBtnPrivacy() 
    {
        Application.OpenURL("http://policy.example/news.php?m=policy");
    }

    /// <summary>
    /// Works only in account-based mode. The dialog prefab is loaded lazily, a press is ignored
    /// while the dialog is already active, and the one instance is reused. It is placed 1.5 units
    /// in front of the UI camera, nearer than the logos at 4.
    /// </summary>
    void OnBtnLogin()
    {
        if (JDGameData.IsAccountBased() == false)
        {
            return;
        }

        if (null == _liveDialogPrefab)
        {
            _liveDialogPrefab = Resources.Load("Dialog_RalratiaLive") as GameObject;
            if (null == _liveDialogPrefab)
            {
                return;
            }
            
        }

        if (_liveDialogObj != null && _liveDialogObj.active)
        {
            return;
        }

        if (null == _liveDialogObj)
        {
            _liveDialogObj = Instantiate(_liveDialogPrefab) as GameObject;
            if (null == _liveDialogObj)
            {
                return;
            }
        }

        _liveDialogObj.GetComponent<RalratiaLiveDialog>().Show();
        _liveDialogObj.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
        _liveDialogObj.transform.localRotation = Quaternion.identity;
        _liveDialogObj.transform.localPosition = Vector3.forward * 1.5f;
        UIRootController.ShowLikeModal(_liveDialogObj.transform, true);
    }
}

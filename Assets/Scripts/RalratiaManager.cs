using UnityEngine;
using Ralratia;

// the game's side of the Ralratia platform: the account (live) login and the live page, the banners,
// and what the platform tells of the device
public class RalratiaManager : MonoBehaviour
{
	// the platform's banners and button
	private const string FULL_BANNER_1 = "full banner 1";		// 타이틀의 전면 배너
	private const string FULL_BANNER_2 = "full banner 2";		// 로그인 뒤의 전면 배너
	private const string PARTIAL_BANNER = "partial banner";	// 타이틀 아래의 띠 배너
	private const string LIVE_BUTTON = "live button";

	public enum LoginCode
	{
		LIVE_PHONEBOOK_PROCESS_END,		// 로그인 완료
		LIVE_EVENT_LOGIN_FAIL,
		LIVE_EVENT_LOGIN_CANCEL
	}

	public delegate void OnLoginAns(LoginCode code);

	private static RalratiaManager _instance = null;
	public static RalratiaManager Instance { // singleton
		get { if(_instance == null) {
			// an instance already in the scene is used first; a new GameObject is made only when
			// there is none.
			_instance = FindObjectOfType(typeof(RalratiaManager)) as RalratiaManager;

			if ( _instance == null ) {
				GameObject container = new GameObject("RalratiaManager");
				_instance = container.AddComponent<RalratiaManager>();
			}
		}
		return _instance; }
	}

	private bool _inited = false;

	void Awake()
	{
		// the latest Awake wins; AddComponent in the getter runs Awake at once, which sets
		// _instance to the same object.
		_instance = this;
		// kept across scene loads.
		DontDestroyOnLoad(gameObject);
	}

	// the platform's start (it answers at once)
	public void Init()
	{
		// only sets the flag.
		_inited = true;
	}

	public bool IsInited()
	{
		return _inited;
	}

	// the session of the signed-in account; empty before the login
	public string GetSessionKey()
	{
		// empty rather than null when logged out, so callers can read Length.
		return RalratiaPlatform.IsLoggedIn ? RalratiaPlatform.SessionKey : string.Empty;
	}

	// the device as the platform knows it: its id (the install's on this player), phone number (none), language (ko_KR, en_US)
	public string GetUUID()
	{
		return PridaRix.JDGameData.GetUUID();
	}

	public string GetUDID()
	{
		// returns the same id as GetUUID.
		return PridaRix.JDGameData.GetUUID();
	}

	public string GetPhoneNumber()
	{
		return string.Empty;
	}

	public string GetDeviceLanguage()
	{
		return UnityToAndroid.getLanguage();
	}

	public void ShowFullBanner_1(bool isShow)
	{
		RalratiaPlatform.ShowView(FULL_BANNER_1, isShow);
	}

	public bool IsShowFullBanner_1()
	{
		return RalratiaPlatform.IsViewShown(FULL_BANNER_1);
	}

	public void ShowFullBanner_2(bool isShow)
	{
		RalratiaPlatform.ShowView(FULL_BANNER_2, isShow);
	}

	public void ShowPartialBanner(bool isShow)
	{
		RalratiaPlatform.ShowView(PARTIAL_BANNER, isShow);
	}

	public void ShowLiveButton(bool isShow)
	{
		RalratiaPlatform.ShowView(LIVE_BUTTON, isShow);
	}

	public bool IsLiveLogined()
	{
		return RalratiaPlatform.IsLoggedIn;
	}

	// the account's id; empty before the login
	public string GetLoginId()
	{
		return RalratiaPlatform.IsLoggedIn ? RalratiaPlatform.LoginId : string.Empty;
	}

	// the platform's login page; callback gets how it ended
	public void RequestLiveLogin(OnLoginAns callback)
	{
		RalratiaPlatform.Login(result => {
			// any result other than Success or Cancelled is reported as LIVE_EVENT_LOGIN_FAIL.
			LoginCode code = LoginCode.LIVE_EVENT_LOGIN_FAIL;
			switch (result) {
			case LoginResult.Success:
				code = LoginCode.LIVE_PHONEBOOK_PROCESS_END;
				break;
			case LoginResult.Cancelled:
				code = LoginCode.LIVE_EVENT_LOGIN_CANCEL;
				break;
			}
			TorchLogger.Log("[Ralratia] login - " + code.ToString());
			// the callback is optional.
			if (null != callback)
				callback(code);
		});
	}

	public void ShowLivePage()
	{
		RalratiaPlatform.ShowLivePage();
	}
}

using UnityEngine;
using Ralratia;

// the game's side of the Ralratia platform: the account (live) login and the live page
public class RalratiaManager : MonoBehaviour
{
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
			_instance = FindObjectOfType(typeof(RalratiaManager)) as RalratiaManager;

			if ( _instance == null ) {
				GameObject container = new GameObject("RalratiaManager");
				_instance = container.AddComponent<RalratiaManager>();
			}
		}
		return _instance; }
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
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
			if (null != callback)
				callback(code);
		});
	}

	public void ShowLivePage()
	{
		RalratiaPlatform.ShowLivePage();
	}
}

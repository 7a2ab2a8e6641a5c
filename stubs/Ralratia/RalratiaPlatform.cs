// Stand-in for the Ralratia platform (the publisher's SDK on the phone: account sign-in, live page,
// banners). The sign-in answers with the login id the host gives as a setting (the player's --login)
// and a session key made from it, or "cancelled" when none is given; the live page, the banners and
// the live button are only recorded (and printed) as shown; a banner stays up until taken down.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Ralratia
{
	public enum LoginResult
	{
		Success,
		Cancelled
	}

	public delegate void LoginCallback(LoginResult result);

	public static class RalratiaPlatform
	{
		private static string _settingLoginId;
		private static string _loginId;
		private static string _sessionKey;
		private static readonly List<string> _shown = new List<string>();
		private static readonly HashSet<string> _up = new HashSet<string>();

		// a fresh start on the device: the id the user signs in with (null: the user cancels), no session yet
		public static void Start(string loginId)
		{
			_settingLoginId = string.IsNullOrEmpty(loginId) ? null : loginId;
			_loginId = null;
			_sessionKey = null;
			_shown.Clear();
			_up.Clear();
		}

		// the sign-in page; answers at once
		public static void Login(LoginCallback callback)
		{
			if (_settingLoginId == null) {
				callback(LoginResult.Cancelled);
				return;
			}
			_loginId = _settingLoginId;
			_sessionKey = makeSessionKey(_loginId);
			callback(LoginResult.Success);
		}

		public static bool IsLoggedIn
		{
			get { return _loginId != null; }
		}

		// the signed-in id, null before
		public static string LoginId
		{
			get { return _loginId; }
		}

		// the session of the signed-in id, null before
		public static string SessionKey
		{
			get { return _sessionKey; }
		}

		public static void ShowLivePage()
		{
			show("live page" + (_loginId != null ? " of " + _loginId : string.Empty));
		}

		// a banner or the live button put up or taken down
		public static void ShowView(string view, bool isShow)
		{
			if (isShow && _up.Add(view))
				show(view);
			else if (!isShow)
				_up.Remove(view);
		}

		public static bool IsViewShown(string view)
		{
			return _up.Contains(view);
		}

		// what was shown, in order
		public static IList<string> Shown
		{
			get { return _shown.AsReadOnly(); }
		}

		private static void show(string what)
		{
			_shown.Add(what);
			Debug.Log("[Ralratia] shows the " + what);
		}

		// the platform's check that a game server makes of the session key a client hands it
		public static bool IsSessionOf(string loginId, string sessionKey)
		{
			return !string.IsNullOrEmpty(loginId) && sessionKey == makeSessionKey(loginId);
		}

		private static string makeSessionKey(string loginId)
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes("ralratia-session:" + loginId));
			return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
		}
	}
}

/*
 * A single on-screen notice banner reached through the static Instance. Show sets the text,
 * activates the banner and restarts its coroutine, so a new notice replaces the old one and resets
 * its timing. The coroutine keeps the banner opaque for the given duration, fades it out over two
 * seconds and then hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PridaRix;
using obritia.Game;

public class NoticeMessageController : MonoBehaviour {
	private UIButton _btn;
	private SpriteText _text;
	private float _duration;

	private static NoticeMessageController _instance = null;
	public static NoticeMessageController Instance {
		get {
			return _instance;
		}
	}

	private void Awake() {
		_instance = this;

		_btn = gameObject.GetComponent<UIButton>();
		_text = (UnityUtil.FindChild(transform, "control_text")).GetComponent<SpriteText>();
		_text.Text = string.Empty;
	}

	private void Start() {
		// Hidden in Start rather than Awake, so Awake can still register the instance and find the
		// child text.
		gameObject.SetActiveRecursively(false);
	}

	private void OnEnable() {
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
	}

	public void Show(string text, float duration = 0.0f) {
		_btn.Text = text;
		_duration = duration;

		gameObject.SetActiveRecursively(true);
		StopCoroutine("Process_ShowNotice");
		StartCoroutine("Process_ShowNotice");
	}

	IEnumerator Process_ShowNotice() {
		Color c = new Color(1, 1, 1, 1);
		_btn.SetColor(c);
		_text.SetColor(c);

		yield return new WaitForSeconds(_duration);

		float fadeOutDuration = 2.0f;
		while (fadeOutDuration > 0) {
			yield return null;
			_btn.SetColor(c);
			_text.SetColor(c);
			// Alpha falls linearly from 1 to 0 over 2 s. With 1 s left it is 0.5. The colour is
			// applied at the start of the next frame, so each frame shows the previous frame's
			// alpha.
			c.a = (fadeOutDuration / 2);
			fadeOutDuration -= Time.deltaTime;
		}

		gameObject.SetActiveRecursively(false);
	}
}

/*
 * Queue appends a message and its duration to a list, and a coroutine started in Awake polls that
 * list every frame. The coroutine takes messages in the order they were queued and shows each one
 * until its duration ends. Instance finds the component in the scene or creates one on first use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// the big message in the middle of the screen for the local player's kills ("Revenge!", "3 Kill Streak!"):
// the queued messages show one after another, each for its duration, in the text _killMessage under the UI camera
public class TorchKillMessage : MonoBehaviour
{
	private class MessageItem
	{
		public string message;
		public float duration;
	}

	private static TorchKillMessage _instance = null;
	public static TorchKillMessage Instance
	{
		get {
			if (null == _instance) {
				// A new GameObject is made only when no component is found in the scene.
				_instance = FindObjectOfType(typeof(TorchKillMessage)) as TorchKillMessage;
				if (null == _instance)
					_instance = new GameObject("KillMessageManager").AddComponent<TorchKillMessage>();
			}
			return _instance;
		}
	}

	private List<MessageItem> _messages = new List<MessageItem>();
	private SpriteText _text = null;

	void Awake()
	{
		// Awake overwrites _instance, so the component that wakes last becomes Instance.
		_instance = this;
		StartCoroutine("Process_ShowMessage");
	}

	public void Queue(string message, float duration)
	{
		MessageItem item = new MessageItem();
		item.message = message;
		item.duration = duration;
		_messages.Add(item);
	}

	IEnumerator Process_ShowMessage()
	{
		while (true) {
			// Checking UIManager.instance first keeps getText from reading uiCameras before
			// UIManager exists.
			if (0 == _messages.Count || null == UIManager.instance) {
				yield return null;
				continue;
			}

			MessageItem item = _messages[0];
			// Removing the item first means anything queued during the wait goes behind it.
			_messages.RemoveAt(0);

			SpriteText text = getText();
			text.Text = item.message;
			text.gameObject.SetActiveRecursively(true);
			yield return new WaitForSeconds(item.duration);
			text.gameObject.SetActiveRecursively(false);
		}
	}

	private SpriteText getText()
	{
		// The text is created once and reused; between messages it is hidden, not destroyed.
		if (null == _text) {
			GameObject go = new GameObject("_killMessage");
			go.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
			go.transform.localPosition = new Vector3(0.0f, 80.0f, 5.0f);
			_text = go.AddComponent<SpriteText>();
			_text.SetAlignment(SpriteText.Alignment_Type.Center);
			_text.SetAnchor(SpriteText.Anchor_Pos.Middle_Center);
		}
		return _text;
	}
}

using System.Collections.Generic;
using UnityEngine;

// the message log of the chat window: the lines said on each channel ("Chat", "Error"), the last
// of them shown in _textLog. It sits in the menu scene (the chat dialog); Instance() is null elsewhere.
public class MessageManager : MonoBehaviour
{
	/// <summary>
	/// How many lines the log keeps. Older lines are dropped from the front, so memory stays
	/// bounded however much is said.
	/// </summary>
	private const int MAX_LINES = 50;		// 기억하는 줄
	/// <summary>
	/// How many of the newest kept lines _textLog shows. This must not exceed MAX_LINES, because
	/// only kept lines can be shown.
	/// </summary>
	private const int SHOWN_LINES = 8;		// 보여 주는 줄

	public SpriteText _textLog;

	private static MessageManager _instance = null;
	private List<string> _lines = new List<string>();

	public static MessageManager Instance()
	{
		if (null == _instance)
			_instance = FindObjectOfType(typeof(MessageManager)) as MessageManager;
		// the menu's chat window before it is first opened (hidden since its scene came in): its log takes the lines all the same
		if (null == _instance && null != MenuManager.Instance && null != MenuManager.Instance._chatDialog)
			_instance = MenuManager.Instance._chatDialog.GetComponent<MessageManager>();
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		// Only the registered instance clears the static, so a newer instance that took its place
		// stays registered.
		if (this == _instance)
			_instance = null;
	}

	// a line on a channel: chat lines as they are, the others after their channel's name
	public void Message(string channel, string message)
	{
		_lines.Add("Chat" == channel ? message : "[" + channel + "] " + message);
		// This keeps only the newest MAX_LINES. For example, with 51 lines, the oldest one is
		// removed.
		if (_lines.Count > MAX_LINES)
			_lines.RemoveRange(0, _lines.Count - MAX_LINES);

		if (null != _textLog) {
			int first = Mathf.Max(0, _lines.Count - SHOWN_LINES);
			_textLog.Text = string.Join("\n", _lines.GetRange(first, _lines.Count - first).ToArray());
		}
	}
}

/*
 * Shows a shortened preview of the latest chat line on a button and hides it after five seconds; a
 * new line restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class RecentChatMessageController : MonoBehaviour 
{
	public int _trimStartMessageLength = 12;

	// Use this for initialization
	void OnEnable () 
	{
		// English text fits more characters, so the cut-off is 34 instead of 12.
		if(TorchStringTable.GetLangId() == TorchStringTable.LangID.e_English)
		{
			_trimStartMessageLength = 34;
		}
		else
		{
			_trimStartMessageLength = 12;
		}
	}

	public void Display(string message)
	{
		// Stopping first lets a new message replace the old one and start a fresh 5 s wait.
		StopCoroutine("Process_RecentChatMessage");
		StartCoroutine("Process_RecentChatMessage", message);
	}

	IEnumerator Process_RecentChatMessage(string message)
	{
		UIButton recentChatMessageBtn = transform.GetComponent<UIButton>();
		
		// E.g. a 20-character line with a limit of 12 shows its first 12 characters followed by
		// "...".
		if(message.Length > _trimStartMessageLength)
		{
			recentChatMessageBtn.Text = message.Substring(0, _trimStartMessageLength) + "...";
		}
		else
		{
			recentChatMessageBtn.Text = message;
		}
		
		yield return new WaitForSeconds(5.0f);
		
		transform.gameObject.SetActiveRecursively(false);
	}
}

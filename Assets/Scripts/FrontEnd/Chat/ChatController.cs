/*
 * Runs the chat dialog. A committed input line is rate limited and echoed locally. It is sent over
 * the room connection when a room number is set, or through the shop client's global chat
 * otherwise. Incoming lines arrive through AddMessage; while the dialog is hidden, it marks itself
 * dirty and lights the NEW animation and a short preview on the chat button. Enabling the dialog
 * sets its title, registers it for the back button and clears that NEW state.
 */
using UnityEngine;
using System.Collections;
using Network = obritia.Game.Network;

public class ChatController : MonoBehaviour 
{
	public UITextField _chatInput;
	public UIScrollList	_scrollList;
	public SpriteText _chatChannelTitle;
	public UIButton _btnChatting;
	public UIButton _btnRecentChatMessage;
	
	private float _lastChatInputTime = 0.0f;
	public float _chatReInputInterval = 3.0f;
	
	private bool _dirty = false;

	/// <summary>
	/// True once a message arrived while the dialog was hidden; reset when the dialog is shown
	/// again.
	/// </summary>
	public bool Dirty
	{
		get { return _dirty; }
	}
	
	// Use this for initialization
	void Start ()
	{
		_chatInput.AddCommitDelegate(OnKeyBoardCommitted);
		StartCoroutine("Process_CheckRoomChat");
	}
	
	public void HideChatIcon()
	{
		_btnChatting.gameObject.active = false;
		
		Transform animObj = UnityUtil.FindChild(_btnChatting.transform, "UI_NewAnim");
		animObj.gameObject.SetActiveRecursively(false);
	}
	
	IEnumerator Process_CheckRoomChat()
	{
		// Polls every 0.1 s until the message manager exists, then posts the global chat notice
		// once when not in a room.
		while(null == MessageManager.Instance())
		{
			yield return new WaitForSeconds(0.1f);
		}

		if(Network.Instance._roomContext.roomNo_ == 0)
		{
			// 글로벌 챗인 경우 공지 출력  
			MessageManager.Instance().Message("Chat", TorchStringTable.Instance.GetString("notice_global_chat"));
		}
	}
	
	void OnEnable()
	{
		if(Network.Instance._roomContext.roomNo_ > 0)
		{
			// 룸챗인 경우만 체트 타이틀 업데이트 
			_chatChannelTitle.Text = TorchStringTable.Instance.GetString("chat") + " (" + TorchStringTable.Instance.GetString("room") + ")";
		}
		else
		{
			_chatChannelTitle.Text = TorchStringTable.Instance.GetString("chat");
		}
		
		// Registers the back-button callback; OnBtnClose removes it when the dialog closes.
		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
		
		Transform animObj = UnityUtil.FindChild(_btnChatting.transform, "UI_NewAnim");
		animObj.gameObject.SetActiveRecursively(false);
		
		_dirty = false;
	}
	
	void OnKeyBoardCommitted(IKeyFocusable control)
	{
		// A commit within the interval warns and resets the timer, so repeated attempts keep
		// pushing the next allowed send back; e.g. after a send at 10 s, a retry at 12 s warns,
		// and sending is allowed again from 15 s.
		if((Time.time - _lastChatInputTime) < _chatReInputInterval)
		{
			MessageManager.Instance().Message("Chat", TorchStringTable.Instance.GetString("warn_chat_toomany_input"));
			_lastChatInputTime = Time.time;
			return;
		}

		// Empty input returns without touching the timer or the field.
		if(control.Content.Length == 0)
			return;

		string msg_string = PridaRix.JDGameData.Name + ": " + control.Content;
		// Only the local echo is cut to 80 characters, including the name prefix; the full content
		// is sent.
		MessageManager.Instance().Message("Chat", msg_string.Substring(0, Mathf.Min(80, msg_string.Length)));
	
		if(Network.Instance._roomContext.roomNo_ > 0)
		{
			// roomchat
			if(false == Network.Instance.SendChatReq(control.Content))
            {
                MessageManager.Instance().Message("Error", TorchStringTable.Instance.GetString("chat_send_error"));
            }
		}
		else
		{
			// globalchat
			if(false == ShopClient.Instance.SendChatReq(control.Content, false))
            {
                MessageManager.Instance().Message("Error", TorchStringTable.Instance.GetString("chat_send_error"));
            }
		}
		
		_chatInput.Text = string.Empty;
		_lastChatInputTime = Time.time;		
	}
	
	public void AddMessage(string id, string message, bool isSystem)
	{
        // Without a message manager, the message is dropped and the NEW state is not set.
        if (null == MessageManager.Instance())
            return;

		string message_string = message;
		
		if(isSystem)
		{
			MessageManager.Instance().Message("Chat", message);
		}
		else
		{
			message_string = id + ": " + message;
			MessageManager.Instance().Message("Chat", message_string);
		}
		
		// 챗창이 show 상태가 아니라면 NEW표시가 있어야 한다 
		if(!this.gameObject.active)
		{
			_dirty = true;
			
			// The NEW animation and preview only appear while the chat button itself is active.
			if(_btnChatting.gameObject.active)
			{
				Transform animObj = UnityUtil.FindChild(_btnChatting.transform, "UI_NewAnim");
				animObj.gameObject.SetActiveRecursively(true);
				
				_btnRecentChatMessage.gameObject.SetActiveRecursively(true);
				RecentChatMessageController recentChatMessageCtrl = _btnRecentChatMessage.transform.GetComponent<RecentChatMessageController>();
				if(null != recentChatMessageCtrl)
				{
					recentChatMessageCtrl.Display(message_string);
				}
			}
		}
	}
	
	public bool IsVisible()
	{
		return this.gameObject.active;
	}

	void OnClickBackButton(Transform ctrl)
	{
		// The callback may be passed other controls; only this dialog's own transform closes it.
		if (ctrl == transform)
		{
			OnBtnClose();
		}
	}
	
	//
	// Event Handler
	//
	public void OnBtnClose()
	{
		this.gameObject.SetActiveRecursively(false);
		UIManager.instance.RemoveTopMostCtrl(transform);
	}
	
	/// <summary>
	/// Not cached: each access finds the component again through the menu manager or, failing that,
	/// the first UI camera's root, and it may return null.
	/// </summary>
	public static ChatController Instance
	{
		get
		{
			ChatController chatController = null;
			
			if(null != MenuManager.Instance)
            {
				chatController = MenuManager.Instance._chatDialog.GetComponent<ChatController>();
            }
			else
			{
				UIRootController uiRootCtrl = UIManager.instance.uiCameras[0].camera.transform.GetComponent<UIRootController>();
				if(null != uiRootCtrl)
				{
					chatController = uiRootCtrl._uiChatControl.GetComponent<ChatController>();
				}
			}
			
			return chatController;
		}
	}
	
}

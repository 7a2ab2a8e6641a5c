/*
 * Fills a support/contact dialog with localized text when it is enabled. The identifier line shows
 * the account id for account-based data, or otherwise a code built from the UUID. Both forms are
 * followed by the user number, which shows "####" when USN is 0. The dialog registers with
 * UIManager so the back button closes and destroys it.
 */
using UnityEngine;

public class SupportDialog : MonoBehaviour
{
	#region Hierarchy Variables
	public SpriteText	_title;
	public SpriteText	_head;
	public SpriteText	_contact;
	public SpriteText	_csCode;
	#endregion

	void OnEnable()
	{
		_title.Text		= "[" + TorchStringTable.Instance.GetString("help_contact", true) + "]";
		_head.Text		= TorchStringTable.Instance.GetString("dark_avenger", true) + " v 1.2.6";
		
		string usn;
		usn = AccountManager.Instance.USN.ToString();
		// A USN of 0 is treated as no user number and shown as "####".
		if( AccountManager.Instance.USN == 0 )
		{
			usn = "####";
		}

		_contact.Text	= TorchStringTable.Instance.GetString("help_support", true);
		
		// 문의시에는 cs_code 를 입력하는것이 아니라 유저번호랑 email을 입력 해 달라 하여,
		// 유저번호가 표시되도록 하고 이도저도 아니라면 cscode 가 표시되도록 한다.
		if(PridaRix.JDGameData.IsAccountBased() == true ) {
						_csCode.Text = "Ralratia ID: " + AccountManager.Instance.Id + "\n[#FFFF00]" + TorchStringTable.Instance.GetString("user_no", true) + " " + usn;
		} else {
						_csCode.Text = "CS code: " + PridaRix.JDGameData.GetUUID() + "\n[#FFFF00]" + TorchStringTable.Instance.GetString("user_no", true) + " " + usn;
		}
		
		// Appended to the header text set earlier in this method.
		_head.Text		+= "\n" + TorchStringTable.Instance.GetString("ralratia", true) + "\n" + TorchStringTable.Instance.GetString("ralratia_url", true);
		
		// UI 매니저에 호출 스택을 기록한다.
		UIManager.instance.SetTopMostCtrl(transform, this.OnClickBackButton);
	}

	/// <summary>
	/// Acts only when this dialog is the topmost registered control.
	/// </summary>
	void OnClickBackButton(Transform topMostCtrl)
	{
		if (topMostCtrl == this.transform)
			OnClose();
	}
	
	/// <summary>
	/// Unregisters from UIManager before the object is destroyed.
	/// </summary>
	void OnClose()					
	{
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);
		Destroy(gameObject);
	}
}

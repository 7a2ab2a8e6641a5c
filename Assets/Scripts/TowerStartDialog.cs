/*
 * Shows a start-floor menu for the tower mode. OnEnable labels the buttons with floors 1, 31, 61
 * and the continue floor. Show toggles modal display and back-button registration together. Each
 * start button passes a start level and a key count to _callbackOK, which the caller must assign;
 * if it is null, the buttons do nothing. None of the start handlers close the dialog.
 */
using UnityEngine;

public class TowerStartDialog : MonoBehaviour
{
	#region Hierarchy Variables
	public SpriteText	_textTitle;
	
	public UIButton			_btnNewGame;
	public UIButton			_btnFloor31;
	public UIButton			_btnFloor61;
	public UIButton			_btnContinueGame;
	public UITextField		_btnDebugStartLevel;
	
	public SpriteText		_textSelectStage;
	#endregion
	
	#region Member Variables
	/// <summary>
	/// startTowerLevel is the floor to begin on; useKeyCount is the number of keys to spend.
	/// </summary>
	public delegate void		OnOK(uint startTowerLevel, uint useKeyCount);
	public OnOK				_callbackOK		= null;
	#endregion
	
	void OnEnable()
	{
		_textTitle.Text			= TorchStringTable.Instance.GetString("unlimit_tower", true);
		
		_btnNewGame.Text		= string.Format(TorchStringTable.Instance.GetString("my_tower_level", true), 1);
		_btnFloor31.Text		= string.Format(TorchStringTable.Instance.GetString("my_tower_level", true), 31);
		_btnFloor61.Text		= string.Format(TorchStringTable.Instance.GetString("my_tower_level", true), 61);
		// The continue label shows the next floor: CurLevel 40 is shown as floor 41.
		_btnContinueGame.Text	= string.Format("{0} ({1})", TorchStringTable.Instance.GetString("tower_continue_game", true), string.Format(TorchStringTable.Instance.GetString("my_tower_level", true), UnlimitedTowerMenuController.Instance.CurLevel + 1));
		_textSelectStage.Text	= TorchStringTable.Instance.GetString("select_start_level", true);
	}
	
	/// <summary>
	/// Show(false) also removes the back-button registration.
	/// </summary>
	public void Show(bool isShow = true)
	{
		UIRootController.ShowLikeModal(transform, isShow);
		
		if (isShow == true)
		{
			UIManager.instance.SetTopMostCtrl(transform, this.OnClickBackButton);
		}
		else
		{
			UIManager.instance.RemoveTopMostCtrl(transform);
		}
	}
	
	void OnClickBackButton(Transform topMostCtrl)
	{
		if (transform == topMostCtrl)
			OnBtnClose();
	}
	
	void OnBtnClose()
	{
		// Hiding first unregisters the dialog from UIManager before the object is destroyed.
		Show( false );
		Destroy(gameObject);
	}
	
	void OnBtnNewGame()
	{
		// Floor 1 costs 1 key; floor 31 costs 2 and floor 61 costs 3.
		if (null != _callbackOK)
			_callbackOK(1, 1);
	}
	
	void OnBtnFloor31()
	{
		if (null != _callbackOK)
			_callbackOK(31, 2);
	}
	
	void OnBtnFloor61()
	{
		if (null != _callbackOK)
			_callbackOK(61, 3);
	}
	
	void OnBtnContinueGame()
	{
		// Passes 0 as the start level, not the CurLevel + 1 shown on the label, with 1 key.
		if (null != _callbackOK)
			_callbackOK(0, 1);
	}
}

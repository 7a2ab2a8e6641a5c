using UnityEngine;

// the offer of a tower key for gem (UnlimitedTowerMenuController, when its keys are out): the key, its gem price
// (JDConfig.TowerKeyPriceGem), buy and cancel. Buy hands the dialog to _callbackOK, which asks the server; either
// way the dialog goes
public class BuyTowerKeyDialog : MonoBehaviour
{
	public SpriteText		_textTitle;
	public SpriteText		_textMessage;
	public PriceController	_price;
	public UIButton			_btnOK;
	public UIButton			_btnCancel;

	public delegate void	OnOK(BuyTowerKeyDialog dialog);
	public OnOK				_callbackOK		= null;

	/// <summary>
	/// The texts and price are set on every enable, so a dialog shown again follows the current
	/// strings and JDConfig's price.
	/// </summary>
	void OnEnable()
	{
		_textTitle.Text		= TorchStringTable.Instance.GetString("tower_key", true);
		_textMessage.Text	= string.Format(TorchStringTable.Instance.GetString("q_buy_a", true), TorchStringTable.Instance.GetString("tower_key", true));
		_btnOK.Text			= TorchStringTable.Instance.GetString("buy", true);
		_btnCancel.Text		= TorchStringTable.Instance.GetString("cancel", true);
		_price.SetPrice_Gem(JDConfig.TowerKeyPriceGem);
	}

	public void Show()
	{
		UIRootController.ShowLikeModal(transform, true);
		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
	}

	void OnClickBackButton(Transform topMostCtrl)
	{
		// This acts only when this dialog is the top-most control.
		if (transform == topMostCtrl)
			OnBtnCancel();
	}

	/// <summary>
	/// The dialog closes first, so the callback receives a dialog that is no longer modal or
	/// top-most. Destroy removes it only at the end of the frame.
	/// </summary>
	void OnBtnOK()
	{
		close();
		if (null != _callbackOK)
			_callbackOK(this);
	}

	void OnBtnCancel()
	{
		close();
	}

	void close()
	{
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);
		Destroy(gameObject);
	}
}

/*
 * A modal message box with OK and Cancel buttons whose layout is chosen by the _flag bitmask. Show
 * registers the box as the top-most control so the back key acts on it. Either button disables
 * itself, hides the box, runs its optional callback and then destroys the dialog's GameObject, so
 * each instance is used once.
 */
using UnityEngine;

public class ModalDialogController : UnityEngine.MonoBehaviour {
	public delegate void OnOK(ModalDialogController dialog);
	public delegate void OnCancel(ModalDialogController dialog);

	/// <summary>
	/// Bit flags for _flag. The Cancel bit alone decides whether the two-button layout is used.
	/// </summary>
	public static uint MB_OK = 0x00000001;
	public static uint MB_CANCEL = 0x00000002;

	public UIButton _btnBackground;
	public UIButton _btnOK;
	public UIButton _btnCancel;
	public SpriteText _textMessage;

	public uint _flag = MB_OK | MB_CANCEL;

	public OnOK _callbackOK;
	public OnCancel _callbackCancel;

	/// <summary>
	/// Free slot for the caller's own data, which the callbacks can read through the dialog
	/// argument.
	/// </summary>
	public object Data;

	private Vector3 _btnOKPos;
	private Vector3 _btnCancelPos;

	private void Awake() {
		// The designed positions are cached here because the OK-only layout moves the OK button.
		// Caching lets a later two-button show restore it.
		_btnOKPos = _btnOK.transform.localPosition;
		_btnCancelPos = _btnCancel.transform.localPosition;

		if (null != TorchStringTable.Instance)
		{
			_btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
			_btnCancel.Text = TorchStringTable.Instance.GetString("cancel", true);
		}
		else
		{
			_btnOK.Text = "OK";
			_btnCancel.Text = "Cancel";
		}

		// The dialog starts hidden until Show is called.
		gameObject.SetActiveRecursively(false);
	}

	private void OnEnable() {
		ShowButtons();
	}

	private void OnDisable() {

	}

	private void ShowButtons() {
		if ((MB_CANCEL & _flag) != 0) {
			_btnOK.transform.localPosition = _btnOKPos;
			_btnCancel.transform.localPosition = _btnCancelPos;

			_btnOK.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			_btnCancel.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			_btnCancel.gameObject.SetActiveRecursively(true);
		}
		else {
			// With no Cancel bit, OK is centred at x = 0 and Cancel is hidden.
			Vector3 pos = _btnOK.transform.localPosition;
			pos.x = 0;

			_btnOK.transform.localPosition = pos;

			_btnOK.SetControlState(UIButton.CONTROL_STATE.NORMAL);

			_btnCancel.gameObject.SetActiveRecursively(false);
		}
	}

	private void Hide() {
		Show(false);
	}

	public float Width {
		get {
			return _btnBackground.width;
		}
		set {
			_btnBackground.width = value;
		}
	}

	public float Height {
		get {
			return _btnBackground.height;
		}
		set {
			_btnBackground.height = value;
		}
	}

	public float FontSize {
		get {
			return _textMessage.characterSize;
		}
		set {
			_textMessage.SetCharacterSize(value);
		}
	}

	public void Show(bool isShow = true) {
		UIRootController.ShowLikeModal(transform, isShow);
		if (isShow) {
			ShowButtons();

			transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
			UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
		}
		else {
			UIManager.instance.RemoveTopMostCtrl(transform);
		}
	}

	/// <summary>
	/// The back key chooses Cancel when that button exists and OK otherwise. It is ignored unless
	/// this dialog is the current top-most control.
	/// </summary>
	private void OnClickBackButton(Transform topMostCtrl) {
		if (transform == topMostCtrl) {
			if ((MB_CANCEL & _flag) != 0) {
				OnBtnCancel();
			}
			else {
				OnBtnOK();
			}
		}
	}

	private void OnBtnOK() {
		// Disabling the button first blocks a second press before the dialog goes away. Hide runs
		// before the callback, so any dialog that the callback opens is not hidden.
		_btnOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Hide();

		if (_callbackOK != null) {
			_callbackOK(this);
		}

		Destroy(gameObject);
	}

	private void OnBtnCancel() {
		_btnCancel.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Hide();

		if (_callbackCancel != null) {
			_callbackCancel(this);
		}

		Destroy(gameObject);
	}
}

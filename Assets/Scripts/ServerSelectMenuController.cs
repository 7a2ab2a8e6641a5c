/*
 * Lets the player pick one of four server regions, stored in JDGameData.Settings_Server as 0 Asia,
 * 1 North America, 2 Europe, 3 Korea, with -1 meaning none chosen. Each radio button reports to
 * OnSelectServer, which writes the choice and refreshes the UI; OK stays hidden until a region is
 * set. OK saves the settings and calls the callback passed to Show once.
 */
using PridaRix;
using UnityEngine;
using obritia;

public class ServerSelectMenuController : MonoBehaviour
{
	public SpriteText _textTitle;
	public SpriteText _textMessage;
	public UIButton _btnOK;
	public UIRadioBtn _rdoAsia;
	public UIRadioBtn _rdoEurope;
	public UIRadioBtn _rdoAmerica;
	public UIRadioBtn _rdoKorea;
	
	public delegate void OnSetServer();
	private OnSetServer _callback;

	void Awake()
	{
		// All four radios share one handler, which tells them apart by reference.
		_rdoAsia.SetValueChangedDelegate(new EZValueChangedDelegate(OnSelectServer));
		_rdoEurope.SetValueChangedDelegate(new EZValueChangedDelegate(OnSelectServer));
		_rdoAmerica.SetValueChangedDelegate(new EZValueChangedDelegate(OnSelectServer));
		_rdoKorea.SetValueChangedDelegate(new EZValueChangedDelegate(OnSelectServer));
	}
	
	void OnEnable()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		
		_textTitle.Text = TorchStringTable.Instance.GetString("server");
		_textMessage.Text = TorchStringTable.Instance.GetString("select_server");
		_btnOK.Text = TorchStringTable.Instance.GetString("ok");
		_rdoAsia.Text = TorchStringTable.Instance.GetString("asia");
		_rdoAmerica.Text = TorchStringTable.Instance.GetString("northamerica");
		_rdoEurope.Text = TorchStringTable.Instance.GetString("europe");
		_rdoKorea.Text = TorchStringTable.Instance.GetString("korea");
		
		updateUI();
	}
	
	private void updateUI()
	{
		// With no server chosen, the OK button is hidden, so the menu cannot be confirmed.
		if (JDGameData.Settings_Server == -1) {
			_btnOK.gameObject.SetActiveRecursively(false);
		} else {
			_btnOK.gameObject.SetActiveRecursively(true);
			
			switch (JDGameData.Settings_Server) {
				case 0:
					_rdoAsia.Value = true;
					break;
				
				case 1:
					_rdoAmerica.Value = true;
					break;
				
				case 2:
					_rdoEurope.Value = true;
					break;
				
				case 3:
					_rdoKorea.Value = true;
					break;
			}
		}
	}
	
	void OnSelectServer(IUIObject obj)
	{
		UIRadioBtn rb = (UIRadioBtn)obj;
		// The handler also fires when a radio turns off, so only the radio turning on writes the
		// setting.
		if (rb.Value) {
			if (rb == _rdoAsia) {
				JDGameData.Settings_Server = 0;
			} else if (rb == _rdoAmerica) {
				JDGameData.Settings_Server = 1;
			} else if (rb == _rdoEurope) {
				JDGameData.Settings_Server = 2;
			} else {
				// Any radio other than the first three, which here is Korea, maps to 3.
				JDGameData.Settings_Server = 3;
			}
			updateUI();
		}
	}
	
	public void Show(OnSetServer callback)
	{
		_callback = callback;
		UIRootController.ShowLikeModal(transform, true);
	}
	
	void OnBtnOK()
	{
		if (JDGameData.Settings_Server == -1)
			return;
		
		UIRootController.ShowLikeModal(transform, false);
		JDGameData.FlushSettings();
		
		if (_callback != null)
			_callback();

		// Cleared so a later OK press cannot call the same callback again.
		_callback = null;
	}
}

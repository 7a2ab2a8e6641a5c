using UnityEngine;

// the stage's result (the UI root's _gameResultMenu): won or failed, the time fought and the damage
// done; OK goes back to the stage menu
public class GameResultMenuController : MonoBehaviour
{
	public SpriteText _textTitle;
	public SpriteText _textTime;
	public SpriteText _textScore;
	public UIButton _btnOK;

	public void SetSuccess(bool isSuccess)
	{
		TorchStringTable strings = TorchStringTable.Instance;
		_textTitle.Text = strings.GetString(isSuccess ? "win" : "fail", true);

		TorchPCLocalController.GameResult result = null;
		Transform pc = ObjectManager.Instance.GetLocalPC();
		if (null != pc) {
			TorchPCLocalController pcController = pc.GetComponent<TorchPCLocalController>();
			if (null != pcController)
				result = pcController._gameResult;
		}
		int seconds = (null != result) ? (int)result.attackTime : 0;
		_textTime.Text = string.Format("{0} {1}:{2:00}", strings.GetString("game_time", true), seconds / 60, seconds % 60);
		_textScore.Text = string.Format("{0} {1}", strings.GetString("score", true), (null != result) ? result.totalDamage : 0);
		_btnOK.Text = strings.GetString("ok", true);
	}

	void OnBtnOK()
	{
		MenuManager.BackToMainMenu("stage");
	}
}

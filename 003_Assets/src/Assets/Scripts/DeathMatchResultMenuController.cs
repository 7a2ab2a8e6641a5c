using UnityEngine;
using obritia.Game;

// the death match's result (the dialog Dialog_DeathMatchResult): won, lost, drawn or no game for the
// local player's team, the two teams' points, and the BP the local player gets (its team's and its
// bonus), which it is given; OK leaves for the lobby
public class DeathMatchResultMenuController : MonoBehaviour
{
	public SpriteText _textResult;
	public SpriteText _textRedScore;
	public SpriteText _textBlueScore;
	public SpriteText _textBP;
	public UIButton _btnOK;

	public void Show(bool isRedTeam, DeathMatchEndNoti endNoti)
	{
		TorchStringTable strings = TorchStringTable.Instance;
		string result;
		if (DeathMatchEndNoti.Winner.E_NOGAME == endNoti.winner)
			result = "no_game";
		else if (DeathMatchEndNoti.Winner.E_DRAW == endNoti.winner)
			result = "draw";
		else if ((DeathMatchEndNoti.Winner.E_RED == endNoti.winner) == isRedTeam)
			result = "win";
		else
			result = "lose";
		_textResult.Text = strings.GetString(result, true);

		DeathMatchContext context = DeathMatchContext.Instance;
		_textRedScore.Text = (null != context) ? context.RedScore.ToString() : string.Empty;
		_textBlueScore.Text = (null != context) ? context.BlueScore.ToString() : string.Empty;

		uint bp = isRedTeam ? endNoti.redBp : endNoti.blueBp;
		uint myObjectId = ObjectManager.Instance.GetLocalPCObjectId();
		foreach (DeathMatchEndNoti.BonusInfo bonus in endNoti.bonusInfos) {
			if (bonus.objectId == myObjectId)
				bp += bonus.bonusBp + bonus.rewardBp;
		}
		_textBP.Text = "BP +" + bp.ToString();
		PridaRix.JDGameData.BP += bp;		// the BP goes to the player (the save data keeps it)
		PridaRix.JDGameData.SetDirty();
		_btnOK.Text = strings.GetString("ok", true);

		gameObject.SetActiveRecursively(true);
	}

	void OnBtnOK()
	{
		DeathMatchContext.Instance.ProcessExit("lobby");
	}
}

using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using obritia.Game;

// the death match's result (the dialog Dialog_DeathMatchResult): won, lost, drawn or no game for the
// local player's team, the two teams' points (Dialog_JuggernautResult: my place and score), and the BP the
// local player gets (its team's and its bonus), which it is given; OK leaves for the lobby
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
		// This must come after the score texts above, because juggernaut mode overwrites the
		// result and both score texts.
		if (null != context && JDConfig.Instance.IsPVP_JuggernautMode())
			showMyPlace(context);

		uint bp = isRedTeam ? endNoti.redBp : endNoti.blueBp;
		uint myObjectId = ObjectManager.Instance.GetLocalPCObjectId();
		// Every bonus entry carrying the local object id adds both its bonus and reward BP, so
		// several entries for the same player all count.
		foreach (DeathMatchEndNoti.BonusInfo bonus in endNoti.bonusInfos) {
			if (bonus.objectId == myObjectId)
				bp += bonus.bonusBp + bonus.rewardBp;
		}
		_textBP.Text = "BP +" + bp.ToString();
		// The BP is added on every call, so calling Show twice for one match grants it twice.
		PridaRix.JDGameData.BP += bp;		// the BP goes to the player (the save data keeps it)
		PridaRix.JDGameData.SetDirty();
		_btnOK.Text = strings.GetString("ok", true);

		gameObject.SetActiveRecursively(true);
	}

	// the juggernaut mode has no team win or loss: my place among the players by points, and my score
	private void showMyPlace(DeathMatchContext context)
	{
		uint myObjectId = ObjectManager.Instance.GetLocalPCObjectId();
		List<DeathMatchInfoNoti.PerUserInfo> players = context.GetAllPlayers();
		DeathMatchInfoNoti.PerUserInfo me = players.Find(p => p.objectId == myObjectId);
		uint point = (null != me) ? me.point : 0;
		// The place is 1 plus the number of players with strictly more points, so ties share a
		// place: with points 50, 30, 30, both players on 30 are 2nd.
		_textResult.Text = string.Format(TorchStringTable.Instance.GetString("my_rank", true), 1 + players.Count(p => p.point > point)).Trim();
		_textRedScore.Text = TorchStringTable.Instance.GetString("my_score", true) + " " + point;
		_textBlueScore.Text = string.Empty;
	}

	void OnBtnOK()
	{
		DeathMatchContext.Instance.ProcessExit("lobby");
	}
}

/*
 * Fills the in-game score display for juggernaut mode with the local player's points and a ranked
 * list of players. Start shows the score panel only in that mode, and UpdateMyScore and
 * UpdateLeaderBoard rewrite the texts when called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using obritia.Game;

public class InGameLeaderBoard : MonoBehaviour
{
	public SpriteText _myScoreText;
	public UIButton[]	_imgRanker;

	private float _elapsed = 1.0f;

	// Use this for initialization
	void Start () {
		_myScoreText.transform.parent.gameObject.SetActiveRecursively(JDConfig.Instance.IsPVP_JuggernautMode());
	}

	public void UpdateMyScore()
	{
		// Tries the lookup with the flag true, then false; when neither finds the player, the
		// score text is blanked.
		DeathMatchInfoNoti.PerUserInfo pui = DeathMatchContext.Instance.GetPlayer(ObjectManager.Instance.GetLocalPCObjectId(), true);

		if(null == pui)
		{
			pui = DeathMatchContext.Instance.GetPlayer(ObjectManager.Instance.GetLocalPCObjectId(), false);
		}
	
		if(null != pui)
		{
			_myScoreText.Text = TorchStringTable.Instance.GetString("my_score") + " " + pui.point;
		}
		else
		{
			_myScoreText.Text = string.Empty;
		}
	}

	public void UpdateLeaderBoard()
	{
		if(null == DeathMatchContext.Instance || !JDConfig.Instance.IsPVP_JuggernautMode())
			return;

		List<DeathMatchInfoNoti.PerUserInfo> players = DeathMatchContext.Instance.GetAllPlayers();
		// Sorts in place by points, highest first; e.g. 5, 9, 2 becomes 9, 5, 2.
		players.Sort(delegate(DeathMatchInfoNoti.PerUserInfo a, DeathMatchInfoNoti.PerUserInfo b) { return b.point.CompareTo(a.point); });

		// Slots beyond the player count, or whose player object or controller can't be found, are
		// hidden, so the visible rows may skip a rank.
		for(int i = 0; i < _imgRanker.Length; ++i)
		{
			if(i >= players.Count)
			{
				_imgRanker[i].gameObject.SetActiveRecursively(false);
				continue;
			}

			Transform t = ObjectManager.Instance.FindObject(players[i].objectId);
			if(null == t)
			{
				_imgRanker[i].gameObject.SetActiveRecursively(false);
				continue;
			}

			TorchCharacterController c = t.GetComponent<TorchCharacterController>();
			if(null == c)
			{
				_imgRanker[i].gameObject.SetActiveRecursively(false);
				continue;
			}

			_imgRanker[i].gameObject.SetActiveRecursively(true);
			_imgRanker[i].Text = c._OwnerNetId + " [" + players[i].point + "]";
		}
	}
}

/*
 * Runs one death-match or juggernaut round on the client. A single DeathMatchInfoNoti holds the
 * scores, the goal, the time left and the team rosters. StartGame replaces that object, and later
 * kill, enter/leave, juggernaut-change and time-sync notices patch player records into it per team
 * through GetPlayer and setPlayer. Each change redraws the scoreboard and a feed of at most three
 * notices, which Update removes one by one every five seconds. A string-started coroutine shows
 * the remaining time, and EndGame queues title messages and then, after five seconds, opens a
 * result dialog that is built once and reused.
 */
using UnityEngine;
using Network = obritia.Game.Network;
using System;
using System.Collections;
using System.Collections.Generic;

public class DeathMatchContext : MonoBehaviour
{
	static DeathMatchContext _instance = null;
	/// <summary>
	/// Returns the instance set in Awake, or else searches the scene for one; returns null when the
	/// scene has none.
	/// </summary>
	public static DeathMatchContext Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DeathMatchContext)) as DeathMatchContext;
				if (_instance == null)
				{
					return null;
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Static, so only the first Start that sees it null resolves it from the first UI camera;
	/// every later instance reuses that reference.
	/// </summary>
	static UIRootController _uiController = null;
	
	public UIButton _btnScoreBoardMyTeam = null;
	public SpriteText _textRedScore = null;
	public SpriteText _textBlueScore = null;
	public SpriteText _textGoalScore = null;

	//juggernaut
	public UIButton _btnJuggernautGoalScoreBg = null;
	public SpriteText _textJuggernautGoalScore = null;
	public InGameLeaderBoard _juggernautLeaderBoard = null;
	
	/// <summary>
	/// One on-screen feed row: act is centred, and updateUI places actor to its left and target to
	/// its right. Row i shows _notices[i].
	/// </summary>
	[System.Serializable]
	public class TextDeathMatchNotice
	{
		public SpriteText actor;
		public SpriteText act;
		public SpriteText target;
	}
	public TextDeathMatchNotice[] _textNotices = null;
	
	/// <summary>
	/// Data for one feed row; each name carries its own language id so updateUI can pick a font per
	/// name.
	/// </summary>
	private class DeathMatchNotice
	{
		public string actor;
		public TorchStringTable.LangID actorLangId;
		
		public string act;
		
		public string target;
		public TorchStringTable.LangID targetLangId;
	}
	
	/// <summary>
	/// Oldest first, capped at three by AddNotice; _elapsedLastNotice counts seconds since the last
	/// add or the last expiry.
	/// </summary>
	List<DeathMatchNotice> _notices = new List<DeathMatchNotice>();
	float _elapsedLastNotice = 0.0f;
	
	/// <summary>
	/// Starts true, so IsGameEnded reports an ended game until StartGame runs.
	/// </summary>
	bool _isEnded = true;
	
    /// <summary>
    /// Reads and writes straight into _deathMatchInfo, so it needs Clear or StartGame to have set
    /// redTeam and blueTeam first.
    /// </summary>
    public uint RedScore
	{
		get
		{
			return _deathMatchInfo.redTeam.point;
		}
		set
		{
			_deathMatchInfo.redTeam.point = value;
		}
	}
	
    public uint BlueScore
	{
		get
		{
			return _deathMatchInfo.blueTeam.point;
		}
		set
		{
			_deathMatchInfo.blueTeam.point = value;
		}
	}
	
	public uint GoalScore
	{
		get
		{
			return _deathMatchInfo.goalPoint;
		}
	}
	
	/// <summary>
	/// Seconds left as last received; Process_Timer gets a copy when it starts and does not read
	/// this again.
	/// </summary>
	public float RestTime
	{
		get
		{
			return _deathMatchInfo.restTime;
		}
		set
		{
			_deathMatchInfo.restTime = value;
		}
	}
	
	/// <summary>
	/// The whole round state; StartGame replaces it by reference, dropping the objects Clear built.
	/// </summary>
	public obritia.Game.DeathMatchInfoNoti _deathMatchInfo = null;
	
	/// <summary>
	/// Set in StartGame: true only when the local PC's object id is in the red roster, so a player
	/// found in neither roster counts as blue.
	/// </summary>
	bool _isRedTeam = false;
	
    	
	/// <summary>
	/// Sets the instance before anything can query it, and builds empty state so the score
	/// properties have objects to read before StartGame.
	/// </summary>
	void Awake()
	{
		_instance = this;
		Clear();
	}
	
	/// <summary>
	/// Builds a fresh info object with its two team entries and a juggernaut entry, so the
	/// properties and ChangeJuggernaut have non-null parts to read.
	/// </summary>
	void Clear()
	{
		_deathMatchInfo = new obritia.Game.DeathMatchInfoNoti();
		_deathMatchInfo.redTeam = new obritia.Game.DeathMatchInfoNoti.PerTeamInfo();
		_deathMatchInfo.blueTeam = new obritia.Game.DeathMatchInfoNoti.PerTeamInfo();
		_deathMatchInfo.juggernautInfo = new obritia.Game.JuggernautChangeNoti();
	}
	
	/// <summary>
	/// If UIManager is missing, or the first UI camera is null, _uiController stays unset; methods
	/// that show points, notices or the timer go through it.
	/// </summary>
	void Start()
	{
		if (null == UIManager.instance)
		{
            return;
		}
		
		if (null == _uiController)
		{
			Camera uiCamera = UIManager.instance.uiCameras[0].camera;
			if (null == uiCamera)
			{
				TorchLogger.LogError("invalid ui camera setting");
				return;
			}
			_uiController = uiCamera.GetComponent<UIRootController>();			
		}
	}
	
	/// <summary>
	/// Both prefabs are loaded lazily by GetResultMenuController; _resultDialog is the one instance
	/// that is created and then reused.
	/// </summary>
	GameObject _resultDialogPrefab = null;
	GameObject _juggernautResultDialogPrefab = null;
	GameObject _resultDialog = null;
	
	/// <summary>
	/// Destroys the instantiated result dialog if one was made.
	/// </summary>
	void OnDestroy()
	{
		if (null != _resultDialog)
		{
			GameObject.Destroy(_resultDialog);			
		}

		if (null != _resultDialogPrefab)
		{
			_resultDialogPrefab = new GameObject();
			_resultDialogPrefab = null;			
		}
			
		if (null != _juggernautResultDialogPrefab)
		{
			_juggernautResultDialogPrefab = new GameObject();
			_juggernautResultDialogPrefab = null;			
		}
			
	}
	
	/// <summary>
	/// Showing picks the juggernaut goal-score background or the team score board by mode and then
	/// redraws. Hiding also deactivates the scene object named UI_DeathMatchNotice, which is looked
	/// up by name.
	/// </summary>
	public void Show(bool isShow)
	{
		if (isShow)
		{
           	transform.gameObject.SetActiveRecursively(true);
			
			if (JDConfig.Instance.IsPVP_JuggernautMode())
			{
				_btnJuggernautGoalScoreBg.gameObject.SetActiveRecursively(true);
				_btnScoreBoardMyTeam.gameObject.SetActiveRecursively(false);
			}
			else
			{
				_btnJuggernautGoalScoreBg.gameObject.SetActiveRecursively(false);
				_btnScoreBoardMyTeam.gameObject.SetActiveRecursively(true);
			}
			
			updateUI();
		}
		else
		{
			transform.gameObject.SetActiveRecursively(false);		
			
			GameObject go = GameObject.Find("UI_DeathMatchNotice");
    		if (null != go)
    		{
    			go.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// At three notices the oldest is dropped first, so feed A,B,C plus D becomes B,C,D. The timer
	/// reset at the end means expiry is counted from the newest add, not from each notice's own
	/// arrival.
	/// </summary>
	public void AddNotice(string actor, TorchStringTable.LangID actorLangId, string act, string target, TorchStringTable.LangID targetLangId)
	{		
		if (_notices.Count == 3)
		{
			_notices.RemoveAt(0);
		}
		
		DeathMatchNotice notice = new DeathMatchNotice();
		notice.actor = actor;
		notice.actorLangId = actorLangId;
		
		notice.act = act;
		
		notice.target = target;
		notice.targetLangId = targetLangId;
		
		_notices.Add(notice);
		
		updateUI();
		
		_elapsedLastNotice = 0.0f;
	}
		
	/// <summary>
	/// Team membership comes from the controller. On enter, a zeroed record is added only if none
	/// with that id exists in that team, so an existing record keeps its counts. On leave, the id
	/// is removed from that team alone.
	/// </summary>
	public void AddPlayerNotice(TorchPCSimulatedController controller, bool isEnter)
	{
		bool isRedTeam = false;
		if (TorchCharacterController.TeamID.e_RedTeam == controller.GetTeamID())
		{
			isRedTeam = true;
		}
		
		if (true == isEnter)
		{
			obritia.Game.DeathMatchInfoNoti.PerUserInfo player = GetPlayer(controller.GetObjectId(), isRedTeam);
			if (null == player)
			{
				player = new obritia.Game.DeathMatchInfoNoti.PerUserInfo();
				player.objectId = controller.GetObjectId();
				player.assistCount = 0;
				player.curStreakCount = 0;
				player.deathCount = 0;
				player.killCount = 0;
				player.lastKillMeObjectId = 0;
				player.maxStreakCount = 0;
				player.point = 0;
				player.revengeCount = 0;
				
				setPlayer(player, isRedTeam);
			}
		}
		else
		{
			removePlayer(controller.GetObjectId(), isRedTeam);
		}
		
		// Green for the local player's team and red otherwise; the tag is prefixed to the name
		// shown as actor.
		string color = controller.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]";
		string act = true == isEnter ? TorchStringTable.Instance.GetString("nim_enter", true) : TorchStringTable.Instance.GetString("nim_leave", true);
		TorchStringTable.LangID langId = controller._info.simpleInfo.langId;
		// Enter and leave notices have no target, and the act text starts with a space to separate
		// it from the name.
		AddNotice(color + controller._OwnerNetId, langId, " " + act, string.Empty, langId);

        // Refreshed in both modes, not only in juggernaut mode.
        _juggernautLeaderBoard.UpdateLeaderBoard();
	}

	/// <summary>
	/// English is the default for controllers that are neither local nor simulated PCs; otherwise
	/// the PC's own language id picks the font used for its name.
	/// </summary>
	private TorchStringTable.LangID getPCLangId( TorchCharacterController controller )
	{
		TorchStringTable.LangID langId = TorchStringTable.LangID.e_English;

		TorchPCLocalController local = controller as TorchPCLocalController;
        if (null != local)
		{
			langId = local._info.simpleInfo.langId;
		}
		
		TorchPCSimulatedController simulate = controller as TorchPCSimulatedController;
		if (null != simulate)
		{
			langId = simulate._info.simpleInfo.langId;
		}
		
		return langId;
	}
	
    /// <summary>
    /// Health and mana pickups make no notice. The item name is coloured by grade and drawn in the
    /// current language's font, while the picker's name uses the picker's own language.
    /// </summary>
    public void AddItemNotice(TorchCharacterController controller, TorchItemDef.ItemData itemData)
	{
		switch (itemData.id)
		{
		case TorchItemDef.ItemType.HealthBall:
		case TorchItemDef.ItemType.ManaBall:
			return;
		}
		
		string color = controller.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]";
		
		string pickItemName = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName);
		
		TorchStringTable.LangID langId = getPCLangId( controller );

        AddNotice(color + controller._OwnerNetId, langId, TorchStringTable.Instance.GetString("a_pick_item_b", true), pickItemName, TorchStringTable.GetLangId());
	}
	
    /// <summary>
    /// Scores and time are applied first, so they stick even when a later lookup fails and returns
    /// early. The old attacker record is read before setPlayer replaces it, and the points gained
    /// are new minus old: 150 against 120 shows +30 over the victim for the local killer.
    /// </summary>
    public void AddKillNotice(obritia.Game.DeathMatchKillNoti noti)
	{
		BlueScore = noti.blueTeamPoint;
		RedScore = noti.redTeamPoint;
		RestTime = noti.restTime;
		
		// The string forms of StopCoroutine and StartCoroutine are used together, because Unity's
		// string-based StopCoroutine stops only coroutines started by name.
		StopCoroutine("Process_Timer");
		StartCoroutine("Process_Timer", RestTime);
		
		Transform attackerTransform = ObjectManager.Instance.FindObject(noti.attacker.objectId);
		if (null == attackerTransform)
		{
			TorchLogger.LogError(string.Format("[DeathMatch][DEBUG] cannot find attacker object - objectId {0}", noti.attacker.objectId));
			return;
		}
		
		Transform victimTransform = ObjectManager.Instance.FindObject(noti.victim.objectId);
		if (null == victimTransform)
		{
			TorchLogger.LogError(string.Format("[DeathMatch][DEBUG] cannot find victim object - objectId {0}", noti.victim.objectId));
			return;
		}
		
		obritia.Game.DeathMatchInfoNoti.PerUserInfo oldAttackerNoti = GetPlayer(noti.attacker.objectId, noti.redTeamAttack);
		if (null == oldAttackerNoti)
		{
			TorchLogger.LogError(string.Format("[DeathMatch][DEBUG] cannot find old attacker object - objectId {0}", noti.attacker.objectId));
			return;
		}
		
		setPlayer(noti.attacker, noti.redTeamAttack);
		
		if (noti.attacker.objectId == ObjectManager.Instance.GetLocalPCObjectId())
		{
			// killer local player
			_uiController.ShowGainedPoint(victimTransform, (int)(noti.attacker.point - oldAttackerNoti.point));
		}
		
		string revengeMessage = string.Empty;
		
		// if revenge
		if (noti.attacker.lastKillMeObjectId == noti.victim.objectId)
        {
			string message = TorchStringTable.Instance.GetString("revenge");
            revengeMessage = string.Format(" [#0000FF]({0} +{1})", message, noti.pointTable.pointRevenge);
			
			if (attackerTransform == ObjectManager.Instance.GetLocalPC())
			{
				TorchKillMessage.Instance.Queue(message + "!", 1.5f);
			}
		}
		
		// streak message
		string streakMessage = string.Empty;
		// Counts from a streak of two upward; n_streaks is a format string that takes the count.
		if (noti.attacker.curStreakCount >= 2)
		{
			string message = string.Format(TorchStringTable.Instance.GetString("n_streaks"), noti.attacker.curStreakCount);
			int point = (int)noti.pointTable.pointStreaks;
			streakMessage = string.Format(" [#FFE400]({0} +{1})", message, point);
			
			if (attackerTransform == ObjectManager.Instance.GetLocalPC())
			{
				TorchKillMessage.Instance.Queue(message + "!", 1.5f);
			}
		}
		
		// ring out
		string ringOutMessage = string.Empty;
		if (noti.ringOut)
		{
			string message = TorchStringTable.Instance.GetString("ring_out");
			ringOutMessage = string.Format(" [#00FFFF]({0} +{1})", message, noti.pointTable.pointRingOut);
			
			if (attackerTransform == ObjectManager.Instance.GetLocalPC())
			{
				TorchKillMessage.Instance.Queue(message + "!", 1.5f);
			}
		}
		
		TorchCharacterController attacker = attackerTransform.GetComponent<TorchCharacterController>();
		TorchCharacterController victim = victimTransform.GetComponent<TorchCharacterController>();
		
		TorchStringTable.LangID attackerLangId = getPCLangId( attacker );
		TorchStringTable.LangID victimLangId = getPCLangId( victim );
		
		// assisters
		foreach (obritia.Game.DeathMatchInfoNoti.PerUserInfo user in noti.assisters)
        {
			obritia.Game.DeathMatchInfoNoti.PerUserInfo oldUser = GetPlayer(user.objectId, noti.redTeamAttack);
			if (null == oldUser)
			{
				TorchLogger.LogError(string.Format("[DeathMatch][DEBUG] cannot find old assister object - objectId {0}", user.objectId));
				continue;
			}
			
			if (user.objectId == ObjectManager.Instance.GetLocalPCObjectId())
			{
				int gap = (int)(user.point - oldUser.point);
				
				// assister local player
				_uiController.ShowGainedPoint(victimTransform, (int)(user.point - oldUser.point));				
		
				TorchPCLocalController assister = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		
                AddNotice("[#00FF00]" + assister._OwnerNetId, assister._info.simpleInfo.langId, TorchStringTable.Instance.GetString("a_assist_b", true) + " (+" + gap.ToString() + ")", "[#00FF00]" + attacker._OwnerNetId, attackerLangId);
			}			
			
			setPlayer(user, noti.redTeamAttack);
		}
		
		// The victim's record goes into the team opposite the attacker's.
		setPlayer(noti.victim, !noti.redTeamAttack);
		
		string attackerColor = attacker.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]";
		string victimColor = victim.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]";
		
		// When the victim was the juggernaut, the coroutine posts its own notice and the normal
		// kill line is skipped, so ring-out, revenge and streak text are not shown.
		if (JDConfig.Instance.IsPVP_JuggernautMode())
		{
			if (victim.IsJuggernautState())
			{
				StartCoroutine(Process_NoticeYouAreJuggernaut(attacker, noti.pointTable.pointJuggernautKill, noti.pointTable.pointJuggernautKillBonus ) );
				
				return;
			}
		}
		
        AddNotice(attackerColor + attacker._OwnerNetId, attackerLangId, TorchStringTable.Instance.GetString("a_kill_b", true) + ringOutMessage + revengeMessage + streakMessage, victimColor + victim._OwnerNetId, victimLangId);
	}
	
	/// <summary>
	/// The feed line reads as the juggernaut_kill text followed by base and bonus points, for
	/// example "(100+50)". The local attacker gets a kill message and, one second later, a
	/// juggernaut_you_are notice; everyone else gets juggernaut_he_is formatted with the attacker's
	/// name.
	/// </summary>
	IEnumerator Process_NoticeYouAreJuggernaut(TorchCharacterController attackerController, uint pointKillJuggernaut, uint pointKillJuggernautBonus )
	{
		TorchStringTable.LangID attackerLangId = getPCLangId( attackerController );
		
		uint attackObjectId = attackerController.GetObjectId();
		
		string attackerColor = attackerController.IsLocalPCTeam() ? "[#00FF00]" : "[#FF0000]";

		string killMessage = string.Format("{0} ({1}+{2})", TorchStringTable.Instance.GetString("juggernaut_kill"), pointKillJuggernaut, pointKillJuggernautBonus);
		AddNotice(attackerColor + attackerController._OwnerNetId, attackerLangId, killMessage, string.Empty, attackerLangId);

		if (attackObjectId == ObjectManager.Instance.GetLocalPCObjectId())
		{
			TorchKillMessage.Instance.Queue(TorchStringTable.Instance.GetString("juggernaut_kill"), 1.0f);
			
			yield return new WaitForSeconds(1.0f);
			
			_uiController.ShowNotice(TorchStringTable.Instance.GetString("juggernaut_you_are"), 1.5f, false);
		}
		else
		{
			_uiController.ShowNotice(string.Format(TorchStringTable.Instance.GetString("juggernaut_he_is"), attackerController._OwnerNetId), 1.5f, false);
		}
	}
	
    /// <summary>
    /// Restarts the countdown from the server's time. The bounty-up notice and title message appear
    /// only in juggernaut mode and only when the flag is set.
    /// </summary>
    public void SyncTime(float restTime, bool juggernautBountyUp)
	{
		RestTime = restTime;
		
		StopCoroutine("Process_Timer");
		StartCoroutine("Process_Timer", RestTime);
		
		// juggernaut bounty up
		if (JDConfig.Instance.IsPVP_JuggernautMode())
		{
			if (juggernautBountyUp)
			{
				_uiController.ShowNotice(TorchStringTable.Instance.GetString("juggernaut_noti_bounty_up"), 2.0f, false);
				TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("juggernaut_noti_bounty_up_simple"),
					TorchTitleMessage.BackColor.e_Yellow, 2.0f);
			}
		}
	}
    
	/// <summary>
	/// Order matters: the state is replaced first, so the team lookup, the juggernaut toggle and
	/// updateUI all read the new rosters before the timer restarts from the new RestTime.
	/// </summary>
	public void StartGame(obritia.Game.DeathMatchInfoNoti noti)
	{
		_deathMatchInfo = noti;
		_isEnded = false;
		
        if (GetPlayer(ObjectManager.Instance.GetLocalPCObjectId(), true) != null)
        {
            _isRedTeam = true;
        }
        else
        {
            _isRedTeam = false;
        }
		
		// juggernaut mode change player character state
		if (JDConfig.Instance.IsPVP_JuggernautMode())
		{
			// Only a juggernaut whose object is currently present gets its state, HP and speed
			// factor applied here.
			Transform t = ObjectManager.Instance.FindObject(noti.juggernautInfo.objectId);
			if (null != t)
			{
				TorchCharacterController juggernaut = t.GetComponent<TorchCharacterController>();	// 다른 사람의 캐릭터도
				if (null != juggernaut)
				{
					juggernaut.ToggleJuggernautState(true, noti.juggernautInfo.maxHp, noti.juggernautInfo.curHp, noti.juggernautInfo.speedFactor);
				}
			}
			
			_juggernautLeaderBoard.UpdateMyScore();
			
			_juggernautLeaderBoard.UpdateLeaderBoard();
		}
		
		updateUI();
		
		StopCoroutine("Process_Timer");
		StartCoroutine("Process_Timer", RestTime);
	}
	
	// the juggernaut handed on (JuggernautChangeNoti): its state off the old juggernaut (dead: its HP stays) and on the new
	// one, local or simulated, with the notice's max HP, HP and speed factor; the leaderboard follows
	public void ChangeJuggernaut(obritia.Game.JuggernautChangeNoti noti)
	{
		Transform old = ObjectManager.Instance.FindObject(_deathMatchInfo.juggernautInfo.objectId);
		// The toggle-off is skipped when the same object is announced again, so a repeated notice
		// only refreshes its values.
		if (null != old && noti.objectId != _deathMatchInfo.juggernautInfo.objectId)
		{
			TorchCharacterController oldJuggernaut = old.GetComponent<TorchCharacterController>();
			oldJuggernaut.ToggleJuggernautState(false, (uint)oldJuggernaut._MaxHP, (uint)oldJuggernaut._currHP, 1.0f);
		}
		
		Transform t = ObjectManager.Instance.FindObject(noti.objectId);
		if (null != t)
		{
			t.GetComponent<TorchCharacterController>().ToggleJuggernautState(true, noti.maxHp, noti.curHp, noti.speedFactor);
		}
		
		// Stored after the toggles, so the next change finds this object as the old juggernaut.
		_deathMatchInfo.juggernautInfo = noti;
		_juggernautLeaderBoard.UpdateLeaderBoard();
	}
	
	/// <summary>
	/// Marks the round ended and queues a timeout or game-set title. In team mode a win or lose
	/// title follows from _isRedTeam, or a draw title. A no-game winner matches none of those
	/// branches and gets only its own message, plus a play-quest update in either mode.
	/// </summary>
	public void EndGame(obritia.Game.DeathMatchEndNoti noti)
	{
		_isEnded = true;

		TorchPCLocalController local = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		local.StopResurrectUI();
		
		switch(noti.endType)
		{
		case obritia.Game.DeathMatchEndNoti.EndType.e_TimeOut:
			TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("timeout"), TorchTitleMessage.BackColor.e_Yellow, 2.0f);
			break;			
		default:
			TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("game_set"), TorchTitleMessage.BackColor.e_Blue, 2.0f);
			break;
		}
		
		if (JDConfig.Instance.IsPVP_JuggernautMode())
		{
			// none		
		}
		else
		{
			if (obritia.Game.DeathMatchEndNoti.Winner.e_RedTeam == noti.winner)
			{
				if (_isRedTeam)
				{
					TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("win"), TorchTitleMessage.BackColor.e_Blue, 2.0f);
				}
				else
				{
					TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("lose"), TorchTitleMessage.BackColor.e_Red, 2.0f);
				}
				
				// The win-quest check looks up the current roster again rather than using
				// _isRedTeam.
				if (GetPlayer(ObjectManager.Instance.GetLocalPCObjectId(), true) != null)
				{
					TorchItemQuestHelper.UpdateItemQuest(TorchItemQuestHelper._deathMatchWinExecuter);
				}
			}
			else if (obritia.Game.DeathMatchEndNoti.Winner.e_BlueTeam == noti.winner)
			{
				if (!_isRedTeam)
				{
					TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("win"), TorchTitleMessage.BackColor.e_Blue, 2.0f);
				}
				else
				{
					TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("lose"), TorchTitleMessage.BackColor.e_Red, 2.0f);
				}
				
				if (GetPlayer(ObjectManager.Instance.GetLocalPCObjectId(), false) != null)
				{
					TorchItemQuestHelper.UpdateItemQuest(TorchItemQuestHelper._deathMatchWinExecuter);
				}
			}
			else if (obritia.Game.DeathMatchEndNoti.Winner.e_Draw == noti.winner)
			{
				TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("draw"), TorchTitleMessage.BackColor.e_Yellow, 2.0f);
			}
		}
		
		if (noti.winner == obritia.Game.DeathMatchEndNoti.Winner.e_NoGame)
		{
			TorchItemQuestHelper.UpdateItemQuest(TorchItemQuestHelper._deathMatchPlayExecuter);
			TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("no_game"), TorchTitleMessage.BackColor.e_Yellow, 2.0f);
		}
		
		// Started by name, like the timer coroutine.
		StartCoroutine("Process_ReturnToLobby", noti);
    }
	
    public bool IsGameEnded()
	{
		return _isEnded;
	}
	
    public enum Result
	{
		e_Win,
		e_Lose,
		e_Draw
	}
	
    /// <summary>
    /// Worked out from the locally held scores, not from the end notice: red 10 and blue 7 with a
    /// blue local player gives e_Lose, and equal scores give e_Draw.
    /// </summary>
    public Result GetResult()
	{
		if (_deathMatchInfo.redTeam.point > _deathMatchInfo.blueTeam.point)
		{
            return _isRedTeam ? Result.e_Win : Result.e_Lose;
		}
		else if (_deathMatchInfo.redTeam.point < _deathMatchInfo.blueTeam.point)
		{
			return _isRedTeam ? Result.e_Lose : Result.e_Win;
		}
		else
		{
			return Result.e_Draw;
		}
	}
	
	/// <summary>
	/// The mode is checked only when the dialog is first created; later calls return that same
	/// dialog's controller. It is parented to the first UI camera, 20 units in front of it.
	/// </summary>
	public DeathMatchResultMenuController GetResultMenuController()
	{
		if (null == _resultDialog)
		{
			if (JDConfig.Instance.IsPVP_JuggernautMode())
			{
				if (null == _juggernautResultDialogPrefab)
				{
					_juggernautResultDialogPrefab = Resources.Load("Dialog_JuggernautResult") as GameObject;
				}
				_resultDialog = GameObject.Instantiate(_juggernautResultDialogPrefab) as GameObject;
			}
			else
			{
				if (null == _resultDialogPrefab)
				{
					_resultDialogPrefab = Resources.Load("Dialog_DeathMatchResult") as GameObject;
				}
				
				_resultDialog = GameObject.Instantiate(_resultDialogPrefab) as GameObject;
			}
			
			_resultDialog.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
			_resultDialog.transform.localPosition = Vector3.forward * 20;
			_resultDialog.transform.localRotation = Quaternion.identity;
		}
		
		DeathMatchResultMenuController menu = _resultDialog.GetComponent<DeathMatchResultMenuController>();
		return menu;
	}
	
	/// <summary>
	/// Every room player with a present controller is set to blue, and its roster record is moved
	/// by ChangeTeam. Players without a transform are skipped and keep their roster place. The
	/// juggernaut info is then zeroed.
	/// </summary>
	public void ResetJuggernautMode()
	{
		foreach( obritia.Game.CharacterTotalInfo info in Network.Instance._roomContext.players_ )
		{
			Transform t = ObjectManager.Instance.FindObject(info.instanceInfo.objectId);
			if (null == t)
			{
				continue;
			}
			
			TorchCharacterController controller = t.GetComponent<TorchCharacterController>();						
			if (null == controller)
			{
				continue;
			}
			
			controller.SetTeamID(TorchCharacterController.TeamID.e_BlueTeam);
			ChangeTeam(info.instanceInfo.objectId, TorchCharacterController.TeamID.e_BlueTeam);
		}
		
		_deathMatchInfo.juggernautInfo.maxHp = 0;
		_deathMatchInfo.juggernautInfo.curHp = 0;
		_deathMatchInfo.juggernautInfo.objectId = 0;
		_deathMatchInfo.juggernautInfo.attack = 0;		
		_deathMatchInfo.juggernautInfo.changed = false;
		_deathMatchInfo.juggernautInfo.speedFactor = 0.0f;
		_deathMatchInfo.juggernautInfo.state = 0;
	}
	
	/// <summary>
	/// Makes sure the dialog exists before toggling it.
	/// </summary>
	public void ShowResult(bool isShow)
	{
		GetResultMenuController();
		_resultDialog.SetActiveRecursively(isShow);
	}

	/// <summary>
	/// The gain effect plays only when the local player is the attacker or one of the assisters and
	/// the victim object is present. It spawns at the victim and is aimed at the local score text.
	/// </summary>
	public void UpdateJuggernautScoreBoard(obritia.Game.DeathMatchKillNoti noti)
	{
		if (null != _juggernautLeaderBoard)
		{
			_juggernautLeaderBoard.UpdateLeaderBoard();
		}

		bool isMyGain = false;
		if (noti.attacker.objectId == ObjectManager.Instance.GetLocalPCObjectId())
		{
			isMyGain = true;
		}

		if (false == isMyGain)
		{
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in noti.assisters)
			{
				if (user.objectId == ObjectManager.Instance.GetLocalPCObjectId() )
				{
					isMyGain = true;
					break;
				}
			}
		}

		if (true == isMyGain)
		{
			Transform victimTransform = ObjectManager.Instance.FindObject(noti.victim.objectId);
			if (null != victimTransform)
			{
				Transform effect = GameObject.Instantiate(_uiController._timeGainedEffectPrefab, victimTransform.position, Quaternion.identity) as Transform;
				ValueGainedEffectHandler handler = effect.GetComponent<ValueGainedEffectHandler>();
				if (null != handler)
				{
					handler.SetUITarget(_juggernautLeaderBoard._myScoreText.transform, 0.8f, 0.4f);
				}
			}
		}
	}

	/// <summary>
	/// Stops any running animation on the score text first so pops don't stack, then scales it from
	/// 2.5 back to 1 over half a second.
	/// </summary>
	public void OnFinishMyScoreGainEffect()
	{
		_juggernautLeaderBoard.UpdateMyScore();

		GameObject go = _juggernautLeaderBoard._myScoreText.gameObject;


		EZAnimator.instance.Stop(go);

		AnimateScale.Do(go, EZAnimation.ANIM_MODE.FromTo, new Vector3(2.5f, 2.5f, 2.5f), new Vector3(1.0f,1.0f,1.0f), EZAnimation.cubicOut, 0.5f, 0);
	}
	
	#region DeathMatch PUNISH
    /// <summary>
    /// Moves the record from the other team's list to the requested one. The loop breaks before
    /// Remove, so the list is not changed during enumeration. If the id is absent, nothing moves,
    /// but every object's name colour is still refreshed.
    /// </summary>
    public void ChangeTeam(uint objectId, TorchCharacterController.TeamID teamId)
	{
		obritia.Game.DeathMatchInfoNoti.PerUserInfo player = null;
		if (teamId == TorchCharacterController.TeamID.e_RedTeam)
		{
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.blueTeam.userInfos)
			{
				if (user.objectId == objectId)
				{
					player = user;
					break;
				}
			}
			
			if (null != player)
			{
				_deathMatchInfo.blueTeam.userInfos.Remove(player);
				_deathMatchInfo.redTeam.userInfos.Add(player);
				
				TorchLogger.Log(string.Format("[ChangeTeam] objectId = {0}, blue -> red", objectId));
			}			
		}
		else if (teamId == TorchCharacterController.TeamID.e_BlueTeam)
		{		
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.redTeam.userInfos)
			{
				if (user.objectId == objectId)
				{
					player = user;
					break;
				}
			}
			
			if (null != player)
			{
				_deathMatchInfo.redTeam.userInfos.Remove(player);
				_deathMatchInfo.blueTeam.userInfos.Add(player);
				
				TorchLogger.Log(string.Format("[ChangeTeam] objectId = {0}, red -> blue", objectId));
			}			
		}
		
		// refresh party pc name color		
		foreach(DictionaryEntry pair in ObjectManager.Instance.GetObjectTable())
		{
			Transform t = pair.Value as Transform;
			if (null == t)
			{
				continue;
			}
			
			_uiController.UpdatePartyPCNameColor(t);
		}		
	}
	#endregion
	
	/// <summary>
	/// One shared list that each call clears and refills, red players first. A list returned
	/// earlier changes on the next call.
	/// </summary>
	List<obritia.Game.DeathMatchInfoNoti.PerUserInfo> players = new List<obritia.Game.DeathMatchInfoNoti.PerUserInfo>();
	public List<obritia.Game.DeathMatchInfoNoti.PerUserInfo> GetAllPlayers()
	{
		players.Clear();
		
		foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.redTeam.userInfos)
		{
			players.Add(user);						
		}
		
		foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.blueTeam.userInfos)
		{
			players.Add(user);						
		}
		
		return players;		
	}
	
	/// <summary>
	/// Hides the result dialog and pause button at once, waits five seconds, resets juggernaut
	/// teams in that mode, hides the resurrect timer, then shows the result with the local team and
	/// the end notice.
	/// </summary>
	IEnumerator Process_ReturnToLobby(obritia.Game.DeathMatchEndNoti endNoti)
	{
		TorchPCLocalController local = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		local.StopResurrectUI();
		
		Instance.ShowResult(false);
		
		_uiController._btnPause.gameObject.SetActiveRecursively(false);
		
		yield return new WaitForSeconds(5.0f);
		
		if (JDConfig.Instance.IsPVP_JuggernautMode())
		{
			Instance.ResetJuggernautMode();
		}
		
		_uiController._resurrectTime.gameObject.SetActiveRecursively(false);
		
		DeathMatchResultMenuController resultMenu = Instance.GetResultMenuController();
		resultMenu.Show(_isRedTeam, endNoti);
	}

	/// <summary>
	/// Elapsed time is measured by the wall clock from the start rather than by counting waits. For
	/// restTime 125.7 after 3 seconds this gives 125 − 3 = 122, shown as "2:02"; the value is
	/// clamped at 0.
	/// </summary>
	IEnumerator Process_Timer(float restTime)
	{
		_uiController._btnTimer.gameObject.SetActiveRecursively(true);
		
		DateTime startTime = DateTime.Now;
		
		// loop
		while(restTime > 0.01f)
		{
			yield return new WaitForSeconds(1.0f);
			
			TimeSpan elapsed = DateTime.Now - startTime;
			
			int restSec = (int)restTime - (int)elapsed.TotalSeconds;
			if (restSec < 0)
			{
			  	restSec = 0;
			}
			
			_uiController._btnTimer.Text = string.Format("{0}:{1:00}", restSec / 60, restSec % 60);
		}
	}
	
	/// <summary>
	/// Clears every row and then fills one per queued notice, so _textNotices needs at least three
	/// rows. Colour tags are stripped only to measure the act width, because they are not drawn; a
	/// width of 200 puts the actor at x −120 and the target at +120.
	/// </summary>
	void updateUI()
	{
		if (JDConfig.Instance.IsPVP_JuggernautMode())
		{
			obritia.Game.DeathMatchInfoNoti.PerUserInfo info = GetPlayer(ObjectManager.Instance.GetLocalPCObjectId(), true);
			if (null == info)
			{
				info = GetPlayer(ObjectManager.Instance.GetLocalPCObjectId(), false);
			}
			
			_textJuggernautGoalScore.Text = string.Format("{0}", GoalScore);
			
		}
		else
		{		
			_textRedScore.Text = RedScore.ToString();
			_textBlueScore.Text = BlueScore.ToString();
			_textGoalScore.Text = GoalScore.ToString();

			if (null != _btnScoreBoardMyTeam)
			{
				Vector2 offset = Vector2.zero;
				if (false == _isRedTeam)
				{				
					offset.x = 0.5f;
				}
				// A U offset of 0.5 shows the other half of the score board texture for a blue
				// local player.
				_btnScoreBoardMyTeam.transform.renderer.material.SetTextureOffset("_MainTex", offset);
			}
		}		
		
		foreach(TextDeathMatchNotice t in _textNotices)
		{
			t.actor.Text = string.Empty;
            t.act.Text = string.Empty;
			t.target.Text = string.Empty;
		}
		
		for (int i = 0; i < _notices.Count; ++i)
		{         
			// remove color tag
            string removedColorTag = _notices[i].act;
            removedColorTag = removedColorTag.Replace("[#FF0000]", string.Empty);
            removedColorTag = removedColorTag.Replace("[#00FF00]", string.Empty);
			removedColorTag = removedColorTag.Replace("[#FFE400]", string.Empty); // streak color
			removedColorTag = removedColorTag.Replace("[#0000FF]", string.Empty); // revenge color
			removedColorTag = removedColorTag.Replace("[#00FFFF]", string.Empty); // ringout color
			
			float width = _textNotices[i].act.GetWidth(removedColorTag);
            
			// update font
            _textNotices[i].act.Text = _notices[i].act;
			
			_textNotices[i].actor.transform.localPosition = Vector3.left * (width / 2.0f + 20.0f);
			_textNotices[i].actor.SetFont(TorchStringTable.Instance.GetFont(_notices[i].actorLangId), TorchStringTable.Instance.GetFontMaterial(_notices[i].actorLangId));
            _textNotices[i].actor.Text = _notices[i].actor;
			
			_textNotices[i].target.transform.localPosition = Vector3.right * (width / 2.0f + 20.0f);
			_textNotices[i].target.SetFont(TorchStringTable.Instance.GetFont(_notices[i].targetLangId), TorchStringTable.Instance.GetFontMaterial(_notices[i].targetLangId));
			_textNotices[i].target.Text = _notices[i].target;
		}
	}
	
	/// <summary>
	/// Searches only the chosen team's list and returns the first record with that id, or null.
	/// </summary>
	public obritia.Game.DeathMatchInfoNoti.PerUserInfo GetPlayer(uint objectId, bool isRedTeam)
	{
		if (isRedTeam)
		{
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.redTeam.userInfos)
			{
				if (user.objectId == objectId)
				{
					return user;
				}					
			}
		}
		else
		{	
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.blueTeam.userInfos)
			{
				if (user.objectId == objectId)
				{
					return user;
				}					
			}
		}
		return null;
	}

	/// <summary>
	/// A matching record is replaced by the passed object, which then sits at the end of the list.
	/// The return right after Remove stops the enumeration; with no match, the record is appended.
	/// </summary>
	void setPlayer(obritia.Game.DeathMatchInfoNoti.PerUserInfo player, bool isRedTeam)
	{
		if (isRedTeam)
		{
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.redTeam.userInfos)
			{
				if (user.objectId == player.objectId)
				{
					_deathMatchInfo.redTeam.userInfos.Remove(user);
					_deathMatchInfo.redTeam.userInfos.Add(player);
					return;
				}					
			}

            TorchLogger.Log(string.Format("[DeathMatchContext][setPlayer] add new red player - objectid {0}", player.objectId));
			_deathMatchInfo.redTeam.userInfos.Add(player);
		}
		else
		{	
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.blueTeam.userInfos)
			{
				if (user.objectId == player.objectId)
				{
					_deathMatchInfo.blueTeam.userInfos.Remove(user);
					_deathMatchInfo.blueTeam.userInfos.Add(player);
					return;
				}					
			}
			
            TorchLogger.Log(string.Format("[DeathMatchContext][setPlayer] add new blue player - objectid {0}", player.objectId));
			_deathMatchInfo.blueTeam.userInfos.Add(player);
		}
	}
	
	/// <summary>
	/// Searches only the given team; returns false and logs when the id isn't there.
	/// </summary>
	bool removePlayer(uint objectId, bool isRedTeam)
	{
		if (isRedTeam)
		{
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.redTeam.userInfos)
			{
				if (user.objectId == objectId)
				{
                    TorchLogger.Log(string.Format("[DeathMatchContext][setPlayer] remove red player - objectid {0}", objectId));
					_deathMatchInfo.redTeam.userInfos.Remove(user);
					return true;
				}					
			}
		}
		else
		{	
			foreach(obritia.Game.DeathMatchInfoNoti.PerUserInfo user in _deathMatchInfo.blueTeam.userInfos)
			{
				if (user.objectId == objectId)
				{
					TorchLogger.Log(string.Format("[DeathMatchContext][setPlayer] remove blue player - objectid {0}", objectId));
					_deathMatchInfo.blueTeam.userInfos.Remove(user);
					return true;
				}					
			}
		}

        TorchLogger.Log(string.Format("[DeathMatchContext][removePlayer] failed to remove player - objectid {0}, isRed {1}", objectId, isRedTeam));
		
		return false;
	}
	
	/// <summary>
	/// Removes the oldest notice each time five seconds pass. The counter resets after each expiry,
	/// so three queued notices leave five seconds apart.
	/// </summary>
	void Update()
	{
		if (_notices.Count > 0)
		{
			_elapsedLastNotice += Time.deltaTime;
			
			if (_elapsedLastNotice >= 5.0f)
			{
				_notices.RemoveAt(0);
				updateUI();
				
				_elapsedLastNotice = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Clears any item abnormal state on the local PC before handing control to the main menu with
	/// the given target.
	/// </summary>
	public void ProcessExit(string targetMenu)
	{
		// remove item abnormal if exist
		TorchPCLocalController localPC = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		if (null != localPC)
		{
			localPC.RemoveItemAbnormal();
		}

		MenuManager.BackToMainMenu(targetMenu);
	}
}

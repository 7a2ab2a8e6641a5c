using UnityEngine;

// the clock of a time attack or tower stage (an object of the stage): it counts the stage's time limit down in the UI root's timer
// (_btnTimer) while it runs; gained time (a resurrect in the tower) is added, its effect flies to the
// timer and the timer pops when it arrives; at 0 the stage is lost (TorchGameResult)
public class TimeAttackContext : MonoBehaviour
{
	private static TimeAttackContext _instance = null;
	public static TimeAttackContext Instance
	{
		get {
			// found in the scene on first use if Awake hasn't run yet
			if (null == _instance)
				_instance = FindObjectOfType(typeof(TimeAttackContext)) as TimeAttackContext;
			return _instance;
		}
	}

	public float _timeLimit = 180.0f;
	public float _resultShowDelay = 3.0f;

	private float _restTime;
	private bool _running = false;
	private uint _towerLevel = 1;
	private UIRootController _uiController = null;

	// the tower's floor being played
	public uint TowerLevel
	{
		get { return _towerLevel; }
		set { _towerLevel = value; }
	}

	void Awake()
	{
		_instance = this;
		// the count starts at _timeLimit as it is when Awake runs; later changes to the limit
		// don't reach it
		_restTime = _timeLimit;

		// the tower: the floor the character is on (the tower menu's start)
		obritia.Game.JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetSelectedCharData();
		// a floor of 0, no selected character or a stage outside the tower leaves the floor at 1
		if (JDConfig.Instance.IsUnlimitTower() && null != charData && charData.towerLevel > 0)
			_towerLevel = charData.towerLevel;
	}

	void Start()
	{
		if (null != UIManager.instance)
			_uiController = UIManager.instance.uiCameras[0].camera.GetComponent<UIRootController>();
		_running = true;
	}

	void Update()
	{
		if (!_running)
			return;

		// clamped so the time never goes below 0 seconds
		_restTime = Mathf.Max(0.0f, _restTime - Time.deltaTime);
		showTime();

		// the time fought, for the result (a normal stage's TorchTimeTrigger counts it the same way)
		Transform pc = ObjectManager.Instance.GetLocalPC();
		TorchPCLocalController pcController = (null != pc) ? pc.GetComponent<TorchPCLocalController>() : null;
		if (null != pcController)
			pcController._gameResult.attackTime += Time.deltaTime;

		// _running is cleared first so the loss is announced only once
		if (_restTime <= 0.0f) {
			_running = false;
			TorchGameResult gameResult = FindObjectOfType(typeof(TorchGameResult)) as TorchGameResult;
			if (null != gameResult)
				gameResult.NoticeGameEnd(false, _resultShowDelay);
		}
	}

	public void StopTimer()
	{
		_running = false;
	}

	public void ResumeTimer()
	{
		_running = true;
	}

	public void AddBonusTime(float seconds)
	{
		// not capped by _timeLimit, so the time left can exceed the starting limit
		_restTime += seconds;
		showTime();
	}

	// a time gained effect has reached the timer
	public void OnFinishTimeGainEffect()
	{
		if (null == _uiController)
			return;
		GameObject timer = _uiController._btnTimer.gameObject;
		// any running animation of the timer is stopped, so each gain's pop starts over at 1.5
		// times size and shrinks to 1 over 0.5 s
		EZAnimator.instance.Stop(timer);
		AnimateScale.Do(timer, EZAnimation.ANIM_MODE.FromTo, new Vector3(1.5f, 1.5f, 1.5f), Vector3.one, EZAnimation.cubicOut, 0.5f);
	}

	private void showTime()
	{
		if (null == _uiController)
			return;
		// rounded up, so the clock reads 0:00 only in its last hundredth of a second: 59.2 s shows
		// 1:00, 0.5 s shows 0:01
		int rest = (int)(_restTime + 0.99f);
		_uiController._btnTimer.gameObject.SetActiveRecursively(true);
		// minutes and two-digit seconds, e.g. 125 s is "2:05"
		_uiController._btnTimer.Text = string.Format("{0}:{1:00}", rest / 60, rest % 60);
	}
}

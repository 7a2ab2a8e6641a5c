using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Game;

// the player's own character. the player's input drives it: the attack button (or Space) plays the basic
// attack's combos, a press during a combo goes on to the next one; the skill buttons (or 1-4) use the
// skills of its slots; the block button (or B) blocks. a skill is its class's (TorchPCSkillTable) at the level the character learned it
// (TorchSkillLevelTable): a melee hit lands on the targets in its reach and angle, a projectile skill fires
// its projectiles; the damage is the skill's DamageRate100 percent of the attack power. offline the hit is
// reckoned here (the target takes it in ProcessHit_Local), in network play it goes to the server (HitReq).
// a finger that goes down in the level UI's joystick area runs it the way it is dragged (in network play the
// run goes to the server: MoveReq, and where it stopped: SyncPosRotReq).
public class TorchPCLocalController : TorchCharacterControllerBase
{
	/// <summary>
	/// This is a percent, so the basic attack does 100 percent of the attack power.
	/// </summary>
	private const int BASIC_ATTACK_DAMAGE_RATE = 100;	// 기본 공격: 공격력 그대로
	private const int SKILL_SLOT_COUNT = 4;
	private const float PUSH_SYNC_INTERVAL = 0.1f;
	private const float MOVE_SYNC_INTERVAL = 0.2f;

	// what the stage's result shows
	public class GameResult
	{
		public float attackTime;		// 제한 시간 동안 싸운 시간
		public bool isGameEnd;
		public int totalDamage;			// 내가 준 데미지
	}

	public int _attackPower = 50;
	public float _defense = 0.0f;
	public float _lockOnRange = 8.0f;			// 공격할 때 이 안의 가장 가까운 적을 바라본다
	public float _manaRegenPerSec = 2.0f;
	public int _rageReqCount = 20;				// 이만큼 때리면 분노 모드
	public float _rageDuration = 10.0f;
	public float _hitStateDuration = 0.4f;
	public float _knockdownDuration = 1.2f;
	public float _resurrectWaitTime = 5.0f;		// 대전에서 죽은 뒤 부활까지
	public MeleeWeaponTrail _leftWeaponTrail;
	public MeleeWeaponTrail _rightWeaponTrail;

	[HideInInspector]
	public GameResult _gameResult = new GameResult();
	[HideInInspector]
	public TorchPCInfo _info = new TorchPCInfo();
	[HideInInspector]
	public TorchPCSkillTable.Skill[] _skillList = new TorchPCSkillTable.Skill[0];

	private int[] _skillSlots = new int[0];
	private Dictionary<int, float> _coolTimeEnds = new Dictionary<int, float>();
	private int _currSkillIndex = -1;
	private bool _reserveNextCombo = false;
	private int _rageCount = 0;
	private bool _isRageMode = false;
	private bool _isBlocking = false;
	private JoystickController _joystick = null;
	private int _joystickFingerId = -1;
	private Vector2 _joystickStartPos = Vector2.zero;
	private float _moveSyncTime = 0.0f;
	private int _weaponAttackMin = 0;			// 착용한 무기의 공격력 (강화 포함): 한 번 때릴 때마다 이 안에서
	private int _weaponAttackMax = 0;
	private float _attackRate = 1.0f;			// 패시브의 AttackPer1000
	/// <summary>
	/// The passives add to this in applyStats.
	/// </summary>
	private float _criticalDamageRate = CRITICAL_DAMAGE_RATE;

	protected override void Awake()
	{
		base.Awake();
		_isPC = true;
		gameObject.layer = charPCLayer;
		if (TeamID.e_NoTeam == _teamID)
			_teamID = TeamID.e_SingleTeam;

		// the selected character: its class, name and skills
		_info = TorchPCInfo.FromSelectedChar();
		uint classType = PridaRix.JDGameData.GetSelCharClassType();
		// A class type of 0 keeps the prefab's type.
		if (0 != classType)
			_objectType = (TorchRaceContext.eRaceID)classType;
		if (string.IsNullOrEmpty(_OwnerNetId))
			_OwnerNetId = _info.simpleInfo.name;

		if (0 == _objectId)
			_objectId = (int)ObjectManager.OFFLINE_LOCAL_PC_OBJECT_ID;
		ObjectManager.Instance.SetLocalPC(transform, (uint)_objectId);
		// The stats go onto the maxima before InitStatus sets the status up.
		applyStats();
		InitStatus(0, 0);
		buildSkillList();
	}

	protected override void Start()
	{
		// The items are loaded from the _info that Awake filled.
		loadEquipment(_info);
		_joystick = FindObjectOfType(typeof(JoystickController)) as JoystickController;
		base.Start();
	}

	// the stats on top of the class's base (the prefab's) by the rule of TorchPCInfo.GetStats
	private void applyStats()
	{
		TorchPCInfo.Stats stats = _info.GetStats();
		_MaxHP += stats.maxHp;
		_MaxMana += stats.maxMana;
		_attackPower += stats.attack;
		// The level and item defense is added to the base before the rate multiplies it: (10 +
		// 12.5) x 1.1 = 24.75.
		_defense = (_defense + stats.defense) * stats.defenseRate;
		_weaponAttackMin = stats.weaponAttackMin;
		_weaponAttackMax = stats.weaponAttackMax;
		// The rate is set rather than added, since Stats starts it at 1.
		_attackRate = stats.attackRate;
		_criticalProb += stats.criticalProb;
		_criticalDamageRate += stats.criticalDamageRate;
		// A passive DecRageReqCount of 3 makes a req count of 20 need 17 hits.
		_rageReqCount -= stats.decRageReqCount;
		_rageDuration += stats.rageDuration;
	}

	// how many times a critical hit of the attacker does: the local PC's own rate (its passives), else CRITICAL_DAMAGE_RATE
	public static float CriticalDamageRate(Transform attacker)
	{
		TorchPCLocalController pc = (null != attacker) ? attacker.GetComponent<TorchPCLocalController>() : null;
		return (null != pc) ? pc._criticalDamageRate : CRITICAL_DAMAGE_RATE;
	}

	void OnDestroy()
	{
		// The object is removed only while this is still the registered local PC.
		if (ObjectManager.Instance.GetLocalPC() == transform)
			ObjectManager.Instance.RemoveObject(GetObjectId());
	}

	// the class's skills at the character's levels; a slot a skill group (slot i the group i + 1): the skill of the
	// group the character equipped (SkillRelocationDialog), else the one it learned, else the one every character
	// has (AutoLearn, TorchSkillLevelTable.GetDefaultSkillIndex); -1 when it has none
	private void buildSkillList()
	{
		_skillList = GetSkillList(_objectType, _info);
		_skillSlots = new int[SKILL_SLOT_COUNT];
		for (int slot = 0; slot < SKILL_SLOT_COUNT; ++slot) {
			int learned = -1, equipped = -1;
			foreach (JDSaveData_v1.PerSkillInfo skill in _info.skills) {
				// Indexes outside the class list, such as the passives above 1000, fit no slot.
				SkillLevelData levelData = (skill.skillIndex < _skillList.Length && null != _skillList[skill.skillIndex]) ? _skillList[skill.skillIndex]._levelData : null;
				if (null == levelData || levelData.SkillGroup != slot + 1)
					continue;
				// Among several learned or equipped skills of one group, the last one in
				// _info.skills wins.
				learned = (int)skill.skillIndex;
				if (skill.equiped)
					equipped = learned;
			}
			// The default can be -1, and useSlot then does nothing.
			_skillSlots[slot] = (equipped >= 0) ? equipped : (learned >= 0) ? learned : TorchSkillLevelTable.GetDefaultSkillIndex(_objectType, slot + 1);
		}
	}

	// the class's skills at the levels the player character of info has (level 1 for the ones it has not
	// learned); the simulated PCs' too
	public static TorchPCSkillTable.Skill[] GetSkillList(TorchRaceContext.eRaceID classType, TorchPCInfo info)
	{
		TorchPCSkillTable.Skill[] skillList = TorchPCSkillTable.Instance.GetSkillList(classType);
		// Index 0, the attack button's skill, gets no level data here.
		for (int i = 1; i < skillList.Length; ++i) {
			if (null != skillList[i])
				skillList[i]._levelData = TorchSkillLevelTable.GetSkillLevelData(classType, (uint)i, skillLevel(info, i));
		}
		return skillList;
	}

	private static uint skillLevel(TorchPCInfo info, int skillIndex)
	{
		foreach (JDSaveData_v1.PerSkillInfo skill in info.skills) {
			if (skill.skillIndex == (uint)skillIndex)
				return skill.skillLevel;
		}
		return 1;
	}

	//---------------------------------
	// 입력
	void Update()
	{
		if (IsDeadReserved())
			return;

		// Only one key is taken per frame, and B toggles blocking.
		if (Input.GetKeyDown(KeyCode.Space))
			OnBtnAttack();
		else if (Input.GetKeyDown(KeyCode.Alpha1))
			OnBtnSkill1();
		else if (Input.GetKeyDown(KeyCode.Alpha2))
			OnBtnSkill2();
		else if (Input.GetKeyDown(KeyCode.Alpha3))
			OnBtnSkill3();
		else if (Input.GetKeyDown(KeyCode.Alpha4))
			OnBtnSkill4();
		else if (Input.GetKeyDown(KeyCode.B))
			Block(!_isBlocking);
		updateJoystick();

		// At 2 per second, a 0.02 s frame adds 0.04 mana.
		AddMana(_manaRegenPerSec * Time.deltaTime);
	}

	//---------------------------------
	// 이동: the finger that went down in the joystick's area shows the joystick there; while it is down the PC runs
	// the way it is dragged from there (not while it attacks or is hit); lifted, the joystick goes and the PC stops
	private void updateJoystick()
	{
		if (null == _joystick)
			return;
		for (int i = 0; i < Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);
			// Only one finger owns the joystick, and other fingers that go down are ignored. The
			// owning finger goes on to run on the same frame it goes down.
			if (TouchPhase.Began == touch.phase && _joystickFingerId < 0 && _joystick.IsInJoystickInputArea(touch.position.x, touch.position.y)) {
				_joystickFingerId = touch.fingerId;
				_joystickStartPos = touch.position;
				// The joystick is placed relative to the screen's centre: a touch at (100, 200) on
				// a 1280x720 screen puts it at (-540, -160).
				_joystick.transform.localPosition = new Vector3(touch.position.x - 0.5f * Screen.width, touch.position.y - 0.5f * Screen.height, _joystick.transform.localPosition.z);
				_joystick.SetActive(true);
			}
			if (touch.fingerId != _joystickFingerId)
				continue;
			if (TouchPhase.Ended == touch.phase || TouchPhase.Canceled == touch.phase) {
				_joystickFingerId = -1;
				_joystick.SetActive(false);
				stopRun();
			}
			else {
				run(touch.position - _joystickStartPos);
			}
		}
	}

	// the knob as far as the joystick lets it; the PC turns the way it points on the screen (as the camera looks
	// at the ground) and runs at its run speed
	private void run(Vector2 drag)
	{
		// The knob may travel the joystick's size less its own: with 200 and 80, a 300 drag is
		// clamped to 120.
		float reach = _joystick.GetJoystickSize().x - _joystick.GetJoystickDirSize().x;
		Vector2 knob = (drag.magnitude > reach) ? drag.normalized * reach : drag;
		if (null != _joystick._joystickDir)
			_joystick._joystickDir.localPosition = new Vector3(knob.x, knob.y, 1.0f);
		// A drag shorter than one pixel, or a state that may not move, stops the run.
		if (drag.sqrMagnitude < 1.0f || IsMoveRestrictedState() || !IsCancelableState()) {
			stopRun();
			return;
		}

		Transform cam = Camera.mainCamera.transform;
		Vector3 forward = cam.forward;
		Vector3 right = cam.right;
		// The camera axes are flattened so that a tilted camera does not aim the run into the
		// ground.
		forward.y = right.y = 0.0f;
		Vector3 dir = (drag.x * right.normalized + drag.y * forward.normalized).normalized;
		transform.rotation = Quaternion.LookRotation(dir);
		if (eCharState.e_Move_Running != _charState) {
			_charState = eCharState.e_Move_Running;
			// Starting the timer full makes the first frame of a run send at once.
			_moveSyncTime = MOVE_SYNC_INTERVAL;
			if (null != _animContext.runAnim)
				animation.CrossFade(_animContext.runAnim.name);
		}
		float speed = _animContext.runSpeed * _affect_SpeedModifier * _moveSpeedFactor;
		_prevPos = transform.position;
		transform.position += speed * Time.deltaTime * dir;
		RaycastHit hit;
		// A step with no floor under it is undone.
		if (!GetFloor(out hit))
			transform.position = _prevPos;

		// network play: where it runs to, a few times a second
		_moveSyncTime += Time.deltaTime;
		if (!Network.Instance._offlineMode && _moveSyncTime >= MOVE_SYNC_INTERVAL) {
			_moveSyncTime = 0.0f;
			// The goal is two intervals ahead: at speed 5 with an interval of 0.2, that is 2
			// units.
			Network.Instance.SendMoveReq(GetObjectId(), transform.position, transform.position + 2.0f * MOVE_SYNC_INTERVAL * speed * dir);
		}
	}

	private void stopRun()
	{
		if (eCharState.e_Move_Running != _charState)
			return;
		// Nothing is sent unless the PC was running.
		setIdle();
		if (!Network.Instance._offlineMode)
			Network.Instance.SendSyncPosRotReq(GetObjectId(), transform.position, transform.rotation, true);
	}

	public void OnBtnAttack()
	{
		// The basic attack is skill index 0.
		UseSkill(0);
	}

	public void OnBtnSkill1() { useSlot(0); }
	public void OnBtnSkill2() { useSlot(1); }
	public void OnBtnSkill3() { useSlot(2); }
	public void OnBtnSkill4() { useSlot(3); }

	private void useSlot(int slot)
	{
		if (slot < _skillSlots.Length && _skillSlots[slot] >= 0)
			UseSkill(_skillSlots[slot]);
	}

	// 막기: while it blocks, a hit does half its damage and no hit state
	public void Block(bool isBlock)
	{
		_isBlocking = isBlock && !IsDeadReserved();
		if (null != _blockEffect)
			_blockEffect.gameObject.SetActiveRecursively(_isBlocking);
	}

	public bool IsBlocking()
	{
		return _isBlocking;
	}

	// the skill of that index: its first combo, or the next one when pressed during the skill's combo;
	// refused while hit, dead, cooling down or short of mana
	public void UseSkill(int skillIndex)
	{
		if (!enabled || IsDeadReserved())
			return;
		TorchPCSkillTable.Skill skill = (skillIndex >= 0 && skillIndex < _skillList.Length) ? _skillList[skillIndex] : null;
		if (null == skill) {
			TorchLogger.LogWarning(string.Format("[TorchPCLocalController] {0} has no skill {1}", _objectType, skillIndex));
			return;
		}

		// During an attack, a press of the same skill reserves its next combo, and a press of any
		// other skill is dropped.
		if (IsAttackState()) {
			if (skillIndex == _currSkillIndex)
				_reserveNextCombo = true;
			return;
		}
		if (!IsCancelableState() || _isBlocking)
			return;

		float coolTimeEnd;
		if (_coolTimeEnds.TryGetValue(skillIndex, out coolTimeEnd) && Time.time < coolTimeEnd)
			return;
		// A skill with no level data costs no mana and has no cooldown.
		if (null != skill._levelData) {
			if (_currMana < skill._levelData.ManaCost)
				return;
			_currMana -= skill._levelData.ManaCost;
			_coolTimeEnds[skillIndex] = Time.time + skill._levelData.Cooltime;
		}

		StartCoroutine(Process_Attack(skill, 0));
	}

	//---------------------------------
	// 공격
	IEnumerator Process_Attack(TorchPCSkillTable.Skill skill, int comboIndex)
	{
		_currSkillIndex = skill._skillIndex;
		// The reservation is cleared at each combo's start, so only a press during this combo
		// chains.
		_reserveNextCombo = false;
		faceTarget();

		bool isMelee = (TorchPCSkillTable.SkillCategory.SkillCategory_Melee == skill._skillCategory);
		_charState = isMelee ? eCharState.e_SkillAttack_Melee : eCharState.e_SkillAttack_Projectile;
		_currAttackAnimName = string.Format("skill{0}_{1}", skill._skillIndex, comboIndex);
		animation.CrossFade(_currAttackAnimName, 0.05f);

		float elapsed = 0.0f;
		float duration;
		int comboCount;
		if (isMelee) {
			TorchPCSkillTable.ComboData combo = skill._meleeContext._combos[comboIndex];
			comboCount = skill._meleeContext._combos.Length;
			duration = combo._duration;
			for (int i = 0; i < combo._hitDetects.Length; ++i) {
				TorchPCSkillTable.HitDetectContext hitDetect = combo._hitDetects[i];
				// Hit times count from the combo's start, so only the difference to the elapsed
				// time is waited.
				yield return new WaitForSeconds(Mathf.Max(0.0f, hitDetect._hitTime - elapsed));
				elapsed = Mathf.Max(elapsed, hitDetect._hitTime);
				// A hit that interrupted the attack ends it before any hit detection.
				if (!IsAttackState())
					yield break;
				detectHits(skill, comboIndex, i, hitDetect);
			}
		}
		else {
			TorchPCSkillTable.ProjectileCombo shot = skill._projContext._projCombos[comboIndex];
			comboCount = skill._projContext._projCombos.Length;
			duration = shot._duration;
			yield return new WaitForSeconds(shot._fireTime);
			elapsed = shot._fireTime;
			if (!IsAttackState())
				yield break;
			fire(skill, comboIndex, shot);
		}

		yield return new WaitForSeconds(Mathf.Max(0.0f, duration - elapsed));
		if (!IsAttackState())
			yield break;		// 맞아서 끊겼다

		// On the last combo the reservation is ignored.
		if (_reserveNextCombo && comboIndex + 1 < comboCount) {
			StartCoroutine(Process_Attack(skill, comboIndex + 1));
			yield break;
		}
		_currSkillIndex = -1;
		setIdle();
	}

	public override int GetCurrAttackSkillIndex()
	{
		return IsAttackState() ? _currSkillIndex : -1;
	}

	// the nearest target within the lock-on range: marked, and faced
	private void faceTarget()
	{
		Transform nearest = null;
		// The search is compared on the ground plane and starts at the range squared, so only
		// targets within range count.
		float nearestDist = _lockOnRange * _lockOnRange;
		foreach (Collider col in Physics.OverlapSphere(transform.position, _lockOnRange, charLayerMask)) {
			TorchCharacterController target = col.GetComponent<TorchCharacterController>();
			if (null == target || target == this || !target.IsValidLocalAttackTarget(this))
				continue;
			Vector3 dist = target.transform.position - transform.position;
			dist.y = 0.0f;
			if (dist.sqrMagnitude < nearestDist) {
				nearestDist = dist.sqrMagnitude;
				nearest = target.transform;
			}
		}

		MarkAsTarget(nearest);
		if (null != nearest) {
			Vector3 dir = nearest.position - transform.position;
			dir.y = 0.0f;
			// This keeps LookRotation from getting a zero vector when the target stands on the PC.
			if (dir.sqrMagnitude > 0.0001f)
				transform.rotation = Quaternion.LookRotation(dir);
		}
	}

	// the target the PC attacks (null: none); its HP shows
	public void MarkAsTarget(Transform target)
	{
		_mainTarget = target;
		if (null != target && null != _uiController)
			_uiController.ShowMobHP(target);
	}

	private int damageRate(TorchPCSkillTable.Skill skill)
	{
		return (null != skill._levelData) ? skill._levelData.DamageRate100 : BASIC_ATTACK_DAMAGE_RATE;
	}

	// the attack power's percent (with the weapon's roll and the passives' rate)
	public override int CalcAttack(int skillDamagePercOrDamage)
	{
		// Random.Range's int max is exclusive, hence the +1. Attack 50, a roll of 12, rate 1.15
		// and 150 percent give 106.95, which rounds to 107.
		float attack = (_attackPower + UnityEngine.Random.Range(_weaponAttackMin, _weaponAttackMax + 1)) * _attackRate * skillDamagePercOrDamage / 100.0f;
		if (_isRageMode)
			attack *= _RAGE_MODE_SPEEDMODIFIER;
		return (int)(attack + 0.5f);
	}

	// the targets of the hit: in its range and within half its angle of where the PC faces
	private void detectHits(TorchPCSkillTable.Skill skill, int comboIndex, int hitDetectIndex, TorchPCSkillTable.HitDetectContext hitDetect)
	{
		HitStatusAttr attr = skill._applyWeaponElemental ? ApplyElementalAttack(hitDetect._applyAttr) : hitDetect._applyAttr;
		List<TorchCharacterController> targets = new List<TorchCharacterController>();
		foreach (Collider col in Physics.OverlapSphere(transform.position, hitDetect._range, charLayerMask)) {
			TorchCharacterController target = col.GetComponent<TorchCharacterController>();
			// A character with several colliders is taken only once.
			if (null == target || target == this || targets.Contains(target) || !target.IsValidLocalAttackTarget(this))
				continue;
			Vector3 dir = target.transform.position - transform.position;
			dir.y = 0.0f;
			// A target on top of the PC counts as in front. An angle of 90 allows 45 degrees to
			// each side.
			if (dir.sqrMagnitude > 0.0001f && Vector3.Angle(transform.forward, dir) > 0.5f * hitDetect._angle)
				continue;
			targets.Add(target);
		}
		if (0 == targets.Count)
			return;

		// One damage roll serves every target. Offline each target rolls its own critical; in
		// network play one critical flag goes with the request.
		int damage = CalcAttack(damageRate(skill));
		if (!Network.Instance._offlineMode) {
			Network.Instance.SendHitReq(GetObjectId(), (uint)skill._skillIndex, (uint)comboIndex, (uint)hitDetectIndex, transform.position, targets, damage, isCritical());
			return;
		}

		foreach (TorchCharacterController target in targets) {
			bool critical = isCritical();
			if (target.ProcessHit_Local(transform, (uint)skill._skillIndex, (uint)comboIndex, (uint)hitDetectIndex, damage, attr,
										false, critical, transform.position, transform.rotation.eulerAngles.y) && attr.applyDamage)
				AddRageCount();
		}
	}

	private bool isCritical()
	{
		// A _criticalProb of 0.15 is a 15 percent chance, and 0 never crits.
		return UnityEngine.Random.Range(0.0f, 1.0f) < _criticalProb;
	}

	private void fire(TorchPCSkillTable.Skill skill, int comboIndex, TorchPCSkillTable.ProjectileCombo shot)
	{
		GameObject prefab = Resources.Load(shot._projectile) as GameObject;
		if (null == prefab) {
			TorchLogger.LogError("[TorchPCLocalController] cannot load projectile " + shot._projectile);
			return;
		}

		Vector3 pos = transform.position + Vector3.up + 0.5f * transform.forward;
		GameObject proj = Instantiate(prefab, pos, transform.rotation) as GameObject;
		ProjectileBase projectile = proj.GetComponent<ProjectileBase>();
		if (null == projectile)
			return;
		// The projectile is given the skill's percent, not a reckoned damage.
		projectile.Initialize(damageRate(skill), transform, _mainTarget, (uint)skill._skillIndex, (uint)comboIndex, shot._applyAttr,
							  null, isCritical(), false, 1.0f, 1.0f, false);
	}

	// the attack with the weapon's elemental option on it (the local PC's weapon)
	public static HitStatusAttr ApplyElementalAttack(HitStatusAttr attr)
	{
		Transform pc = ObjectManager.Instance.GetLocalPC();
		TorchPCLocalController local = (null != pc) ? pc.GetComponent<TorchPCLocalController>() : null;
		if (null == local || TorchItemDef.ItemData.OptionName.None == local._currWeaponElementalOption)
			return attr;

		// A new attr is made so the skill table's own attr gets no element.
		HitStatusAttr elementalAttr = new HitStatusAttr();
		attr.CopyTo(elementalAttr);
		switch (local._currWeaponElementalOption) {
		case TorchItemDef.ItemData.OptionName.Elemental_Fire:
			elementalAttr._elementalType = ElementalType.Elemental_Fire;
			break;
		case TorchItemDef.ItemData.OptionName.Elemental_Ice:
			elementalAttr._elementalType = ElementalType.Elemental_Ice;
			break;
		case TorchItemDef.ItemData.OptionName.Elemental_Poison:
			elementalAttr._elementalType = ElementalType.Elemental_Poison;
			break;
		}
		return elementalAttr;
	}

	// a hit that did damage fills the rage; full, the PC is in rage mode for a while (stronger, faster)
	public void AddRageCount()
	{
		// Hits during rage do not count toward the next rage.
		if (_isRageMode)
			return;
		_rageCount++;
		if (_rageCount >= _rageReqCount)
			StartCoroutine(Process_RageMode());
	}

	IEnumerator Process_RageMode()
	{
		_isRageMode = true;
		_rageCount = 0;
		ShowRageEffect(true);
		// The same modifier raises both the speed and, in CalcAttack, the attack.
		SetSpeedBoostBySkill(_RAGE_MODE_SPEEDMODIFIER);
		yield return new WaitForSeconds(_rageDuration);
		ResetSpeedBoostBySkill();
		ShowRageEffect(false);
		_isRageMode = false;
	}

	//---------------------------------
	// 피격
	public override bool ProcessHit_Local(Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex, int damage, HitStatusAttr applyAttr,
										  bool isProjectile, bool isCritical, Vector3 skillStartPos, float skillStartRotY)
	{
		if (!base.ProcessHit_Local(attacker, skillIndex, comboIndex, hitDetectIndex, damage, applyAttr, isProjectile, isCritical, skillStartPos, skillStartRotY))
			return false;
		if (Network.Instance._offlineMode)
			processHit_Offline(attacker, skillIndex, applyAttr, skillStartPos, skillStartRotY);
		return true;
	}

	// a critical doubles the hit, the defense comes off it, blocking halves it; at least 1
	protected override void CalcDamage(Transform attacker, ref int damage, ref bool isCritical, HitStatusAttr attr)
	{
		float dmg = damage;
		if (isCritical)
			dmg *= CRITICAL_DAMAGE_RATE;
		// The defense comes off before blocking halves the rest: 100 - 24.75 = 75.25, and blocking
		// makes it 37.625, which rounds to 38. A defense above the damage still leaves 1.
		dmg -= _defense;
		if (_isBlocking)
			dmg *= 0.5f;
		dmg *= _damageReductionModifier;
		damage = Mathf.Max(1, (int)(dmg + 0.5f));
	}

	// the skill's level adds to the resist priority of its hits
	public override ResistPriority GetResistPriority(int hitSkillIndex)
	{
		ResistPriority priority = base.GetResistPriority(hitSkillIndex);
		TorchPCSkillTable.Skill skill = (hitSkillIndex >= 0 && hitSkillIndex < _skillList.Length) ? _skillList[hitSkillIndex] : null;
		if (null != skill && null != skill._levelData) {
			priority._hitStateResistPriority += skill._levelData.HitResistPriorityIncVal;
			priority._pushResistPriority += skill._levelData.PushResistPriorityIncVal;
		}
		return priority;
	}

	// hit: knocked down or staggered unless blocking or the resist priority holds, pushed back along the attack
	public override void HitEffect(Transform attacker, int hitSkillIndex, HitStatusAttr attr, float pushRotation, bool applyLocalHitResponse, bool applyNetSyncResponse = false)
	{
		if (IsDeadReserved() || null == attr)
			return;

		// Blocking prevents the hit state, including stun and knockdown.
		bool isGotoHitState = (attr.isGotoHitState || attr.isKnockdowned || attr.isStunned) && !_isBlocking;
		bool isPushBack = Mathf.Abs(attr.pushBackDist) > 0.01f && attr.pushBackDuration > 0.01f;
		CalcResist(attacker, hitSkillIndex, attr, ref isGotoHitState, ref isPushBack);

		if (isGotoHitState) {
			// A stun lasts as long as the attr says; other hit states last as long as the PC's own
			// durations.
			float duration = attr.isStunned ? attr.stunDuration : (attr.isKnockdowned ? _knockdownDuration : _hitStateDuration);
			eCharState state = attr.isStunned ? eCharState.e_Stunned : (attr.isKnockdowned ? eCharState.e_Hit_Knockdowned : eCharState.e_Hit_Standing);
			// The hit ends the current skill.
			_currSkillIndex = -1;
			StartCoroutine(Process_HitState(state, duration));
		}
		else {
			StartCoroutine(Process_HitReaction(_isBlocking));
		}

		if (isPushBack)
			pushBack(attacker, pushRotation, attr.pushBackDist * (_isBlocking ? 0.5f : 1.0f), attr.pushBackDuration);

		StartCoroutine(WaitForHitEffectEnd());
		StartCoroutine(UpdateCharHitColor(attr));
	}

	// in network play the PC sends where it is pushed to, a few times a second
	public void SendPushSyncToServer(ref float accumTime)
	{
		// The caller adds up the time, and it is reset on each send, so at most ten sends go out a
		// second.
		if (accumTime < PUSH_SYNC_INTERVAL)
			return;
		accumTime = 0.0f;
		Network.Instance.SendSyncPosRotReq(GetObjectId(), transform.position, transform.rotation, false);
	}

	//---------------------------------
	// 죽음, 부활
	public override void Kill(Transform attacker, Vector3 attackPos)
	{
		if (IsDeadReserved())
			return;
		base.Kill(attacker, attackPos);
		_hitStateLockDuration = -1.0f;
		_isBlocking = false;

		// 대전에서는 잠시 뒤 서버가 부활시킨다: 그때까지 남은 시간을 보인다
		if (JDConfig.Instance.IsPVP())
			StartCoroutine("Process_ResurrectTime");
		// 보스 레이드에서는 젬으로 부활할지 묻는다
		else if (JDConfig.Instance.IsBossRaid())
			BossRaidContext.Instance.ShowResurrect();
	}

	IEnumerator Process_ResurrectTime()
	{
		if (null == _uiController)
			yield break;
		UIButton resurrectTime = _uiController._resurrectTime;
		resurrectTime.gameObject.SetActiveRecursively(true);
		// The countdown is in whole seconds: 5.7 shows 5, 4, 3, 2, 1.
		for (int rest = (int)_resurrectWaitTime; rest > 0; --rest) {
			resurrectTime.Text = rest.ToString();
			yield return new WaitForSeconds(1.0f);
		}
		resurrectTime.gameObject.SetActiveRecursively(false);
	}

	public void StopResurrectUI()
	{
		StopCoroutine("Process_ResurrectTime");
		if (null != _uiController)
			_uiController._resurrectTime.gameObject.SetActiveRecursively(false);
	}

	public const uint EXP_PER_LEVEL = 100;		// 다음 레벨까지의 경험치: 레벨 x 100

	// exp the character gained (a stage's or a boss raid's reward) goes onto the selected character's exp; each
	// level's exp (level x EXP_PER_LEVEL) filled raises the level, the rest stays as exp
	public void UpdateExp(int exp)
	{
		JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetSelectedCharData();
		if (null == charData || exp <= 0)
			return;
		// The cast is done after the exp > 0 check, so it never wraps.
		charData.exp += (uint)exp;
		// Level 0 would need 0 exp and loop forever. At level 3, 250 exp plus 200 makes 450, which
		// is at least 300, so level 4 is reached with 150 left.
		while (charData.level > 0 && charData.exp >= charData.level * EXP_PER_LEVEL) {
			charData.exp -= charData.level * EXP_PER_LEVEL;
			++charData.level;
		}
		PridaRix.JDGameData.SetDirty();
	}

	// the abnormal states items put on the PC (speed, damage reduction, elemental) go
	public void RemoveItemAbnormal()
	{
		StopAllElementalAffects();
		TurnOffElementalEffects();
		ResetSpeedModifier();
		ResetDamageReductionModifier();
	}
}

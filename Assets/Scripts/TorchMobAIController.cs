using UnityEngine;
using obritia.Game;
using System;
using System.Collections;
using System.Collections.Generic;

// a monster. offline it waits where it stands until the local PC comes into its sight, chases it and
// attacks it with its attacks (AttackContext) when it is in reach, until the stage is over; in network
// play the server moves it.
// hit, it takes the damage less its defense and resistance, shows its HP, and goes into the hit state the
// hit asks for (standing, knocked down, in the air, stunned) and is pushed back, unless its resist priority
// holds against the attacker's (CalcResist); at 0 HP it dies and leaves the stage.
public class TorchMobAIController : TorchCharacterControllerBase
{
	public enum AIAttackType
	{
		Melee,
		Projectile,
		Summon,
	}

	// a hit of a melee attack: when it lands, how far and how wide it reaches, what it does
	[Serializable]
	public class HitDetector
	{
		public float hitTime = 0.3f;
		public float range = 2.0f;
		public float angle = 120.0f;
		public HitStatusAttr applyAttr;
	}

	// a shot of a projectile attack: the prefab, when it leaves, what it does
	[Serializable]
	public class ProjDetector
	{
		public float fireTime = 0.3f;
		public Transform projectile;
		public HitStatusAttr applyAttr;
	}

	// one of the mob's attacks, by its skill index
	[Serializable]
	public class AttackContext
	{
		public uint skillIndex;
		public AIAttackType attackType = AIAttackType.Melee;
		public int damage = 10;
		public float range = 2.0f;			// 이 거리 안에 들어오면 공격한다
		public float duration = 1.0f;
		public float coolTime = 2.0f;
		public HitDetector[] hitDetects = new HitDetector[0];
		public ProjDetector[] projDetectors = new ProjDetector[0];
	}

	public string _mobName = "Mob";
	public float _sightRange = 8.0f;
	public float _defense = 0.0f;				// 방어력: 맞은 데미지에서 뺀다
	public float _damageResist = 0.0f;			// 저항: 남은 데미지에서 이 비율만큼 줄인다
	public float _hitStateDuration = 0.5f;
	public float _knockdownDuration = 1.5f;
	public float _airHitDuration = 1.0f;
	public float _deadDuration = 2.0f;			// 죽은 뒤 사라지기까지
	public AttackContext[] _attackContexts = new AttackContext[0];

	private Dictionary<uint, float> _nextAttackTimes = new Dictionary<uint, float>();

	public AttackContext GetAttackContextBySkillIndex(uint skillIndex)
	{
		foreach (AttackContext atk in _attackContexts) {
			if (atk.skillIndex == skillIndex)
				return atk;
		}
		return null;
	}

	protected override void Awake()
	{
		base.Awake();
		_isPC = false;
		_teamID = TeamID.e_Mob;
		gameObject.layer = charMobLayer;
		// Registers with ObjectManager and keeps the id it gives. The mob is removed both in
		// DestroyChar and again in OnDestroy.
		_objectId = (int)ObjectManager.Instance.AddObject(transform, (uint)_objectId);
		InitStatus(0, 0);
	}

	void OnDestroy()
	{
		ObjectManager.Instance.RemoveObject(GetObjectId());
	}

	//---------------------------------
	// AI
	void Update()
	{
		// The AI runs offline only, and a mob marked dead makes no more decisions.
		if (IsDeadReserved() || !Network.Instance._offlineMode)
			return;
		// No new decision is made during a hit, attack, stun or push. Those states end through
		// their own coroutines.
		if (IsHitState() || IsAttackState() || eCharState.e_Stunned == _charState || _isPushedByHit)
			return;

		Transform target = findTarget();
		if (null == target) {
			setIdle();
			return;
		}

		Vector3 toTarget = target.position - transform.position;
		toTarget.y = 0.0f;
		// Skipped when standing on the target, since LookRotation of a zero vector is not usable.
		if (toTarget.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(toTarget);

		float dist = toTarget.magnitude;
		AttackContext atk = readyAttack(dist);
		if (null != atk) {
			StartCoroutine(Process_Attack(atk));
			return;
		}

		// Attacks are tried before chasing. In reach of the shortest attack but with everything on
		// cool time, the mob idles. Out of that reach, it chases even if a longer attack is only
		// cooling down.
		if (dist > minAttackRange()) {
			// chase
			if (eCharState.e_Move_Running != _charState) {
				_charState = eCharState.e_Move_Running;
				if (null != _animContext.runAnim)
					animation.CrossFade(_animContext.runAnim.name);
			}
			float speed = _animContext.runSpeed * _affect_SpeedModifier * _moveSpeedFactor;
			// The step is capped so the mob stops at 0.9 of its shortest reach rather than running
			// into the PC. The cap is always positive here because dist is above that reach.
			// Example: speed 4 at deltaTime 0.02 gives 0.08; with dist 2.05 and reach 2, the cap
			// is 0.25, so the step is 0.08.
			Vector3 step = Mathf.Min(speed * Time.deltaTime, dist - 0.9f * minAttackRange()) * toTarget.normalized;
			_prevPos = transform.position;
			transform.position += step;
		}
		else {
			setIdle();
		}
	}

	// the local PC when it is alive and in sight, and the stage is not over
	private Transform findTarget()
	{
		Transform pc = ObjectManager.Instance.GetLocalPC();
		if (null == pc)
			return null;
		TorchPCLocalController pcController = pc.GetComponent<TorchPCLocalController>();
		if (null == pcController || pcController.IsDeadReserved() || pcController._gameResult.isGameEnd || !pcController.IsValidLocalAttackTarget(this))
			return null;
		Vector3 dist = pc.position - transform.position;
		dist.y = 0.0f;
		// Compared squared and ignoring height: a sight of 8 accepts a squared flat distance up to
		// 64.
		return (dist.sqrMagnitude <= _sightRange * _sightRange) ? pc : null;
	}

	private float minAttackRange()
	{
		float range = float.MaxValue;
		foreach (AttackContext atk in _attackContexts)
			range = Mathf.Min(range, atk.range);
		// With no attacks, the reach counts as 1. The mob chases to within 1 and then idles, since
		// readyAttack always gives null.
		return (float.MaxValue == range) ? 1.0f : range;
	}

	// an attack whose reach the target is in and whose cool time is over
	private AttackContext readyAttack(float dist)
	{
		// The first ready attack in array order wins, so the array order sets the priority.
		foreach (AttackContext atk in _attackContexts) {
			float next;
			// An attack never used yet has no entry and is ready.
			if (_nextAttackTimes.TryGetValue(atk.skillIndex, out next) && Time.time < next)
				continue;
			if (dist <= atk.range)
				return atk;
		}
		return null;
	}

	protected override void setIdle()
	{
		// Returns early when already idle, so the idle state is not set again every frame while
		// nothing is in sight.
		if (eCharState.e_Idle == _charState)
			return;
		base.setIdle();
	}

	IEnumerator Process_Attack(AttackContext atk)
	{
		// Cool time counts from the start of the attack. With coolTime 2 and duration 1, the same
		// attack can come again 1 s after this one ends.
		_nextAttackTimes[atk.skillIndex] = Time.time + atk.coolTime;
		_charState = (AIAttackType.Projectile == atk.attackType) ? eCharState.e_SkillAttack_Projectile : eCharState.e_SkillAttack_Melee;
		// The clip is named from the skill index: skill 3 plays "attack3", so the mob's animation
		// needs that clip.
		_currAttackAnimName = "attack" + atk.skillIndex;
		animation.CrossFade(_currAttackAnimName);

		float elapsed = 0.0f;
		if (AIAttackType.Projectile == atk.attackType) {
			for (int i = 0; i < atk.projDetectors.Length; ++i) {
				ProjDetector shot = atk.projDetectors[i];
				// Times are measured from the attack start, and each wait covers only the gap
				// since the last one. Hit times 0.3 and 0.5 wait 0.3 and then 0.2. A time earlier
				// than the one before fires with no wait, because elapsed never goes back.
				yield return new WaitForSeconds(Mathf.Max(0.0f, shot.fireTime - elapsed));
				elapsed = Mathf.Max(elapsed, shot.fireTime);
				// A hit or stun that changes state during the wait cancels the remaining hits, and
				// the mob is not set idle.
				if (!IsAttackState())
					yield break;
				fire(atk, (uint)i, shot);
			}
		}
		else {
			for (int i = 0; i < atk.hitDetects.Length; ++i) {
				HitDetector hit = atk.hitDetects[i];
				yield return new WaitForSeconds(Mathf.Max(0.0f, hit.hitTime - elapsed));
				elapsed = Mathf.Max(elapsed, hit.hitTime);
				if (!IsAttackState())
					yield break;
				detectHits(atk, (uint)i, hit);
			}
		}

		// Waits out whatever is left of the duration; there is no wait if the hits ran past it.
		yield return new WaitForSeconds(Mathf.Max(0.0f, atk.duration - elapsed));
		// Returns to idle only if still attacking, so a hit state taken meanwhile is kept.
		if (IsAttackState())
			setIdle();
	}

	private void detectHits(AttackContext atk, uint hitDetectIndex, HitDetector hit)
	{
		// The sphere finds targets all around; the angle test then keeps those within half the
		// angle on either side of forward (120 gives 60° each way). A target at the very centre
		// always passes.
		foreach (Collider col in Physics.OverlapSphere(transform.position, hit.range, charLayerMask)) {
			TorchCharacterController target = col.GetComponent<TorchCharacterController>();
			if (null == target || target == this || !target.IsValidLocalAttackTarget(this))
				continue;
			Vector3 dir = target.transform.position - transform.position;
			dir.y = 0.0f;
			if (dir.sqrMagnitude > 0.0001f && Vector3.Angle(transform.forward, dir) > 0.5f * hit.angle)
				continue;
			target.ProcessHit_Local(transform, atk.skillIndex, 0, hitDetectIndex, CalcAttack(atk.damage), hit.applyAttr,
									false, false, transform.position, transform.rotation.eulerAngles.y);
		}
	}

	private void fire(AttackContext atk, uint comboIndex, ProjDetector shot)
	{
		if (null == shot.projectile)
			return;
		// The shot starts 1 up and 1 ahead of the mob and is aimed at the local PC.
		Transform proj = Instantiate(shot.projectile, transform.position + Vector3.up + transform.forward, transform.rotation) as Transform;
		ProjectileBase projectile = proj.GetComponent<ProjectileBase>();
		if (null != projectile)
			projectile.Initialize(atk.damage, transform, ObjectManager.Instance.GetLocalPC(), atk.skillIndex, comboIndex, shot.applyAttr,
								  null, false, false, 1.0f, 1.0f, false);
	}

	//---------------------------------
	// 피격
	public override bool ProcessHit_Local(Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex, int damage, HitStatusAttr applyAttr,
										  bool isProjectile, bool isCritical, Vector3 skillStartPos, float skillStartRotY)
	{
		if (!base.ProcessHit_Local(attacker, skillIndex, comboIndex, hitDetectIndex, damage, applyAttr, isProjectile, isCritical, skillStartPos, skillStartRotY))
			return false;
		if (Network.Instance._offlineMode)		// 네트워크 플레이에서는 서버의 DamageNoti 가 나머지를 한다
			processHit_Offline(attacker, skillIndex, applyAttr, skillStartPos, skillStartRotY);
		return true;
	}

	// the damage of a hit as it lands: a critical doubles it (the local PC's passives may raise that); the defense comes off it and the resistance
	// takes its part of the rest (the ticks of an elemental hit go around both); at least 1
	protected override void CalcDamage(Transform attacker, ref int damage, ref bool isCritical, HitStatusAttr attr)
	{
		// Example: damage 100, a critical rate of 2, defense 20, resist 0.25, reduction modifier 1
		// gives (200 - 20) * 0.75 = 135. The non-critical hit gives 60. Defense above the damage
		// goes negative and ends at 1.
		float dmg = damage;
		bool elementalTick = (null != attr && ElementalType.Elemental_None != attr._elementalType && !attr._isStartElemental);
		if (!elementalTick) {
			if (isCritical)
				dmg *= TorchPCLocalController.CriticalDamageRate(attacker);
			dmg = (dmg - _defense) * (1.0f - _damageResist);
		}
		dmg *= _damageReductionModifier;
		// Adding 0.5 before the cast rounds halves up for positive values, so 59.5 becomes 60.
		damage = Mathf.Max(1, (int)(dmg + 0.5f));
	}

	public override void ChangeHp(Transform attacker, int hpDelta, bool bCritical, int resultHp = -1)
	{
		base.ChangeHp(attacker, hpDelta, bCritical, resultHp);
		if (null != _uiController)
			_uiController.ShowMobHP(transform);
	}

	// the hit state the hit asks for, unless the resist priority holds: stunned, in the air, knocked
	// down or standing (a flinch when it holds); pushed back along the attack unless that holds too
	public override void HitEffect(Transform attacker, int hitSkillIndex, HitStatusAttr attr, float pushRotation, bool applyLocalHitResponse, bool applyNetSyncResponse = false)
	{
		if (IsDeadReserved() || null == attr)
			return;

		// Any of the four flags asks for a hit state. CalcResist may then clear the hit state, the
		// push, or both.
		bool isGotoHitState = attr.isGotoHitState || attr.isKnockdowned || attr.isGotoAirHitState || attr.isStunned;
		// A push needs both a distance and a duration above 0.01. A negative distance counts,
		// because its size is what is tested.
		bool isPushBack = Mathf.Abs(attr.pushBackDist) > 0.01f && attr.pushBackDuration > 0.01f;
		CalcResist(attacker, hitSkillIndex, attr, ref isGotoHitState, ref isPushBack);

		if (isGotoHitState) {
			eCharState state;
			float duration;
			// Order of precedence is stun, then air, then knockdown, then standing. A mob already
			// knocked down stays down even under a standing hit.
			if (attr.isStunned) {
				state = eCharState.e_Stunned;
				duration = attr.stunDuration;
			}
			else if (attr.isGotoAirHitState) {
				// A mob already in an air hit state gets e_Hit_Air; one that is not gets
				// e_Hit_Flying.
				state = IsAirHitState() ? eCharState.e_Hit_Air : eCharState.e_Hit_Flying;
				duration = _airHitDuration;
			}
			else if (attr.isKnockdowned || IsKnockdowned()) {
				state = eCharState.e_Hit_Knockdowned;
				duration = _knockdownDuration;
			}
			else {
				state = eCharState.e_Hit_Standing;
				duration = _hitStateDuration;
			}
			// The attack's lock time replaces the mob's own duration for every state, a stun
			// included.
			if (attr.hitLockDuration > 0.0f)
				duration = attr.hitLockDuration;
			StartCoroutine(Process_HitState(state, duration));
		}
		else if (!IsHitState()) {
			StartCoroutine(Process_HitReaction(false));
		}

		if (isPushBack)
			pushBack(attacker, pushRotation, attr.pushBackDist, attr.pushBackDuration);

		StartCoroutine(WaitForHitEffectEnd());
		StartCoroutine(UpdateCharHitColor(attr));
		if (null != attacker)
			PlayHitSound(attacker, hitSkillIndex, 0);
	}

	//---------------------------------
	// 죽음
	public override void Kill(Transform attacker, Vector3 attackPos)
	{
		// A second Kill does nothing.
		if (IsDeadReserved())
			return;
		base.Kill(attacker, attackPos);
		_hitStateLockDuration = -1.0f;
		// With its collider off, the body no longer turns up in OverlapSphere, so it takes no more
		// melee hits.
		if (null != collider)
			collider.enabled = false;
		if (null != _uiController)
			_uiController.ShowMobHP(transform);
		DestroyChar(transform, _deadDuration);
	}

	// out of the stage at once, its body after delaySec
	public override void DestroyChar(Transform charTransform, float delaySec)
	{
		base.DestroyChar(charTransform, delaySec);
		// The mob leaves ObjectManager at once, while its body stays for delaySec (_deadDuration,
		// 2 s by default, after Kill).
		ObjectManager.Instance.RemoveObject(GetObjectId());
		Destroy(gameObject, delaySec);
	}
}

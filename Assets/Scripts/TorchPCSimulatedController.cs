using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Game;

// another player's character in network play. the server's notices move it (MoveNoti: it runs to the
// point; SyncPosNoti: it is put there) and hit it (DamageNoti: ProcessHit_Simulated); it shows its
// hits and its death but reckons none: what its player does comes from the server
public class TorchPCSimulatedController : TorchCharacterControllerBase
{
	public float _hitStateDuration = 0.4f;
	public float _knockdownDuration = 1.2f;
	public MeleeWeaponTrail _leftWeaponTrail;
	public MeleeWeaponTrail _rightWeaponTrail;

	[HideInInspector]
	public TorchPCInfo _info = new TorchPCInfo();
	[HideInInspector]
	public TorchPCSkillTable.Skill[] _skillList = new TorchPCSkillTable.Skill[0];

	private Vector3 _goalPos = Vector3.zero;
	private List<ProjectileBase> _damageSyncProjectiles = new List<ProjectileBase>();

	protected override void Awake()
	{
		base.Awake();
		_isPC = true;
		gameObject.layer = charPCLayer;
	}

	void OnDestroy()
	{
		// The object is removed whether or not the server still lists it.
		ObjectManager.Instance.RemoveObject(GetObjectId());
	}

	// the room's player it plays (Network.SpawnLocalPC): its id, class, name, team, HP and skills; its equipped items on it,
	// and its max HP and MP by the local PC's rule (TorchPCInfo.GetStats)
	public void SetPlayer(CharacterTotalInfo player, TeamID teamId)
	{
		// _info has to be filled first because loadEquipment and GetStats read it.
		_info = TorchPCInfo.FromRoomPlayer(player);
		SetObjectId(player.instanceInfo.objectId);
		SetObjectType((TorchRaceContext.eRaceID)player.simpleInfo.objectType);
		SetTeamID(teamId);
		_OwnerNetId = player.simpleInfo.name;
		loadEquipment(_info);
		TorchPCInfo.Stats stats = _info.GetStats();
		// Only max HP and MP are taken from the stats, and the server's current HP and MP go in
		// after them.
		_MaxHP += stats.maxHp;
		_MaxMana += stats.maxMana;
		InitStatus(player.instanceInfo.curHp, player.instanceInfo.curMp);

		_skillList = TorchPCLocalController.GetSkillList(_objectType, _info);
	}

	//---------------------------------
	// 이동
	void Update()
	{
		if (eCharState.e_Move_Sync != _charState)
			return;

		Vector3 toGoal = _goalPos - transform.position;
		toGoal.y = 0.0f;
		float step = _animContext.runSpeed * _affect_SpeedModifier * _moveSpeedFactor * Time.deltaTime;
		// Within a step of the goal, the PC is put on the goal so it does not overshoot, keeping
		// its own height.
		if (toGoal.magnitude <= step) {
			transform.position = new Vector3(_goalPos.x, transform.position.y, _goalPos.z);
			setIdle();
			return;
		}
		// Here toGoal is longer than a step, so it is never zero.
		transform.rotation = Quaternion.LookRotation(toGoal);
		transform.position += step * toGoal.normalized;
	}

	// runs to the point the server says
	public override void MoveChar_Simulated(Vector3 goalPos)
	{
		// Moves are ignored while dead or in a hit state.
		if (IsDeadReserved() || IsHitState())
			return;
		_goalPos = goalPos;
		_charState = eCharState.e_Move_Sync;
		if (null != _animContext.runAnim)
			animation.CrossFade(_animContext.runAnim.name);
	}

	// put where the server says
	public void SyncPosRot(Vector3 pos, float rotY)
	{
		// The PC keeps its own height.
		transform.position = new Vector3(pos.x, transform.position.y, pos.z);
		transform.rotation = Quaternion.Euler(0.0f, rotY, 0.0f);
		if (eCharState.e_Move_Sync == _charState)
			setIdle();
	}

	//---------------------------------
	// 투사체: 서버의 DamageNoti 에 맞춰 맞는다
	public void RegisterDamageSyncProjectile(ProjectileBase projectile)
	{
		// Destroyed projectiles compare equal to null and are dropped here.
		_damageSyncProjectiles.RemoveAll(p => null == p);
		_damageSyncProjectiles.Add(projectile);
	}

	// the server says the projectile of that skill and combo has hit: it goes
	public void EndDamageSyncProjectile(uint skillIndex, uint comboIndex)
	{
		_damageSyncProjectiles.RemoveAll(p => null == p);
		// The first match for the skill and combo is taken; another one of the same pair waits for
		// the next notice.
		ProjectileBase projectile = _damageSyncProjectiles.Find(p => p.IsSameProjectile(skillIndex, comboIndex));
		if (null == projectile)
			return;
		_damageSyncProjectiles.Remove(projectile);
		Destroy(projectile.gameObject, 0.0f);
	}

	//---------------------------------
	// 피격
	public override void HitEffect(Transform attacker, int hitSkillIndex, HitStatusAttr attr, float pushRotation, bool applyLocalHitResponse, bool applyNetSyncResponse = false)
	{
		if (IsDeadReserved() || null == attr)
			return;

		// A simulated PC is never stunned, never blocks and is not pushed back here.
		if (attr.isGotoHitState || attr.isKnockdowned)
			StartCoroutine(Process_HitState(attr.isKnockdowned ? eCharState.e_Hit_Knockdowned : eCharState.e_Hit_Standing,
											attr.isKnockdowned ? _knockdownDuration : _hitStateDuration));
		else
			StartCoroutine(Process_HitReaction(false));

		StartCoroutine(WaitForHitEffectEnd());
		StartCoroutine(UpdateCharHitColor(attr));
		// A hit sound plays only when there is an attacker.
		if (null != attacker)
			PlayHitSound(attacker, hitSkillIndex, 0);
	}
}

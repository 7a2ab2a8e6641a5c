using UnityEngine;
using System.Collections;

// what the stage's characters (TorchPCLocalController, TorchPCSimulatedController, TorchMobAIController) do
// alike on top of TorchCharacterController: idle at the start, the hit state they are put in for a while,
// their death; for the ones that reckon hits offline, the rest of a hit (death or its elemental affect and
// its show) and the push back along the attack
public class TorchCharacterControllerBase : TorchCharacterController
{
	public const float CRITICAL_DAMAGE_RATE = 2.0f;

	/// <summary>
	/// Each Process_HitState takes the next serial. An older one that sees a newer serial stops
	/// without going idle, so only the latest hit state decides when idle returns.
	/// </summary>
	private int _hitStateSerial = 0;

	protected override void Start()
	{
		base.Start();
		if (null != _animContext.idleAnim)
			animation.CrossFade(_animContext.idleAnim.name);
	}

	// a player character's equipped items on it (TorchPCInfo.items): the customizer loads its weapon with the item's
	// option and its parts (cloth)
	protected void loadEquipment(TorchPCInfo info)
	{
		TorchCharacterCustomizer customizer = GetComponent<TorchCharacterCustomizer>();
		if (null == customizer)
			return;
		foreach (obritia.Game.JDSaveData_v1.PerItemInfo item in info.items) {
			// Items that are not equipped, or that have no item data, are skipped.
			TorchItemDef.ItemData itemData = item.equiped ? PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)item.itemType) : null;
			if (null == itemData)
				continue;
			if (itemData.IsWeapon())
				customizer.LoadWeapon(itemData.name, itemData.option);
			else if (itemData.IsCloth())
				customizer.LoadCustomizingPart(itemData);
		}
	}

	protected virtual void setIdle()
	{
		_charState = eCharState.e_Idle;
		if (null != _animContext.idleAnim)
			animation.CrossFade(_animContext.idleAnim.name);
	}

	//---------------------------------
	// 피격
	// in network play a projectile of the local PC that lands here goes to the server as the PC's hit (HitReq), as its
	// melee hits do; the server's DamageNoti does the rest
	public override bool ProcessHit_Local(Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex, int damage, HitStatusAttr applyAttr,
										  bool isProjectile, bool isCritical, Vector3 skillStartPos, float skillStartRotY)
	{
		if (!base.ProcessHit_Local(attacker, skillIndex, comboIndex, hitDetectIndex, damage, applyAttr, isProjectile, isCritical, skillStartPos, skillStartRotY))
			return false;
		if (isProjectile && !obritia.Game.Network.Instance._offlineMode && null != attacker && attacker == ObjectManager.Instance.GetLocalPC() && applyAttr.applyDamage)
			obritia.Game.Network.Instance.SendHitReq(attacker.GetComponent<TorchCharacterController>().GetObjectId(), skillIndex, comboIndex, hitDetectIndex, skillStartPos,
										new System.Collections.Generic.List<TorchCharacterController> { this }, damage, isCritical);
		return true;
	}

	// offline the hit that TorchCharacterController.ProcessHit_Local took is reckoned here: at 0 HP the
	// character dies, else an elemental hit starts its affect and the hit shows
	protected void processHit_Offline(Transform attacker, uint skillIndex, HitStatusAttr applyAttr, Vector3 skillStartPos, float skillStartRotY)
	{
		// HP is a float, so anything below 0.01 counts as zero.
		if (_currHP < 0.01f) {
			Kill(attacker, (null != attacker) ? attacker.position : skillStartPos);
			return;
		}

		if (null != applyAttr && ElementalType.Elemental_None != applyAttr._elementalType && applyAttr._isStartElemental) {
			_elementalAttackerContext.damage = (int)applyAttr._elementalContext._elementalAffectVal;
			_elementalAttackerContext.attr = applyAttr;
			SetElementalAttr(attacker, applyAttr);
		}
		HitEffect(attacker, (int)skillIndex, applyAttr, skillStartRotY, true);
	}

	// pushed pushDist along pushRotation by the attacker's hit
	protected void pushBack(Transform attacker, float pushRotation, float pushDist, float pushDuration)
	{
		uint attackerId = 0;
		// Without an attacker controller the push is keyed as id 0, so such pushes replace one
		// another.
		TorchCharacterController attackerController = (null != attacker) ? attacker.GetComponent<TorchCharacterController>() : null;
		if (null != attackerController)
			attackerId = attackerController.GetObjectId();
		// One push per attacker: a new hit from the same attacker overwrites its entry instead of
		// adding one.
		_pushBackList[attackerId] = new PushBackContext(attackerId, pushRotation, pushDist, pushDuration, transform);
		// Only one push coroutine is started; while it runs, new entries only join the list.
		if (!_isPushedByHit)
			StartCoroutine(Process_PushByHit(attacker));
	}

	// in the hit state for duration, then idle; a new hit state or the death ends it
	protected IEnumerator Process_HitState(eCharState state, float duration)
	{
		int serial = ++_hitStateSerial;
		_charState = state;
		_hitStateLockDuration = duration;
		AnimationClip clip = hitAnim(state);
		if (null != clip)
			animation.CrossFade(clip.name, 0.05f);

		// The check comes after the yield, so a newer hit state or a reserved death that arrives
		// during the wait stops this one before it can call setIdle.
		while (_hitStateLockDuration > 0.0f) {
			yield return null;
			if (serial != _hitStateSerial || IsDeadReserved())
				yield break;
			_hitStateLockDuration -= Time.deltaTime;
		}
		setIdle();
	}

	private AnimationClip hitAnim(eCharState state)
	{
		switch (state) {
		case eCharState.e_Stunned: return _animContext.stunAnim;
		case eCharState.e_Hit_Flying: return _animContext.hit_flyingAnim;
		case eCharState.e_Hit_Air: return _animContext.hit_airAnim;
		case eCharState.e_Hit_Knockdowned: return _animContext.hit_knockdownAnim;
		default: return _animContext.hit_standingAnim;
		}
	}

	//---------------------------------
	// 죽음
	public override void Kill(Transform attacker, Vector3 attackPos)
	{
		// A second Kill does nothing.
		if (IsDeadReserved())
			return;
		base.Kill(attacker, attackPos);
		// This stops the hit state and push coroutines so they cannot set idle or move the
		// character after death.
		StopAllCoroutines();
		_charState = eCharState.e_Dead;
		if (null != _animContext.dead_standingAnim)
			animation.CrossFade(_animContext.dead_standingAnim.name);
	}
}

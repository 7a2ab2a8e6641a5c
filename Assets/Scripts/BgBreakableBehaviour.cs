/*
 * A breakable background object. Awake registers it with ObjectManager as a background object and
 * starts its status. Hits go through the base controller, and in offline mode it dies once its HP
 * drops below 0.01. Dying disables its collider and, when _breakDamage is above 0, hits each valid
 * character within _breakRadius. It then leaves ObjectManager and is destroyed after
 * _brokenDuration.
 */
using UnityEngine;
using obritia.Game;

// a breakable thing of the stage's background (a barrel, a crate): hit, it loses HP; at 0 it breaks,
// hitting what is around it with its own hit (_hitStatusAttr) for _breakDamage, and leaves the stage
public class BgBreakableBehaviour : TorchCharacterController
{
	public HitStatusAttr _hitStatusAttr = new HitStatusAttr();
	public int _breakDamage = 0;
	public float _breakRadius = 3.0f;
	public float _brokenDuration = 1.0f;		// 부서진 조각이 남아 있는 시간

	protected override void Awake()
	{
		base.Awake();
		_teamID = TeamID.e_BgObject;
		gameObject.layer = charInteractiveObjLayer;
		_objectId = (int)ObjectManager.Instance.AddObject(transform, (uint)_objectId);
		ObjectManager.Instance.AddBgObject(gameObject);
		InitStatus(0, 0);
	}

	void OnDestroy()
	{
		ObjectManager.Instance.RemoveObject(GetObjectId());
	}

	public override bool ProcessHit_Local(Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex, int damage, HitStatusAttr applyAttr,
										  bool isProjectile, bool isCritical, Vector3 skillStartPos, float skillStartRotY)
	{
		if (!base.ProcessHit_Local(attacker, skillIndex, comboIndex, hitDetectIndex, damage, applyAttr, isProjectile, isCritical, skillStartPos, skillStartRotY))
			return false;
		// The 0.01 threshold lets a float HP left just above zero still count as broken; this
		// local kill happens in offline mode only.
		if (Network.Instance._offlineMode && _currHP < 0.01f)
			Kill(attacker, skillStartPos);
		return true;
	}

	public override void Kill(Transform attacker, Vector3 attackPos)
	{
		// A death already reserved returns at once, so that case does no second blast or destroy.
		if (IsDeadReserved())
			return;
		base.Kill(attacker, attackPos);
		_charState = eCharState.e_Dead;
		if (null != collider)
			collider.enabled = false;

		if (_breakDamage > 0 && Network.Instance._offlineMode) {
			foreach (Collider col in Physics.OverlapSphere(transform.position, _breakRadius, charLayerMask)) {
				TorchCharacterController target = col.GetComponent<TorchCharacterController>();
				// Skips anything without a character controller, this object itself, and targets
				// that IsValidLocalAttackTarget rejects for this attacker.
				if (null == target || target == this || !target.IsValidLocalAttackTarget(this))
					continue;
				Vector3 dir = target.transform.position - transform.position;
				dir.y = 0.0f;
				// The hit faces from here to the target on the ground plane, e.g. a target 3 units
				// along +x gives rotY 90. A target within 0.01 of the centre gets 0, since
				// LookRotation needs a non-zero direction.
				float rotY = (dir.sqrMagnitude > 0.0001f) ? Quaternion.LookRotation(dir).eulerAngles.y : 0.0f;
				target.ProcessHit_Local(transform, 0, 0, 0, _breakDamage, _hitStatusAttr, false, false, transform.position, rotY);
			}
		}

		DestroyChar(transform, _brokenDuration);
	}

	public override void DestroyChar(Transform charTransform, float delaySec)
	{
		base.DestroyChar(charTransform, delaySec);
		ObjectManager.Instance.RemoveObject(GetObjectId());
		Destroy(gameObject, delaySec);
	}
}

/*
 * Places a ground area effect at the owner's position that lasts for the skill's max-combo ratio
 * times the slow duration, then destroys itself. Only when the owner is the local PC, a coroutine
 * scans a sphere around the effect every 0.2 seconds and hits each non-dead enemy on another team
 * at most once. Damage, critical, push direction and hit attributes come from the fields that
 * Initialize fills through the base class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundStickyProjectileUpdater : ProjectileBase
{
	private float _affectDuration = 0f;
	public float _affectRadii = 1.6f;

	TorchPCLocalController _localPCController = null;

	public override void Initialize(int damage, Transform owner, Transform target, uint skillIndex, uint comboIndex, TorchCharacterController.HitStatusAttr attr, Transform socket, bool critical, bool isChargeAttack, float chargePct, float speedModifier, bool syncWithDamage)
	{
		_damage = damage;
		_Owner = owner;
		_target = null;
		_Socket = null;
		_skillIndex = skillIndex;
		_comboIndex = comboIndex;
		_critical = critical;
		_speedModifier = speedModifier;
		setHitStatusAttr(owner, skillIndex, attr);

		_skillStartPos = owner.position;
		_skillStartRotY = owner.rotation.eulerAngles.y;
		_needToSyncWithDamage = syncWithDamage;

		transform.position = _skillStartPos;

		float comboRatio = 1f;
		_localPCController = _Owner.GetComponent<TorchPCLocalController>();
		if( null != _localPCController ) {
			// MaxCombo is read as a percentage, so a MaxCombo of 150 gives a ratio of 1.5. If the
			// owner has neither controller, the ratio stays 1.
			comboRatio = _localPCController._skillList[skillIndex]._levelData.MaxCombo / 100f;
		}
		else
		{
			TorchPCSimulatedController pcSimulController = _Owner.GetComponent<TorchPCSimulatedController>();
			if( null != pcSimulController ) {
				comboRatio = pcSimulController._skillList[skillIndex]._levelData.MaxCombo / 100f;
			}
		}
		// For example, a ratio of 1.5 and a slowDuration of 2 give an effect lasting 3 seconds.
		_affectDuration = comboRatio * _applyAttr.slowDuration;

		// owner가 local pc이면 Enemy Detection 
		if( owner == ObjectManager.Instance.GetLocalPC() ) {
			StartCoroutine( Process_DetectEnemies() );
		}

		// The coroutine runs on this object, so destroying it at _affectDuration also ends any
		// scanning that is still going on.
		Destroy( transform.gameObject, _affectDuration );
	}


	List<Transform> _targetList = new List<Transform>();
	private IEnumerator Process_DetectEnemies()
	{
		float accumTime = 0f;
		_targetList.Clear();

		// accumTime grows by a fixed 0.2 per pass, so a 3 second effect scans 15 times.
		while( accumTime < _affectDuration ) {
			Collider[] cols = Physics.OverlapSphere(transform.position, _affectRadii, TorchCharacterController.charLayerMask);
			foreach( Collider hit in cols ) {
				TorchCharacterController controller = hit.transform.GetComponent<TorchCharacterController>();
				
				if( null != controller && controller.GetCharState() != TorchCharacterController.eCharState.e_Dead ) {
					uint targetObjectId = controller.GetObjectId();

					// self skip
					TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();
					// Any character on the owner's team is skipped, which includes the owner.
					if( null != ownerController && ownerController.GetTeamID() == controller.GetTeamID() ) {
						continue;
					}

					// 중복 타격 체크
					bool isDuplicatedHit = false;
					// This is a linear search over every target hit so far, and that list grows by
					// one entry per hit enemy.
					for( int index = 0; index < _targetList.Count; index ++ ) {
						if(hit.transform == _targetList[index]) {
							isDuplicatedHit = true;
							break;
						}
					}
					if(isDuplicatedHit) {
						continue;
					}

					// Adding 0.5 before the int cast rounds a positive value to the nearest whole
					// number, so 37.6 becomes 38.
					int damage = (int)( _chargeDamageMultiplier * ownerController.CalcAttack(_damage) + 0.5f); 

					// 타격 위치
					float pushRotation = _skillStartRotY;
					// When this is false, targets are pushed along the owner's facing at cast
					// time. When it is true, they are pushed straight away from the effect's
					// center on the ground plane.
					if(_pushFromAttackPosToTarget) {
						Vector3 targetDir = hit.transform.position - transform.position;
						targetDir.y = 0;
						
						Quaternion attackRot = Quaternion.LookRotation(targetDir);
						pushRotation = attackRot.eulerAngles.y;
					}


					bool isHit = controller.ProcessHit_Local( _Owner, _skillIndex, _comboIndex, 0, damage, _applyAttr, true, _critical, SkillStartPos, pushRotation);
					if( isHit ) {
						TorchPCLocalController pcController = ownerController as TorchPCLocalController;
						if( null != pcController && _applyAttr.applyDamage ) {
							pcController.AddRageCount();
						}

					}
					// Only the first enemy processed can be critical, whether or not
					// ProcessHit_Local reported a hit.
					_critical = false;

					// Special Attack은 한번만 처리.. 
					_targetList.Add(hit.transform );
				}
			}

			yield return new WaitForSeconds( 0.2f );
            accumTime += 0.2f;
		}
	}
}

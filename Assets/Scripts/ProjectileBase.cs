/*
 * Holds the hit context that a spawned projectile carries. Initialize stores owner, skill and
 * combo, hit attributes, start position and facing, and turns the charge percentage into a damage
 * multiplier. It can also register the projectile with a simulated owner so hits follow server
 * damage packets. Every frame, LateUpdate either steers toward the target while it stays inside a
 * forward cone, or keeps the projectile on the owner's socket for as long as the owner is
 * attacking.
 */
using UnityEngine;
using Network = obritia.Game.Network;


public class ProjectileBase : MonoBehaviour
{
    public bool _pushFromAttackPosToTarget = false;
    public bool _chaseTarget = false;
    /// <summary>
    /// The projectile keeps chasing while the dot product of its forward vector and the target
    /// direction stays above this value. A value of 0.17 is about 80 degrees to either side.
    /// </summary>
    public float _chaseThresholdCos = 0.17f;
    protected Transform _Owner = null;
    protected Transform _Socket = null;
    protected Transform _target = null;
    protected int _damage = 50;
    protected uint _skillIndex = 0;
    protected uint _comboIndex = 0;
    protected TorchCharacterController.HitStatusAttr _applyAttr = null;
    protected bool _bChaseFinished = false;
    protected bool _critical = false;
    protected Vector3 _skillStartPos;
    protected float _skillStartRotY;
    protected bool _isChargeAttack;
    protected float _chargePct = 1f;
    protected float _chargeDamageMultiplier = 1f;
    protected float _speedModifier = 1f;

    protected bool _needToSyncWithDamage = false;

    public virtual void Initialize(int damage, Transform owner, Transform target, uint skillIndex, uint comboIndex, TorchCharacterController.HitStatusAttr attr, Transform socket, bool critical, bool isChargeAttack, float chargePct, float speedModififer, bool syncWithDamage)
    {
        _damage = damage;
        _Owner = owner;
        _target = target;
        _Socket = socket;
        _skillIndex = skillIndex;
        _comboIndex = comboIndex;
        setHitStatusAttr( owner, skillIndex, attr );
        _bChaseFinished = false;
        _critical = critical;
        _skillStartPos = owner.position;
        _skillStartRotY = owner.rotation.eulerAngles.y;
        _isChargeAttack = isChargeAttack;
        _chargePct = chargePct;
        _speedModifier = speedModififer;
        _needToSyncWithDamage = syncWithDamage;

        // The charge percentage falls into one of three steps. For example, 0.5 gives 0.6, and 0.9
        // gives the full multiplier.
        if( chargePct <= 0.33f ) {
            _chargeDamageMultiplier = 0.1f;
        } else if( chargePct <= 0.66f ) {
            _chargeDamageMultiplier = 0.6f;
        } else {
            _chargeDamageMultiplier = 1f;
        }

        // 서버 패킷에 맞춰 투사체를 명중시키려면 등록해야 한다. 
        if( _needToSyncWithDamage ) {
            // Only owners with a simulated controller register, so a local owner never registers
            // here.
            TorchPCSimulatedController pcSimulatedController = _Owner.GetComponent<TorchPCSimulatedController>();
            if( null != pcSimulatedController ) {
                pcSimulatedController.RegisterDamageSyncProjectile(this);
            }
        }
    }


    /// <summary>
    /// Returns true only when both the skill index and the combo index match.
    /// </summary>
    public bool IsSameProjectile(uint skillIndex, uint comboIndex)
    {
        if( _skillIndex == skillIndex && _comboIndex == comboIndex ) {
            return true;
        }

        return false;
    }

    protected void setHitStatusAttr( Transform owner, uint skillIndex, TorchCharacterController.HitStatusAttr attr )
    {
        if( null != attr ) {
            _applyAttr = attr;

            // 해당 처리가 Local PC 에만 필요함으로 체크한다. 
            Transform localPCTransform = ObjectManager.Instance.GetLocalPC();
            // The elemental substitution only happens in offline mode and only for the local PC.
            // Otherwise attr is stored exactly as it was passed in.
            if( Network.Instance._offlineMode && localPCTransform == owner ) {
                TorchPCLocalController localPC = localPCTransform.GetComponent<TorchPCLocalController>();
                // The bounds check keeps an out-of-range skill index from reaching the skill list.
                if( skillIndex < localPC._skillList.LongLength ) {
                    TorchPCSkillTable.Skill applySkill = localPC._skillList[skillIndex];
                    if( null != applySkill && applySkill._applyWeaponElemental ) {
                        _applyAttr = TorchPCLocalController.ApplyElementalAttack(attr);   // weapon의 element속성을 attack에 반영시킨다. 
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces the step value that Initialize picked from chargePct.
    /// </summary>
    public void UpdateChargeDamageRatio( float ratio )
    {
        _chargeDamageMultiplier = ratio;
    }

    public Vector3 SkillStartPos
    {
        get { return _skillStartPos; }
    }

    public float SkillStartRotY
    {
        get { return _skillStartRotY; }
    }


    public Transform GetOwner()
    {
        return _Owner;
    }

    void LateUpdate()
    {
        // Chasing takes priority over following the socket. Once the target leaves the cone,
        // _bChaseFinished stays true until Initialize runs again.
        if( _chaseTarget && _target && _bChaseFinished == false ) {
			Vector3 targetDir = _target.transform.position - transform.position;
            targetDir.y = 0f;

            if( Vector3.Dot( transform.forward, targetDir.normalized ) > _chaseThresholdCos ) {
               Quaternion newRot = Quaternion.LookRotation(targetDir);
               // The turn is capped at 0.5 degrees per frame, so the turning speed depends on the
               // frame rate.
               transform.rotation = Quaternion.RotateTowards(transform.rotation, newRot, 0.5f);
            }
            else {
               _bChaseFinished = true;
            }
            
		}
        else if( null != _Socket ) {
            TorchCharacterController controller = _Owner.GetComponent<TorchCharacterController>();
            // update position per frame .. 
            if( null != controller ) {
                if( controller.IsAttackState() == false ) {
                    // The projectile only exists while the owner's attack lasts, and it is removed
                    // as soon as the owner leaves the attack state.
                    Destroy(gameObject, 0f);
                    return;
                }
                transform.position = _Socket.position;
                transform.rotation = _Owner.rotation;
            }
        }
    }
}

/*
 * Places a timed ground trap near the target and damages enemies standing in it. Initialize sets
 * the position with SetSpawnPos, plays every child particle system and starts
 * Process_DetectEnemies, so nothing happens without an Initialize call. Start schedules
 * destruction after _intialDelay plus _lifeTime, which limits the detection loop in real time.
 * After the delay, the loop checks a sphere and damages living characters of other teams, once
 * each unless _hitDetectSameTarget allows repeat hits at an interval.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class RandomGroundTrapUpdater : ProjectileBase
{
    /// <summary>
    /// 0 places the trap on the target; any other value places it on a ring around the target,
    /// rotated in 45-degree steps from the target's facing.
    /// </summary>
    public int _spawnIndex = 0;
    public float _affectRadii = 1.6f;
    public float _intialDelay = 1.0f;
    public float _lifeTime = 2.0f;

    public bool _hitDetectSameTarget = false;
    public float _hitDetectIntervalForSameTarget = 0.8f;

    void Start()
    {
        GameObject.Destroy(transform.gameObject, _intialDelay + _lifeTime);
    }

    void SetSpawnPos()
    {
        // The ring radius is 4.5 times the effect radius, so 1.6 gives 7.2 units.
        Vector3 locPos = 4.5f * _affectRadii * Vector3.forward;
        Vector3 spawnPos = _target.position;

        if (_spawnIndex != 0)
        {
            spawnPos += (_target.rotation *
                Quaternion.Euler(0.0f, (_spawnIndex) * 45.0f, 0.0f)) * locPos;
        }

        transform.position = spawnPos;

        RaycastHit hit;
        // The ray starts 3 units above the point and reaches 5 down, so ground must lie between 3
        // above and 2 below the point or the trap is removed.
        if(Physics.Raycast(spawnPos + (3.0f * Vector3.up), Vector3.down, out hit, 5.0f, TorchCharacterController.bgLayerMask))
        {
            transform.position = spawnPos;
        }
        else
        {
            GameObject.Destroy(transform.gameObject, 0.0f);
        }
    }

    public override void Initialize(int damage, Transform owner, Transform target, uint skillIndex, uint comboIndex, TorchCharacterController.HitStatusAttr attr, Transform socket, bool critical, bool isChargeAttack, float chargePct, float speedModifier, bool syncWithDamage)
    {
        base.Initialize(damage, owner, target, skillIndex, comboIndex, attr, socket, critical, isChargeAttack, chargePct, speedModifier, syncWithDamage);
        SetSpawnPos();

        ParticleSystem[] trailPsms = transform.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem psm in trailPsms)
        {
            psm.Play();
        }

        StartCoroutine(Process_DetectEnemies());
    }

    IEnumerator Process_DetectEnemies()
    {
        yield return new WaitForSeconds(_intialDelay);

        float accumTime = 0.0f;
        Dictionary<int, GameObject> targets = new Dictionary<int, GameObject>();

        while (accumTime < _lifeTime)
        {
            // If the owner is gone, detection stops, because damage and team checks need the
            // owner's controller.
            if (null == _Owner)
            {
                yield break;
            }

            Collider[] cols = Physics.OverlapSphere(transform.position, _affectRadii, TorchCharacterController.charLayerMask);
            foreach (Collider hit in cols)
            {
                TorchCharacterController controller = hit.transform.GetComponent<TorchCharacterController>();

                if (null != controller &&
                    controller.GetCharState() != TorchCharacterController.eCharState.e_Dead)
                {
                    uint targetObjectId = controller.GetObjectId();

                    TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();
                    if (null != ownerController)
                    {
                        // prevent friendly fire
                        if (ownerController.GetTeamID() == controller.GetTeamID())
                        {
                            continue;
                        }

                        GameObject hitObj = hit.transform.gameObject;
                        // Targets are keyed by the hash of their GameObject; the set only fills
                        // when same-target hits are off.
                        if (targets.ContainsKey(hitObj.GetHashCode()))
                        {
                            continue;
                        }

                        float pushRotation = _skillStartRotY;
                        if (_pushFromAttackPosToTarget)
                        {
                            Vector3 targetDir = hit.transform.position - transform.position;
                            targetDir.y = 0.0f;
                            Quaternion attackRot = Quaternion.LookRotation(targetDir);
                            pushRotation = attackRot.eulerAngles.y;
                        }

                        // Same half-up rounding as the projectile: 1.5 times 101 gives 152.
                        int damage = (int)(_chargeDamageMultiplier * ownerController.CalcAttack(_damage) + 0.5f);

                        if (controller.ProcessHit_Local(_Owner, _skillIndex, _comboIndex, 0, damage, _applyAttr, true, _critical, _skillStartPos, pushRotation))
                        {
                            TorchPCLocalController pcController = ownerController as TorchPCLocalController;
                            if (null != pcController &&
                                _applyAttr.applyDamage)
                            {
                                pcController.AddRageCount();
                            }
                        }

                        if(!_hitDetectSameTarget)
                        {
                            targets.Add(hitObj.GetHashCode(), hitObj);
                        }
                    }
                }
            }

            // With repeat hits, the whole sphere is checked once per interval rather than every
            // frame.
            if(_hitDetectSameTarget && _hitDetectIntervalForSameTarget > 0.01f)
            {
                yield return new WaitForSeconds(_hitDetectIntervalForSameTarget);
            }
            else
            {
                yield return null;
            }

            accumTime += Time.deltaTime;
        }
    }
}

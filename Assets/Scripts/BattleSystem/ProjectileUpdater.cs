/*
 * Flies a spawned projectile forward for its lifetime, finds characters it touches, applies
 * damage, and then either destroys itself or switches to an area-damage phase. Initialize hooks
 * HandleCollision to every child TriggerDetector, scales trails and trigger colliders by charge,
 * and adjusts LifeTime and Speed; Start then runs FireProjectile, which moves the object each
 * frame. FireProjectile opens and closes the hit window through _startHitDetect, and
 * HandleCollision only acts while that window is open. _targetList records who was hit and when,
 * and the splash phase reads it too, so a direct-hit target is not damaged again by the splash.
 * _isSplashHit ends the flight loop once Process_SplashDamage takes over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileUpdater : ProjectileBase
{
   
	/// <summary>
	/// Seconds of flight. Initialize may replace it from the skill level table and divide it by the
	/// skill speed boost, and FireProjectile rereads it every frame.
	/// </summary>
	public float LifeTime = 2.0f;
	public float Speed = 5.0f;
	/// <summary>
	/// Hit detection opens only once elapsed flight time is strictly greater than this.
	/// </summary>
	public float _initialDelay = 0.0f;

    /// <summary>
    /// Seconds at the end of flight when hits are ignored; with LifeTime 2 and a cut of 0.5, hits
    /// count only while elapsed time is below 1.5.
    /// </summary>
    public float _endHitDetectCut = 0.0f;
    /// <summary>
    /// When true, a successful non-repeating hit neither stops the trails nor ends the projectile,
    /// so it keeps flying until LifeTime runs out.
    /// </summary>
    public bool _autoDestruct = false;
    public bool _adjustLifeTimeBySkillLevelUp = false;
    

    public ParticleSystem[] Trails;

    /// <summary>
    /// When false, the first successful damage sets bHitDetected, and HandleCollision rejects
    /// everything after that.
    /// </summary>
    public bool bRepeatHitDetect = false;
    /// <summary>
    /// Minimum seconds between two hits on the same target when repeat hits are on.
    /// </summary>
    public float _repeatHitDetectInterval = 0.01f;

    /// <summary>
    /// With repeat hits on, this still limits each target to one hit while letting the projectile
    /// hit several different targets.
    /// </summary>
    public bool _isRepeatHitDetectDifferentTargetOnly = false;
    public Light hitLight;
    public float hitLightDuration = 0.2f;

    /// <summary>
    /// One scale multiplier per equal slice of charge percent; Initialize picks the first slice
    /// whose upper bound reaches the charge.
    /// </summary>
    public float[] _chargeRatios;
    bool		bHitDetected = false;

    //hit detect
    bool        _startHitDetect = false;

    /// <summary>
    /// The extra ray or sphere check runs only while elapsed time is at most this value and
    /// _subHitDetectLength is positive; the default -1 never passes, because elapsed time starts at
    /// 0.
    /// </summary>
    public float _subHitDetectDuration = -1.0f;
    public float _subHitDetectLength = -1.0f;
    public bool _subHitDetectByRayCast = true;
   
    //accel
    public bool _intialAccel = false;

    //cam effect
    public string _hitCamShakeName = "";
    /// <summary>
    /// The camera shakes only when this is positive and the hit came from the local player's
    /// controller and applied damage.
    /// </summary>
    public float _hitCamShakeDuration = -1.0f;

    //splash damage
    public float _splashDamageRadii = 3.0f;
    /// <summary>
    /// Seconds between switching to the splash phase and showing the splash effect or starting its
    /// checks; values of 0.01 or less skip the wait.
    /// </summary>
    public float _splashDamageHitDetectDelay = 0.3f;
    /// <summary>
    /// Seconds during which the splash sphere is checked every frame.
    /// </summary>
    public float _splashDamageHitDetectTime = 1.0f;
    /// <summary>
    /// Delay before the object is destroyed, counted from the start of the splash phase, after any
    /// wait for _splashDamageHitDetectDelay.
    /// </summary>
    public float _splashDamageLifeTime = 1.0f;
    public Transform _splashDamageEffect;
    public Transform _mainProjectileEffect;
    /// <summary>
    /// Set by Process_SplashDamage; it ends FireProjectile's loop and stops that loop from
    /// destroying the object.
    /// </summary>
    bool		_isSplashHit = false;

    /// <summary>
    /// Record of one damaged target, with the Time.time of its most recent successful hit.
    /// </summary>
    public class TargetInfo
    {
        public Transform _target;
        public float _lastHitTime;
    }

    /// <summary>
    /// Targets hit so far by the flight and the splash phases. It is used for once-per-target
    /// checks and repeat-interval checks.
    /// </summary>
    List<TargetInfo> _targetList = new List<TargetInfo>();

    void Start ()
    {
        if(null != hitLight)
        {
            hitLight.enabled = false;
        }

        // Started by name so HandleCollision can stop it with StopCoroutine("FireProjectile") when
        // switching to splash.
        StartCoroutine("FireProjectile");
	}

    public override void Initialize(int damage, Transform owner, Transform target, uint skillIndex, uint comboIndex, TorchCharacterController.HitStatusAttr attr, Transform socket, bool critical, bool isChargeAttack, float chargePct, float speedModifier, bool syncWithDamage)
    {
        base.Initialize(damage, owner, target, skillIndex, comboIndex, attr, socket, critical, isChargeAttack, chargePct, speedModifier, syncWithDamage);

        // If no detectors are found, the method returns here, and charge scaling, lifetime and
        // speed changes are all skipped.
        TriggerDetector[] triggers = transform.GetComponentsInChildren<TriggerDetector>();
        if (null == triggers || triggers.Length <= 0)
        {
            DebugConsole.LogWarning("can`t detect projectile collision. attach TriggerDetector script in one of children");
            return;
        }
        foreach (TriggerDetector detector in triggers)
        {
            detector.EvtCollisionTrigger += HandleCollision;
        }

        if (_isChargeAttack)
        {
            float scaleMultiplier = 1.0f;
            // With 4 ratios and chargePct 0.6, the slice bounds are 0.25, 0.5, 0.75 and 1.0, so
            // index 2 is picked. A charge above 1 matches no slice and keeps 1.0.
            if (_chargeRatios.Length > 0)
            {
                for (int index = 0; index < _chargeRatios.Length; ++index)
                {
                    float slot = (float)(index + 1) / _chargeRatios.Length;
                    if (chargePct <= slot)
                    {
                        scaleMultiplier = _chargeRatios[index];
                        break;
                    }
                }
            }

            if (Trails.Length > 0)
            {
                for (int index = 0; index < Trails.Length; ++index)
                {
                    Trails[index].startSize = scaleMultiplier * Trails[index].startSize;
                }
            }

            foreach (TriggerDetector detector in triggers)
            {
                // The trigger colliders grow together with the trail size, so the area that can be
                // hit matches the visual.
                detector.transform.localScale = scaleMultiplier * detector.transform.localScale;
            }
        }

        TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();

        if (_adjustLifeTimeBySkillLevelUp)
        {
            // Level defaults to 1 when the owner is neither the local player nor a simulated
            // player, or when that player's skill list has no matching entry.
            uint skillLevel = 1;
            if (_Owner == ObjectManager.Instance.GetLocalPC())
            {
                obritia.Game.JDSaveData_v1.PerSkillInfo skillInfo = PridaRix.JDGameData.GetSelCharSkill(skillIndex);
                skillLevel = skillInfo.skillLevel;
            }
            else
            {
                TorchPCSimulatedController targetController = ownerController as TorchPCSimulatedController;
                if (null != targetController)
                {
                    for (int index = 0; index < targetController._info.skills.Count; ++index)
                    {
                        if (targetController._info.skills[index].skillIndex == skillIndex)
                        {
                            skillLevel = targetController._info.skills[index].skillLevel;
                            break;
                        }
                    }
                }
            }

            SkillLevelData data = TorchSkillLevelTable.GetSkillLevelData(ownerController.GetObjectType(), skillIndex, skillLevel);
            if (null == data)
            {
                // With no table row, the projectile is removed at once, and the speed adjustment
                // below is skipped.
                GameObject.Destroy(transform.gameObject, 0.0f);
                return;
            }
            // The table field is read as hundredths of a second here, so 250 gives a 2.5 s
            // lifetime.
            LifeTime = data.DamageRate100 / 100.0f;
        }

        // Speed is multiplied by attack rate times boost, while LifeTime is divided by boost. The
        // boost therefore cancels out in travel distance: speed 5, rate 1.2, boost 1.5 gives speed
        // 9 and lifetime 2/1.5, so the distance is 12 instead of 10.
        if (null != ownerController &&
            ownerController.GetObjectType() != TorchRaceContext.eRaceID.e_Sorceress)
        {
            float skillSpeedBoost = ownerController.GetSpeedBoostBySkill();
            Speed *= ownerController.GetAttackSpeedRate() * skillSpeedBoost;
            LifeTime /= skillSpeedBoost;
        }

        if (null != _splashDamageEffect)
        {
            // The splash visual stays hidden until Process_SplashDamage turns it on.
            _splashDamageEffect.gameObject.SetActiveRecursively(false);
        }
    }

    IEnumerator FireProjectile()
    {
        if(Trails.Length > 0)
        {
            for(int i = 0; i < Trails.Length; ++i)
            {
                Trails[i].Play();
            }
        }

        bHitDetected = false;

        float moveDuration = LifeTime;

        float accumTime = 0.0f;

        Vector3 originalPos = transform.position;
        // The end point for eased movement is fixed from LifeTime at launch, and the eased ratio
        // also uses the current LifeTime.
        Vector3 targetPos = originalPos + Speed * moveDuration * transform.forward;
        Vector3 currPos = originalPos;

        _targetList.Clear();

        while (accumTime < moveDuration &&
                !_isSplashHit)
        {
            // Between the two branches, for example while elapsed time has not yet passed
            // _initialDelay, _startHitDetect keeps its previous value, which starts as false.
            if (accumTime > _initialDelay &&
                accumTime < LifeTime - _endHitDetectCut)
            {
                _startHitDetect = true;
            }
            else if (accumTime >= LifeTime - _endHitDetectCut)
            {
                _startHitDetect = false;
            }

			if(_startHitDetect && 
				accumTime <= _subHitDetectDuration && 
				_subHitDetectLength > 0.0f)
            {
                Vector3 hitDetectPos = transform.position;
                // Unless pushing from the projectile, the sweep starts at the owner's ground
                // position with the projectile's height, so it is measured from the caster.
                if (!_pushFromAttackPosToTarget)
                {
                    hitDetectPos.x = _Owner.position.x;
                    hitDetectPos.z = _Owner.position.z;
                }

                if (_subHitDetectByRayCast)
                {
                    RaycastHit hit;
                    if (Physics.Raycast(hitDetectPos, transform.forward, out hit, _subHitDetectLength, TorchCharacterController.charLayerMask))
                    {
                        HandleCollision(hit.collider);
                    }
                }
                else
                {
                    // Every character collider inside the sphere goes through HandleCollision,
                    // which applies the same gates as trigger events.
                    Collider[] cols = Physics.OverlapSphere(hitDetectPos, _subHitDetectLength, TorchCharacterController.charLayerMask);
                    foreach (Collider hit in cols)
                    {
                        HandleCollision(hit);
                    }
                }
            }

            // Eased motion sets the position from the start point by time ratio; otherwise the
            // projectile moves at a constant Speed along its current forward.
            if(_intialAccel == true)
            {
                float ratio = accumTime / moveDuration;
                currPos.x = TorchEaseFunctions.easeOutCubic(originalPos.x, targetPos.x, ratio);
                currPos.y = TorchEaseFunctions.easeOutCubic(originalPos.y, targetPos.y, ratio);
                currPos.z = TorchEaseFunctions.easeOutCubic(originalPos.z, targetPos.z, ratio);

                transform.position = currPos;
            }
            else
            {
                transform.position += Speed * Time.deltaTime * transform.forward;
            }

            // Time advances only after the frame yield, so the first pass runs with an elapsed
            // time of 0.
            yield return null;

            accumTime += Time.deltaTime;
            moveDuration = LifeTime;
        }

        // When splash took over, Process_SplashDamage has already scheduled its own delayed
        // destroy.
        if (!_isSplashHit)
        {
            _targetList.Clear();

            GameObject.Destroy(transform.gameObject);
        }
    }

    /// <summary>
    /// Returns true only when the target accepts the hit. It returns false for a same-team target,
    /// so no damage is done to allies.
    /// </summary>
    bool ProcessDamage(TorchCharacterController targetController)
    {
        TorchCharacterController ownerController = _Owner.GetComponent<TorchCharacterController>();
        if (null != ownerController)
        {
            // prevent friendly fire
            if (ownerController.GetTeamID() == targetController.GetTeamID())
            {
                return false;
            }
        }
        // Rounds half up: multiplier 1.5 times attack 101 gives 151.5, plus 0.5 is 152.
        int appliedDamage = (int)(_chargeDamageMultiplier * ownerController.CalcAttack(_damage) + 0.5f);

        // The knockback direction is the skill's starting yaw unless pushing from the attack
        // position, in which case it is the flat direction from the projectile to the target.
        float pushRotation = _skillStartRotY;
        if (_pushFromAttackPosToTarget)
        {
            Vector3 targetDir = targetController.transform.position - transform.position;
            targetDir.y = 0.0f;
            Quaternion attackRot = Quaternion.LookRotation(targetDir);
            pushRotation = attackRot.eulerAngles.y;
        }

        // Rage and camera shake depend on this result, so a rejected hit gives neither.
        bool hitted = targetController.ProcessHit_Local(_Owner, _skillIndex, _comboIndex, 0, appliedDamage, _applyAttr, true, _critical, SkillStartPos, pushRotation);

        if (hitted)
        {
			TorchPCLocalController pcController = ownerController as TorchPCLocalController;
			if (null != pcController && _applyAttr.applyDamage)
			{
				pcController.AddRageCount();

                IsometricCameraController mainCamController = Camera.mainCamera.GetComponent<IsometricCameraController>();
                if (null != mainCamController &&
                    _hitCamShakeDuration > 0.0f)
                {
                    mainCamController.ShakeCamera_iTweenPath(_hitCamShakeName, _hitCamShakeDuration, 0.0f);
                }
			}

            return true;
        }
        
        return false;
    }

    /// <summary>
    /// The checks run in order: a missing owner or a self-hit, the timing window, then the
    /// single-hit limit, and only then the layer and target checks.
    /// </summary>
    void HandleCollision(Collider other)
	{
        if (null == _Owner || other.gameObject.transform == _Owner)
            return;

        if(false == _startHitDetect)
        {
            return;
        }

        if(false == bRepeatHitDetect && true == bHitDetected)
        {
            return;
        }

		if(other.gameObject.layer == TorchCharacterController.charMobLayer ||
         other.gameObject.layer == TorchCharacterController.charPCLayer ||
         other.gameObject.layer == TorchCharacterController.charInteractiveObjLayer)
		{
            if(bRepeatHitDetect)
            {   
                // With repeat hits on, a target hit less than the interval ago is skipped; with an
                // interval of 0.5, a last hit at 3.0 and the current time 3.3, the hit is ignored.
                for(int i = 0; i < _targetList.Count; ++i)
                {
                    if(Time.time - _targetList[i]._lastHitTime < _repeatHitDetectInterval &&
                        other.transform == _targetList[i]._target)
                    {
                        return;
                    }
                }
            }

            // Without repeat hits, or with the different-targets-only rule, any target already in
            // the list is skipped for good.
            if (!bRepeatHitDetect ||
                (bRepeatHitDetect && _isRepeatHitDetectDifferentTargetOnly))
            {
                for(int i = 0; i < _targetList.Count; ++i)
                {
                    if(other.transform == _targetList[i]._target)
                    {
                        return;
                    }
                }
            }

			TorchCharacterController targetController = other.transform.GetComponent<TorchCharacterController>();

			if(null != targetController && 
				targetController.GetCharState() != TorchCharacterController.eCharState.e_Dead)
			{
                // A failed hit leaves no record, so the same target can be tried again on a later
                // contact.
                if (false == ProcessDamage(targetController))
                {
                    return;
                }

                // Only the first successful hit can be critical.
                _critical = false;

                bHitDetected = true;

                bool bContained = false;

                for (int i = 0; i < _targetList.Count; ++i)
                {
                    if (other.transform == _targetList[i]._target)
                    {
                        bContained = true;
                        _targetList[i]._lastHitTime = Time.time;
                        break;
                    }
                }

                // A new target is appended; a known one only gets its time refreshed, so each
                // Transform has one entry.
                if(!bContained)
                {
                    TargetInfo newTargetInfo = new TargetInfo();
                    newTargetInfo._target = other.transform;
                    newTargetInfo._lastHitTime = Time.time;
                    _targetList.Add(newTargetInfo);
                }

                // A plain single-hit projectile ends here: its trails are cleared, and it either
                // switches to splash or is destroyed at once.
                if (!bRepeatHitDetect &&
                    !_autoDestruct)
                {
                    if (Trails.Length > 0)
                    {
                        for (int i = 0; i < Trails.Length; ++i)
                        {
                            Trails[i].Stop();
                            Trails[i].Clear();
                        }
                    }

                    if (null != _splashDamageEffect)
                    {
                        StopCoroutine("FireProjectile");
                        StartCoroutine("Process_SplashDamage");
                    }
                    else
                    {
                        StopAllCoroutines();
                        GameObject.Destroy(transform.gameObject);
                    }
                }
			}
		}
	}

    /// <summary>
    /// Hides the main effect, waits the optional delay, shows the splash, schedules destruction,
    /// then damages every new character in the sphere each frame for _splashDamageHitDetectTime
    /// seconds.
    /// </summary>
    IEnumerator Process_SplashDamage()
    {
        _isSplashHit = true;
        if(null != _mainProjectileEffect)
        {
            ParticleSystem psm = _mainProjectileEffect.GetComponent<ParticleSystem>();
            if(null != psm)
            {
                psm.Stop(true);
                psm.Clear(true);
            }
            _mainProjectileEffect.gameObject.SetActiveRecursively(false);
        }

        if(_splashDamageHitDetectDelay > 0.01f)
        {
            yield return new WaitForSeconds(_splashDamageHitDetectDelay);
        }

        if (null != _splashDamageEffect)
        {
            _splashDamageEffect.gameObject.SetActiveRecursively(true);
            ParticleSystem[] psms = _splashDamageEffect.GetComponentsInChildren<ParticleSystem>();
            foreach(ParticleSystem psm in psms)
            {
                psm.Play();
            }
        }

        // The destroy timer starts now, so a lifetime shorter than the detect time ends the loop
        // early along with the object.
        GameObject.Destroy(transform.gameObject, _splashDamageLifeTime);

        float accumTime = 0.0f;

        while (accumTime < _splashDamageHitDetectTime)
        {
            // The sphere is centred on the splash effect, not on the projectile root.
            Collider[] cols = Physics.OverlapSphere(_splashDamageEffect.position, _splashDamageRadii, TorchCharacterController.charLayerMask);
            foreach (Collider hit in cols)
            {
                bool isAlreadyContained = false;
                for (int i = 0; i < _targetList.Count; ++i)
                {
                    if (hit.transform == _targetList[i]._target)
                    {
                        isAlreadyContained = true;
                        break;
                    }
                }

                if (isAlreadyContained)
                {
                    continue;
                }

                // Each collider is recorded before the liveness and damage checks, so dead or
                // allied characters are also skipped for the rest of the phase.
                TargetInfo newTargetInfo = new TargetInfo();
                newTargetInfo._target = hit.transform;
                newTargetInfo._lastHitTime = Time.time;
                _targetList.Add(newTargetInfo);

                TorchCharacterController targetController = hit.transform.GetComponent<TorchCharacterController>();
                if (null != targetController &&
                    targetController.GetCharState() != TorchCharacterController.eCharState.e_Dead)
                {
                    ProcessDamage(targetController);
                }
            }

            yield return null;

            accumTime += Time.deltaTime;
        }
    }
}

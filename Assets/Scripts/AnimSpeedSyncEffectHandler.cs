/*
 * Plays an effect whose animation speed, lifetime and trail window are all scaled by one speed
 * factor, and removes it early when its owner leaves the attack state. Initialize has to run
 * before Start, because the trail coroutine uses the trail component and the speed set there.
 */
using UnityEngine;
using System.Collections;

public class AnimSpeedSyncEffectHandler : MonoBehaviour {

	public float	_lifeTime;

	public float	_trailStartTime;
	public float	_trailEndTime;
	
	public bool		_liveOnlyOwnerAttackState = true;
	public bool		_applyTrail = true;
	
	private MeleeWeaponTrail		_weaponTrail;

	private float					_speedScale = 1.0f;
	
	private TorchCharacterController 	_ownerController;

	public void Initialize(TorchCharacterController ownerController, float speedScale)
	{
		_ownerController 		= ownerController;	
		
		_speedScale 			= speedScale;
		
		animation[animation.clip.name].speed = _speedScale;
		
		// Playing at speedScale 2 halves the wait, so a _lifeTime of 1.0 destroys the object after
		// 0.5 seconds.
		float lifeTimeScale = 1.0f / _speedScale;
		
		Destroy(gameObject, lifeTimeScale * _lifeTime);
		
		if(_applyTrail)
		{
			_weaponTrail = transform.GetComponentInChildren<MeleeWeaponTrail>();
			
			_weaponTrail.Initialize();
			_weaponTrail.Use = false;
		}
	}
	
	void Start()
	{
		if(_applyTrail)
			StartCoroutine("Process_WeaponTrail");
	}
	
	IEnumerator Process_WeaponTrail()
	{	
		yield return new WaitForSeconds(_trailStartTime / _speedScale);
		_weaponTrail.Emit = true;
		_weaponTrail.Use = true;

		yield return new WaitForSeconds((_trailEndTime - _trailStartTime) / _speedScale);
		_weaponTrail.Emit = false;
		_weaponTrail.Use = false;
	}
	
	void LateUpdate()
	{
		if(null != _ownerController)
		{
			if(	_liveOnlyOwnerAttackState &&	
				_ownerController.IsAttackState() == false)
			{
				Destroy(gameObject, 0f);
			}
		}
	}
}

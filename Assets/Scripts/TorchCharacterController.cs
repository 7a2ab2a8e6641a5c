/*
 * Base MonoBehaviour for combat characters. It holds HP, mana, team and state, and turns incoming
 * hits into HP changes, hit effects and kill calls. Offline hits are worked out locally, and
 * online hits come from server damage notices. Coroutines drive the visual side: hit tint, fire
 * and poison damage over time, the ice slow, x-ray occlusion, invincibility flicker and juggernaut
 * mode. These coroutines share the per-mesh material and colour arrays filled once in Start, and
 * flags such as the _isUpdatingElemental* group, _isXRayed and _isWaitForRingOut tell them when to
 * leave the body colour to another effect. Many virtual methods here are empty hooks that
 * subclasses fill in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Game;
using TorchItemDef;
using Network = obritia.Game.Network;

public class TorchCharacterController : MonoBehaviour {
	/// <summary>
	/// Animation time window in seconds; in this class only _end is read, by IsAirComboHittable, as
	/// the cutoff for further air combo hits.
	/// </summary>
	[System.Serializable]
	public class AnimInternal
	{
		public float		_start;
		public float		_end;
	}
	
	/// <summary>
	/// Per-character clips and tuning set in the inspector; Start forces the idle, run and stun
	/// clips to loop and adds the footstep events to the run clip.
	/// </summary>
	[System.Serializable]
	public class AnimContext
	{
		public AnimationClip idleAnim;
		public AnimationClip runAnim;
		public AnimationClip runToIdleAnim;
		public AnimationClip stunAnim;
		public AnimationClip spawnAnim;
		public AnimationClip hit_standingAnim;
		public AnimationClip hit_knockdownAnim;
		public AnimationClip dead_standingAnim;
		public AnimationClip dead_FlyAnim;
		public AnimationClip hit_flyingAnim;
		public AnimationClip hit_airAnim;
		public AnimationClip hit_airknockbackAnim;
		
		public float		runAnimPlayRate;
		public float		deadAnimPlayRate;
		public float		hit_standingAnimPlayRate;
		public float		hit_knockdownAnimPlayRate;
		public float		spawnAnimPlayRate = 1.0f;
		public float		deadAnimBlendOutTime = 0.3f;
		public float		hitFlyAnimPlayRate = 1.0f;
		public float		hitAirAnimPlayRate = 1.0f;
		public float		hitAirKnockbackAnimPlayRate = 1.0f;
		
		/// <summary>
		/// Compared with the current time of hit_flyingAnim and hit_airAnim in IsAirComboHittable.
		/// </summary>
		public AnimInternal	_hitFlyHittableInterval;
		public AnimInternal	_hitAirHittableInterval;
		
		public float runSpeed;
		public float speedSmoothing;
		public float rotateSpeed;
	}
	
	/// <summary>
	/// Parameters of one elemental effect; ProcessHit_Simulated fills them from server values that
	/// arrive scaled by 10 or 100, and the ice path passes _elementalAffectVal to SetSpeedModifier
	/// as the slow factor.
	/// </summary>
	[System.Serializable]
	public class ElementalContext
	{
		public float		_elementalDuration;//유지 시간
		public float		_elementalAffectInterval;//공격 간격
		public float		_elementalAffectVal;//공격에 의한 마이너스 데미지수치, 이속변화 수치 등..
		
		/// <summary>
		/// Returns an independent copy, so a running elemental coroutine or a tweaked attr can
		/// change its context without writing through to the source.
		/// </summary>
		public ElementalContext Clone()
		{
			ElementalContext context = new ElementalContext();
			context._elementalDuration = _elementalDuration;
			context._elementalAffectInterval = _elementalAffectInterval;
			context._elementalAffectVal = _elementalAffectVal;
			
			return context;
		}
	}
	
	/// <summary>
	/// Per-hit behaviour flags and parameters, read from skill tables, mob attack contexts or
	/// breakable objects, and sometimes overridden in the _tweakedAttr scratch copy before use.
	/// </summary>
	[System.Serializable]
	public class HitStatusAttr
	{
		public bool		isGotoHitState = false;
		public bool		isKnockdowned = false;
		public bool		isGotoHitStateSingleAdditive = false;	//한번의 스킬 다중타에서 isGotoHitState 가 HitDetector 에서만 설정가능해서 다중타가 있는 스킬의 경우 하나라도 isGotoHitState 가 설정되서 패킷으로 날아가면 그 스킬의 안맺은 다중타먼저 뚤리고 다음 다중타에서 isGotoHitState 를 가지고 뚤리게되 Airknockback이 나가는 경현 발생. 그래서 추가. 참조류는 HitDetector.hitAttr.isGotoHitState 이고 한번의 스킬에 한번만 Airknockback 이 나가도록 한다.
		public bool		isGotoAirHitState = false;
		public bool		isLinkToCustomHitDetector = false;
		public float   linkEndAttackAnimTime = 0.0f;
		
		public bool		ignoreServerDistCheck = false;
		
		public bool		isStunned = false;
		public float    stunDuration = 0.0f;
		
		public bool		forcePushBack = false;
		public float	pushBackDist = 0.0f;//skillMaster에서 값 받아와서 채운다. 패킷으로 들어오지 않음
		public float	pushBackDuration = 0.0f;//상동
		
		public float	slowDuration = 0.0f;
		public float	slowFactor = 0.0f;
		
		public int		idxEffect1 = -1;
		public int		idxEffect2 = -1;
		
		public bool		applyDamage = true;
		
		public float	hitLockDuration = -1.0f;
		
		public ElementalType		_elementalType;
		public ElementalContext		_elementalContext;
		public bool					_isStartElemental = true;
		public float				_customHitColorDuration = -1.0f;
		public Color				_customHitColor = Color.white;
		
		/// <summary>
		/// Copies every field into target; _elementalContext is cloned rather than shared, so it
		/// must be non-null here, and later edits to the target's context leave this instance
		/// untouched, which ProcessHit_Simulated relies on when it alters _tweakedAttr.
		/// </summary>
		public void CopyTo(HitStatusAttr target)
		{
			target.idxEffect1 = idxEffect1;
			target.idxEffect2 = idxEffect2;
			target.applyDamage = applyDamage;
			
			target.isGotoHitState = isGotoHitState;
			target.isKnockdowned = isKnockdowned;
			target.isGotoHitStateSingleAdditive = isGotoHitStateSingleAdditive;
			target.isGotoAirHitState = isGotoAirHitState;
			target.hitLockDuration = hitLockDuration;
			target.isLinkToCustomHitDetector = isLinkToCustomHitDetector;
			target.linkEndAttackAnimTime = linkEndAttackAnimTime;
			
			target.ignoreServerDistCheck = ignoreServerDistCheck;
			
			target.isStunned = isStunned;
			target.stunDuration = stunDuration;
			
			target.forcePushBack = forcePushBack;
			target.pushBackDist = pushBackDist;
			target.pushBackDuration = pushBackDuration;
			
			target.slowDuration = slowDuration;
			target.slowFactor = slowFactor;
			
			target._customHitColorDuration = _customHitColorDuration;
			target._customHitColor = _customHitColor;
			
			target._elementalType = _elementalType;
			target._elementalContext = _elementalContext.Clone();
			target._isStartElemental = _isStartElemental;
		}
	}
	
	/// <summary>
	/// Pair of priorities compared in CalcResist: an attacker whose value is lower than the
	/// defender's cannot force a hit state or push on it.
	/// </summary>
	[System.Serializable]
	public class ResistPriority
	{
		public int			_hitStateResistPriority;
		public int			_pushResistPriority;
		
		public ResistPriority(int hitStateResistPriority,int pushResistPriority)
		{
			_hitStateResistPriority = hitStateResistPriority;
			_pushResistPriority = pushResistPriority;
		}
		
		public ResistPriority Clone()
		{
			return new ResistPriority(_hitStateResistPriority,_pushResistPriority);
		}
		
		/// <summary>
		/// Builds a fresh instance on each access, so callers may modify the result freely.
		/// </summary>
		public static ResistPriority zero
		{
			get
			{
				return new ResistPriority(0,0);
			}
		}
	}
	
	/// <summary>
	/// A volumeMultiplier of 0 makes PlayHitSound pick a random volume factor between 0.8 and 1.2
	/// instead.
	/// </summary>
	[System.Serializable]
	public class SoundData
	{
		public AudioClip	clipToPlay = null;
		public float	playTime = 0.0f;
		public float	volumeMultiplier = 0.0f;
		public float	offsetTime = 0.0f;
	}
	
	[System.Serializable]
	public class RadialBlurEvent
	{
		public float					startTime;
		public float					duration;
		public Vector3					centerOffset;
		public float					sampleDist;
		public float					sampleStrength = 1.0f;
	}
	
	public class ElementalAttackerContext
	{
		public int				damage;
		public HitStatusAttr	attr;
	}
	
	/// <summary>
	/// One active push on this character, stored in _pushBackList under the attacker id and
	/// advanced each frame by Process_PushByHit until _accumTime reaches _pushDuration.
	/// </summary>
	public class PushBackContext
	{
		public uint		_attackerObjectId;
		public float	_pushRotation;
		public float	_pushDist;
		public float	_pushDuration;
		public Vector3	_pushDirection;
		public float	_accumTime;
		public Vector3	_pushAmount;
		
		public PushBackContext(uint attackerId, float pushRotation, float pushDist, float pushDuration, Transform mob)
		{
			_attackerObjectId = attackerId;
			_pushRotation = pushRotation;
			_pushDist = pushDist;
			_pushDuration = pushDuration;
			_pushDirection = Quaternion.AngleAxis(_pushRotation, Vector3.up) * Vector3.forward;
			_pushDirection.y = 0.0f;
			// The push is stored along local forward and rotated by _pushRotation when applied; a
			// negative pushDist is treated as a pull toward the attacker in Process_PushByHit.
			_pushAmount = pushDist * Vector3.forward;
		}
	}
	
	/// <summary>
	/// EvtCharCreate is raised from Start with this transform; EvtCharDestroy is raised by
	/// DestroyChar.
	/// </summary>
	public delegate void OnCharCreated( Transform charTransform );
	public event OnCharCreated	EvtCharCreate;
	public delegate void OnCharDestroyed( Transform charTransform );
	public event OnCharDestroyed	EvtCharDestroy;

	//enum for elemental effects
	[System.Serializable]
	public enum ElementalType
	{
		Elemental_None = 0,
		Elemental_Fire = 1,
		Elemental_Ice = 2,
		Elemental_Poison = 3
	}

	//소환몹, 보스도 어차피 캐릭터로 들어와서 값 설정
	public enum eCharState
	{
		e_Idle				= 0,
		e_Move_Sync			= 1,
		e_Move_Running		= 2,
		e_SkillAttack_Melee	= 3,
		e_SkillAttack_Projectile = 4,
		e_Hit_Standing		= 5,
		e_Hit_Knockdowned	= 6,
		e_Hit_Flying		= 7,
		e_Hit_Air			= 8,
		e_Hit_AirKnockdowned = 9,
		e_Stunned			= 10,
		e_Dead				= 11,
		/// <summary>
		/// Count of states rather than a state; keep it last when adding values.
		/// </summary>
		Num_of_CharState	= 12,
	}

	public eCharState GetCharState() { return _charState; }
	public uint GetObjectId() { return (uint)_objectId; }
	public void SetObjectId( uint objectId ) { _objectId = (int)objectId; }
	public TorchRaceContext.eRaceID GetObjectType() { return _objectType; }
	public void SetObjectType( TorchRaceContext.eRaceID objectType ) { _objectType = objectType; }
	public TeamID		GetTeamID() { return _teamID; }
	public void SetTeamID( TeamID teamId ) { _teamID = teamId; }
	/// <summary>
	/// Compares this character's team with the local player's; it needs a local PC that carries a
	/// TorchPCLocalController.
	/// </summary>
	public bool IsLocalPCTeam()
	{
		TorchPCLocalController local = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		if(local.GetTeamID() == GetTeamID())
			return true;
		return false;
	}

	/// <summary>
	/// Stops every coroutine on this component (tints, pushes, x-ray checks) and marks the
	/// character dead so IsTargetable and the hit entry points reject it.
	/// </summary>
	public virtual void OnPreDestroy()
	{
		StopAllCoroutines();
		_charState = eCharState.e_Dead;
	}

	public Transform GetMainTarget()
	{
		return _mainTarget;
	}

	public bool IsAttackState()
	{
		return _charState == eCharState.e_SkillAttack_Melee || _charState == eCharState.e_SkillAttack_Projectile;
	}

	public bool IsHitState()
	{
		return _charState == eCharState.e_Hit_Standing || _charState == eCharState.e_Hit_Knockdowned || _charState == eCharState.e_Hit_Flying
			|| _charState == eCharState.e_Hit_Air || _charState == eCharState.e_Hit_AirKnockdowned;
	}

	public bool IsAirHitState()
	{
		return _charState == eCharState.e_Hit_Flying || _charState == eCharState.e_Hit_Air;
	}

	/// <summary>
	/// True only while the flying or air hit clip is still before its configured _end time; e.g.
	/// with _end 0.4 a character at clip time 0.35 can still be juggled, at 0.45 it cannot.
	/// </summary>
	public bool IsAirComboHittable()
	{
		bool isHittable = false;
		if(_charState == eCharState.e_Hit_Flying)
		{
			float animTime = animation[_animContext.hit_flyingAnim.name].time;
			if(animTime < _animContext._hitFlyHittableInterval._end)
				isHittable = true;
		}
		else if(_charState == eCharState.e_Hit_Air)
		{
			float animTime = animation[_animContext.hit_airAnim.name].time;
			if(animTime < _animContext._hitAirHittableInterval._end)
				isHittable = true;
		}
		return isHittable;
	}

	/// <summary>
	/// _hitStateLockDuration starts at -1, so a hit state counts as locked only once that value has
	/// been set above zero.
	/// </summary>
	public bool IsLockedHitState()
	{
		return IsHitState() && _hitStateLockDuration > 0.0f;
	}

	public bool IsKnockdowned()
	{
		return _charState == eCharState.e_Hit_Knockdowned || _charState == eCharState.e_Hit_AirKnockdowned;
	}

	public bool IsDeadReserved()
	{
		if(_charState == eCharState.e_Dead)
			return true;
		return false;
	}

	public virtual void OnDestoryChar(Transform deadChar)
	{
	}

	protected const float _RAGE_MODE_SPEEDMODIFIER = 1.1f;
	protected const float sqr_MaxSyncDistThreshold = 0.04f;

	//---------------------------------------------------------------------
	public static Color _elementalFireColor = new Color(1.0f, 0.298039216f, 0.298039216f);
	public static Color _elementalIceColor = new Color(0.529411793f, 0.945098042f, 1.0f);
	public static Color _elementalPoisonColor = new Color(0.407843143f, 0.635294139f, 0.266666681f);

	public static int TransparentFXLayer = 1;
	public static int charPCLayer = 8;
	public static int weaponLayer = 9;
	public static int charMobLayer = 13;
	public static int charInteractiveObjLayer = 20;

	public static int	bgLayer = 10;
	public static int	uiInteractiveLayer = 11;
	public static int	spawnLayer = 14;
	public static int	bgObjLayer = 16;
	public static int	bgVericalCollisionLayer = 17;
	public static int	uiStaticLayer = 18;
	public static int	bgFarPlaneLayer = 21;
	public static int	bgDynamicObstacleLayer = 22;
	public static int	bgXRayCollisionLayer = 23;
	public static int	pcCheckVerticalCollisionLayer = 24;
	public static int	bgRingOutCollisionLayer = 26;

	/// <summary>
	/// Physics masks are 1 shifted by each layer index, e.g. charPCLayer 8 gives 256, and
	/// charLayerMask ORs PC, mob and interactive object into 256 | 8192 | 1048576 = 1057024. Static
	/// initialisers run in declaration order, so changing a layer index at runtime does not update
	/// these masks.
	/// </summary>
	public static int	TransparentFXLayerMask = 1 << TransparentFXLayer;
	public static int	charPCLayerMask = 1 << charPCLayer;
	public static int   weaponLayerMask = 1 << weaponLayer;
	public static int	charMobLayerMask = 1 << charMobLayer;
	public static int   charInteractiveObjLayerMask = 1 << charInteractiveObjLayer;
	public static int   charLayerMask = charPCLayerMask | charMobLayerMask | charInteractiveObjLayerMask;
	public static int	bgLayerMask = 1 << bgLayer;
	public static int	uiInteractiveLayerMask = 1 << uiInteractiveLayer;
	public static int	uiStaticLayerMask = 1 << uiStaticLayer;
	public static int	spawnLayerMask =  1 <<  spawnLayer;
	public static int	bgObjLayerMask = 1 << bgObjLayer;
	public static int	bgVerticalCollisionLayerMask = 1 << bgVericalCollisionLayer;
	public static int	bgFarPlaneLayerMask = 1 << bgFarPlaneLayer;
	public static int	bgDynamicObstacleLayerMask = 1 << bgDynamicObstacleLayer;
	public static int	bgXRayCollisionLayerMask = 1 << bgXRayCollisionLayer;
	public static int	pcCheckVerticalCollisionLayerMask = 1 << pcCheckVerticalCollisionLayer;
	public static int	uiLayerMask = uiInteractiveLayerMask | uiStaticLayerMask;
	public static int	bgRingOutCollisionLayerMask = 1 << bgRingOutCollisionLayer;
	
	/// <summary>
	/// Upper bound on tracked skinned meshes; it sizes the three parallel arrays, and
	/// CollectAllSkinnedMeshes stops after this many.
	/// </summary>
	private static int	MAX_PART_CNT = 6;

	private static Vector3[]	linkBiasVecs = new Vector3[] { Vector3.zero, Vector3.forward, Vector3.right, 0.5f * Vector3.up, Vector3.left };

	//---------------------------------------------------------------------
	
	private string _owner_netid = null;
	public string _OwnerNetId
	{
		get {
			return _owner_netid;
		}
		set {
			_owner_netid = value;
		}
	}
	
	public enum TeamID
	{
		e_NoTeam = 0,
		e_SingleTeam = 1,
		e_RedTeam = 2,
		e_BlueTeam = 3,
		e_Mob = 9,
		e_BgObject = 10,
	}

	public enum PVPEffectIndex
	{
		e_PowerUp		= 0,
		e_DefenseUp		= 1,
		e_CoolTimeDown	= 2,
	}
	
	public eCharState				_charState = eCharState.e_Idle;
	public AnimContext				_animContext;
	/// <summary>
	/// Read by IsLockedHitState; -1 means no lock.
	/// </summary>
	protected float 				_hitStateLockDuration = -1.0f;
	
	/// <summary>
	/// Multiplier from slow effects, kept at 0.7 or more in PVP by SetSpeedModifier; Kill and
	/// ResetSpeedModifier return it to 1.
	/// </summary>
	protected float					_affect_SpeedModifier = 1;
	protected float					_moveSpeedFactor = 1.0f; 			
	protected float					_boostSkill_SpeedModifier = 1.0f;
	protected float					_damageReductionModifier = 1.0f;
	public Transform				_customHitDetector;
	protected RootMotionComputer	_rootMotionComputer;
	protected bool					_applyRootMotion = false;
	protected bool					_knockdownStandUp = false;
	protected Vector3				_floorConfirmationPos = Vector3.zero;
	/// <summary>
	/// Last fallback position: Process_PushByHit saves it before each move, and Kill returns there
	/// when no floor lies below.
	/// </summary>
	protected Vector3				_prevPos = Vector3.zero;
	protected bool					_isEasingOutRootMotion = false;
	public float					_intervalForXRayCheck = 0.3f;
	protected Color					_baseColorXRay = Color.white;
	protected Transform				_mainTarget;
	public float					_criticalProb = 0.25f;
	/// <summary>
	/// Parallel arrays indexed alike: the mesh transform, its instanced material and its original
	/// colour. Every body tint restores from _skinnedMeshColors.
	/// </summary>
	protected Transform[]			_skinnedMeshes = new Transform[MAX_PART_CNT];
	public float					_hitColorUpdateDuration = 0.6f;
	public float					_charHitColorBoost = 1.0f;
	protected Material[]			_skinnedMeshMaterials = new Material[MAX_PART_CNT];
	protected Color[]				_skinnedMeshColors = new Color[MAX_PART_CNT];
	protected bool					_isPushResistTarget = false;
	protected bool					_isHitLinkedToCustomHitDetector = false;
	/// <summary>
	/// Attacker animation time at which UpdateHitLinkedPos releases the link to the custom hit
	/// detector.
	/// </summary>
	protected float					_hitLinkLockEndTime = 0.0f;
	protected Transform				_currAttacker;
	protected string				_currAttackAnimName;
	protected Vector3				_hitEffect1OriginPos = Vector3.zero;
	protected Vector3				_hitEffect2OriginPos = Vector3.zero;
	protected int					_currHitEffectIdx1 = -1;
	protected int					_currHitEffectIdx2 = -1;
	protected bool					_isUpdatingElementalHitColor = false;
	protected bool					_isUpdatingElementalFireColor = false;
	protected bool					_isUpdatingElementalIceColor = false;
	protected bool					_isUpdatingElementalPoisonColor = false;
	protected float					_curr_SpeedModifiedAccumTime = 0.0f;
	public Transform				_rageModeEffect;
	public bool _isPC = false;
	
	protected bool					_isResurrectInvincible = false;
	protected bool					_isShowingInvincibleState = false;
	public ResistPriority			_resistPriority;
	
	public Transform				_charShadow;
	
	public Vector3					_leftWeaponElementalOffset = Vector3.zero;
	public Vector3					_rightWeaponElementalOffset = Vector3.zero;
	
	public Transform				_hitReactionParentBone;
	protected bool					_isHitReacting = false;
	
	/// <summary>
	/// Damage and attr read by the fire and poison coroutines at the moment they start.
	/// </summary>
	protected TorchCharacterController.ElementalAttackerContext		_elementalAttackerContext = new ElementalAttackerContext();
	protected IsometricCameraController	_camController = null;


	protected TorchPCSkillTable.ChargeSkillType _currChargeSkillType = TorchPCSkillTable.ChargeSkillType.None;

	public TorchPCSkillTable.ChargeSkillType GetCurrChargeSkillType() {
		return _currChargeSkillType;
	}
	
	public float					_MaxHP;
	public float					_currHP;
	public float					_MaxMana;
	public float					_currMana;
	public int						_objectId;
	public TorchRaceContext.eRaceID	_objectType = TorchRaceContext.eRaceID.e_None;
	public TeamID					_teamID = TeamID.e_NoTeam;

	protected bool					_isXRayed = false;

	public Color					_charHitColor = Color.white;
	public Transform[]				_hitEffects;
	protected UIRootController		_uiController;

	protected int					_hitDamage = 0;
	protected bool					_isPushedByHit = false;
	public Color					_hitDamageColor = Color.white;

	public Transform				_elementalEffect_Ice;
	public Transform				_elementalEffect_Fire;
	public Transform				_elementalEffect_Poison;

	public Transform				_blockEffect;

	public Transform				_pvpEffect_PowerUp;
	public Transform				_pvpEffect_DefenseUp;
	public Transform				_pvpEffect_CoolTimeDown;

	public Transform				_leftWeaponSocket;
	public Transform				_rightWeaponSocket;
	public Transform				_leftWeapon;
	public Transform				_rightWeapon;
	public Material					_weaponMat;
	protected Transform				_leftWeaponElemental;
	protected Transform				_rightWeaponElemental;
	protected TorchItemDef.ItemData.OptionName	_currWeaponElementalOption;

	public AudioClip[]				_footStepSounds;
	public float					_footStepTime_Left;
	public float					_footStepTime_Right;

	/// <summary>
	/// Set when a server notice reports a ring-out; it blocks further simulated hits and movement,
	/// lets pushes carry the character off the floor, and ends the x-ray loop.
	/// </summary>
	[HideInInspector]
	public bool						_isWaitForRingOut;
	private bool					_juggernautState;

	/// <summary>
	/// Reusable scratch attr, overwritten by CopyTo in ProcessHit_Simulated whenever server flags
	/// or elemental values differ from the table entry; its contents hold only until the next hit.
	/// </summary>
	[HideInInspector]
	public HitStatusAttr			_tweakedAttr = new HitStatusAttr();
	protected Quaternion			_ringOutRot = Quaternion.identity;
	/// <summary>
	/// Active pushes keyed by attacker object id as uint, with PushBackContext values;
	/// Process_PushByHit casts keys back to uint when removing them.
	/// </summary>
	public Hashtable				_pushBackList = new Hashtable();

	/// <summary>
	/// Deactivates every optional effect object and clears the elemental tint flags; Awake and
	/// Recycle call it so a reused character starts with no effects left over.
	/// </summary>
	protected void	turnOffAllInGameEffects()
	{
		foreach(Transform effect in _hitEffects)
		{
			if(null != effect)
				effect.gameObject.SetActiveRecursively(false);
		}

		ShowRageEffect(false);

		TurnOffElementalEffects();
		TurnOffPVPEffects();

		if(null != _blockEffect)
			_blockEffect.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Handles both legacy ParticleEmitter children, by toggling emit, and ParticleSystem children,
	/// by play or stop.
	/// </summary>
	protected void	ShowRageEffect(bool bShow)
	{
		if(null == _rageModeEffect)
			return;

		ParticleEmitter[] emitters = _rageModeEffect.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter emitter in emitters)
		{
			emitter.emit = bShow;
		}

		ParticleSystem[] pss = _rageModeEffect.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in pss)
		{
			if(bShow)
				ps.Play(true);
			else
				ps.Stop();
		}
	}

	protected void	TurnOffElementalEffects()
	{
		if(null != _elementalEffect_Fire)
			_elementalEffect_Fire.gameObject.SetActiveRecursively(false);
		if(null != _elementalEffect_Ice)
			_elementalEffect_Ice.gameObject.SetActiveRecursively(false);
		if(null != _elementalEffect_Poison)
			_elementalEffect_Poison.gameObject.SetActiveRecursively(false);

		_isUpdatingElementalHitColor = false;
		_isUpdatingElementalFireColor = false;
		_isUpdatingElementalIceColor = false;
		_isUpdatingElementalPoisonColor = false;
	}

	private void TurnOffPVPEffects()
	{
		if(null != _pvpEffect_PowerUp)
			_pvpEffect_PowerUp.gameObject.SetActiveRecursively(false);
		if(null != _pvpEffect_DefenseUp)
			_pvpEffect_DefenseUp.gameObject.SetActiveRecursively(false);
		if(null != _pvpEffect_CoolTimeDown)
			_pvpEffect_CoolTimeDown.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Shows or hides one PVP buff effect; on show its particle systems are cleared and replayed so
	/// the effect restarts. An index with no assigned transform does nothing.
	/// </summary>
	public void Show_PVPEffect(PVPEffectIndex effectIdx, bool bShow)
	{
		Transform pvpEffect = null;
		switch(effectIdx)
		{
		case PVPEffectIndex.e_PowerUp:
			pvpEffect = _pvpEffect_PowerUp;
			break;
		case PVPEffectIndex.e_DefenseUp:
			pvpEffect = _pvpEffect_DefenseUp;
			break;
		case PVPEffectIndex.e_CoolTimeDown:
			pvpEffect = _pvpEffect_CoolTimeDown;
			break;
		}

		if(null != pvpEffect)
		{
			pvpEffect.gameObject.SetActiveRecursively(bShow);
			if(bShow)
			{
				ParticleSystem[] pss = pvpEffect.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem ps in pss)
				{
					ps.Clear(true);
					ps.Play(true);
				}
			}
		}
	}

	/// <summary>
	/// Fills the parallel arrays from child SkinnedMeshRenderers in the order
	/// GetComponentsInChildren returns them, stopping at MAX_PART_CNT. Reading renderer.material
	/// gives each mesh its own material instance, and the colour taken here becomes the baseline
	/// that every tint restores.
	/// </summary>
	public virtual void	CollectAllSkinnedMeshes()
	{
		SkinnedMeshRenderer[] skinnedMeshes = GetComponentsInChildren<SkinnedMeshRenderer>();
		int count = 0;
		foreach(SkinnedMeshRenderer skin in skinnedMeshes)
		{
			if(count == MAX_PART_CNT)
				break;

			_skinnedMeshes[count] = skin.transform;
			_skinnedMeshMaterials[count] = _skinnedMeshes[count].renderer.material;
			_skinnedMeshColors[count] = _skinnedMeshes[count].renderer.material.color;
			count++;
		}
	}

	/// <summary>
	/// Toggles every child skinned renderer, not only the collected ones.
	/// </summary>
	protected void	showAllSkinnedMeshes(bool isShow)
	{
		SkinnedMeshRenderer[] skinnedMeshes = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer skin in skinnedMeshes)
		{
			skin.enabled = isShow;
		}
	}
	
	/// <summary>
	/// Swaps body and weapon materials to the shared x-ray material while occluded, and back to the
	/// cached instances when visible; the early return makes repeated calls with the same state do
	/// nothing.
	/// </summary>
	protected void SetXRayState( bool isOcculded )
	{
		if(_isXRayed == isOcculded)
			return;
		
		_isXRayed = isOcculded;
		if(_isXRayed)
		{
			for(int i=0;i<_skinnedMeshes.Length;i++)
			{
				if(null == _skinnedMeshes[i])
					continue;
				_skinnedMeshes[i].renderer.material = TorchGlobalPrefabs.Instance._xRayMat;
			}

			if(null != _leftWeapon)
				_leftWeapon.GetComponentInChildren<Renderer>().material = TorchGlobalPrefabs.Instance._xRayMat;
			if(null != _rightWeapon)
				_rightWeapon.GetComponentInChildren<Renderer>().material = TorchGlobalPrefabs.Instance._xRayMat;
		}
		else
		{
			for(int i=0;i<_skinnedMeshes.Length;i++)
			{
				if(null == _skinnedMeshes[i])
					continue;
				_skinnedMeshes[i].renderer.material = _skinnedMeshMaterials[i];
			}

			// Reapplies the resting colours so that a tint left on the cached instances does not
			// survive the swap back.
			ResetBodyHitColor();

			// restore weapon material
			if(null != _leftWeapon)
				_leftWeapon.GetComponentInChildren<Renderer>().material = _weaponMat;
			if(null != _rightWeapon)
				_rightWeapon.GetComponentInChildren<Renderer>().material = _weaponMat;
		}
	}

	protected virtual void Awake()
	{
		turnOffAllInGameEffects();
	}

	/// <summary>
	/// Raises EvtCharCreate first, then checks the idle and run clips; if either is missing it logs
	/// and returns, skipping the rest of setup, including mesh collection and the x-ray loop.
	/// </summary>
	protected virtual void Start()
	{
		if ( EvtCharCreate != null )
			EvtCharCreate( transform );

		// check anim settings
		if(null == _animContext.idleAnim || null == _animContext.runAnim)
		{
			TorchLogger.LogError("check out idle & run anim component.");
			return;
		}
		
		_animContext.idleAnim.wrapMode = WrapMode.Loop;
		_animContext.runAnim.wrapMode = WrapMode.Loop;
		if(null != _animContext.stunAnim)
			_animContext.stunAnim.wrapMode = WrapMode.Loop;
		
		_camController = Camera.mainCamera.transform.GetComponent<IsometricCameraController>();
		if( _camController == null)
			TorchLogger.LogError( "Can`t find IsometricCameraController." );

		CollectAllSkinnedMeshes();
		
		// register anim events
		AnimationEvent footStepEvent_L = new AnimationEvent();
		// Two footstep events on the run clip call OnFootStepEvt with 0 for the left foot and 1
		// for the right, at the configured clip times.
		footStepEvent_L.functionName = "OnFootStepEvt";
		footStepEvent_L.intParameter = 0;
		footStepEvent_L.time = _footStepTime_Left;
		_animContext.runAnim.AddEvent(footStepEvent_L);
		
		AnimationEvent footStepEvent_R = new AnimationEvent();
		footStepEvent_R.functionName = "OnFootStepEvt";
		footStepEvent_R.intParameter = 1;
		footStepEvent_R.time = _footStepTime_Right;
		_animContext.runAnim.AddEvent(footStepEvent_R);

		// Root motion is not applied automatically; the computer is set to external management
		// with XZ translation only.
		_rootMotionComputer = GetComponent<RootMotionComputer>();
		if(null != _rootMotionComputer)
		{
			_rootMotionComputer.applyMotion = false;
			_rootMotionComputer.isManagedExternally = true;
			_rootMotionComputer.computationMode = RootMotionComputationMode.XZTranslation;
			_rootMotionComputer.Initialize();
		}
		
		_baseColorXRay = TorchGlobalPrefabs.Instance._xRayMat.color;
		// Started by name so that OnLevelWasLoaded can stop it by name; Recycle restarts it after
		// StopAllCoroutines.
		StartCoroutine("Process_CheckXRay");
		
		Camera uiCam = UIManager.instance.uiCameras[0].camera;
		if(null == uiCam)
		{
			TorchLogger.LogError("invalid ui camera setting");
			return;
		}
		
		_uiController = uiCam.GetComponent<UIRootController>();
		if(null == _uiController)
		{
			TorchLogger.LogError("UIRootController is required in UICamera");
			return;
		}
		
		// Original local positions of the first two hit effects, which WaitForHitEffectEnd uses as
		// the base offset each time they play.
		if(_hitEffects.Length > 0)
			_hitEffect1OriginPos = _hitEffects[0].localPosition;
		if(_hitEffects.Length > 1)
			_hitEffect2OriginPos = _hitEffects[1].localPosition;
	}
	
	public virtual void DestroyChar(Transform charTransform, float delaySec)
	{
		if ( EvtCharDestroy != null )
			EvtCharDestroy(charTransform);
	}
	
	/// <summary>
	/// Assigns the handler only when none is subscribed, so a call made while a handler is
	/// registered is ignored.
	/// </summary>
	public void SetOnDestroy(OnCharDestroyed onDestroyHandler)
	{
		if(EvtCharDestroy == null)
		{
			EvtCharDestroy = onDestroyHandler;
		}
	}
	
	/// <summary>
	/// Dead characters are excluded from targeting.
	/// </summary>
	public virtual bool IsTargetable() 
	{
		if( _charState == eCharState.e_Dead )
			return false;
		
		if(_skinnedMeshes.Length == 0)
			return false;
		
		return true;
	}

	public virtual void MoveChar_Simulated(Vector3 goalPos)
	{
		
	}

	public virtual void ChaseTarget_Simulated(Transform target, float offsetToTarget)
	{
		
	}
	
	/// <summary>
	/// Rejects attackers on the same team and targets that are dead or knocked down in the air.
	/// </summary>
	public virtual bool IsValidLocalAttackTarget(TorchCharacterController attackerController)
	{
		if(_teamID == attackerController.GetTeamID())
			return false;
		
		if(_charState == eCharState.e_Dead || _charState == eCharState.e_Hit_AirKnockdowned)
			return false;
		
		return true;
	}

	/// <summary>
	/// Only idle and running count as cancellable; sync movement does not.
	/// </summary>
	public bool IsCancelableState()
	{
		if( _charState == eCharState.e_Idle || _charState == eCharState.e_Move_Running )
			return true;
		return false;
	}

	public bool IsMovingState()
	{
		if( _charState == eCharState.e_Move_Running || _charState == eCharState.e_Move_Sync )
			return true;
		return false;
	}
	/// <summary>
	/// Object-based hit entry points; both reject hits during post-resurrection invincibility and
	/// accept them otherwise.
	/// </summary>
	public virtual bool ProcessHit_Local_ByObj(Transform attacker, int damage, HitStatusAttr applyAttr)
    {
        if (_isResurrectInvincible)
        {
            return false;
        }
        return true;
    }
    public virtual bool ProcessHit_Simulated_ByObj()
    {
        if (_isResurrectInvincible)
        {
            return false;
        }
        return true;
    }
	/// <summary>
	/// Local hit path. It returns false for dead, air-knocked-down or resurrect-invincible targets.
	/// It returns true early for attacks from simulated remote players, without applying anything
	/// here, and applies damage only in offline mode.
	/// </summary>
	public virtual bool ProcessHit_Local(Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex, int damage, HitStatusAttr applyAttr, 
										 bool isProjectile, bool isCritical,
                                         Vector3 skillStartPos, float skillStartRotY
	                                     )
	{
		if( _charState == eCharState.e_Dead || _charState == eCharState.e_Hit_AirKnockdowned )
		    return false;
		
		if(_isResurrectInvincible)
			return false;
		
		_currAttacker = attacker;
		
        TorchPCSimulatedController attackController = null;
        if (null != attacker)
        {
            attackController = attacker.GetComponent<TorchPCSimulatedController>();
            if (null != attackController)
            {
                return true;
            }
        }
		
		if(applyAttr != null)
		{
			// Clamps the requested effect indices to the last slot, e.g. idxEffect1 5 with three
			// effects gives 2; -1 stays -1, which WaitForHitEffectEnd treats as no effect.
			_currHitEffectIdx1 = Mathf.Min(applyAttr.idxEffect1, _hitEffects.Length - 1);
			_currHitEffectIdx2 = Mathf.Min(applyAttr.idxEffect2, _hitEffects.Length - 1);
		}
		
		// An offline critical shakes the camera only when neither this character nor the attacker
		// is a simulated remote player.
		if(isCritical && Network.Instance._offlineMode)
		{
			TorchPCSimulatedController	spc = this as TorchPCSimulatedController;
			if(null == spc && null == attackController)
			{
                if (null != _camController)
                {
                    _camController.ShakeCamera_iTweenPath("Critical", 0.45f, 0.0f);
                }
			}
		}
		
		if(Network.Instance._offlineMode && null != applyAttr)
		{
			ElementalType type = applyAttr._elementalType;
			// An elemental attr whose duration is under 0.01 seconds is reported as a warning; the
			// damage below still applies.
			if( type != ElementalType.Elemental_None && applyAttr._elementalContext._elementalDuration < 0.01f )
			{
				TorchLogger.LogWarning( "[WARNING] elemental " + type.ToString() + " is set. but duration is zero. -> normal attack!!!!!! (attacker = " + attacker.name + " , skillIndex = " + skillIndex + " )");
				type = ElementalType.Elemental_None;
			}
			
			// CalcDamage may change both damage and the critical flag before ChangeHp receives the
			// negated amount.
			if(applyAttr.applyDamage)
			{
				CalcDamage(attacker, ref damage, ref isCritical, applyAttr);
				ChangeHp( attacker, -damage, isCritical,-1);
			}
			
		}
		
		return true;
	}

	/// <summary>
	/// Applies a server damage notice. It finds the HitStatusAttr from the attacker's source (PC
	/// skill table, mob attack context or breakable object, with later lookups overwriting earlier
	/// ones) and applies the HP delta. It then either kills, or runs the hit effect with
	/// server-corrected flags, with ring-outs handled as a special case. Returns false when the
	/// notice is rejected or cannot be resolved.
	/// </summary>
	public virtual bool ProcessHit_Simulated(Transform attacker, Vector3 attackPos, uint skillIndex, uint comboIndex, uint hitDetectIndex, obritia.Game.DamageNoti.TargetInfo targetInfo)
	{
		Vector3			bressedPos = Network.ToVector(targetInfo.pos);
		Vector3			clingedPos = Network.ToVector(targetInfo.resultPos);
		int				damage = targetInfo.hpDelta;
		bool			bCritical = targetInfo.critical;
		bool			bDead = targetInfo.dead;
		bool			ringOutByHit = targetInfo.ringOutObjId != 0;
		bool			gotoHitState = false;
		HitStatusAttr	serverHitStatus = null;

		// Invincible characters, and those already awaiting a ring-out, ignore further notices.
		if(_isResurrectInvincible || _isWaitForRingOut)
			return false;
		
		_currAttacker = attacker;
		
		// Elemental data from the server is taken only for hits by player characters while online.
		if(Network.Instance._offlineMode == false)
		{
			TorchCharacterController attackerController = attacker.GetComponent<TorchCharacterController>();
			if(null != attackerController && attackerController._isPC == true)
			{
				TorchPCSkillTable.Skill skill = TorchPCSkillTable.Instance.GetSkill(attackerController.GetObjectType(), (int)skillIndex);
				if( skill == null )
				{
					TorchLogger.LogError(string.Format("DamageNoti: not exist skill - skillIndex {0}", skillIndex));
					return false;
				}
				
				// Melee skills resolve the attr by combo and hit-detector index, both
				// bounds-checked; projectile skills use the per-combo attr or the single
				// projectile attr.
				if(skill._skillCategory == TorchPCSkillTable.SkillCategory.SkillCategory_Melee)
				{
					if(comboIndex >= skill._meleeContext._combos.Length)
					{
						TorchLogger.LogError(string.Format("DamageNoti: not exist combo - skillIndex {0}, comboIndex {1}, hitDetectIndex {2}", skillIndex, comboIndex, hitDetectIndex));
						return false;
					}
					
					TorchPCSkillTable.ComboData combo = skill._meleeContext._combos[comboIndex];
					if(hitDetectIndex >= combo._hitDetects.Length)
					{
						TorchLogger.LogError(string.Format("DamageNoti: not exist hitDetector - skillIndex {0}, comboIndex {1}, hitDetectIndex {2}", skillIndex, comboIndex, hitDetectIndex));
						return false;
					}
					
					TorchPCSkillTable.HitDetectContext hitDetector = combo._hitDetects[hitDetectIndex];
					serverHitStatus = hitDetector._applyAttr;
				}
				else
				{
					if (skill._projContext._isProjectileCombo == true) {
						serverHitStatus = skill._projContext._projCombos[comboIndex]._applyAttr;
					} else {
						serverHitStatus = skill._projContext._applyAttr;
					}
				}
				
				if(targetInfo.elementalType != 0u)
				{
					serverHitStatus.CopyTo(_tweakedAttr);
					_tweakedAttr._elementalType = (TorchCharacterController.ElementalType)((int)targetInfo.elementalType);
					// Server fields are fixed point: interval and duration in tenths, and the Ice
					// value in hundredths. E.g. elementalInterval10 15 and elementalDuration10 30
					// give a 1.5 s interval and a 3.0 + 1.0 = 4.0 s duration; Ice
					// elementalValue100 70 gives a 0.7 speed factor, while other types keep the
					// raw value.
					_tweakedAttr._elementalContext._elementalAffectInterval = (float)targetInfo.elementalInterval10 / 10.0f;
					_tweakedAttr._elementalContext._elementalDuration = (float)targetInfo.elementalDuration10 / 10.0f + 1.0f;
					_tweakedAttr._isStartElemental = true;
					
					if(targetInfo.elementalType == (uint)ElementalType.Elemental_Ice)
						_tweakedAttr._elementalContext._elementalAffectVal = (float)targetInfo.elementalValue100 / 100.0f;
					else
						_tweakedAttr._elementalContext._elementalAffectVal = (float)targetInfo.elementalValue100;
					
					// Runs before the hit path below, which may overwrite _tweakedAttr again.
					SetElementalAttr(attacker, _tweakedAttr);
				}
			}
		}
		
		// Mob attackers use the attack context chosen by skill index; melee and summon attacks
		// index hitDetects, and the other attack types index projDetectors.
		TorchMobAIController mob = attacker.GetComponent<TorchMobAIController>();
		if(null != mob)
		{
			// find HitDetector's applyAttr
			TorchMobAIController.AttackContext atkCtx = mob.GetAttackContextBySkillIndex(skillIndex);
			if(null == atkCtx)
				return false;
			
			if(atkCtx.attackType == TorchMobAIController.AIAttackType.Melee ||
				atkCtx.attackType == TorchMobAIController.AIAttackType.Summon)
				serverHitStatus = atkCtx.hitDetects[hitDetectIndex].applyAttr;
			else
				serverHitStatus = atkCtx.projDetectors[hitDetectIndex].applyAttr;
		}
		
		BgBreakableBehaviour breakable = attacker.GetComponent<BgBreakableBehaviour>();
		if(null != breakable)
			serverHitStatus = breakable._hitStatusAttr;
		
		// Checked after the attr lookup: a character already in the dead state logs and rejects
		// the notice.
		if(IsDeadReserved())
		{
			TorchLogger.LogError( string.Format("DamageNoti: already dead - objectId : {0}, name : {1}", GetObjectId(), name ) );
			return false;
		}

		// A non-zero ring-out object id marks this hit as a ring-out; the flag then shapes the hit
		// effect, the movement and the kill below.
		_isWaitForRingOut = ringOutByHit;
		
		// hpDelta is passed as is, so its sign comes from the server; HP is left alone when the
		// attr is unresolved or has applyDamage off.
		if(null != serverHitStatus && serverHitStatus.applyDamage)
			ChangeHp( attacker, damage, bCritical, -1 );
		// A fatal hit kills at once unless it is a ring-out, which goes through the hit effect
		// first and is killed afterwards.
		if ( bDead && !ringOutByHit )
		{
			Kill(attacker, attackPos);
		}
		else if(null != serverHitStatus)
		{
			// The server's resulting HP replaces the value ChangeHp computed.
			_currHP = (float)targetInfo.resultHp;
			
			// When the server reports no push or no hit state, the table attr is copied into
			// _tweakedAttr and those parts are zeroed there, leaving the shared table entry
			// intact.
			if(!targetInfo.pushed || !targetInfo.gotoHitState)
			{
				serverHitStatus.CopyTo(_tweakedAttr);
				if(!targetInfo.pushed)
				{
					_tweakedAttr.pushBackDist = 0.0f;
					_tweakedAttr.pushBackDuration = 0.0f;
				}
				if(!targetInfo.gotoHitState)
				{
					_tweakedAttr.isGotoHitState = false;
					_tweakedAttr.isGotoAirHitState = false;
					_tweakedAttr.isKnockdowned = false;
				}
				
				serverHitStatus = _tweakedAttr;
			}
			
			float rot = 0.0f;
			// Yaw of the direction from the attack position to the server's target position,
			// passed to HitEffect as the push rotation.
			rot = Quaternion.LookRotation(bressedPos - attackPos).eulerAngles.y;
			
			// In PVP the local player's own hit effects are forced to the first slot.
			if(JDConfig.Instance.IsPVP() && ObjectManager.Instance.IsLocalPC((uint)_objectId))
			{
				_currHitEffectIdx1 = 0;
				_currHitEffectIdx2 = 0;
			}
			
			// Ring-outs, air hits and custom-detector links all take the air-hit response.
			bool isAirHit = _isWaitForRingOut || serverHitStatus.isGotoAirHitState || serverHitStatus.isLinkToCustomHitDetector;
			HitEffect(attacker, (int)skillIndex, serverHitStatus, rot, false, isAirHit);
			
			if(_isWaitForRingOut)
			{
				// A local attacker drops this character as its marked target. For a remote
				// attacker, the victim is snapped to the server position when it is at least 1
				// unit away horizontally (squared length 1) and a floor is found under its current
				// position.
				bool localAttack = (_currAttacker == ObjectManager.Instance.GetLocalPC());
				if(localAttack)
				{
					TorchPCLocalController pc = _currAttacker.GetComponent<TorchPCLocalController>();
					if( pc != null && pc.GetMainTarget() == transform )
						pc.MarkAsTarget( null );
				}
				else
				{
					Vector3 moveDir = bressedPos - transform.position;
					moveDir.y = 0.0f;
					
					RaycastHit rayHit;
					if(moveDir.sqrMagnitude >= 1.0f && GetFloor( out rayHit ))
					{
						Vector3 pos = bressedPos;
						pos.y = transform.position.y;
						transform.position = pos;
					}
				}
				
				// Facing 180 degrees from the push yaw turns the character back toward the attack
				// origin before the kill.
				_ringOutRot = Quaternion.Euler( 0.0f, 180.0f + rot, 0.0f );
				transform.rotation = _ringOutRot;
				Kill(_currAttacker, (null != _currAttacker ? _currAttacker.position : transform.position));
			}
		}
		
		return true;
	}

	private IEnumerator	Process_WaitRingOut(bool isLocalAttacker)
	{
		if(_isWaitForRingOut == false)
			yield break;

		yield return new WaitForSeconds(0.1f);
		Kill(_currAttacker, (null != _currAttacker ? _currAttacker.position : transform.position));
	}

	/// <summary>
	/// Empty hook; ProcessHit_Simulated passes the air-hit flag as applyNetSyncResponse.
	/// </summary>
	public virtual void HitEffect(Transform attacker, int hitSkillIndex, HitStatusAttr attr, float pushRotation, bool applyLocalHitResponse, bool applyNetSyncResponse = false)
	{
	}
	
	/// <summary>
	/// Clears isGotoHitState or isPushBack when the attacker's skill priority is lower than this
	/// character's; equal or higher priority keeps them. E.g. own hit-state priority 3 against an
	/// attacker's 2 clears the hit state, and 3 against 3 keeps it. Characters already in an air
	/// hit state are not resisted, and forcePushBack bypasses push resistance.
	/// </summary>
	public virtual void CalcResist(Transform attacker, int hitSkillIndex, HitStatusAttr attr, ref bool isGotoHitState, ref bool isPushBack)
	{
		// Offline, the single additive flag can switch the hit state on before resistance is
		// checked.
		if(Network.Instance._offlineMode)
			isGotoHitState = isGotoHitState || attr.isGotoHitStateSingleAdditive;
		
		if(null == attacker)
			return;
			
		TorchCharacterController attackerController = attacker.GetComponent<TorchCharacterController>();
		if(null == attackerController)
			return;
		
		ResistPriority myPriority = GetResistPriority(-1);
		ResistPriority hitPriority = attackerController.GetResistPriority(hitSkillIndex);
		
		if(isGotoHitState && !IsAirHitState() && hitPriority._hitStateResistPriority < myPriority._hitStateResistPriority)
			isGotoHitState = false;
		
		if(isPushBack && !attr.forcePushBack && !IsAirHitState() && hitPriority._pushResistPriority < myPriority._pushResistPriority)
			isPushBack = false;
	}
	
	public virtual int CalcAttack(int skillDamagePercOrDamage)
	{
		return skillDamagePercOrDamage;
	}
	
	protected virtual void CalcDamage(Transform attacker, ref int damage, ref bool isCritical, HitStatusAttr attr)
	{
	}

	/// <summary>
	/// Movement is blocked while a ring-out is pending or while the character is linked to an
	/// attacker's custom hit detector.
	/// </summary>
	public bool IsMoveRestrictedState()
	{
		return _isWaitForRingOut || _isHitLinkedToCustomHitDetector;
	}
	
	/// <summary>
	/// Max HP and mana are reset to the resurrection values, so those become the new ceilings for
	/// AddHP and AddMana.
	/// </summary>
	public virtual void	Resurrect(int resultHp, int resultMp)
	{
		_charState = eCharState.e_Idle;
		_currHP = resultHp;
		_currMana = resultMp;
		_MaxHP = _currHP;
		_MaxMana = _currMana;
		_isWaitForRingOut = false;
		
		if(null != _charShadow)
			_charShadow.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Applies hpDelta (negative for damage) unless HP is already below 0.01, then shows the damage
	/// number. With resultHp negative the new HP is clamped at 0; otherwise resultHp is taken as
	/// is.
	/// </summary>
	public virtual void	ChangeHp( Transform attacker, int hpDelta, bool bCritical, int resultHp = -1 )
	{
		if(_currHP < 0.01f)
		{
			TorchLogger.LogWarning(string.Format("[DEBUG] cannot change hp because char {0}:{1} is dead", GetObjectId(), name ));
			return;
		}
		
		// Damage actually taken, capped by the remaining HP: at 30 HP a delta of -50 counts 30
		// toward the attacker's totalDamage. It is only used in the branch for hpDelta of zero or
		// less.
		int realHpDelta = (int)Mathf.Min(_currHP, -hpDelta);	//0보다 작아지지않도록 보정
		if( resultHp < 0 )
				_currHP = Mathf.Max( 0.0f, _currHP + hpDelta );
		else
				_currHP = resultHp;
		
		if( hpDelta <= 0 && null != _uiController )
		{
			bool show = true;
			TorchPCSimulatedController atkPC = null;
			TorchPCLocalController atkLocalPC = null;
			
			if(null != attacker)
			{
				atkPC = attacker.GetComponent<TorchPCSimulatedController>();
				atkLocalPC = attacker.GetComponent<TorchPCLocalController>();
			}
			
			// Damage dealt by a simulated remote player is shown only in PVP.
			if(null != atkPC)
			{
				if( JDConfig.Instance.IsPVP() )
					show = true;
				else
					show = false;
				
			}
			
			bool isBlocking = false;
			TorchPCLocalController myLocalPC = this as TorchPCLocalController;
			if(null != myLocalPC)
				isBlocking = myLocalPC.IsBlocking();
			
			if(null != atkLocalPC)
				atkLocalPC._gameResult.totalDamage += realHpDelta;
			
			// The popup shows the positive amount; the blocking state comes only from a local
			// player controller on this character.
			if(show)
				_uiController.ShowHitDamage( transform, -hpDelta, _hitDamageColor, bCritical, isBlocking, false );
		}
	}

	public virtual void	ChangeMp(int mpDelta, int resultMp)
	{
		
		_currMana = resultMp;
	}

	/// <summary>
	/// Zeroes HP and resets every speed modifier and the hit-reaction flag, then turns off x-ray
	/// and the shadow. Unless a ring-out is pending, it moves back to _prevPos when no floor lies
	/// below.
	/// </summary>
	public virtual void Kill(Transform attacker, Vector3 attackPos)
	{
		_currHP = 0.0f;
		_isHitReacting = false;
		_affect_SpeedModifier = 1;
		_moveSpeedFactor = 1.0f;
		_curr_SpeedModifiedAccumTime = 0;
		_boostSkill_SpeedModifier = 1.0f;
		SetXRayState(false);
		
		if(null != _charShadow)
			_charShadow.gameObject.SetActiveRecursively(false);
		
		RaycastHit rayHit;
		if(false == _isWaitForRingOut && false == GetFloor(out rayHit))
		{
			transform.position = _prevPos;
		}
	}

	/// <summary>
	/// Restarts every particle child and lengthens hitEffectDuration to the longest emitter energy
	/// or system duration, never below 0.1 s.
	/// </summary>
	private void EmitHitEffect(Transform hitEffect, ref float hitEffectDuration)
	{
		hitEffectDuration = Mathf.Max(0.1f, hitEffectDuration);
		
		ParticleEmitter[] emitters = hitEffect.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter emitter in emitters)
		{
			emitter.ClearParticles();
			emitter.Emit();
			hitEffectDuration = Mathf.Max(hitEffectDuration, emitter.maxEnergy);
		}

		ParticleSystem[] pss = hitEffect.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in pss)
		{
			ps.Clear(true);
			ps.Play(true);
			hitEffectDuration = Mathf.Max(hitEffectDuration, ps.duration);
		}
	}

	/// <summary>
	/// Plays the standing hit clip on layer 10 as a reaction unless the character is attacking or
	/// already reacting. Non-blocking hits limit the clip to the _hitReactionParentBone hierarchy,
	/// and blocking hits fade in faster (0.03 s against 0.1 s). _isHitReacting clears at half the
	/// clip length, so a new reaction can start from then on.
	/// </summary>
	protected IEnumerator Process_HitReaction(bool isBlocking)
	{
		bool canHitReacting = false;
		canHitReacting = !IsAttackState();
		canHitReacting = canHitReacting && !_isHitReacting;
		canHitReacting = canHitReacting && null != _animContext.hit_standingAnim;
		
		if(canHitReacting && false == _isHitReacting)
		{
			_isHitReacting = true;
			
			AnimationState hitAnimState = base.animation[_animContext.hit_standingAnim.name];
			hitAnimState.layer = 10;
			hitAnimState.time = 0.0f;
			
			if(false == isBlocking)
				hitAnimState.AddMixingTransform(_hitReactionParentBone);
			
			base.animation.CrossFade(hitAnimState.name, ((isBlocking) ? 0.03f : 0.1f) );

			yield return new WaitForSeconds(0.5f * hitAnimState.length);
			_isHitReacting = false;
			
			yield return new WaitForSeconds(0.5f * hitAnimState.length);
		}
	}
	
	public void	SetCharColor(Color color)
	{
		for(int i=0;i<_skinnedMeshes.Length;i++)
		{
			if(null == _skinnedMeshes[i])
				continue;
			_skinnedMeshes[i].renderer.material.color = color;
		}
	}

	/// <summary>
	/// Activates and replays one or two hit effects at their original offsets, waits for the
	/// longest particle duration, then hides them. Index -1 in the first slot means none, and the
	/// second slot is skipped when it repeats the first slot's index.
	/// </summary>
	protected IEnumerator WaitForHitEffectEnd()
	{
		if(_hitEffects.Length == 0 || _currHitEffectIdx1 == -1)
			yield break;
		
		Transform hitEffect1 = _hitEffects[_currHitEffectIdx1];
		Transform hitEffect2 = (_currHitEffectIdx2 == -1) ? null : _hitEffects[_currHitEffectIdx2];
		
		if(null == hitEffect1 && null == hitEffect2)
			yield break;
		
		Vector3 offsetVec1 = _hitEffect1OriginPos;
		Vector3 offsetVec2 = _hitEffect2OriginPos;
		// Air hits raise the effects to the pelvis height reported by the root motion computer.
		if(IsAirHitState())
		{
			offsetVec1.y = _rootMotionComputer.pelvis.localPosition.y;
			offsetVec2.y = _rootMotionComputer.pelvis.localPosition.y;
		}
		
		float hitEffectDuration = 0.1f;
		if(null != hitEffect1)
		{
			hitEffect1.localPosition = offsetVec1;
			hitEffect1.gameObject.SetActiveRecursively(true);
			
			EmitHitEffect(hitEffect1, ref hitEffectDuration);
		}
		//if there is no speical second effect, reuse first one
		if(null != hitEffect2 && _currHitEffectIdx1 != _currHitEffectIdx2)
		{
			hitEffect2.localPosition = offsetVec2;
			hitEffect2.gameObject.SetActiveRecursively(true);
			
			EmitHitEffect(hitEffect2, ref hitEffectDuration);
		}
		
		yield return new WaitForSeconds(hitEffectDuration);
		
		if(null != hitEffect1)
			hitEffect1.gameObject.SetActiveRecursively(false);
		
		if(null != hitEffect2 && _currHitEffectIdx1 != _currHitEffectIdx2)
			hitEffect2.gameObject.SetActiveRecursively(false);
	}
	
	bool IsUpdatingElementalColor()
	{
		return _isUpdatingElementalFireColor || _isUpdatingElementalIceColor || _isUpdatingElementalPoisonColor;
	}
	
	/// <summary>
	/// Flashes the body in the hit colour, holds it for the duration, then lerps back over half
	/// that time; e.g. 0.6 s holds for 0.6 s and fades over 0.3 s. Elemental hits and any running
	/// elemental tint skip the flash, and a duration under 0.01 disables it.
	/// </summary>
	protected IEnumerator UpdateCharHitColor(HitStatusAttr hitAttr)
	{
		float colorUpdateDuration = _hitColorUpdateDuration;
		Color hitColor = _charHitColor;
		
		if(null != hitAttr)
		{
			if(hitAttr._elementalType != ElementalType.Elemental_None)
				yield break;
			
			if(hitAttr._customHitColorDuration > 0.01f)
			{
				colorUpdateDuration = hitAttr._customHitColorDuration;
				hitColor = hitAttr._customHitColor;
			}
		}
		
		if(colorUpdateDuration < 0.01f || true == IsUpdatingElementalColor())
			yield break;
		
		for(int i=0;i<_skinnedMeshes.Length;i++)
		{
			if(null == _skinnedMeshes[i])
				continue;
			_skinnedMeshes[i].renderer.material.color = _charHitColorBoost * hitColor;
		}
		
		yield return new WaitForSeconds(colorUpdateDuration);

		float accumTime = 0.0f;
		float duration = 0.5f * colorUpdateDuration;
		while(accumTime < duration)
		{
			yield return null;
			
			accumTime += Time.deltaTime;
			
			for(int i=0;i<_skinnedMeshes.Length;i++)
			{
				if(null == _skinnedMeshes[i])
					continue;
				
				// Fades toward the x-ray base colour while occluded, otherwise toward each mesh's
				// stored colour.
				_skinnedMeshes[i].renderer.material.color = 
				Color.Lerp(_charHitColorBoost * hitColor,
						   (_isXRayed) ? _baseColorXRay : _skinnedMeshColors[i],
						   accumTime/duration);
			}
		}
		
		ResetBodyHitColor();
	}

	/// <summary>
	/// Sets each collected mesh to its resting colour, which depends on the x-ray state.
	/// </summary>
	private void	ResetBodyHitColor()
	{
		for(int i=0;i<_skinnedMeshes.Length;i++)
		{
			if(null == _skinnedMeshes[i])
				continue;
			_skinnedMeshes[i].renderer.material.color = _isXRayed ? _baseColorXRay : _skinnedMeshColors[i];
		}
	}

	public int GetHitDamage()
	{
		return _hitDamage;
	}

	protected void ZeroOutMoveAnimWeights()
	{
		AnimationState runState = base.animation[_animContext.runAnim.name];
		runState.weight = 0.0f;
	}

	/// <summary>
	/// footIndex wraps over the sound list, so with one clip both feet use it; steps sound only
	/// while moving.
	/// </summary>
	protected virtual void OnFootStepEvt(int footIndex)
	{
		if(IsMovingState() && _footStepSounds.Length > 0)
		{
			PlaySound( _footStepSounds[footIndex % _footStepSounds.Length], 0.5f );
		}
	}

	public bool GetFloor(out RaycastHit hit)
	{
		return GetFloor(transform.position, out hit);
	}
	
	/// <summary>
	/// Casts 5 units down from 3 units above pos against the background layer only, so floors up to
	/// 2 units below are found.
	/// </summary>
	protected bool GetFloor(Vector3 pos, out RaycastHit hit)
	{
		return Physics.Raycast( pos + 3.0f*Vector3.up, Vector3.down, out hit, 5.0f, bgLayerMask );
	}

	/// <summary>
	/// Wider search than GetFloor: from 100 units above over 200 units, changing only the height.
	/// </summary>
	public bool SetOnFloor()
	{
		RaycastHit rayHit;
		if( Physics.Raycast( transform.position + 100.0f*Vector3.up, Vector3.down, out rayHit, 200.0f, bgLayerMask ) )
		{
			Vector3 newPos = transform.position;
			newPos.y = rayHit.point.y;
			transform.position = newPos;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fire damage over time. After a one-interval delay the effect shows; then, each interval, the
	/// body is tinted, a local tick is dealt when offline, and colours are restored halfway
	/// through. Elapsed time uses Time.time, so an interval of 1 s and a duration of 3 s give about
	/// three ticks. The tint is skipped while ice or poison is tinting.
	/// </summary>
	protected IEnumerator Process_Elemental_Fire()
	{
		int damage = _elementalAttackerContext.damage;
		HitStatusAttr attr = _elementalAttackerContext.attr;
		
		ElementalContext	ctx = attr._elementalContext.Clone();
		HitStatusAttr dotDamageAttr = new HitStatusAttr();
		dotDamageAttr.idxEffect1 = 0;
		dotDamageAttr.idxEffect2 = 1;
		dotDamageAttr._elementalType = attr._elementalType;
		dotDamageAttr._elementalContext = ctx;
		// SetElementalAttr returns early for attrs whose _isStartElemental is false, so a tick
		// cannot restart the effect through it.
		dotDamageAttr._isStartElemental = false;

		_isUpdatingElementalHitColor = true;
		_isUpdatingElementalFireColor = true;

		yield return new WaitForSeconds( ctx._elementalAffectInterval );

		if(null != _elementalEffect_Fire)
		{
			RepositionElementalEffect(_elementalEffect_Fire);
			_elementalEffect_Fire.gameObject.SetActiveRecursively(true);
		}
		
		float accumTime = 0.0f;
		float currTime = 0.0f;
		while(accumTime < ctx._elementalDuration)
		{
			bool isOtherElementalUpdating = false;
			isOtherElementalUpdating = _isUpdatingElementalIceColor || _isUpdatingElementalPoisonColor;
			
			if(false == isOtherElementalUpdating)
			{
				for(int i=0;i<_skinnedMeshes.Length;i++)
				{
					if(null == _skinnedMeshes[i])
						continue;
					_skinnedMeshes[i].renderer.material.color = _elementalFireColor;
				}
			}
						
			if(Network.Instance._offlineMode)
				ProcessHit_Local(null, 0, 0, 0, damage, dotDamageAttr, false, false, transform.position, 0.0f);

			currTime = Time.time;
			yield return new WaitForSeconds( 0.5f * ctx._elementalAffectInterval );

			isOtherElementalUpdating = _isUpdatingElementalIceColor || _isUpdatingElementalPoisonColor;
			
			if(false == isOtherElementalUpdating)
			{			
				for(int i=0;i<_skinnedMeshes.Length;i++)
				{
					if(null == _skinnedMeshes[i])
						continue;
					_skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
				}
			}
			yield return new WaitForSeconds( 0.5f * ctx._elementalAffectInterval );
			accumTime += Time.time - currTime;
		}
		
		if(null != _elementalEffect_Fire)
			_elementalEffect_Fire.gameObject.SetActiveRecursively(false);

		_isUpdatingElementalFireColor = false;
		_isUpdatingElementalHitColor = false;
	}
    
    /// <summary>
    /// Same cycle as the fire coroutine, with the poison colour and with fire and ice as the tints
    /// it yields to.
    /// </summary>
    protected IEnumerator Process_Elemental_Poison()
    {
		int damage = _elementalAttackerContext.damage;
		HitStatusAttr attr = _elementalAttackerContext.attr;

		ElementalContext	ctx = attr._elementalContext.Clone();
		HitStatusAttr dotDamageAttr = new HitStatusAttr();
		dotDamageAttr.idxEffect1 = 0;
		dotDamageAttr.idxEffect2 = 1;
		dotDamageAttr._elementalType = attr._elementalType;
		dotDamageAttr._elementalContext = ctx;
		dotDamageAttr._isStartElemental = false;
		
		_isUpdatingElementalHitColor = true;
		_isUpdatingElementalPoisonColor = true;

		yield return new WaitForSeconds( ctx._elementalAffectInterval );
		if(null != _elementalEffect_Poison)
		{
			RepositionElementalEffect(_elementalEffect_Poison);
			_elementalEffect_Poison.gameObject.SetActiveRecursively(true);
		}

		float accumTime = 0.0f;
		float currTime = 0.0f;
		while(accumTime < ctx._elementalDuration)
		{
			bool isOtherElementalUpdating = false;
			isOtherElementalUpdating = _isUpdatingElementalFireColor || _isUpdatingElementalIceColor;
			
			if(false == isOtherElementalUpdating)
			{
				for(int i=0;i<_skinnedMeshes.Length;i++)
				{
					if(null == _skinnedMeshes[i])
						continue;
					_skinnedMeshes[i].renderer.material.color = _elementalPoisonColor;
				}
			}
						
			if(Network.Instance._offlineMode)
				ProcessHit_Local(null, 0, 0, 0, damage, dotDamageAttr, false, false, transform.position, 0.0f);

			currTime = Time.time;
			yield return new WaitForSeconds( 0.5f * ctx._elementalAffectInterval );

			isOtherElementalUpdating = _isUpdatingElementalFireColor || _isUpdatingElementalIceColor;
			
			if(false == isOtherElementalUpdating)
			{			
				for(int i=0;i<_skinnedMeshes.Length;i++)
				{
					if(null == _skinnedMeshes[i])
						continue;
					_skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
				}
			}
			yield return new WaitForSeconds( 0.5f * ctx._elementalAffectInterval );
			accumTime += Time.time - currTime;
		}
		
		_isUpdatingElementalPoisonColor = false;
		_isUpdatingElementalHitColor = false;
		
		if(null != _elementalEffect_Poison)
			_elementalEffect_Poison.gameObject.SetActiveRecursively(false);
    }

	/// <summary>
	/// Stops fire and poison, which were started by name, and zeroes the ice timer; this makes a
	/// running ice coroutine leave its loop on the next frame.
	/// </summary>
	protected void StopAllElementalAffects()
	{
		StopCoroutine("Process_Elemental_Fire");
		StopCoroutine("Process_Elemental_Poison");
		_isUpdatingElementalFireColor = false;
		_isUpdatingElementalPoisonColor = false;
		_isUpdatingElementalHitColor = false;
		_curr_SpeedModifiedAccumTime = 0.0f;
	}
	
	/// <summary>
	/// Starts the effect for a new elemental attr; null, None or non-starting attrs return true
	/// with no change. Fire and poison restart their coroutine, so a new hit resets the full
	/// duration. Unknown types log and return false.
	/// </summary>
	protected virtual bool SetElementalAttr(Transform attacker, HitStatusAttr attr)
	{
		if(null == attr || attr._elementalType == ElementalType.Elemental_None || false == attr._isStartElemental)
			return true;
		
		if(attr._elementalType == ElementalType.Elemental_Ice)
			SetElemental_Ice(attr);
		else if(attr._elementalType == ElementalType.Elemental_Fire)
		{
			StopCoroutine("Process_Elemental_Fire");
			StartCoroutine("Process_Elemental_Fire");			
		}
		else if(attr._elementalType == ElementalType.Elemental_Poison)
		{
			StopCoroutine( "Process_Elemental_Poison" );
			StartCoroutine("Process_Elemental_Poison");
		}
		else
		{
			TorchLogger.LogWarning("invalid elemental type: " + attr.ToString());
			return false;
		}

		return true;
	}

	public void SetWeaponElementalOption(TorchItemDef.ItemData.OptionName elementalOption)
	{
		_currWeaponElementalOption = elementalOption;
	}

	/// <summary>
	/// In PVP a slow cannot go below 0.7, e.g. 0.5 becomes 0.7; higher values pass unchanged.
	/// </summary>
	public void SetSpeedModifier( float val )
	{
		if( JDConfig.Instance.IsPVP() )
		{
			if( val < 0.7f )
				val = 0.7f;
		}
		
		_affect_SpeedModifier = val;
	}

	public void SetDamageReductionModifier(float val)
	{
		_damageReductionModifier = val;
	}
	
	public void ResetDamageReductionModifier()
	{
		_damageReductionModifier = 1.0f;
	}
	
	/// <summary>
	/// Also refreshes the run clip speed while moving, so the animation drops the slow at once.
	/// </summary>
	public void ResetSpeedModifier()
	{
		_affect_SpeedModifier = 1.0f;
		
		if(_charState == eCharState.e_Move_Running || _charState == eCharState.e_Move_Sync)
			animation[_animContext.runAnim.name].speed = _animContext.runAnimPlayRate * _boostSkill_SpeedModifier;
	}
	
	/// <summary>
	/// The run clip speed is the base rate times both modifiers, and is updated here only while
	/// running.
	/// </summary>
	public void	SetSpeedBoostBySkill(float val)
	{
		_boostSkill_SpeedModifier = val;
		
		if(_charState == eCharState.e_Move_Running)
			animation[_animContext.runAnim.name].speed = _animContext.runAnimPlayRate * _affect_SpeedModifier * _boostSkill_SpeedModifier;
	}
	
	public void	ResetSpeedBoostBySkill()
	{
		_boostSkill_SpeedModifier = 1.0f;
		
		if(_charState == eCharState.e_Move_Running)
			animation[_animContext.runAnim.name].speed = _animContext.runAnimPlayRate * _affect_SpeedModifier;
	}

	/// <summary>
	/// A new ice hit while an ice timer is running just refills the remaining time, so a single ice
	/// coroutine runs; the new slow value applies immediately.
	/// </summary>
	public virtual void SetElemental_Ice(HitStatusAttr attr)
	{
		SetSpeedModifier(attr._elementalContext._elementalAffectVal);

		if(_curr_SpeedModifiedAccumTime > 0.0f)
		{
			_curr_SpeedModifiedAccumTime = attr._elementalContext._elementalDuration;
		}
		else
		{
			StartCoroutine(Process_Elemental_Ice(attr));
		}
	}
	
	/// <summary>
	/// Spreads simultaneous elemental effects sideways: with no other active effect x is 0.3, with
	/// one it is -0.3, with two it is 0.9. The given effect itself is never counted.
	/// </summary>
	protected void RepositionElementalEffect(Transform elementalEffect)
	{
		if(null == elementalEffect)
			return;
		
		int activeNum = 0;
		if(null != _elementalEffect_Ice && _elementalEffect_Ice.gameObject.activeSelf && elementalEffect != _elementalEffect_Ice)
			activeNum++;
		if(null != _elementalEffect_Fire && _elementalEffect_Fire.gameObject.activeSelf && elementalEffect != _elementalEffect_Fire)
			activeNum++;
		if(null != _elementalEffect_Poison && _elementalEffect_Poison.gameObject.activeSelf && elementalEffect != _elementalEffect_Poison)
			activeNum++;
		
		Vector3 pos = elementalEffect.localPosition;
		
		if(0 == activeNum)
			pos.x = 0.3f;
		else if(1 == activeNum)
			pos.x = -0.3f;
		else if(2 == activeNum)
			pos.x = 0.9f;
		
		elementalEffect.localPosition = pos;
	}

	//this func is coroutine
    protected IEnumerator Process_Elemental_Ice(HitStatusAttr attr)
    {
		// Ice slow: tints the body unless another elemental tint is active, then counts
		// _curr_SpeedModifiedAccumTime down per frame, which SetElemental_Ice may refill. On
		// expiry it hides the effect, restores colours if no other tint is running, and resets the
		// speed modifier.
		if(null != _elementalEffect_Ice)
		{
			RepositionElementalEffect(_elementalEffect_Ice);
			_elementalEffect_Ice.gameObject.SetActiveRecursively(true);
		}
		
		_isUpdatingElementalHitColor = true;
		_isUpdatingElementalIceColor = true;
		bool isOtherElementalUpdating = false;
		isOtherElementalUpdating = _isUpdatingElementalFireColor || _isUpdatingElementalPoisonColor;

		if(false == isOtherElementalUpdating)
		{
			for(int i=0;i<_skinnedMeshes.Length;i++)
			{
				if(null == _skinnedMeshes[i])
					continue;
				_skinnedMeshes[i].renderer.material.color = _elementalIceColor;
			}
		}

		_curr_SpeedModifiedAccumTime = attr._elementalContext._elementalDuration;
		while(_curr_SpeedModifiedAccumTime >= 0.0f)
		{
			yield return null;
			_curr_SpeedModifiedAccumTime -= Time.deltaTime;
		}
		
		if(null != _elementalEffect_Ice)
			_elementalEffect_Ice.gameObject.SetActiveRecursively(false);

		isOtherElementalUpdating = _isUpdatingElementalFireColor || _isUpdatingElementalPoisonColor;
		
		if(false == isOtherElementalUpdating)
		{			
			for(int i=0;i<_skinnedMeshes.Length;i++)
			{
				if(null == _skinnedMeshes[i])
					continue;
				_skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
			}
		}
 
		_isUpdatingElementalIceColor = false;
		_isUpdatingElementalHitColor = false;

		ResetSpeedModifier();
    }

	public void	SetMaxHpMp(uint maxHp, uint maxMp)
	{
		_MaxHP = (float)maxHp;
		_MaxMana = (float)maxMp;
	}
	
	/// <summary>
	/// An hp of 0 means full HP and mana; otherwise both are clamped to their maxima. The current
	/// position also becomes the first fallback position.
	/// </summary>
	public void InitStatus( uint hp, uint mp )
	{
		if( hp == 0 )
		{
			hp = (uint)_MaxHP;
			mp = (uint)_MaxMana;
		}
		
		_currHP = Mathf.Min((float)hp, _MaxHP);
		_currMana = Mathf.Min((float)mp, _MaxMana);
		
		_prevPos = transform.position;
	}

	/// <summary>
	/// Resets a pooled character: idle state, no coroutines or animations, original colours,
	/// effects off, and the x-ray loop restarted.
	/// </summary>
	public virtual void Recycle()
	{
		_charState = eCharState.e_Idle;

		StopAllCoroutines();
		animation.Stop();
		
		for(int i=0;i<_skinnedMeshes.Length;i++)
		{
			if(null == _skinnedMeshes[i])
				continue;
			_skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
		}
		
		turnOffAllInGameEffects();
		
		_isHitReacting = false;
		StartCoroutine("Process_CheckXRay");
	}
	
	/// <summary>
	/// A null clip is ignored; otherwise the sound plays at this position with a small random value
	/// between 0.98 and 1.02 passed along.
	/// </summary>
	protected void	PlaySound(AudioClip sound, float volumeScale)
	{
		if(null == sound)
			return;
		
		AudioManager.Instance.Play3DSound(sound, transform.position, volumeScale, UnityEngine.Random.Range(0.98f,1.02f), 0.0f);
	}
	
	public virtual void AddHP(float hp)
	{
		_currHP = Mathf.Min(_currHP + hp, _MaxHP);
	}
	
	public virtual void AddMana(float mana)
	{
		_currMana = Mathf.Min(_currMana + mana, _MaxMana);
	}

	public virtual void Update_ItemUI(ItemType itemId, int itemCount, bool isUsed)
	{
		
	}
	
	/// <summary>
	/// Returns a copy so callers cannot change the configured priority; this base version returns
	/// _resistPriority whatever the skill index.
	/// </summary>
	public virtual ResistPriority GetResistPriority(int hitSkillIndex)
	{
		return new ResistPriority(_resistPriority._hitStateResistPriority, _resistPriority._pushResistPriority);
	}

	public virtual int GetCurrAttackSkillIndex()
	{
		return -1;
	}

	/// <summary>
	/// Moves the character each frame by the sum of all active pushes until _pushBackList is empty.
	/// Each push advances by the change in eased progress over the frame, times its distance. A
	/// move blocked by background obstacles is not applied, and the result is snapped to the floor
	/// or reverted when no floor is found.
	/// </summary>
	protected IEnumerator Process_PushByHit(Transform attacker)
	{
		_isPushedByHit = true;
		float accumTime = 0.0f;
		bool localPush = false;
		
		Vector3 originalPos = transform.position;
		bool applySoftPush = false;
		
		// In PVP a berserker hit by another character is pushed at 30% for Sorceress attacks other
		// than skill index 8, for any Archer attack, and for other attackers whose current skill
		// index is above 0.
		if(JDConfig.Instance.IsPVP() && null != attacker && _objectType == TorchRaceContext.eRaceID.e_Berserker)
		{
			TorchCharacterController attackerController = attacker.GetComponent<TorchCharacterController>();
			if(null != attackerController)
			{
				if(attackerController._objectType == TorchRaceContext.eRaceID.e_Sorceress)
					applySoftPush = (attackerController.GetCurrAttackSkillIndex() != 8);
				else
					applySoftPush = (attackerController.GetCurrAttackSkillIndex() > 0) || (attackerController._objectType == TorchRaceContext.eRaceID.e_Archer);
			}
		}
		
		while(_pushBackList.Count > 0)
		{
			yield return null;

			float deltaTime = Time.deltaTime;
			bool isCollide = false;			
			localPush = false;
			bool isPull = false;

			Vector3 newPos = transform.position;
			
			List<uint> removeList = new List<uint>();
			foreach(DictionaryEntry entry in _pushBackList)
			{
				PushBackContext context = (PushBackContext)entry.Value;
				
				if(ObjectManager.Instance.IsLocalPC(context._attackerObjectId))
					localPush = true;
				
				// A negative distance pulls along the line from the attacker, and the pull stops
				// within 1 unit of the attacker further down.
				isPull = (context._pushDist < -Mathf.Epsilon);
				
				if(context._accumTime < context._pushDuration)
				{
					float easeBefore = TorchEaseFunctions.easeOutQuad(0.0f, 1.0f, (context._accumTime/context._pushDuration));
					context._accumTime += deltaTime;
					float easeAfter = TorchEaseFunctions.easeOutQuad(0.0f, 1.0f, (context._accumTime/context._pushDuration));
					
					if(isPull && null != attacker)
					{
						Vector3 hitDir = transform.position - attacker.position;
						hitDir.y = 0;
						newPos += (easeAfter - easeBefore) * context._pushDist * hitDir.normalized;
					}
					else
					{
						float ratio = applySoftPush ? 0.3f : 1.0f;
						Quaternion lookRotation = Quaternion.Euler (0.0f, context._pushRotation, 0.0f);
						newPos += lookRotation * ((easeAfter - easeBefore) * ratio * context._pushAmount);	
					}
				}
				else
				{
					// Finished pushes are removed after the loop, since a Hashtable cannot be
					// changed while it is being enumerated.
					removeList.Add((uint)entry.Key);
				}
			}
			
			foreach(uint objectId in removeList)
				_pushBackList.Remove(objectId);

			removeList.Clear();

			
			isCollide = false;
			
			Vector3 moveDir = (newPos - transform.position);
			RaycastHit hit;
			int collisionLayerMask = bgObjLayerMask | bgVerticalCollisionLayerMask | bgDynamicObstacleLayerMask;
			if(_isPC)
			{
				collisionLayerMask = collisionLayerMask | pcCheckVerticalCollisionLayerMask;
			}

			// Ray from half a unit up along the move, extended by the collider's z extent plus 1
			// unit so obstacles are caught before contact.
			bool isCollided = Physics.Raycast(transform.position + 0.5f * Vector3.up, 
									moveDir, 
									out hit,
									moveDir.magnitude + collider.bounds.extents.z + 1,
									collisionLayerMask);

			if(isPull && null != attacker)
			{
				Vector3 distToAttacker = newPos - attacker.position;
				distToAttacker.y = 0;
				if(distToAttacker.sqrMagnitude < 1.0f)
					isCollided = true;
			}

			if(isCollided)
			{
				// Online, when a remote non-PC pushed by the local player hits an obstacle, its
				// current position is sent to the server and the push ends at once.
				if(Network.Instance._offlineMode == false && _isPC == false && localPush == true)
				{
					Network.Instance.SendSyncPosRotReq(GetObjectId(), transform.position, transform.rotation, true);
					break;
				}
			}
			else
			{
				_prevPos = transform.position;

				transform.position = newPos;
				
				if(GetFloor(out hit))
				{
					_floorConfirmationPos.x = transform.position.x;
					_floorConfirmationPos.y = hit.point.y;
					_floorConfirmationPos.z = transform.position.z;
					transform.position = _floorConfirmationPos;
				}
				else
				{
					// With no floor below, the move is undone unless a ring-out is pending, which
					// lets ring-out pushes carry the character off the edge.
					if(_isWaitForRingOut == false)
						transform.position = _prevPos;
				}
			}

			// Online, the local player reports its push progress; SendPushSyncToServer receives
			// the accumulated time by reference.
			if(Network.Instance._offlineMode == false && ObjectManager.Instance.IsLocalPC(GetObjectId()) && _isWaitForRingOut == false)
			{
				accumTime += deltaTime;
				
				TorchPCLocalController controller = this as TorchPCLocalController;
				if(controller)
				{
					controller.SendPushSyncToServer(ref accumTime);
				}
			}
		}
		
		_pushBackList.Clear();
		_isPushedByHit = false;
	}

	protected virtual void	ClearSyncMove()
	{
	}

	/// <summary>
	/// Plays a random hit sound from the attacker's skill. The race comes from a local-player
	/// attacker, or from a simulated remote player in PVP; other attackers play nothing. Volume is
	/// 0.7 for the first hit of a multi-hit, 0.5 for the second and 0.3 after, times the sound's
	/// multiplier or a random 0.8 to 1.2; e.g. a multiplier of 0.9 on the third hit gives 0.27.
	/// </summary>
	public void	PlayHitSound(Transform attacker, int skillIndex, int multiHitIndex)
	{
		if(skillIndex == -1 || null == attacker)
			return;
		
		TorchRaceContext.eRaceID raceID = TorchRaceContext.eRaceID.e_None;
		
		TorchPCLocalController	lpc = attacker.GetComponent<TorchPCLocalController>();
		if(null != lpc)
		{
			raceID = lpc.GetObjectType();
		}
		
		if(JDConfig.Instance.IsPVP())
		{
			TorchPCSimulatedController	spc = attacker.GetComponent<TorchPCSimulatedController>();
			if(null != spc)
				raceID = spc.GetObjectType();
		}
		
		if(raceID != TorchRaceContext.eRaceID.e_None)
		{
			TorchPCSkillTable.Skill skill = TorchPCSkillTable.Instance.GetSkill(raceID, skillIndex);
			
			SoundData[] sounds = skill._hitSounds;
			if(sounds.Length > 0)
			{
				SoundData	snd = sounds[UnityEngine.Random.Range(0, sounds.Length)];
				float volMod = (snd.volumeMultiplier == 0.0f) ? UnityEngine.Random.Range(0.8f, 1.2f) : snd.volumeMultiplier;

				float vol = 1f;
				if(multiHitIndex <= 0)
					vol = 0.7f;
				else if(multiHitIndex == 1)
					vol = 0.5f;
				else
					vol = 0.3f;
				
				PlaySound(snd.clipToPlay, vol * volMod);
			}
		}
	}

	public virtual bool IsInvincibleAttackState(bool checkUltimateSkill = false)
	{
		return false;
	}



	/// <summary>
	/// Replaces the weapon elemental effect. Existing effects are destroyed first; then, for a
	/// non-None type, a prefab chosen by race, element and scale is attached to each present
	/// weapon, with a race-specific local offset and rotation plus the per-side offsets.
	/// </summary>
	public void DisplayWeaponElemental(ElementalType elementalType, bool needToScaleUp)
	{
		if(null != _leftWeaponElemental)
		{
			ParticleRenderer particle = _leftWeaponElemental.GetComponent<ParticleRenderer>();
			if(null != particle)
				particle.enabled = false;
			
			Destroy(_leftWeaponElemental.gameObject, 0.0f);
		}

		if(null != _rightWeaponElemental)
		{
			ParticleRenderer particle = _rightWeaponElemental.GetComponent<ParticleRenderer>();
			if(null != particle)
				particle.enabled = false;
			
			Destroy(_rightWeaponElemental.gameObject, 0.0f);
		}

		if(elementalType == ElementalType.Elemental_None)
			return;

		Transform prefab = null;
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;

		if(_objectType == TorchRaceContext.eRaceID.e_Assassin || _objectType == TorchRaceContext.eRaceID.e_Sorceress)
		{
			if(elementalType == ElementalType.Elemental_Fire)
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._swordElemental_Fire_ScaleUp : TorchGlobalPrefabs.Instance._swordElemental_Fire;
			else if(elementalType == ElementalType.Elemental_Ice)
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._swordElemental_Ice_ScaleUp : TorchGlobalPrefabs.Instance._swordElemental_Ice;
			else if(elementalType == ElementalType.Elemental_Poison)
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._swordElemental_Poison_ScaleUp : TorchGlobalPrefabs.Instance._swordElemental_Poison;
			
			if(_objectType == TorchRaceContext.eRaceID.e_Assassin)
				localPos = 3.6f * Vector3.up;
			else{
				localPos = new Vector3( -6.5f, 1f, 1f );
				localRot = Quaternion.Euler( 0, 0 , -90);
			}
		}
		else if(_objectType == TorchRaceContext.eRaceID.e_Archer)
		{
			if(elementalType == ElementalType.Elemental_Fire)
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._bowElemental_Fire_ScaleUp : TorchGlobalPrefabs.Instance._bowElemental_Fire;
			else if(elementalType == ElementalType.Elemental_Ice)
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._bowElemental_Ice_ScaleUp : TorchGlobalPrefabs.Instance._bowElemental_Ice;
			else if(elementalType == ElementalType.Elemental_Poison)
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._bowElemental_Poison_ScaleUp : TorchGlobalPrefabs.Instance._bowElemental_Poison;
		}
		else if(_objectType == TorchRaceContext.eRaceID.e_Berserker)
		{
			localPos = new Vector3(0, -3.5f, 3.5f);
			if(elementalType == ElementalType.Elemental_Fire){
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._clawElemental_Fire_ScaleUp : TorchGlobalPrefabs.Instance._clawElemental_Fire;
			} else if(elementalType == ElementalType.Elemental_Ice){
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._clawElemental_Ice_ScaleUp : TorchGlobalPrefabs.Instance._clawElemental_Ice;
			} else if(elementalType == ElementalType.Elemental_Poison){
				prefab = needToScaleUp ? TorchGlobalPrefabs.Instance._clawElemental_Poison_ScaleUp : TorchGlobalPrefabs.Instance._clawElemental_Poison;
				localPos.z = 0.3f;
			}
		}
	
		if (null != _leftWeapon)
		{
			_leftWeaponElemental = Instantiate(prefab, _leftWeapon.position, _leftWeapon.rotation) as Transform;
			_leftWeaponElemental.parent = _leftWeapon;
			_leftWeaponElemental.localPosition = localPos + _leftWeaponElementalOffset;
			_leftWeaponElemental.localRotation *= localRot;
		}
		
		if (null != _rightWeapon)
		{
			_rightWeaponElemental = Instantiate(prefab, _rightWeapon.position, _rightWeapon.rotation) as Transform;
			_rightWeaponElemental.parent = _rightWeapon;
			_rightWeaponElemental.localPosition = localPos + _rightWeaponElementalOffset;
			_rightWeaponElemental.localRotation *= localRot;
		}
	}
	
	public virtual void UseItem( ItemData itemData,  float elapsedTime)
	{
		
	}

	public virtual void ShowWeaponEffect(bool isInvenOrShop)
	{
		
	}

	/// <summary>
	/// Loading either of the two listed scenes stops the x-ray loop.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if((Application.loadedLevelName == "JawDropper_Menu") || (Application.loadedLevelName == "JawDropper_Start"))
		{
			StopCoroutine("Process_CheckXRay");
		}
	}

	/// <summary>
	/// Every _intervalForXRayCheck seconds, casts from the main camera to the collider centre
	/// against the x-ray layer and switches x-ray on when the ray is blocked. The loop ends, with
	/// x-ray off, once a ring-out is pending.
	/// </summary>
	private IEnumerator Process_CheckXRay()
	{
		while(!_isWaitForRingOut)
		{
			Vector3 dirVec = collider.bounds.center - Camera.mainCamera.transform.position;
			
			if(Physics.Raycast(Camera.mainCamera.transform.position, dirVec, dirVec.magnitude, bgXRayCollisionLayerMask))
			{
				SetXRayState(true);
			}
			else
			{
				SetXRayState(false);
			}
			
			yield return new WaitForSeconds(_intervalForXRayCheck);
		}
		
		SetXRayState(false);
	}
	
	/// <summary>
	/// Recolours weapon materials through _Color, _RimColor and _RimPower by grade and enchant
	/// level; enchant 0 or an unlisted grade changes nothing. Levels 1 and 2 each have their own
	/// rim power and any higher level uses the third, e.g. RARE at level 3 gives 0.6.
	/// </summary>
	public void DisplayWeaponEnchant(TorchItemDef.ItemData.Grade itemGrade, int enchantLevel)
	{
		// custom enchant effect
		if(0 == enchantLevel)
			return;
		
		Color color = Color.white;
		Color rimColor = Color.black;
		float rimPower = 1.0f;
		
		if(TorchItemDef.ItemData.Grade.EGG == itemGrade)	// green egg
		{
			color = new Color(171/255f, 1f, 220/255f);
			rimColor = new Color(0f, 158/255f, 59/255f);
			if(1 == enchantLevel)
				rimPower = 2.0f;
			else if(2 == enchantLevel)
				rimPower = 1.0f;
			else
				rimPower = 0.5f;
		}
		else if(TorchItemDef.ItemData.Grade.MAGIC == itemGrade)	// blue egg(magic)
		{
			color = new Color(112/255f, 135/255f, 1f);
			rimColor = new Color(34/255f, 0f, 158/255f);
			if(1 == enchantLevel)
				rimPower = 2.0f;
			else if(2 == enchantLevel)
				rimPower = 0.4f;
			else
				rimPower = 0.1f;
		}
		else if(TorchItemDef.ItemData.Grade.RARE == itemGrade)	// yellow egg
		{
			color = new Color(252/255f, 1f, 139/255f);
			rimColor = new Color(179/255f, 179/255f, 0f);
			if(1 == enchantLevel)
				rimPower = 2.0f;
			else if(2 == enchantLevel)
				rimPower = 1.0f;
			else
				rimPower = 0.6f;
		}
		else if(TorchItemDef.ItemData.Grade.LEGEND == itemGrade)	// red egg
		{
			color = new Color(1f, 214/255f, 211/255f);
			rimColor = new Color(1f, 87/255f, 76/255f);
			if(1 == enchantLevel)
				rimPower = 4.0f;
			else if(2 == enchantLevel)
				rimPower = 2.0f;
			else
				rimPower = 1.0f;
		}
		else if(TorchItemDef.ItemData.Grade.ANCIENT == itemGrade)	// purple egg
		{
			color = new Color(1f, 214/255f, 1f);
			rimColor = new Color(187/255f, 87/255f, 187/255f);
			if(1 == enchantLevel)
				rimPower = 4.0f;
			else if(2 == enchantLevel)
				rimPower = 2.0f;
			else
				rimPower = 1.0f;
		}
		else
		{
			return;
		}
		
		if(null != _leftWeapon)
		{
			Renderer weaponRenderer = _leftWeapon.GetComponentInChildren<Renderer>();
			weaponRenderer.material.SetColor("_Color", color);
			weaponRenderer.material.SetColor("_RimColor", rimColor);
			weaponRenderer.material.SetFloat("_RimPower", rimPower);
		}
		
		if(null != _rightWeapon)
		{
			Renderer weaponRenderer = _rightWeapon.GetComponentInChildren<Renderer>();
			weaponRenderer.material.SetColor("_Color", color);
			weaponRenderer.material.SetColor("_RimColor", rimColor);
			weaponRenderer.material.SetFloat("_RimPower", rimPower);
		}
	}

	/// <summary>
	/// Destroys the first object tagged skillEffect whose parent is this character, then stops.
	/// </summary>
	protected void	DestroySkillEffect()
	{
		GameObject[] skillEffects = GameObject.FindGameObjectsWithTag("skillEffect");
		foreach(GameObject ske in skillEffects)
		{
			if(null == ske.transform.parent)
				continue;
			
			if(ske.transform.parent != transform)
				continue;
			
			Destroy(ske, 0.0f);
			break;
		}
	}

	/// <summary>
	/// Flickers the body between white and normal every 0.1 s for the duration, e.g. 2 s gives 20
	/// toggles. With isResurrect set, the ProcessHit entry points reject hits until it ends.
	/// </summary>
	protected IEnumerator Process_ShowInvincible(bool isResurrect, float duration)
	{
		if(isResurrect)
			_isResurrectInvincible = true;
		
		_isShowingInvincibleState = true;
		
		float accumTime = 0.0f;
		float flickerInterval = 0.1f;
		bool isFlicker = true;
		
		Color colorWhite = Color.white;
		
		while(accumTime < duration)
		{
			for(int i=0;i<_skinnedMeshes.Length;i++)
			{
				if(null == _skinnedMeshes[i])
					continue;
				_skinnedMeshes[i].renderer.material.color = (isFlicker) ? _charHitColorBoost * colorWhite : _skinnedMeshColors[i];
			}
			
			yield return new WaitForSeconds(flickerInterval);
			accumTime += flickerInterval;
			isFlicker = !isFlicker;
		}
		
		ResetBodyHitColor();
		_isShowingInvincibleState = false;
		
		if(isResurrect)
			_isResurrectInvincible = false;
	}
	
	/// <summary>
	/// Socket scales are reset to one whether showing or hiding.
	/// </summary>
	public void ShowWeapons(bool show)
	{
		if(null != _leftWeapon)
		{
			_leftWeaponSocket.localScale = Vector3.one;
			Renderer wr = _leftWeapon.GetComponentInChildren<Renderer>();
			wr.enabled = show;
			
			if(null != _leftWeaponElemental)
				_leftWeaponElemental.gameObject.SetActiveRecursively(show);
		}
		if(null != _rightWeapon)
		{
			_rightWeaponSocket.localScale = Vector3.one;
			Renderer wr = _rightWeapon.GetComponentInChildren<Renderer>();
			wr.enabled = show;
			
			if(null != _rightWeaponElemental)
				_rightWeaponElemental.gameObject.SetActiveRecursively(show);
		}
	}
	
	public virtual float	GetAttackSpeedRate()
	{
		return 1.0f;
	}
	
	public float	GetSpeedBoostBySkill()
	{
		return _boostSkill_SpeedModifier;
	}
	
	/// <summary>
	/// Copies only the detector's X and Z, so the character keeps its current height.
	/// </summary>
	private void SetHitDetectorLinkPos(Transform hitDetector)
	{
		if(null == hitDetector)
			return;
		
		Vector3 pos = transform.position;
		pos.x = hitDetector.position.x;
		pos.z = hitDetector.position.z;
		transform.position = pos;
	}
	
	/// <summary>
	/// While in a hit state linked to the attacker's custom detector, keeps the character on that
	/// detector's XZ. The link ends when the attacker's attack clip reaches _hitLinkLockEndTime or
	/// the attacker stops attacking. The character is then tweened over 0.15 s to 3 units in front
	/// of the attacker, and that point becomes _prevPos.
	/// </summary>
	protected void	UpdateHitLinkedPos()
	{
		if(IsHitState() && _isHitLinkedToCustomHitDetector && null != _currAttacker)
		{
			TorchCharacterController attackerController = _currAttacker.GetComponent<TorchCharacterController>();
			if(null == attackerController || null == attackerController._customHitDetector)
				return;
			
			if(attackerController.IsAttackState())
			{
				if (attackerController.animation[attackerController._currAttackAnimName].time >= _hitLinkLockEndTime)
				{
					_isHitLinkedToCustomHitDetector = false;
				}					
			}
			else
			{
				_isHitLinkedToCustomHitDetector = false;
			}
			
			if(_isHitLinkedToCustomHitDetector == false)
			{
				Vector3 dirVec = transform.position - _currAttacker.position;
				dirVec.y = 0;
				
				Vector3 goalPos = _currAttacker.position + 3.0f*_currAttacker.forward;
				AnimatePosition.Do( this.gameObject, EZAnimation.ANIM_MODE.To, goalPos, new EZAnimation.Interpolator(EZAnimation.cubicOut), 0.15f, 0.0f );

				_prevPos = goalPos;
			}
			else
			{
				SetHitDetectorLinkPos(attackerController._customHitDetector);
			}
		}
	}

	/// <summary>
	/// For characters other than the local player, shows the HP bar every 4 s until death;
	/// ChangeJuggernautState stops and restarts this coroutine by name.
	/// </summary>
	private IEnumerator Process_AlwaysShow_JuggernautHP()
	{
		if(_objectId != (long)ObjectManager.Instance.GetLocalPCObjectId())
		{
			while(_charState != eCharState.e_Dead)
			{
				_uiController.ShowMobHP(transform);
				yield return new WaitForSeconds( 4.0f );
			}
		}
	}

	/// <summary>
	/// Acts only when the state actually changes. It sets max and current HP and the speed factor,
	/// and on activation starts 2 s of resurrect-style invincibility unless that is already
	/// running. It then applies the visuals and moves the character to the red team when active or
	/// the blue team when not, informing the death match context.
	/// </summary>
	public virtual void	ToggleJuggernautState(bool active, uint maxHP, uint curHP, float speedFactor)
	{
		if(active == _juggernautState)
			return;
		
		_juggernautState = active;

		SetMaxHpMp(maxHP, (uint)_MaxMana);
		InitStatus(curHP, (uint)_MaxMana);
		_moveSpeedFactor = speedFactor;
		
		if(active && false == _isResurrectInvincible)
			StartCoroutine( Process_ShowInvincible( true, 2.0f ) );
		
		ChangeJuggernautState(active, 0, maxHP, curHP);
		
		SetTeamID(active ? TeamID.e_RedTeam : TeamID.e_BlueTeam);
		DeathMatchContext.Instance.ChangeTeam((uint)_objectId, _teamID);
	}
	
	/// <summary>
	/// Applies the juggernaut look. On activation the scale is 1.3 for berserkers and 1.5
	/// otherwise; rim power and notice follow juggernautState, with 3 and above sharing the last
	/// case, and non-zero states flicker and restart the HP display. Deactivation returns the scale
	/// to 1 and the rim to black, and weapon meshes are left out of rim changes.
	/// </summary>
	public virtual void	ChangeJuggernautState(bool active, uint juggernautState, uint maxHp, uint curHp)
	{
		float scaleFactor = 1.0f;
		Color rimColor = active ? new Color(77/255.0f, 78/255.0f, 1.0f) : Color.black;
		float rimPower = 1.0f;
		
		_MaxHP = (float)maxHp;
		_currHP = (float)curHp;
		
		StopCoroutine("Process_AlwaysShow_JuggernautHP");
		
		if(active)
		{
			
			scaleFactor = (GetObjectType() == TorchRaceContext.eRaceID.e_Berserker) ? 1.3f : 1.5f;
			
			switch(juggernautState)
			{
			case 0:
				rimPower = 0.6f;
				break;
			case 1:
				rimPower = 0.9f;
				_uiController.ShowNotice(TorchStringTable.Instance.GetString("juggernaut_become_weak"));
				break;
			case 2:
				rimPower = 1.2f;
				_uiController.ShowNotice(TorchStringTable.Instance.GetString("juggernaut_become_weak"));
				break;
			case 3:
			default:
				rimPower = 1.2f;
				_uiController.ShowNotice(TorchStringTable.Instance.GetString("juggernaut_become_very_weak"));
				break;
			}
			
			if(juggernautState != 0)
			{
				StartCoroutine(Process_FlickerJuggernautState(rimColor, rimPower));
			}

			StartCoroutine("Process_AlwaysShow_JuggernautHP");
		}

		transform.localScale = scaleFactor * Vector3.one;
		for(int i=0;i<_skinnedMeshes.Length;i++)
		{
			if(null == _skinnedMeshes[i])
				continue;
			if(_skinnedMeshes[i] == _leftWeapon || _skinnedMeshes[i] == _rightWeapon)
				continue;
			
			_skinnedMeshes[i].renderer.material.SetColor("_RimColor", rimColor);
			_skinnedMeshes[i].renderer.material.SetFloat("_RimPower", rimPower);
		}
	}

	/// <summary>
	/// Alternates rim power between 0.5 and 10 every 0.1 s for 3 s, or until juggernaut mode ends,
	/// then settles on the given rim power.
	/// </summary>
	private IEnumerator Process_FlickerJuggernautState(Color rimColor, float rimPower)
	{
		float accumTime = 0.0f;
		float duration = 3.0f;
		float flickerInterval = 0.1f;

		bool isFlicking = true;
		
		while(accumTime < duration && _juggernautState == true)
		{
			for(int i=0;i<_skinnedMeshes.Length;i++)
			{
				if(null == _skinnedMeshes[i])
					continue;
				if(_skinnedMeshes[i] == _leftWeapon || _skinnedMeshes[i] == _rightWeapon)
					continue;

				_skinnedMeshes[i].renderer.material.SetColor("_RimColor", rimColor);
				_skinnedMeshes[i].renderer.material.SetFloat("_RimPower", (isFlicking) ? 0.5f : 10.0f);
			}
			yield return new WaitForSeconds(flickerInterval);

			accumTime += flickerInterval;
			isFlicking = !isFlicking;
		}

		for(int i=0;i<_skinnedMeshes.Length;i++)
		{
			if(null == _skinnedMeshes[i])
				continue;
			if(_skinnedMeshes[i] == _leftWeapon || _skinnedMeshes[i] == _rightWeapon)
				continue;
			
			_skinnedMeshes[i].renderer.material.SetFloat("_RimPower", rimPower);
		}
	}
	
	public bool	IsJuggernautState()
	{
		return _juggernautState;
	}
}

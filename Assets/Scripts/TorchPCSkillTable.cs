using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

// the player characters' skills by class: what each skill does (melee combos and their hits, or the
// projectiles it fires) and the hit each one gives (TorchCharacterController.HitStatusAttr).
// read at the first use from the table PCSkillTable of the data file Resources/PCSkillTable (read by
// CSVTableReader): a row for each melee hit or projectile shot, its columns named after SkillRow's fields.
// how hard a skill hits and how its level changes it is TorchSkillLevelTable's.
public class TorchPCSkillTable
{
	private const string PC_SKILL_TABLE = "PCSkillTable";
	private const int ACTIVE_SKILL_COUNT = 6;	// 0 (기본 공격) 부터 5 까지는 액티브 스킬, 6 부터 BP 스킬 (SkillMenuController)

	public enum SkillCategory
	{
		SkillCategory_Melee,
		SkillCategory_Projectile,
	}

	// 차지 스킬의 종류
	public enum ChargeSkillType
	{
		None,
	}

	// one hit of a melee combo: when it lands, how far and how wide it reaches, what it does
	public class HitDetectContext
	{
		public float _hitTime;
		public float _range;
		public float _angle;
		public TorchCharacterController.HitStatusAttr _applyAttr;
	}

	public class ComboData
	{
		public float _duration;
		public HitDetectContext[] _hitDetects = new HitDetectContext[0];
	}

	public class MeleeContext
	{
		public ComboData[] _combos = new ComboData[0];
	}

	// one shot of a projectile skill: the prefab it is made of, when it leaves
	public class ProjectileCombo
	{
		public string _projectile;
		public float _fireTime;
		public float _duration;
		public TorchCharacterController.HitStatusAttr _applyAttr;
	}

	public class ProjectileContext
	{
		public bool _isProjectileCombo;		// more than one shot: each its own hit
		public ProjectileCombo[] _projCombos = new ProjectileCombo[0];
		public TorchCharacterController.HitStatusAttr _applyAttr;
	}

	public class Skill
	{
		public int _skillIndex;
		public SkillCategory _skillCategory;
		public MeleeContext _meleeContext = new MeleeContext();
		public ProjectileContext _projContext = new ProjectileContext();
		public TorchCharacterController.SoundData[] _hitSounds = new TorchCharacterController.SoundData[0];
		public bool _applyWeaponElemental;		// 무기의 속성이 공격에 실린다
		public SkillLevelData _levelData;		// the character's level of the skill (its owner fills it)
	}

	// a row of the data file
	private class SkillRow
	{
		public string race;
		public int SkillIndex;
		public string Category;
		public int ComboIndex;
		public float Time;
		public float ComboDuration;
		public float Range;
		public float Angle;
		public string Projectile;
		public bool WeaponElemental;
		public bool GotoHitState;
		public bool Knockdown;
		public bool AirHit;
		public float Stun;
		public float PushDist;
		public float PushDuration;
		public float SlowDuration;
		public string Elemental;
		public float ElementalDuration;
		public float ElementalInterval;
		public float ElementalValue;
	}

	private static TorchPCSkillTable _instance = null;
	public static TorchPCSkillTable Instance
	{
		get {
			if (null == _instance)
				_instance = new TorchPCSkillTable();
			return _instance;
		}
	}

	private List<SkillRow> _rows = new List<SkillRow>();
	private Dictionary<TorchRaceContext.eRaceID, Skill[]> _skills = new Dictionary<TorchRaceContext.eRaceID, Skill[]>();

	private TorchPCSkillTable()
	{
		readTable();
	}

	// the class's skill of that index; null when it has none
	public Skill GetSkill(TorchRaceContext.eRaceID raceId, int skillIndex)
	{
		Skill[] skills;
		// a class's skills are built once and kept, so every GetSkill caller of that class shares
		// the same Skill objects and the _levelData set on them; GetSkillList builds new ones on
		// each call.
		if (!_skills.TryGetValue(raceId, out skills)) {
			skills = buildSkills(raceId);
			_skills[raceId] = skills;
		}
		if (skillIndex < 0 || skillIndex >= skills.Length)
			return null;
		return skills[skillIndex];
	}

	// the class's skills by skill index (null where it has none): a list of its own for a character
	public Skill[] GetSkillList(TorchRaceContext.eRaceID raceId)
	{
		return buildSkills(raceId);
	}

	private Skill[] buildSkills(TorchRaceContext.eRaceID raceId)
	{
		// the race column must hold the enum member's name, such as e_Archer; rows with any other
		// text belong to no class.
		List<SkillRow> rows = _rows.FindAll(r => r.race == raceId.ToString());
		// every class gets at least the six active-skill slots, and more up to its highest
		// SkillIndex: rows up to index 8 give 9 slots, and an index with no row stays null.
		int count = ACTIVE_SKILL_COUNT;
		foreach (SkillRow row in rows)
			count = Math.Max(count, row.SkillIndex + 1);

		Skill[] skills = new Skill[count];
		foreach (SkillRow row in rows) {
			// a negative SkillIndex throws IndexOutOfRangeException here.
			Skill skill = skills[row.SkillIndex];
			if (null == skill) {
				skill = new Skill();
				skill._skillIndex = row.SkillIndex;
				// the first row of an index fixes its category and weapon elemental, and later
				// rows of that index cannot change them; any Category other than exactly "Melee"
				// makes a projectile skill.
				skill._skillCategory = ("Melee" == row.Category) ? SkillCategory.SkillCategory_Melee : SkillCategory.SkillCategory_Projectile;
				skill._applyWeaponElemental = row.WeaponElemental;
				skills[row.SkillIndex] = skill;
			}

			if (SkillCategory.SkillCategory_Melee == skill._skillCategory) {
				// rows sharing a ComboIndex add their hits in table order, and the combo keeps the
				// ComboDuration of its last row.
				ComboData combo = comboAt(ref skill._meleeContext._combos, row.ComboIndex);
				combo._duration = row.ComboDuration;
				HitDetectContext hitDetect = new HitDetectContext();
				hitDetect._hitTime = row.Time;
				hitDetect._range = row.Range;
				hitDetect._angle = row.Angle;
				hitDetect._applyAttr = hitStatus(row);
				combo._hitDetects = append(combo._hitDetects, hitDetect);
			}
			else {
				ProjectileCombo shot = new ProjectileCombo();
				shot._projectile = row.Projectile;
				shot._fireTime = row.Time;
				shot._duration = row.ComboDuration;
				shot._applyAttr = hitStatus(row);
				ProjectileContext proj = skill._projContext;
				// the shot array grows to reach ComboIndex, so skipped indexes stay null, and a
				// repeated ComboIndex replaces the earlier shot.
				if (proj._projCombos.Length <= row.ComboIndex)
					Array.Resize(ref proj._projCombos, row.ComboIndex + 1);
				proj._projCombos[row.ComboIndex] = shot;
				proj._isProjectileCombo = proj._projCombos.Length > 1;
				// the skill's hit follows shot 0 once it is read, and until then the latest shot.
				proj._applyAttr = proj._projCombos[0] != null ? proj._projCombos[0]._applyAttr : shot._applyAttr;
			}
		}
		return skills;
	}

	/// <summary>
	/// the array is replaced through ref, so the caller's field gets the grown array; only the
	/// asked index is filled, and earlier gaps stay null.
	/// </summary>
	private static ComboData comboAt(ref ComboData[] combos, int index)
	{
		if (combos.Length <= index)
			Array.Resize(ref combos, index + 1);
		if (null == combos[index])
			combos[index] = new ComboData();
		return combos[index];
	}

	private static T[] append<T>(T[] items, T item)
	{
		T[] result = new T[items.Length + 1];
		items.CopyTo(result, 0);
		result[items.Length] = item;
		return result;
	}

	private static TorchCharacterController.HitStatusAttr hitStatus(SkillRow row)
	{
		TorchCharacterController.HitStatusAttr attr = new TorchCharacterController.HitStatusAttr();
		attr.isGotoHitState = row.GotoHitState;
		attr.isKnockdowned = row.Knockdown;
		attr.isGotoAirHitState = row.AirHit;
		attr.isStunned = row.Stun > 0.0f;
		attr.stunDuration = row.Stun;
		attr.pushBackDist = row.PushDist;
		attr.pushBackDuration = row.PushDuration;
		attr.slowDuration = row.SlowDuration;
		attr.idxEffect1 = 0;
		attr.idxEffect2 = 1;
		// the Elemental column must name an ElementalType member without its "Elemental_" prefix,
		// or Enum.Parse throws and the class's skills cannot be built.
		attr._elementalType = (TorchCharacterController.ElementalType)Enum.Parse(typeof(TorchCharacterController.ElementalType), "Elemental_" + row.Elemental);
		attr._elementalContext = new TorchCharacterController.ElementalContext();
		attr._elementalContext._elementalDuration = row.ElementalDuration;
		attr._elementalContext._elementalAffectInterval = row.ElementalInterval;
		attr._elementalContext._elementalAffectVal = row.ElementalValue;
		return attr;
	}

	private void readTable()
	{
		TextAsset asset = Resources.Load(PC_SKILL_TABLE) as TextAsset;
		// without the file there are no rows, so every class gets its six slots, all null.
		if (null == asset) {
			TorchLogger.LogError("[TorchPCSkillTable] cannot load " + PC_SKILL_TABLE);
			return;
		}

		CSVTableReader reader = new CSVTableReader(asset.text);
		string[] header = reader.GetColumns(PC_SKILL_TABLE);
		foreach (string[] cols in reader.GetTable(PC_SKILL_TABLE)) {
			SkillRow row = new SkillRow();
			// cells past the shorter of the header and the row are skipped, as are header names
			// that are not SkillRow fields; those fields keep their defaults.
			for (int i = 0; i < header.Length && i < cols.Length; ++i) {
				FieldInfo field = typeof(SkillRow).GetField(header[i]);
				if (null != field && null != cols[i])
					field.SetValue(row, Convert.ChangeType(cols[i], field.FieldType, CultureInfo.InvariantCulture));
			}
			_rows.Add(row);
		}
	}
}

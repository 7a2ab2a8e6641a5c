using System.Collections.Generic;
using obritia.Game;

// a player character in a stage as the game shows it (the _info of TorchPCLocalController and
// TorchPCSimulatedController): who plays it (name, level, the language its name is written in)
// and the levels of its skills, its items (the equipped ones count) and the stats they give it
public class TorchPCInfo
{
	/// <summary>
	/// Level 5 is 4 levels above 1, which adds 80 max HP, 8 attack and 2 defense.
	/// </summary>
	private const int LEVEL_MAX_HP = 20;				// 레벨 1 위로 한 레벨마다: 최대 HP, 공격력, 방어력
	private const int LEVEL_ATTACK = 2;
	private const float LEVEL_DEFENSE = 0.5f;

	public class SimpleInfo
	{
		public string name = string.Empty;
		public uint level = 1;
		public TorchStringTable.LangID langId = TorchStringTable.LangID.e_English;
	}

	public SimpleInfo simpleInfo = new SimpleInfo();
	public List<JDSaveData_v1.PerSkillInfo> skills = new List<JDSaveData_v1.PerSkillInfo>();
	public List<JDSaveData_v1.PerItemInfo> items = new List<JDSaveData_v1.PerItemInfo>();

	// what the level, the equipped items and the learned passives add to the class's base (the prefab's)
	public class Stats
	{
		public float maxHp, maxMana, defense, criticalProb, criticalDamageRate, rageDuration;
		/// <summary>
		/// The rates start at 1 because they multiply the base; every other stat starts at 0
		/// because it is added.
		/// </summary>
		public float attackRate = 1.0f, defenseRate = 1.0f;
		public int attack, weaponAttackMin, weaponAttackMax, decRageReqCount;
	}

	// another player of the room, as the server tells it (Network._roomContext.players_)
	public static TorchPCInfo FromRoomPlayer(CharacterTotalInfo player)
	{
		TorchPCInfo info = new TorchPCInfo();
		if (null != player.simpleInfo) {
			info.simpleInfo.name = player.simpleInfo.name;
			info.simpleInfo.level = player.simpleInfo.level;
			info.simpleInfo.langId = (TorchStringTable.LangID)(int)player.simpleInfo.langId;	// obritia.Shop.Lang 과 같은 번호
		}
		// The server lists only worn items, so each one is marked equiped, since GetStats skips
		// items that are not.
		foreach (EquipedItemInfo item in player.items)
			info.items.Add(new JDSaveData_v1.PerItemInfo { itemType = item.itemType, enchantLevel = item.enchantLevel, equiped = true });
		return info;
	}

	// the selected character of the save data, in the game's language
	public static TorchPCInfo FromSelectedChar()
	{
		TorchPCInfo info = new TorchPCInfo();
		// The language is set from the game even when there is no selected character.
		info.simpleInfo.langId = TorchStringTable.GetLangId();
		JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetSelectedCharData();
		if (null != charData) {
			info.simpleInfo.name = charData.name;
			info.simpleInfo.level = charData.level;
			info.skills.AddRange(charData.skills);
			info.items.AddRange(charData.items);
		}
		return info;
	}

	// the stats on top of the class's base: each level above 1 adds LEVEL_MAX_HP, LEVEL_ATTACK and LEVEL_DEFENSE; the
	// equipped cloth adds its defense (the middle of its min..max), the weapon its attack (a hit rolls in its min..max), both
	// at their enchant level (TorchItemEnchantTable); the learned passives (the columns of PassiveSkillLevelTable) add AddHp,
	// AddMp, AttackPer1000 and ArmorPer1000 per mille of the attack and the defense, CritPer1000 per mille to the critical
	// chance, CritDmg1000 per mille to the critical damage, and DecRageReqCount, AddRageDuration to the rage
	public Stats GetStats()
	{
		Stats stats = new Stats();
		// This keeps the subtraction from wrapping the uint at level 0, so levels 0 and 1 both add
		// nothing.
		uint levels = simpleInfo.level > 1 ? simpleInfo.level - 1 : 0;
		stats.maxHp = levels * LEVEL_MAX_HP;
		stats.attack = (int)levels * LEVEL_ATTACK;
		stats.defense = levels * LEVEL_DEFENSE;
		foreach (JDSaveData_v1.PerItemInfo item in items) {
			// An unequipped item gets no data, so the check below skips it.
			TorchItemDef.ItemData itemData = item.equiped ? PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)item.itemType) : null;
			if (null == itemData || !itemData.IsEquipable())
				continue;
			uint min = TorchItemEnchantTable.GetEnchantedValue(itemData.unionValueMin, itemData.level, item.enchantLevel);
			uint max = TorchItemEnchantTable.GetEnchantedValue(itemData.unionValueMax, itemData.level, item.enchantLevel);
			if (itemData.IsWeapon()) {
				// A weapon's values are set, not added, so only the last equipped weapon counts.
				stats.weaponAttackMin = (int)min;
				stats.weaponAttackMax = (int)max;
			}
			else
				stats.defense += (min + max) / 2.0f;
		}
		foreach (JDSaveData_v1.PerSkillInfo skill in skills) {
			// Only indexes above 1000 are looked up as passives.
			PassiveSkillLevelData passive = skill.skillIndex > 1000 ? TorchSkillLevelTable.GetPassiveSkillLevelData(skill.skillIndex, skill.skillLevel) : null;
			if (null == passive)
				continue;
			stats.maxHp += passive.AddHp;
			stats.maxMana += passive.AddMp;
			// An AttackPer1000 of 150 plus one of 50 make the rate 1.2.
			stats.attackRate += passive.AttackPer1000 / 1000.0f;
			stats.defenseRate += passive.ArmorPer1000 / 1000.0f;
			stats.criticalProb += passive.CritPer1000 / 1000.0f;
			stats.criticalDamageRate += passive.CritDmg1000 / 1000.0f;
			stats.decRageReqCount += passive.DecRageReqCount;
			stats.rageDuration += passive.AddRageDuration;
		}
		return stats;
	}
}

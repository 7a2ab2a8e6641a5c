/// <summary>
/// Fields shared by active and passive skill levels; SkillLevelData and PassiveSkillLevelData each
/// add their own stats.
/// </summary>
public class SkillLevelDataBase
{
    public int SkillIndex;
    public string SkillName;
    public int SkillLevel;
    public int PCLevelCap;

    public int Gold;
    public int Gem;
    public int BP;

    public string Description;
}

public class SkillLevelData : SkillLevelDataBase
{
    public int SkillGroup;

    public int HitResistPriorityIncVal;
    public int PushResistPriorityIncVal;
    public float Cooltime;
    public int ManaCost;
    public int DamageRate100;
    public float SpeedRate;
    public int MaxCombo;
    public bool AutoLearn;
};

/// <summary>
/// Passive levels carry only stat bonuses, with no cooldown, mana cost or combo fields.
/// </summary>
public class PassiveSkillLevelData : SkillLevelDataBase
{
    public int DecRageReqCount; //충퀔감소 
    public float AddRageDuration;//충퀔시간증가
    public int CritDmg1000;  //[크리티컬 대미지 상승]
    public int CritPer1000; //[크리티컬률 상승]
    public int AddHp;      //[HP 상승] 
    public int AddMp;      //[MP 상승]
    public int DodgePer1000;      //[회피율 상승]
    public int MpRegenPer1000;    //[MP 회복력 상승]
    public int  AttackPer1000;   //[공격력 상승]
    public int ResistPer1000;    //[저항력 상승]
    public int PotionPer1000;    //[포션 습득량 상승]
    public int AddGoldPer1000;   //[골드 습득량 상승]
    public int ArmorPer1000;     //[방어력 상승]
};

using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 技能数据
/// </summary>
[Serializable]
public class SkillData:ICloneable
{
    public string skillID = string.Empty;

    public string skillName = string.Empty;

    /// <summary>
    /// 技能编号
    /// </summary>
    public int skillIndex = -1;

    /// <summary>
    /// 是否自动释放技能
    /// </summary>
    public bool isAuto = true;

    /// <summary>
    /// 技能动作
    /// </summary>
    public string aniName;

    /// <summary>
    /// 技能等级
    /// </summary>
    public int skillLevel;

    /// <summary>
    /// Selects how hit damage is applied. Its use lies outside these files.
    /// </summary>
    public SkillDamageTypes hitDamageType;

    public float magicDamage;

    public float magicWeight;

    /// <summary>
    /// 是否大招
    /// </summary>
    public bool maxSkill;
    
    /// <summary>
    /// 大招消耗的能量 
    /// </summary>
    public float maxSkillConsume;

    /// <summary>
    /// 释放技能获得怒气
    /// </summary>
    public float ReleaseSkillGetPower;

    public BeHittedType ignoreHit;

    /// <summary>
    /// 技能发动对象类型
    /// </summary>
    public SkillTypes skillTypes;

    /// <summary>
    /// 多目标技能类型
    /// </summary>
    public MultiTargetType multiTargetType;

    /// <summary>
    /// 技能找目标类型
    /// </summary>
    public SkillFindTargetType skillFindTargetType;

    /// <summary>
    /// 技能范围
    /// </summary>
    public float range = 1.5f;

    /// <summary>
    /// 技能找目标范围，不设置等于技能范围
    /// </summary>
    public float findRange;

    /// <summary>
    /// 多目标检测的距离
    /// </summary>
    public float multiTargetRange;

    public float IncludedAngle;

    public float OffsetAngle;

    /// <summary>
    /// 冷却开始时间
    /// </summary>
    public float startCoolTime;

    /// <summary>
    /// 技能cd时间
    /// </summary>
    public float coolTime;

    /// <summary>
    /// 冷却结束时间CD,不需要配置
    /// </summary>
    [HideInInspector]
    public float coolFinishTime;

    /// <summary>
    /// 技能可命中的目标数量
    /// </summary>
    [NonSerialized]
    public int maxHitCount = 1;

    /// <summary>
    /// 技能可命中多次的次数
    /// </summary>
    public int isHitMultiTime;

    /// <summary>
    /// 是否主动进行移动
    /// </summary>
    public bool AutoSetMoveSpeed;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float moveSpeed;

    /// <summary>
    /// 开始主动移动帧数
    /// </summary>
    public int moveStartFrame;

    /// <summary>
    /// 主动移动结束帧数
    /// </summary>
    public int moveEndFrame;

    /// <summary>
    /// 多HIT buff触发规则
    /// </summary>
    public MultiHitBuffType multiHitBuffType = MultiHitBuffType.everyTime;

    /// <summary>
    /// 受击帧数的数据
    /// </summary>
    public HitData hitData;

    /// <summary>
    /// 技能命中音效
    /// </summary>
    public AudioClip hitSound;

    /////// 是否被动技能
    public bool isPassiveSkill;

    /// <summary>
    /// 技能命中率
    /// </summary>
    public float sProb = 1;

    /// <summary>
    /// 被动技能触发率
    /// </summary>
    public float Probability;

    public PassiveSkillType passiveSkillType;

    /// <summary>
    /// Raw string result for passive skills. Parsing is left to the consumer.
    /// </summary>
    public string resultValue;

    /// <summary>
    /// 被动技能触发条件
    /// </summary>
    public PassiveSkillCondition condition;

    /// <summary>
    /// Stored as a string and defaults to "0", so consumers must parse it.
    /// </summary>
    public string conditionValue = "0";

    /// <summary>
    /// 下一个动作，不需要配置
    /// </summary>
    [HideInInspector]
    public string nextAni;


    #region 获得BUFF
    /// <summary>
    /// 技能附带BUFF
    /// </summary>
    public List<GainBuffDataGroup> IsGainBuffs;
    #endregion

    #region 指定BUFF
    /// <summary>
    /// 增加血量
    /// </summary>
    public IsAddBloodData IsAddBloodDatas;

    public IsSuckBloodData IsSuckBloodData;

    /// <summary>
    /// 伤害BUFF
    /// </summary>
    public IsInjuryData IsInjuryDatas;

    /// <summary>
    /// 麻痹BUFF
    /// </summary>
    public BuffDataBase IsParalysisDatas;

    /// <summary>
    /// 闪烁BUFF
    /// </summary>
    public IsTelesport IsTelesportDatas;

    /// <summary>
    /// 恐惧BUFF
    /// </summary>
    public BuffDataBase IsFearDatas;

    /// <summary>
    /// 百分比伤害BUFF
    /// </summary>
    public IsPercentDamageData IsPercentageDamageData;

    /// <summary>
    /// 嘲讽BUFF
    /// </summary>
    public IsRidiculeData IsRidiculeDatas;

    /// <summary>
    /// 驱散BUFF
    /// </summary>
    public BuffDataProbBase IsPurifyDatas;

    /// <summary>
    /// 免疫BUFF
    /// </summary>
    public IsImmuneData IsImmuneDatas;

    /// <summary>
    /// 抗控制BUFF
    /// </summary>
    public ControllerActionModel IsResistControl;

    /// <summary>
    /// 沉默BUFF
    /// </summary>
    public BuffDataBase IsSilenceDatas;

    /// <summary>
    /// 缴械BUFF
    /// </summary>
    public BuffDataBase IsDisarmData;

    /// <summary>
    /// 召唤BUFF
    /// </summary>
    public IsSummonGameObjectData IsSummonGameObjectDatas;

    /// <summary>
    /// 变身BUFF
    /// </summary>
    public IsChangeModelData IsChangeModelDatas;

    /// <summary>
    /// 连锁闪电BUFF
    /// </summary>
    public IsChainLightningData IsChainLightningDatas;

    /// <summary>
    /// 护盾BUFF
    /// </summary>
    public IsShieldData IsShieldDatas;

    /// <summary>
    /// 诅咒大地BUFF
    /// </summary>
    public IsLandificationData IsLandificationDatas;

    /// <summary>
    /// 造成被动技能触发条件
    /// </summary>
    public IsContributionSkill IsContributionSkills;

    /// <summary>
    /// 免伤BUFF
    /// </summary>
    public IsAntiInjury IsAntiInjuryDatas;

    /// <summary>
    /// 带有扣除生命值的技能
    /// </summary>
    public IsInjury2Hp IsInjury2Hp;

    /// <summary>
    /// 焚烧伤害
    /// </summary>
    public IsBurningInjury IsBurningInjuryDatas;
    #endregion

    /// <summary>
    /// 额外增加伤害BUFF
    /// </summary>
    public IsExtraDamageData IsExtraDamageDatas;

    /// <summary>
    /// 聚怪BUFF
    /// </summary>
    public IsGatherMonserData IsGatherMonserDatas;

    /// <summary>
    /// 自身死亡BUFF
    /// </summary>
    public IsSuicideData IsSuicideDatas;

    /// <summary>
    /// 被动触发BUF
    /// </summary>
    public PassiveTriggerData passiveTriggerData;

    /// <summary>
    /// 定身BUFF
    /// </summary>
    public IsLockData isLockData;

    /// <summary>
    /// 复活BUFF
    /// </summary>
    public IsRebornData isRebornData;

    /// <summary>
    /// 根据剩余生命增加属性
    /// </summary>
    public IsGainAttrByLessHp isGainAttrByLessHp;

    /// <summary>
    /// 被动触发技能
    /// </summary>
    public IsPassiveSkillData passiveSkillData;

    /// <summary>
    /// 是否起跳  突刺 
    /// </summary>
    public bool IsLiftOff;

    /// <summary>
    /// 起跳高度
    /// </summary>
    public float IsLiftOffHeight;

    /// <summary>
    /// 起跳特效
    /// </summary>
    public GameObject IsLiftOffEffect;

    /// <summary>
    /// 起跳特效的Y轴
    /// </summary>
    public EffectBaseY IsLiftOffEffectEffectBaseY;

    /// <summary>
    /// 起跳时间
    /// </summary>
    public float IsLiftOffEffectTime;

    /// <summary>
    /// 是否震动
    /// </summary>
    public bool IsShake;


    /// <summary>
    /// Shake amplitude used when IsShake is set. The default is 0.1.
    /// </summary>
    public float IsShakeHigh = 0.1f;
    /// <summary>
    /// 震动时间
    /// </summary>
    public float IsShakeTime;

    /// <summary>
    /// 第一次受击的帧数的时间，不需要配置
    /// </summary>
    [HideInInspector]
    public float firstHitFrame;

    /// <summary>
    /// Clone
    /// </summary>
    public object Clone()
    {
        // Shallow copy: the lists, buff data objects, AudioClip and GameObject references are
        // shared with the original.
        return MemberwiseClone();
    }
}


/// <summary>
/// One summoner skill entry. Only NoSummon entries are releasable in PvP, and PlayerIndex
/// identifies the role and its UI slot.
/// </summary>
[Serializable]
public class SummonSkillData
{
    public string PlayerName=string.Empty;
    public AI PlayerAI;
    public bool NoSummon;
    public int PlayerIndex;
    /// <summary>
    /// Career 4 marks the skills that wait for allies to be hurt before release.
    /// </summary>
    public int heroCareer;
}

/// <summary>
/// Per-level skill entry pairing a skill id with its animation names.
/// </summary>
[Serializable]
public class SkillLevelModel
{
    public int SkillLevel;
    public bool IsSkill;
    public string SkillId = string.Empty;
    public string OldeSkillName = string.Empty;
    public string AnName = string.Empty;
}

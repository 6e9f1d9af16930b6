/*
 * Serializable data classes that describe buff and skill effects. Most of them get a trigger
 * probability from BuffDataProbBase, and the timed ones also get duration and visual-effect fields
 * from BuffDataBase. IsPassiveSkillData is different: it holds runtime state. It is initialized
 * from a SkillData and an AI, and TryPassiveSkill is then called with condition events. That
 * method first matches the condition kind. CheckPassiveSkill then applies cooldown, probability
 * and the condition value, and on success ImplementPassiveSkill passes the result to the AI's
 * skill manager and records the trigger time that the cooldown reads.
 */
using UnityEngine;
using System;

/// <summary>
/// 效果数据的基类
/// </summary>
[System.Serializable]
public class BuffDataBase : BuffDataProbBase
{
    /// <summary>
    /// Duration of the effect; every class derived from BuffDataBase inherits it along with
    /// Probability.
    /// </summary>
    public float Time;//持续时间
    public GameObject Effect;
	public string effectName;
    /// <summary>
    /// Same anchor enum that SetEffectPosition in EffectTargetBase reads to lift an effect to the
    /// target's center or top.
    /// </summary>
    public EffectBaseY EffectBaseY;
    public float EffectTime;
}

/// <summary>
/// Root of the hierarchy, holding only a trigger chance, so data that needs no duration or visual
/// (chain lightning, model change, percent damage) derives from here directly.
/// </summary>
[System.Serializable]
public class BuffDataProbBase
{
    /// <summary>
    /// Trigger chance; when compared against UnityEngine.Random.value, which lies in [0,1], as
    /// CheckPassiveSkill does, a value of 1 always passes.
    /// </summary>
    public float Probability;//触发概率
}

//增加属性buff
[System.Serializable]
public class GainBuffData : BuffDataBase
{
    public float Value;
}

//增加或者减少血量
[System.Serializable]
public class IsAddBloodData : BuffDataBase
{
    public bool IsOnlyToSelf;
    public float FixedTreatValue;
    public float Interval;
}

/// <summary>
/// 伤害反弹
/// </summary>
[System.Serializable]
public class IsAntiInjury : BuffDataBase
{
	public GameObject BeHitterEffect;//被击打效果
    public float InjuryPercentage;//反弹百份比
    /// <summary>
    /// Defaults to float.MaxValue, so reflected damage has no cap unless data sets one.
    /// </summary>
    public float MaxDamage = float.MaxValue;//需要限制最大伤害
}

//燃烧攻击数值
[System.Serializable]
public class IsBurningInjury : BuffDataBase
{
    public float BurningValue;
    public float TimeInterval;
    public float Range;//范围
    public bool IsSelf;
}

//链击攻击数值
[System.Serializable]
public class IsChainLightningData : BuffDataProbBase
{
    public float Range;//范围
    public int Count;//攻击人数 
	public UnityEngine.Vector3 Pos; //电击的坐标点
    public GameObject HitEffect;   //被电击到的特效[闪电到其他人身上特效]
	public string hitEffectName;
    public AudioClip BehitedSound;  //被电击需要播放的效果
	public bool HasChainLightEffect = true; //无线电击---巴沙尔技能正式关闭采用无线模式
}

//技能 切换动画 以及模型效果
[System.Serializable]
public class IsChangeModelData : BuffDataProbBase
{
    /// <summary>
    /// NonSerialized keeps SkillName out of Unity serialization, so it always starts at the
    /// initializer value rather than anything saved in an asset.
    /// </summary>
    [NonSerialized]
    public string SkillName = "s_attack2";
    public float Time;
    public bool isHintPowerBar;
    public GameObject BeginEffect;
	public string beginEffectName;
    public bool BeginEffectIsFollow;
    public EffectBaseY BeginEffectBaseY;
    public GameObject EndEffect;
	public string endEffectName;
    public bool EndEffectIsFollow;
    public EffectBaseY EndEffectBaseY;
    public bool awakeModelFromPrefab;
    public GameObject awakeModel;
}

[System.Serializable]
public class IsContributionSkill : BuffDataBase
{
    /// <summary>
    /// Starts at -1, which no zero-based list index can match.
    /// </summary>
    public int SummonReSkillIndex = -1;
}

//额外伤害
[System.Serializable]
public class IsExtraDamageData : BuffDataProbBase
{
    public SkillDamageTypes hitDamageType;
    public float magicDamage;
    public string AttrValue;
    public GameObject Effect;
	public string effectName;
    public EffectBaseY EffectBaseY;
}

//生命百分比低于多少时，提升自己的属性
[System.Serializable]
public class IsGainAttrByLessHp
{
    /// <summary>
    /// Stand-alone class with no probability field; its class name is also the string that
    /// CheckPassiveSkill compares resultValue against.
    /// </summary>
    public HeroAllAttrs attrType;
    public float attrValue;
    public bool isPercentValue;
    public float hpLessThanValue;
    public float doubleInterval;
}

//天地人三杰技能
[System.Serializable]
public class IsGatherMonserData : BuffDataProbBase
{
    public float Time;
    public float Speed;
    public float Radius = 1.5f;
}

//免疫数据
[System.Serializable]
public class IsImmuneData : BuffDataProbBase
{
	public ImmuneBuffType immuneBuffType;
    public bool IsOnlyToSelf;
    public float Time;
    public GameObject Effect;
	public string effectName;
    public EffectBaseY EffectBaseY;
    public float EffectTime;
}

//使HP损失
[System.Serializable]
public class IsInjury2Hp : BuffDataBase
{
    public float Injury2HpPercentage;//使HP损失比例，范围【0,1】
	public TargetType targetType;//技能施放目标
}

//受到伤害数据
[System.Serializable]
public class IsInjuryData : BuffDataBase
{
    public float Value;
    public float Interval;//间隔多少时间受到一次伤害[除以0时，默认1]
    public string AttrValue = string.Empty;
}

/// <summary>
/// 石化[百性妖]
/// </summary>
[System.Serializable]
public class IsLandificationData : BuffDataBase
{
	public string DieEffectName;//死亡特效名称
	public Material LandificationMaterial;//石化材质
}

/// <summary>
/// 定身
/// </summary>
[System.Serializable]
public class IsLockData : BuffDataBase
{
	public GameObject ropeEffect;
}

/// <summary>
/// 被动技能数据
/// </summary>
public class IsPassiveSkillData
{
    /// <summary>
    /// Time.time of the last trigger, starting at 0; with CD 5, a trigger at Time.time 3 is still
    /// blocked because 3 - 0 &lt; 5.
    /// </summary>
    protected float lastPassiveTime;//上次被动技能的触发时间
    /// <summary>
    /// Kept as text and parsed with float.Parse only when the condition is HpLessThan.
    /// </summary>
    protected string conditionValue = "0";//触发被动技能的条件值
    protected float Probability;//触发概率
    protected float CD;//冷却时间
    protected PassiveSkillType type;
    protected string resultValue;//执行相关的值
    protected PassiveSkillCondition condition;//触发条件
    protected SkillData skillData;//被动技能技能数据
    protected AI currentAI;

	/// <summary>
	/// Must run before TryPassiveSkill, since ImplementPassiveSkill calls through currentAI and the
	/// checks read the copied settings.
	/// </summary>
	public void InitData(SkillData data, AI _ai)
    {
        this.Probability = data.Probability;
        this.CD = data.coolTime;
        this.type = data.passiveSkillType;
        this.resultValue = data.resultValue;
        this.condition = data.condition;
        this.conditionValue = data.conditionValue;
        this.skillData = data;
        this.currentAI = _ai;
    }

    /// <summary>
    /// 尝试触发被动技能
    /// </summary>
    /// <param name="args">触发条件</param>
    /// <returns></returns>
    public bool TryPassiveSkill(params object[] args)
    {
        bool isTry = false;
        // Callers pass the condition in args[0] and the measured value in args[1]; both are
        // unboxing casts, so args[0] must hold an int and args[1] a float exactly.
        if (args.Length < 2)
            return isTry;
        PassiveSkillCondition cd = (PassiveSkillCondition)((int)args[0]);
        if (cd != this.condition)
            return false;//条件都不同，就不出触发
        float val = (float)args[1];
        // The whole args array, not just the two checked entries, is forwarded to whichever
        // outcome runs.
        isTry = this.CheckPassiveSkill(cd, val);//检测触发条件
        if (isTry)
            this.ImplementPassiveSkill(args); //执行具体的巴度施放
        else
            this.RemovePassiveSkill(args);//移除被动技能施放的效果

        return isTry;
    }


    /// <summary>
    /// 解析被动技能
    /// </summary>
    /// <param name="_conditionType">类型</param>
    /// <param name="_val">条件值</param>
    /// <returns></returns>
    public bool CheckPassiveSkill(PassiveSkillCondition _conditionType, float _val)
    {
        // Cooldown gate: with CD 10 and a trigger at Time.time 20, calls before 30 return false
        // without rolling the probability.
        if (Time.time - this.lastPassiveTime < this.CD)
            return false;//被动技能施放中，cd时间不能重新触发
        // With Probability 0.3, any roll above 0.3 fails, so roughly 70% of calls that pass the
        // cooldown stop here.
        if (UnityEngine.Random.value > this.Probability)
            return false; //不满足概率
        switch (_conditionType)
        {
            case PassiveSkillCondition.HpLessThan:
                // Example: conditionValue "0.5" with _val 0.4 passes; _val 0.6 passes only when
                // resultValue is "IsGainAttrByLessHp", which lets that effect trigger at any HP.
                float param = float.Parse(this.conditionValue);
                if (_val <= param)
                    return true;
                if (this.resultValue == "IsGainAttrByLessHp")
                    return true;
                break;
            // Dead needs no value comparison once cooldown and probability have passed.
            case PassiveSkillCondition.Dead:
                return true;
            default:
                break;
        }
        // Any other condition kind never triggers.
        return false;
    }

    /// <summary>
    /// 施放技能
    /// </summary>
    /// <param name="args"></param>
    public void ImplementPassiveSkill(params object[] args)
    {
		// Only BuffEffect calls the skill manager, but lastPassiveTime is updated below for every
		// type, so each call starts a cooldown.
		switch (this.type) 
		{
            case PassiveSkillType.BuffEffect://对自己施加
                this.currentAI._skillManager.ImplementPassiveSkillBuff(new object[] { this.resultValue, this.skillData });
                break;
            case PassiveSkillType.BuffToTarget:
                break;
            default:
                break;
		}
        
        // Recording the time after execution starts the cooldown that CheckPassiveSkill measures
        // against CD.
        this.lastPassiveTime = Time.time;
    }

    public void RemovePassiveSkill(params object[] args)
    {
    }

    /// <summary>
    /// 是否是当前条件下的被动技能
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public bool IsTruePassiveSkill(params object[] args)
    {
        // Takes the same argument shape as TryPassiveSkill but only matches the condition kind: it
        // checks no cooldown, probability or value and has no side effects.
        if (args.Length < 2)
            return false;
        PassiveSkillCondition cd = (PassiveSkillCondition)((int)args[0]);
        return cd == this.condition;
    }
}

//造成目标血量一定比例伤害
[System.Serializable]
public class IsPercentDamageData : BuffDataProbBase
{
	public float damagePercent;
}

//将死亡的人复活
[System.Serializable]
public class IsRebornData : BuffDataBase
{
    public float recoverHpPercent;
}

//增加伤害的数据
[System.Serializable]
public class IsRidiculeData : BuffDataBase
{
    public float Multiple = 0.333f;
}

//护盾数据
[System.Serializable]
public class IsShieldData : BuffDataBase 
{
    public int BlockDamage;//吸收伤害【次数为是BUFF攻击的次数】
    public bool IsOnlyToSelf;

    public ImmuneBuffType immuneBuffType;
    //护盾破防范围和特效
    public float burstRange;
    public GameObject burstHitEffect;

    //属性字符
    public string AttrValue = string.Empty;

    /// <summary>
    /// True for exactly the two immunity types that include a burst.
    /// </summary>
    public bool CanBurst
    {
        get
        {
            return this.immuneBuffType == ImmuneBuffType.magicAndBurst || this.immuneBuffType == ImmuneBuffType.physicAndBurst;
        }
    }

    /// <summary>
    /// Maps physicAndBurst to physical damage and magicAndBurst to magic damage; every other
    /// immunity type, including the non-burst ones, maps to the assist type.
    /// </summary>
    public SkillDamageTypes DamageType
    {
        get
        {
            switch (this.immuneBuffType)
            {
                case ImmuneBuffType.physicAndBurst:
                    return SkillDamageTypes.IsPhsicalAttack;
                case ImmuneBuffType.magicAndBurst:
                    return SkillDamageTypes.IsMagicAttack;
                default:
                    return SkillDamageTypes.IsAssist;
            }
        }
    }
}

//吸血数据
[System.Serializable]
public class IsSuckBloodData : BuffDataBase
{
    public float suckBooldPercentage;
}

//自杀类型
[System.Serializable]
public class IsSuicideData
{
    public bool IsSuicide;
    public GameObject Effect;
	public string effectName;
}

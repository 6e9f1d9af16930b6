/*
 * Holds a flat set of float combat attributes and produces talent-adjusted copies of them.
 * CloneAIPropertyModelByTalent memberwise-copies an AI's current model, walks every HeroAllAttrs
 * value, reads the source through GetAttrValue, combines it with the talent state's value and the
 * level's multiplier, and writes the result into the copy through SetAttrValue. With isAwake false
 * the inverse formula is used, so a model that was scaled up can be scaled back to its earlier
 * numbers. Any new attribute needs a case in GetAttrValue, SetAttrValue and the clone switch, or
 * it is logged as an error and left as copied.
 */
using UnityEngine;
using System;

//AI属性克隆管理类
[System.Serializable]
public class AIPropertyModel : ICloneable
{
    //速度
    public float ConstSpe;
    //攻击
    public float ConstAttBase;
    //血量
    public float ConstHpBase;
    //防御力
    public float ConstDefBase;
    //智力
    public float ConstWisBase;
    //攻击速度
    public float ConstatkDelay;
    //攻击间隔
    public float ConstAttSpe;
    //暴击
    public float ConstCri;
    /// <summary>
    /// Like the fields above, these are reached by enum through GetAttrValue and SetAttrValue.
    /// ConstDashSpeed and ConstatkDelay have no case there, so talent scaling never changes them
    /// and a clone keeps their copied values.
    /// </summary>
    public float ConstDashSpeed;
    public float ConstEvaBase;
    public float ConstMagicStr;
    public float ConstBreakArm;
    public float ConstHarmReduce;
    public float ConstSuckBlood;
    public float ConstCureAdd;
    public float ConstDefCri;
    public float ConstCriProp;
    public float ConstDefcriProp;
    public float ConstCriHurtAdd;
    public float ConstPenetrate;
    public float ConstBreakArmProp;
    public float ConstPenetrateProp;
    public float ConstHit;
    public float ConstHitProp;
    public float ConstEvaBaseProp;
    public float ConstHarmReduceProp;
    public float ConstCureAddtion;
    public float ConstAttSpeProp;
    public float ConstSuckBloodProp;
    public float ConstRedControllTime;
    public float ConstRedControllProp;
    public float ConstCureEffectAdd;

    /// <summary>
    /// Every field is a float, so MemberwiseClone gives a fully independent copy: changing the
    /// clone never changes the source.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Returns a new model and leaves ai.aIPropertyModel untouched, because every formula reads
    /// from the source model and writes only to the clone. With isAwake true the talent bonus is
    /// applied. With isAwake false it is removed, which restores the earlier values only if the
    /// same talent values and multiplier are still in effect.
    /// </summary>
    public AIPropertyModel CloneAIPropertyModelByTalent(AI ai, bool isAwake = true)
    {
        // Either missing reference ends the call with an error log and a null result, so callers
        // must check for null before using the result.
        if (ai == null || ai.aIPropertyModel == null)
        {
            Debug.LogError("ai is null or ai.aIPropertyModel is null");
            return null;
        }
        AIPropertyModel TargetPropertyModel = ai.aIPropertyModel;
        AIPropertyModel newPropertyModel = TargetPropertyModel.Clone() as AIPropertyModel;
        TalentState talentState = ai.data.talentState;
        // The level-wide multiplier only scales the four base stats in the first case group. In
        // the reverse formulas it is a divisor, so a value of zero gives Infinity or NaN there.
        float offset = LevelManager.instance.ChangeModelPropertyMultiple;
        // Each enum name is parsed back to its value, so the loop visits every declared
        // HeroAllAttrs member once, in declaration order.
        string[] strArr= Enum.GetNames(typeof(HeroAllAttrs));
        for (int i = 0, length = strArr.Length; i < length; i++)
        {
            HeroAllAttrs _heroAllAttr = (HeroAllAttrs)Enum.Parse(typeof(HeroAllAttrs),strArr[i]);
            float TotalValue = talentState.GetAwakeStrengthProperty(_heroAllAttr, ai);
            bool isPercentage = talentState.GetAwakeStrengthByPercent(_heroAllAttr, ai);
            // A percentage bonus above 10 would multiply the stat more than tenfold. It is only
            // logged as a likely configuration error and is still applied.
            if (isPercentage && TotalValue > 10)
            {
                Debug.LogError( "属性翻" + TotalValue + "倍!检查是否配置错误!");
            }
            switch (_heroAllAttr)
            {
                //在觉醒状态下要增益的攻击（*天赋系数+天赋攻击）
                case HeroAllAttrs.attBase:
                case HeroAllAttrs.magicStr:        
                case HeroAllAttrs.defBase:
                case HeroAllAttrs.wisBase:
                    // Flat bonus: with base 100, multiplier 1.5 and talent 20, awaking gives 100 *
                    // 1.5 + 20 = 170, and reverting 170 gives (170 - 20) / 1.5 = 100.
                    if (!isPercentage)
                    {
                        if (isAwake)
                        {
                            newPropertyModel.SetAttrValue(_heroAllAttr, TargetPropertyModel.GetAttrValue(_heroAllAttr) * offset + TotalValue);
                        }
                        else
                        {
                            newPropertyModel.SetAttrValue(_heroAllAttr, (TargetPropertyModel.GetAttrValue(_heroAllAttr) - TotalValue) / offset);
                        }
                    }
                    //按比例增加攻击力
                    else
                    {
                        // Percentage bonus: the multiplier and the talent fraction are added
                        // before scaling. Base 100, multiplier 1.5 and talent 0.2 give 100 * 1.7 =
                        // 170, and reverting divides by 1.7 to get back 100.
                        if (isAwake)
                        {
                            newPropertyModel.SetAttrValue(_heroAllAttr, TargetPropertyModel.GetAttrValue(_heroAllAttr) * (offset + TotalValue));
                        }
                        else
                        {
                            newPropertyModel.SetAttrValue(_heroAllAttr, TargetPropertyModel.GetAttrValue(_heroAllAttr) / (offset + TotalValue));
                        }
                    }
                    break;
                //直接增加的属性
                case HeroAllAttrs.hpBase:
                case HeroAllAttrs.cri:
                case HeroAllAttrs.defCri:
                case HeroAllAttrs.criProp:
                case HeroAllAttrs.defcriProp:
                case HeroAllAttrs.criHurtAdd:
                case HeroAllAttrs.breakArm:
                case HeroAllAttrs.penetrate:
                case HeroAllAttrs.breakArmProp:
                case HeroAllAttrs.penetrateProp:
                case HeroAllAttrs.hit:
                case HeroAllAttrs.evaBase:
                case HeroAllAttrs.hitProp:
                case HeroAllAttrs.evaBaseProp:
                case HeroAllAttrs.harmReduce:
                case HeroAllAttrs.harmReduceProp:
                case HeroAllAttrs.cureAdd:
                case HeroAllAttrs.cureAddtion:
                case HeroAllAttrs.attSpe:
                case HeroAllAttrs.attSpeProp:
                case HeroAllAttrs.suckBlood:
                case HeroAllAttrs.suckBloodProp:
                case HeroAllAttrs.redControllTime:
                case HeroAllAttrs.redControllProp:
                case HeroAllAttrs.cureEffectAdd:
                case HeroAllAttrs.spe:
                    // These stats ignore the level multiplier. A flat bonus is simply added on
                    // awake and subtracted on revert, e.g. 50 + 10 = 60 and 60 - 10 = 50.
                    if (!isPercentage)
                    {
                        if (isAwake)
                        {
                            newPropertyModel.SetAttrValue(_heroAllAttr, TargetPropertyModel.GetAttrValue(_heroAllAttr) + TotalValue);
                        }
                        else
                        {
                            newPropertyModel.SetAttrValue(_heroAllAttr, TargetPropertyModel.GetAttrValue(_heroAllAttr) - TotalValue);
                        }
                    }
                    //按比例增加
                    else
                    {
                        // Percentage bonus: hp 1000 with talent 0.1 becomes 1000 * 1.1 = 1100, and
                        // reverting gives 1100 / 1.1 = 1000. A talent of exactly -1 would divide
                        // by zero on revert.
                        if (isAwake)
                        {
                            newPropertyModel.SetAttrValue(_heroAllAttr, TargetPropertyModel.GetAttrValue(_heroAllAttr) * (1+TotalValue));
                        }
                        else
                        {
                            newPropertyModel.SetAttrValue(_heroAllAttr, TargetPropertyModel.GetAttrValue(_heroAllAttr) / (1+TotalValue));
                        }
                    }
                    break;
                // An enum member with no case here keeps the value copied by Clone, and an error
                // is logged once per clone.
                default:
                    Debug.LogError("新增的属性未添加：" + _heroAllAttr);
                    break;
            }
        }
        return newPropertyModel;
    }

    /// <summary>
    /// Maps an enum value to its field. An unmapped value logs an error and reads as 0, which the
    /// clone formulas would then treat as a real base value.
    /// </summary>
    public float GetAttrValue(HeroAllAttrs _heroAllAttr)
    {
        switch (_heroAllAttr)
        {
            case HeroAllAttrs.attBase:
                return ConstAttBase;
            case HeroAllAttrs.attSpe:
                return ConstAttSpe;
            case HeroAllAttrs.attSpeProp:
                return ConstAttSpeProp;
            case HeroAllAttrs.breakArm:
                return ConstBreakArm;
            case HeroAllAttrs.breakArmProp:
                return ConstBreakArmProp;
            case HeroAllAttrs.cri:
                return ConstCri;
            case HeroAllAttrs.criHurtAdd:
                return ConstCriHurtAdd;
            case HeroAllAttrs.criProp:
                return ConstCriProp;
            case HeroAllAttrs.cureAdd:
                return ConstCureAdd;
            case HeroAllAttrs.cureAddtion:
                return ConstCureAddtion;
            case HeroAllAttrs.cureEffectAdd:
                return ConstCureEffectAdd;
            case HeroAllAttrs.defBase:
                return ConstDefBase;
            case HeroAllAttrs.defCri:
                return ConstDefCri;
            case HeroAllAttrs.defcriProp:
                return ConstDefcriProp;
            case HeroAllAttrs.evaBase:
                return ConstEvaBase;
            case HeroAllAttrs.evaBaseProp:
                return ConstEvaBaseProp;
            case HeroAllAttrs.harmReduce:
                return ConstHarmReduce;
            case HeroAllAttrs.harmReduceProp:
                return ConstHarmReduceProp;
            case HeroAllAttrs.hit:
                return ConstHit;
            case HeroAllAttrs.hitProp:
                return ConstHitProp;
            case HeroAllAttrs.hpBase:
                return ConstHpBase;
            case HeroAllAttrs.magicStr:
                return ConstMagicStr;
            case HeroAllAttrs.penetrate:
                return ConstPenetrate;
            case HeroAllAttrs.penetrateProp:
                return ConstPenetrateProp;
            case HeroAllAttrs.redControllProp:
                return ConstRedControllProp;
            case HeroAllAttrs.redControllTime:
                return ConstRedControllTime;
            case HeroAllAttrs.spe:
                return ConstSpe;
            case HeroAllAttrs.suckBlood:
                return ConstSuckBlood;
            case HeroAllAttrs.suckBloodProp:
                return ConstSuckBloodProp;
            case HeroAllAttrs.wisBase:
                return ConstWisBase;
            default:
                Debug.LogError("要获取的属性不存在or忘记配置，_heroAllAttr：" + _heroAllAttr);
                break;
        }
        return 0;
    }

    /// <summary>
    /// Mirror of GetAttrValue. An unmapped value logs an error and changes nothing, so the write is
    /// silently dropped.
    /// </summary>
    public void SetAttrValue(HeroAllAttrs _heroAllAttr, float _value)
    {
        switch (_heroAllAttr)
        {
            case HeroAllAttrs.attBase:
                ConstAttBase = _value;
                break;
            case HeroAllAttrs.attSpe:
                ConstAttSpe = _value;
                break;
            case HeroAllAttrs.attSpeProp:
                ConstAttSpeProp = _value;
                break;
            case HeroAllAttrs.breakArm:
                ConstBreakArm = _value;
                break;
            case HeroAllAttrs.breakArmProp:
                ConstBreakArmProp = _value;
                break;
            case HeroAllAttrs.cri:
                ConstCri = _value;
                break;
            case HeroAllAttrs.criHurtAdd:
                ConstCriHurtAdd = _value;
                break;
            case HeroAllAttrs.criProp:
                ConstCriProp = _value;
                break;
            case HeroAllAttrs.cureAdd:
                ConstCureAdd = _value;
                break;
            case HeroAllAttrs.cureAddtion:
                ConstCureAddtion = _value;
                break;
            case HeroAllAttrs.cureEffectAdd:
                ConstCureEffectAdd = _value;
                break;
            case HeroAllAttrs.defBase:
                ConstDefBase = _value;
                break;
            case HeroAllAttrs.defCri:
                ConstDefCri = _value;
                break;
            case HeroAllAttrs.defcriProp:
                ConstDefcriProp = _value;
                break;
            case HeroAllAttrs.evaBase:
                ConstEvaBase = _value;
                break;
            case HeroAllAttrs.evaBaseProp:
                ConstEvaBaseProp = _value;
                break;
            case HeroAllAttrs.harmReduce:
                ConstHarmReduce = _value;
                break;
            case HeroAllAttrs.harmReduceProp:
                ConstHarmReduceProp = _value;
                break;
            case HeroAllAttrs.hit:
                ConstHit = _value;
                break;
            case HeroAllAttrs.hitProp:
                ConstHitProp = _value;
                break;
            case HeroAllAttrs.hpBase:
                ConstHpBase = _value;
                break;
            case HeroAllAttrs.magicStr:
                ConstMagicStr = _value;
                break;
            case HeroAllAttrs.penetrate:
                ConstPenetrate = _value;
                break;
            case HeroAllAttrs.penetrateProp:
                ConstPenetrateProp = _value;
                break;
            case HeroAllAttrs.redControllProp:
                ConstRedControllProp = _value;
                break;
            case HeroAllAttrs.redControllTime:
                ConstRedControllTime = _value;
                break;
            case HeroAllAttrs.spe:
                ConstSpe = _value;
                break;
            case HeroAllAttrs.suckBlood:
                ConstSuckBlood = _value;
                break;
            case HeroAllAttrs.suckBloodProp:
                ConstSuckBloodProp = _value;
                break;
            case HeroAllAttrs.wisBase:
                ConstWisBase = _value;
                break;
            default:
                Debug.LogError("要设置的属性不存在or忘记配置，_heroAllAttr：" + _heroAllAttr);
                break;
        }
    }
}

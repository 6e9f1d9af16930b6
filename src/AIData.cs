/*
 * Holds one unit's combat stats together with its monster and hero settings as a serializable,
 * cloneable set of public fields. GetAttrValue and SetAttrValue map each HeroAllAttrs value onto
 * its matching float field, so other code can read or write a stat by enum value or by name.
 * CloneAIDataByTalent copies an AI's data with Clone, then walks every HeroAllAttrs name. For each
 * one it adds or removes the awakening bonus that the data's talentState reports. For attBase,
 * magicStr, defBase and wisBase it also applies LevelManager's ChangeModelPropertyMultiple. Clone
 * is a memberwise copy, so lists, arrays, the dictionary and talentState stay shared between the
 * original and the copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI数据
/// </summary>
[Serializable]
public class AIData : ICloneable
{
    /// <summary>
    /// The constructor is empty, so every field starts at its declared initializer or its type
    /// default.
    /// </summary>
    public AIData() {}

    /// <summary>
    /// 怪物ID
    /// </summary>
    public string monsterId = string.Empty;

    /// <summary>
    /// 高度
    /// </summary>
    public float height = 0;

    /// <summary>
    /// 是否有创建英雄 用于AI脚本
    /// </summary>
    public bool IsCreateHero = false;

    /// <summary>
    /// 教学关卡角色和怪物，标记可移动范围或爆炸移动
    /// </summary>
    public bool isTeachHero = false; 

    /// <summary>
    /// NonSerialized keeps this flag out of serialized data, so it must be set at runtime.
    /// MemberwiseClone in Clone still copies it.
    /// </summary>
    [NonSerialized]
    public bool isPvpEnemy = false;     //< pvp竞技场敌人标志
    /// <summary>
    /// 英雄职业
    /// </summary>
    [HideInInspector]
    public int heroCareer= 0;

    /// <summary>
    /// HideInInspector only hides the field in the editor; Unity still serializes it like the other
    /// public fields.
    /// </summary>
    [HideInInspector]
    public int heroCamp = 0;

    //--begin--! <英雄属性数值>

    /// <summary>
    /// 物理免疫
    /// </summary>
    public bool isPhysicImmune = false;

    /// <summary>
    /// 魔法免疫
    /// </summary>
    public bool isMagicImuune = false;
    /// <summary>
    /// 血量
    /// </summary>
    public float hpBase;

    /// <summary>
    /// 基础物理伤害
    /// </summary>
    public float attBase = 0f;

    /// <summary>
    /// 法术强度
    /// </summary>
    public float magicStr = 0f;

    /// <summary>
    /// 基础物理防御
    /// </summary>
    public float defBase;

    /// <summary>
    /// 基础精神抗性
    /// </summary>
    public float wisBase;

    /// <summary>
    /// 基础闪避
    /// </summary>
    public float evaBase = 0f;

    /// <summary>
    /// 敌方闪避率上升 目标被攻击时计算
    /// </summary>
    public float evaBaseProp = 0f;

    /// <summary>
    /// 免疫物理伤害 魔法伤害 怪物会用武器伤害闪
    /// </summary>
    public BeHittedType IsHit;

    /// <summary>
    /// 破甲
    /// </summary>
    [HideInInspector]
    public float breakArm = 0f;

    /// <summary>
    /// 破甲百分比
    /// </summary>
    public float breakArmProp = 0f;

    /// <summary>
    /// 物理减伤
    /// </summary>
    public float harmReduce = 0f;

    /// <summary>
    /// 物理减伤百分比，目标受到普通攻击和技能伤害时计算
    /// </summary>
    public float harmReduceProp = 0f;

    /// <summary>
    /// 物理吸血
    /// </summary>
    [HideInInspector]
    public float suckBlood = 0f;

    /// <summary>
    /// 物理吸血百分比
    /// </summary>
    public float suckBloodProp = 0f;

    /// <summary>
    /// 物理吸血百分比 怪物专用
    /// </summary>
    public float basesuckBlood = 0;

    /// <summary>
    /// 控制持续时间
    /// </summary>
    public float redControllTime = 0f;

    /// <summary>
    /// 控制持续时间增加比例
    /// </summary>
    public float redControllProp = 0f;

    /// <summary>
    /// 自身治疗增加值
    /// </summary>
    [HideInInspector]
    public float cureAdd = 0f;

    /// <summary>
    /// 治疗增加百分比
    /// </summary>
    [HideInInspector]
    public float cureAddtion = 0f;

    /// <summary>
    /// 治疗效果增加(异常状态的减效果和增加效果)
    /// </summary>
    [HideInInspector]
    public float cureEffectAdd = 0f;

    /// <summary>
    /// 技能伤害比例
    /// </summary>
    [HideInInspector]
    public float HarmSkillRatio;

    /// <summary>
    /// 物理攻击速度
    /// </summary>
    public float attSpe = 0f;

    /// <summary>
    /// 物理轻功速度百分比
    /// </summary>
    public float attSpeProp = 0f;

    /// <summary>
    /// 技能使用概率,攻击队列
    /// </summary>
    public int[] skillUseRate;

    /// <summary>
    /// This is hidden in the Inspector but still serialized, so values set from code persist with
    /// the object's data.
    /// </summary>
    [HideInInspector]
    public int level;

    public float atkDelay;

    // 行动后摇
    public bool atkBack = false;

    // 自动战斗时的攻击判定范围，超过该范围重新判定攻击目标
    public bool atkNotLookTarget = false;

    /// <summary>
    /// 物理暴击率
    /// </summary>
    public float cri = 0f;

    /// <summary>
    /// 物理反暴击
    /// </summary>
    public float defCri = 0f;

    /// <summary>
    /// 物理暴击率百分比
    /// </summary>
    public float criProp = 0f;

    /// <summary>
    /// 物理反暴击百分比
    /// </summary>
    public float defcriProp = 0f;

    /// <summary>
    /// 暴击伤害犹豫技能 加法
    /// </summary>
    public float criHurtAdd = 0f;

    /// <summary>
    /// 物理穿透
    /// </summary>
    public float penetrate = 0f;

    /// <summary>
    /// 魔法穿透
    /// </summary>
    public float penetrateProp = 0f;

    /// <summary>
    /// 命中
    /// </summary>
    public float hit = 0f;

    /// <summary>
    /// 命中率上升 普通攻击技能命中超过1  后续以对方闪避值进行计算
    /// </summary>
    public float hitProp = 0f;

    /// <summary>
    /// 行军速度
    /// </summary>
    [HideInInspector]
    public float addSpeed = 0f;

    /// <summary>
    /// 主动怪物群体警觉度
    /// </summary>
    [HideInInspector]
    public float sight;

    //--end--! <英雄属性数值>


    //--------------------------怪物特有属性

    /// <summary>
    /// 是否是关键怪 主动怪物群 是否需要检测
    /// </summary>
    [HideInInspector]
    public bool isKeyMob = false;

    /// <summary>
    /// 0为普通怪 1为boss怪 2 为精英怪
    /// </summary>
    [HideInInspector]
    public int bossType = 0;

    /// <summary>
    /// 是否BOSS 用于禁免事件脚本等
    /// </summary>
    public bool isBoss= false;

    /// <summary>
    /// 掉落的装备Id
    /// </summary>
    [HideInInspector]
    public int coin = 0;

    /// <summary>
    /// 精英怪，boss怪增幅敌方掉落概率或经验值，这个只用于展示
    /// </summary>
    [HideInInspector]
    public int bonus = 0;


    /// <summary>
    /// 是否隐藏血量
    /// </summary>
    [HideInInspector]
    public bool hideHP = false;

	/// <summary>
	/// 怪物群AI专用数据
	/// </summary>
    [HideInInspector]
    public float[] patrolInterval;
    /// <summary>
    /// This is hidden from the Inspector like patrolInterval and patrolPoints, so these values are
    /// expected to be filled from code rather than by hand.
    /// </summary>
    [HideInInspector]
    public float patrolDist;
    [HideInInspector]
    public int[] patrolPoints;

	/// <summary>
	/// 免疫buff类型
	/// </summary>
    public ImmunityBuffType[] immunityBuffType;
    
    /// <summary>
    /// 增益属性
    /// </summary>
    public Dictionary<NGainBuffType, Dictionary<string, float>> GainBuffValues = new Dictionary<NGainBuffType, Dictionary<string, float>>();

    /// <summary>
    /// This is runtime-only state and is not serialized. A clone made through Clone carries over
    /// its current value.
    /// </summary>
    [NonSerialized]
    public bool usedTalentZHSL = false;//用过本回合终焉伤害
	
	/// <summary>
	/// This list is created once per instance. Clone copies only the reference, so a clone and its
	/// source add and remove buffs on the same list.
	/// </summary>
	public List<EffectTargetBase> currentBuffList = new List<EffectTargetBase>();

    /// <summary>
    /// boss解控效果特效 因buff隐身特效而增加此字段
    /// </summary>
    public GameObject bossParalysisEffect;

    //怪物召唤状态
    [HideInInspector]
    public EffectShield effectShield = null;
    //消失脚本Fade
    [NonSerialized]
    public bool isFadeDie = false;

    //------------------英雄属性字段------------------
    public float dashRange = 8f;    //行动范围（総）
    /// <summary>
    /// spe is one of the stats in the HeroAllAttrs mapping, so awakening bonuses in
    /// CloneAIDataByTalent add to or scale this movement speed.
    /// </summary>
    public float spe = 6f;          //角色移动速度
    [HideInInspector]
    public bool firstAttack = true;
    public int mobGroup = -1;
    [HideInInspector]
    public int gateNo = -1;
    [HideInInspector]
    public int trigMaster = -1;

	/// <summary>
	/// This object is shared by reference after Clone. CloneAIDataByTalent asks it for each stat's
	/// bonus value and whether that bonus is a percentage.
	/// </summary>
	[HideInInspector]
	public TalentState talentState = new TalentState ();	//觉醒状态

    public float dashSpeed = 12f;           //移动动作速度
    public string heroID= string.Empty;               //角色ID（locale.txt参照用）
    public float mass= 3f;                      //质量
    public float scale= 1f;                     //角色摆放时大小

    /// <summary>
    /// These three script names are runtime-only defaults. They are not serialized, so they come
    /// back to these strings after deserialization unless code sets them.
    /// </summary>
    [NonSerialized]
    public string targetedScript = "FreeMove";
    [NonSerialized]
    public string hitScript = "Hit";
    [NonSerialized]
    public string dieScript = "Die";
    //-----------------英雄属性

    //----------------------所有属性方法----------------------
    /// <summary>
    /// 克隆英雄AIDATA天赋属性计算
    /// </summary>
    /// <param name="ai"></param>
    /// <returns></returns>
    public AIData CloneAIDataByTalent(AI ai, bool isAwake = true)
    {
        // A missing AI or missing data logs an error and returns null, so callers must check the
        // result before using it.
        if (ai == null || ai.data == null)
        {
            Debug.LogError("ai is null or ai.data is null");
            return null;
        }

        // The source is ai.data, not this instance. Only the returned clone is written to, so
        // ai.data keeps its original values.
        var aidata = ai.data;
        // The clone starts with every field equal to the source. The loop below overwrites only
        // mapped float stats, and everything else stays as copied or shared.
        var cloneAidata = aidata.Clone() as AIData;

        var talentState = aidata.talentState;

        // The level-wide multiplier is read once and used for every stat in the first switch
        // group.
        float changeMultiplePro = MonoSingleton<LevelManager>.instance.ChangeModelPropertyMultiple;
        //---万 华百分比单位
        string[] heroAllAttrNameList = Enum.GetNames(typeof(HeroAllAttrs));

        // Each name in HeroAllAttrs is visited once, so adding a member to the enum brings it into
        // this loop automatically.
        for (int i = 0, n = heroAllAttrNameList.Length; i < n; i++)
        {
            // The name is parsed back into its enum value so that the switch and the accessors can
            // select the field.
            HeroAllAttrs heroAllAttr = (HeroAllAttrs)(int)Enum.Parse(typeof(HeroAllAttrs), heroAllAttrNameList[i]);
            // This is a flat amount or a fraction, depending on isPrecent. Both values come from
            // talentState for this AI.
            float awakeValue = talentState.GetAwakeStrengthProperty(heroAllAttr, ai);
            bool isPrecent = talentState.GetAwakeStrengthByPercent(heroAllAttr, ai);

            // In percent mode a value above 10 means more than an elevenfold change, since the
            // stat is multiplied by 1 + value. The check only logs and does not stop the
            // calculation.
            if (isPrecent && awakeValue > 10)
            {
                Debug.LogError("属性翻" + awakeValue + "倍!!请检测是否配置错误!");
            }

            switch (heroAllAttr)
            {
                // Attack, magic, defence and wisdom also apply the level multiplier. Passing
                // isAwake false undoes an earlier awaken call exactly.
                case HeroAllAttrs.attBase:
                case HeroAllAttrs.magicStr:
                case HeroAllAttrs.defBase://文档按照百分比这边不添加,因为程序还没做
                case HeroAllAttrs.wisBase:
                     // Flat example: attBase 100, multiplier 1.5, bonus 20. Awakening gives 100 ×
                     // 1.5 + 20 = 170, and reversing gives (170 − 20) / 1.5 = 100.
                     if (isPrecent == false)
                     {
                         if (isAwake)
                         {
                             cloneAidata.SetAttrValue(heroAllAttr, (aidata.GetAttrValue(heroAllAttr) * changeMultiplePro) + awakeValue);
                         }
                         else
                         {
                             cloneAidata.SetAttrValue(heroAllAttr, (aidata.GetAttrValue(heroAllAttr) - awakeValue) / changeMultiplePro);
                         }
                     }
                     else
                     {
                         // Percent example: attBase 100, multiplier 1.5, bonus 0.2. Awakening
                         // gives 100 × 1.7 = 170, and reversing gives 170 / 1.7 = 100.
                         if (isAwake)
                         {
                             cloneAidata.SetAttrValue(heroAllAttr, aidata.GetAttrValue(heroAllAttr) * (changeMultiplePro + awakeValue));
                         }
                         else
                         {
                             cloneAidata.SetAttrValue(heroAllAttr, aidata.GetAttrValue(heroAllAttr) / (changeMultiplePro + awakeValue));
                         }
                     }
                     break;

                // All remaining mapped stats ignore the level multiplier. They change by the bonus
                // alone, either added or applied as a 1 + bonus factor.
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
                    if (isPrecent == false)
                    {
                        if (isAwake)
                        {
                            // Flat example: cri 10 with bonus 5 becomes 15. The reverse path
                            // subtracts it back to 10.
                            cloneAidata.SetAttrValue(heroAllAttr, aidata.GetAttrValue(heroAllAttr) + awakeValue);
                        }
                        else
                        {
                            cloneAidata.SetAttrValue(heroAllAttr, aidata.GetAttrValue(heroAllAttr) - awakeValue);
                        }
                    }
                    else
                    {
                        if (isAwake)
                        {
                            // Percent example: cri 10 with bonus 0.2 becomes 12. The reverse path
                            // divides 12 by 1.2 and gets 10.
                            cloneAidata.SetAttrValue(heroAllAttr, aidata.GetAttrValue(heroAllAttr) * (1 + awakeValue));
                        }
                        else
                        {
                            cloneAidata.SetAttrValue(heroAllAttr, aidata.GetAttrValue(heroAllAttr) / (1 + awakeValue));
                        }
                    }
                    break;
                // An enum member missing from both groups is logged, and the clone keeps the value
                // it copied from the source.
                default:
                    Debug.LogError("属性类型暂未增加：" + heroAllAttr);
                    break;
            };
        }
        return cloneAidata;
    }
    /// <summary>
    /// Reads the float field that matches an enum value. A member with no case logs its name and
    /// returns 0 instead of throwing.
    /// </summary>
    public float GetAttrValue(HeroAllAttrs _heroAllAttr)
    {
        switch (_heroAllAttr)
        {
            case HeroAllAttrs.attBase: return attBase;
            case HeroAllAttrs.attSpe: return attSpe;
            case HeroAllAttrs.attSpeProp: return attSpeProp;
            case HeroAllAttrs.breakArm: return breakArm;
            case HeroAllAttrs.breakArmProp: return breakArmProp;
            case HeroAllAttrs.cri: return cri;
            case HeroAllAttrs.criHurtAdd: return criHurtAdd;
            case HeroAllAttrs.criProp: return criProp;
            case HeroAllAttrs.cureAdd: return cureAdd;
            case HeroAllAttrs.cureAddtion: return cureAddtion;
            case HeroAllAttrs.cureEffectAdd: return cureEffectAdd;
            case HeroAllAttrs.defBase: return defBase;
            case HeroAllAttrs.defCri: return defCri;
            case HeroAllAttrs.defcriProp: return defcriProp;
            case HeroAllAttrs.evaBase: return evaBase;
            case HeroAllAttrs.evaBaseProp: return evaBaseProp;
            case HeroAllAttrs.harmReduce: return harmReduce;
            case HeroAllAttrs.harmReduceProp: return harmReduceProp;
            case HeroAllAttrs.hit: return hit;
            case HeroAllAttrs.hitProp: return hitProp;
            case HeroAllAttrs.hpBase: return hpBase;
            case HeroAllAttrs.magicStr: return magicStr;
            case HeroAllAttrs.penetrate: return penetrate;
            case HeroAllAttrs.penetrateProp: return penetrateProp;
            case HeroAllAttrs.redControllProp: return redControllProp;
            case HeroAllAttrs.redControllTime: return redControllTime;
            case HeroAllAttrs.spe: return spe;
            case HeroAllAttrs.suckBlood: return suckBlood;
            case HeroAllAttrs.suckBloodProp: return suckBloodProp;
            case HeroAllAttrs.wisBase: return wisBase;

            // The logged text is just the enum name; execution falls through to the return of 0
            // below.
            default: Debug.LogError(""+_heroAllAttr);break;
        };

        return 0;
    }

    /// <summary>
    /// Writes the float field that matches an enum value. A member with no case logs its name and
    /// changes nothing. The cases mirror GetAttrValue one to one.
    /// </summary>
    public void SetAttrValue(HeroAllAttrs _heroAllAttr,float _value)
    {
        switch (_heroAllAttr)
        {
            case HeroAllAttrs.attBase: attBase = _value; break;
            case HeroAllAttrs.attSpe: attSpe = _value; break;
            case HeroAllAttrs.attSpeProp: attSpeProp = _value; break;
            case HeroAllAttrs.breakArm: breakArm = _value; break;
            case HeroAllAttrs.breakArmProp: breakArmProp = _value; break;
            case HeroAllAttrs.cri: cri = _value; break;
            case HeroAllAttrs.criHurtAdd: criHurtAdd = _value; break;
            case HeroAllAttrs.criProp: criProp = _value; break;

            case HeroAllAttrs.cureAdd: cureAdd = _value; break;
            case HeroAllAttrs.cureAddtion: cureAddtion = _value; break;
            case HeroAllAttrs.cureEffectAdd: cureEffectAdd = _value; break;
            case HeroAllAttrs.defBase: defBase = _value; break; 
            case HeroAllAttrs.defCri: defCri = _value; break;
            case HeroAllAttrs.defcriProp: defcriProp = _value; break;
            case HeroAllAttrs.evaBase: evaBase = _value; break;
            case HeroAllAttrs.evaBaseProp: evaBaseProp = _value; break;
            case HeroAllAttrs.harmReduce: harmReduce = _value; break;
            case HeroAllAttrs.harmReduceProp: harmReduceProp = _value; break;
            case HeroAllAttrs.hit: hit = _value; break;
            case HeroAllAttrs.hitProp: hitProp = _value; break;
            case HeroAllAttrs.hpBase: hpBase = _value; break;
            case HeroAllAttrs.magicStr: magicStr = _value; break;
            case HeroAllAttrs.penetrate: penetrate = _value; break;
            case HeroAllAttrs.penetrateProp: penetrateProp = _value; break;
            case HeroAllAttrs.redControllProp: redControllProp = _value; break;
            case HeroAllAttrs.redControllTime: redControllTime = _value; break;
            case HeroAllAttrs.spe: spe = _value; break;
            case HeroAllAttrs.suckBlood: suckBlood = _value; break;
            case HeroAllAttrs.suckBloodProp: suckBloodProp = _value; break;
            case HeroAllAttrs.wisBase: wisBase = _value; break;

            default: Debug.LogError("" + _heroAllAttr); break;
        };
    }

    /// <summary>
    /// Enum.Parse with ignoreCase true accepts any casing, so "ATTBASE" resolves to attBase. A name
    /// that is not in the enum makes Enum.Parse throw ArgumentException.
    /// </summary>
    public float GetAttrValue(string _heroAllAttrName)
    {
        HeroAllAttrs heroAllAttr = (HeroAllAttrs)(int)Enum.Parse(typeof(HeroAllAttrs), _heroAllAttrName,true);
        return GetAttrValue(heroAllAttr);
    }

    //----------------------所有属性方法----------------------

    public object Clone()
    {
        // MemberwiseClone copies value fields and copies reference fields as references, so the
        // collections, arrays, talentState and GameObject fields are shared with the copy.
        return this.MemberwiseClone();
    }
}

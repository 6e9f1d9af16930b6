/*
 * Applies a heal or a damage buff by spawning an EffectAddBlood object on each chosen target.
 * BeginEffect picks the targets. When IsOnlyToSelf is set on a heal, the target is CurrentAi
 * alone; when TargetType is nonzero, it is every living candidate inside a sector; otherwise it is
 * either the lowest-HP-fraction AI on CurrentAi's side (heal) or TargetAI (damage). ApplyToTarget
 * filters each target and copies this component's settings into the new EffectAddBlood. On heals
 * it also grants CurrentAi skill power scaled by the heal's share of the target's max HP.
 */
using UnityEngine;

//加减血buff
public class AddBlood : MonoBehaviour
{

    /// <summary>
    /// The acting AI: its root tag chooses the candidate lists and its magicStr and cure stats
    /// scale the heal. BeginEffect dereferences it, so it must be set before that call.
    /// </summary>
    public AI CurrentAi;
    public AI TargetAI;
    /// <summary>
    /// Copied into EffectAddBlood.needTime for every spawned effect.
    /// </summary>
    public float Times;

    /// <summary>
    /// Base amount handed to each EffectAddBlood; on heals it is also the base of the skill-power
    /// calculation in ApplyToTarget.
    /// </summary>
    public int bloodValue;

    public float magicWeight; //魔法权重,用于计算最终治疗量

    public float[] temps;//每个间隔的时间--废弃-*
    public float buffTime;//最长的时间-*
    public bool CorrectTarget = true;
    public GameObject targetGo;//-*
    public Transform TarTransform;//-*
    public int TargetType;//-*
    public AI ControllerTherapyAI;//-*

    /// <summary>
    /// True means heal and false means damage. It picks the flag passed to GetEnemyObjectsByTag,
    /// the single-target branch, the immunity checks and whether skill power is granted.
    /// </summary>
    public bool IsAddOrReduce = true;
    //扇形范围的半径
    public float AddBloodRange;
    //扇形区域的圆角
    public float IncludedAngle;
    //扇形向一个9宫格方向的偏移量
    public float OffsetAngle;
    //扇形范围内目标数量
    public int TargetAINumbers;
    //达到目标的AI数量
    public int ReachTargetAINumbers;

    /// <summary>
    /// Candidate objects refreshed on every BeginEffect; only the sector branch iterates them.
    /// </summary>
    private GameObject[] gos;
    private int[] Bloods;
    public GameObject FirstEffect;
    public EffectBaseY effectBaseY;
    public float EffectWaitTime;
    public float Interval;
    /// <summary>
    /// Reset to 0 in Start and passed unchanged to each spawned effect.
    /// </summary>
    public float TimeSpansTrip;
    //伤害类型
    public SkillDamageTypes hitDamageType;
    /**
     * 标记是否只针对自身
     */
    public bool IsOnlyToSelf;
    public HitData hitData;

    // Use this for initialization
    void Start()
    {
        LevelManager lm = MonoSingleton<LevelManager>.instance;
        TimeSpansTrip = 0f;
    }
    /// <summary>
    /// Chooses targets and calls ApplyToTarget once per chosen AI; it spawns nothing itself.
    /// </summary>
    public void BeginEffect()
    {
        // Resolved first because the sector test below measures from TarTransform.position.
        TarTransform = MonoSingleton<LevelManager>.instance.SkillGetTransform(CurrentAi, targetGo, TargetType);
        if (IsAddOrReduce)
        {
            gos = MonoSingleton<LevelManager>.instance.GetEnemyObjectsByTag(CurrentAi.GetRootGameObject().tag, true);
            
        }
        else
        {
            gos = MonoSingleton<LevelManager>.instance.GetEnemyObjectsByTag(CurrentAi.GetRootGameObject().tag, false);
        }

        // The self-only shortcut exists just for heals and still needs FixedAI to accept
        // CurrentAi; the return stops any other target from being picked. If FixedAI refuses,
        // normal selection continues.
        if (IsOnlyToSelf && IsAddOrReduce && MonoSingleton<LevelManager>.instance.FixedAI(CurrentAi, LevelManager.AIFixedType.SelectType, targetGo))
        {
            ApplyToTarget(CurrentAi);

            return;
        }

        // A nonzero TargetType is cast to MultiTargetType for the sector test; zero means
        // single-target selection.
        if (TargetType != 0)
        {
            for (int i = 0; i < gos.Length; i++)
            {
                if (gos[i] != null && gos[i].GetComponentInChildren<AI>() != null)
                {
                    // A candidate qualifies only if it is searchable, alive, inside the sector
                    // (radius AddBloodRange, arc IncludedAngle, turned by OffsetAngle) and
                    // accepted by FixedAI. Each qualifying one gets its own effect.
                    AI tmpCdAi = gos[i].GetComponentInChildren<AI>();
                    //判断目标是不是在扇形区域
                    if (tmpCdAi != null && !tmpCdAi.NoInSearchArea && tmpCdAi.status.hp > 0 && Tools.InSectorArea(AddBloodRange, IncludedAngle, OffsetAngle, CurrentAi.GetRootGameObject(), gos[i],
                                                    TarTransform.position, (MultiTargetType)TargetType) && MonoSingleton<LevelManager>.instance.FixedAI(tmpCdAi, LevelManager.AIFixedType.SelectType, targetGo))
                    {
                        ApplyToTarget(tmpCdAi);
                    }
                }
            }
        }
        else
        {
            if (IsAddOrReduce)
            {
                AI[] enemyAIs;
                if (CurrentAi.GetRootGameObject().CompareTag("Player"))
                {
                    enemyAIs = MonoSingleton<LevelManager>.instance.PlayerAIs;
                }
                else
                {
                    enemyAIs = MonoSingleton<LevelManager>.instance.MonsterAIs;
                }

                // Starting at float.MaxValue lets the first eligible AI always win, and the strict
                // < keeps the earlier one on ties. Example: 300/1000 = 0.3 beats 200/500 = 0.4.
                // With no eligible AI, tempTarget stays null and ApplyToTarget ignores it.
                AI tempTarget = null;//血量百分比最少的
                float tempHpPencent = float.MaxValue;//百分比血量
                foreach (AI tmpai in enemyAIs)
                {
                    if (tmpai != null && !tmpai.IsDead() && !tmpai.NoBuffForever && !tmpai.NoInSearchArea &&
                        tmpai.status.hp / (tmpai.MaxHp * 1.0f) < tempHpPencent)
                    {
                        tempHpPencent = tmpai.status.hp / (tmpai.MaxHp * 1.0f);
                        tempTarget = tmpai;
                    }
                }

                if (MonoSingleton<LevelManager>.instance.FixedAI(tempTarget, LevelManager.AIFixedType.SelectType, targetGo))
                {
                    ApplyToTarget(tempTarget);
                }
            }
            else
            {
                // Single-target damage goes only to TargetAI as set on this component.
                if (MonoSingleton<LevelManager>.instance.FixedAI(TargetAI, LevelManager.AIFixedType.SelectType, targetGo))
                {
                    ApplyToTarget(TargetAI);
                }
            }

         
        }

    }

    /// <summary>
    /// Gates a target, then spawns and configures its EffectAddBlood; the HP change itself is left
    /// to that component.
    /// </summary>
    void ApplyToTarget(AI targetAI)
    {
        if (targetAI != null && targetAI.status.hp > 0)
        {
            // In Teach_Guild games, a target already at or above maxhp is skipped, for damage as
            // well as heals.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild && targetAI.status.hp >= targetAI.status.maxhp)
            {
                return;
            }
            if (targetAI.NoBuffForever)
            {
                return;
            }

            // Damage only: either an IsInjury immunity or a failed IsResistAction check cancels
            // the spawn.
            if (!IsAddOrReduce)//伤害
            {
                //普通的战斗区域，伤害免疫有效
                if (targetAI.HasImmunityBuffType(ImmunityBuffType.IsInjury))
                {
                    return;
                }
                //王者竞技场特有，抵抗有效
                if(! MonoSingleton<LevelManager>.instance.IsResistAction(targetAI, ActionBuffType.InjuryDatas)){
                    return;
                }
            }

            GameObject firstEffect;
            // The prefab is placed 0.5 above the target's root. Without a prefab, an empty
            // GameObject still hosts the buff logic.
            if (FirstEffect != null)
            {
                firstEffect = Instantiate(FirstEffect, targetAI.GetRootGameObject().transform.position + new Vector3(0,0.5f,0), 
                                            targetAI.GetRootGameObject().transform.localRotation) as GameObject;
            }
            else
            {
                firstEffect = new GameObject();
            }


            firstEffect.name = "FirstEffect" + CurrentAi.csn.ToString();
            // The component gets every buff parameter; this class keeps no reference to it
            // afterwards.
            EffectAddBlood firstEffectAddBlood = firstEffect.AddComponent<EffectAddBlood>();
            firstEffectAddBlood.targetAI = targetAI;
            firstEffectAddBlood.fromAI = CurrentAi;
            firstEffectAddBlood.effectBaseY = effectBaseY;
            firstEffectAddBlood.bloodValue = bloodValue;
            firstEffectAddBlood.needTime = Times;
            firstEffectAddBlood.TimeSpansTrip = TimeSpansTrip;
            firstEffectAddBlood.IsAddOrReduce = IsAddOrReduce;
            firstEffectAddBlood.Interval = Interval;
            firstEffectAddBlood.EffectWaitTime = EffectWaitTime;
            firstEffectAddBlood.magicWeight = magicWeight;
            firstEffectAddBlood.hitDamageType = hitDamageType;
            firstEffectAddBlood.hitData = hitData;

            //判断是否是伤害，进行减回血
            if (IsAddOrReduce)
            {
                // Used here only to size CurrentAi's skill-power gain. It equals (bloodValue +
                // magicStr × magicWeight) × (1 + cure bonus). Example: 100, 50, 2, 0.1 gives (100
                // + 100) × 1.1 = 220.
                float realBloodValue = CurrentAi != null ? (bloodValue + CurrentAi.data.magicStr * magicWeight) * (1 + Tools.GetBaseCureAdd(CurrentAi.data.cureAdd, CurrentAi.data.cureAddtion)) : bloodValue;
                // Heal as a fraction of the target's MaxHp, capped at 1. Example: 220 / 1000 =
                // 0.22.
                float bloodPencent = realBloodValue / targetAI.MaxHp;
                if (bloodPencent >= 1f)
                {
                    bloodPencent = 1;
                }
                // Example: 0.22 × 100 × a CareBackSkillPower of 0.5 = 11 points; the int cast
                // truncates.
                int addSkillPower = (int)(bloodPencent * 100  * DataSingleton<ConstantMgr>.instance.GetValue("CareBackSkillPower"));
                CurrentAi.AddSkillPoint(addSkillPower, false);
            }

        }
    }
}

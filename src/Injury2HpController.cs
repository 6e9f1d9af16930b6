/*
 * Converts damage taken by its target into healing for as long as the effect lasts. It listens for
 * "ReduceHpAntiInjuryData", which carries a damage amount and an AI. It reacts only to positive
 * amounts for its own targetAI. Update destroys the effect once IsNeedDestroy reports true, and
 * otherwise keeps its position in sync. OnDestroy removes the listener.
 */
using UnityEngine;

internal class Injury2HpController : EffectTargetBase
{
    public float Injury2HpPercentage;     //  伤害转hp的百分比
    public float Times;                   //  持续时间
    public float SkillRange;              //  技能范围              
    public TargetType targetType;         //  目标种类

    void Awake()
    {
        Messenger<int, AI>.AddListener("ReduceHpAntiInjuryData", Injury2Hp);

    }
    private void Injury2Hp(int HpData, AI cAI)
    {
        if (cAI != null && HpData > 0 && cAI == targetAI)
        {
            if (targetType == TargetType.Friend)
            {
                // With TargetType.Friend, healing goes to the list returned by GetEnemyAIsByTag
                // with its second argument true. Only the members within SkillRange of this effect
                // are healed.
                AI[] AITargets = LevelManager.instance.GetEnemyAIsByTag(targetAI.GetRootGameObject().tag, true);
                for (int i = 0; i < AITargets.Length; i++)
                {
                    if (AITargets[i] != null && !AITargets[i].IsDead())
                    {
                        bool inRange = (this.gameObject.transform.position - AITargets[i].GetRootGameObject().transform.position).sqrMagnitude <= SkillRange * SkillRange;
                        if (inRange)
                        {
                            // The total is divided by the full list length, which counts null,
                            // dead and out-of-range entries. Example: percentage 0.5 and damage
                            // 300 give 150. With a list of 4, each ally in range gets 37 after
                            // integer division.
                            int TargeHp = (int)(Injury2HpPercentage * HpData) / AITargets.Length;
                            AddHp(AITargets[i], TargeHp);
                        }
                    }
                }
            }
            else
            {
                // In any other mode the target heals itself for the whole amount. Example: 0.5 of
                // 300 gives 150.
                int TargeHp = (int)(Injury2HpPercentage * HpData);
                AddHp(targetAI, TargeHp);
            }
        }
    }

    protected void AddHp(AI targetAI, int injury2HpNum)
    {
        // HP is capped at maxhp. The text shown still reports the uncapped amount.
        targetAI.status.hp = Mathf.Min(targetAI.status.hp + injury2HpNum, targetAI.status.maxhp);
        targetAI.ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_heal") + " " + injury2HpNum.ToString(), Color.white, Constant.colHeal_T, Constant.colHeal_B, 0.2f);
    }

    protected override void EndEffect()
    {
    }

    protected override void OnDestroy()
    {
        Messenger<int, AI>.RemoveListener("ReduceHpAntiInjuryData", Injury2Hp);
    }

    void Update()
    {
        if (IsNeedDestroy())
        {
            Destroy(this.gameObject);
            return;
        }
        SetEffectPosition();
    }
}

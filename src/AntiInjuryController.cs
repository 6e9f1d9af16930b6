/*
 * Reflects damage taken by targetAI back onto nearby enemies while the effect lives. Awake
 * subscribes to "ReduceHpAntiInjuryData". Each positive HP loss reported for this component's own
 * targetAI hits every living enemy within SkillRange of the effect's position. Update destroys the
 * object once IsNeedDestroy says so, and OnDestroy removes the listener.
 */
using UnityEngine;

// 反伤buff特效
public class AntiInjuryController : EffectTargetBase
{
    /// <summary>
    /// 受击特效
    /// </summary>
    public GameObject HittedEffect;


    // 反伤范围
    public float SkillRange;
    // 反伤系数
    public float InjuryPercentage;
	public float maxDamage;
    // 伤害类型
    public SkillDamageTypes damageTypes;

    void Awake()
    {
        Messenger<int, AI>.AddListener("ReduceHpAntiInjuryData", ReduceHpAntiInjuryData);
    }
    /// <summary>
    /// 回调，当目标减少血量的处理，创建HittedEffect
    /// </summary>
    /// <param name="HpData"></param>
    /// <param name="cAI"></param>
    void ReduceHpAntiInjuryData(int HpData, AI cAI)
    {
        if (cAI != null)
        {
            if (HpData > 0)
            {
                //需要攻击的对象为敌对的一方
                if (cAI == this.targetAI)
                {
                 
                    AI[] enemyAIs = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(targetAI.GetRootGameObject().tag, true);
                    for (int i = 0; i < enemyAIs.Length; i++)
                    {
                        if (enemyAIs[i] != null && !enemyAIs[i].IsDead())
                        {
                            // Comparing squared lengths avoids a square root; an enemy exactly at
                            // SkillRange counts as in range.
                            bool inRange = (base.gameObject.transform.position - enemyAIs[i].GetRootGameObject().transform.position).sqrMagnitude <= this.SkillRange * this.SkillRange;
                            if (inRange)
                            {

                                Tools.createEffectAndDestroy(HittedEffect, enemyAIs[i].GetRootGameObject().transform);
                                // Reflected damage is InjuryPercentage × loss, each part
                                // truncated, capped by maxDamage. Example: 0.3 × 500 = 150, cut to
                                // 100 when maxDamage is 100.
                                int num = Mathf.Min((int)(this.InjuryPercentage * HpData), (int)this.maxDamage);
                                enemyAIs[i].ReduceHP(num, targetAI.GetRootGameObject(), damageTypes);//反伤处理
                            }
                        }
                    }
                }
            }
        }
    }

    protected override void EndEffect()
    {
    }

    protected override void OnDestroy()
    {
        Messenger<int, AI>.RemoveListener("ReduceHpAntiInjuryData", ReduceHpAntiInjuryData);
    }

    void Update()
    {
        if (IsNeedDestroy()){
            Destroy(gameObject);
        }else{
            // While alive, the effect keeps following its target.
            SetEffectPosition();
        }
    }
}

/*
 * Gives a target a shield that absorbs damage. Start destroys any shield already registered in
 * targetAI.data.effectShield, fills the absorb pool with BlockDamage plus extraBlock and registers
 * this shield. GetDamage drains the pool unless the shield's immune type lets that kind of damage
 * through. When the pool empties, time runs out, or the target dies or is deactivated, Update
 * unregisters the shield, bursts it once on nearby enemies and keeps the object for EffectTime
 * seconds before destroying it.
 */
using UnityEngine;

public class EffectShield : EffectTargetBase {

    public IsShieldData isShieldData;
    public string attrValue = string.Empty;
    float TempTime;
    public int blockDamage;
    public int extraBlock;//额外防御量
    public float realAttrValue;
    /// <summary>
    /// Set on the first burst, so the repeated Update calls after expiry burst only once.
    /// </summary>
    protected bool havaBursted;

    protected override void Start()
    {
        base.Start();
        IsCanBePurify = false;
        if (targetAI.data.effectShield != null)
        {
            Destroy(targetAI.data.effectShield.gameObject);
        }
        blockDamage = isShieldData.BlockDamage + extraBlock;
        targetAI.data.effectShield = this;
        //如果needtime为0的话，则持续到结束时间
        if (needTime == 0)
        {
            // A needTime of 0 means no time limit; the shield then ends only through the other
            // IsNeedDestroy checks.
            needTime = int.MaxValue;
        }
    }

    void Update()
    {
        if (IsNeedDestroy())
        {
            EndEffect();
            BurstAndReduceHp();
            //如果结束时间为0，则表示当结束时就删除
            if (isShieldData.EffectTime == 0)
            {
                Destroy(this.gameObject);
            }
            // TempTime counts seconds since expiry; for example, with an EffectTime of 1.5 the
            // object stays for about 90 frames at 60 fps.
            TempTime += Time.deltaTime;
            if (TempTime >= isShieldData.EffectTime)
            {
                Destroy(this.gameObject);
            }
        }
        SetEffectPosition();
    }

    protected override void EndEffect()
    {
        if (targetAI.data.effectShield == this)
        {
            targetAI.data.effectShield = null;
        }
    }

    protected override bool IsNeedDestroy() {
        if (targetAI != null && targetAI.IsFadeDie()) {
            return true;
        }
        if (beginTime + needTime < Time.time || targetAI == null || targetAI.status.hp <= 0 || blockDamage <= 0 || !(targetAI.gameObject.activeInHierarchy)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 屏蔽掉减少的血量,得到真实伤害值
    /// </summary>
    public int GetDamage(int damage, SkillDamageTypes skillDamageType)
    {
        if (skillDamageType == SkillDamageTypes.IsPhsicalAttack)
            if (isShieldData.immuneBuffType == ImmuneBuffType.magic || isShieldData.immuneBuffType == ImmuneBuffType.magicAndBurst)
                return damage;
        if (skillDamageType == SkillDamageTypes.IsMagicAttack)
            if (isShieldData.immuneBuffType == ImmuneBuffType.physic || isShieldData.immuneBuffType == ImmuneBuffType.physicAndBurst)
                return damage;
        if (skillDamageType == SkillDamageTypes.None && isShieldData.immuneBuffType != ImmuneBuffType.all)
            return damage;

        // Example with 50 left in the pool: a hit of 30 is fully absorbed and leaves 20. The next
        // hit of 30 is larger than the pool but is still fully absorbed and empties it. Only hits
        // after that pass through in full.
        int realDamage = damage;
        if (blockDamage >= damage) 
        {
            realDamage = 0;
            blockDamage -= damage;
        }
        else
        {
            realDamage = blockDamage > 0 ? 0 : damage;
            blockDamage = 0;
        }
        return realDamage;
    }
    void BurstAndReduceHp()
    {
        if (!isShieldData.CanBurst || isShieldData.burstRange <= 0 || havaBursted) return;
        havaBursted = true;
        if (targetAI != null)
        {
            AI[] tempAis = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(targetAI.GetRootGameObject().tag, true);
            for (int i = 0; i < tempAis.Length; i++)
            {
                if (tempAis[i] != null && !tempAis[i].IsDead())
                {
                    // Compares squared distances, which avoids a square root.
                    bool IsInCircle = (this.gameObject.transform.position - tempAis[i].GetRootGameObject().transform.position).sqrMagnitude <= isShieldData.burstRange * isShieldData.burstRange;
                    if (IsInCircle)
                    {
                        Tools.createEffectAndDestroy(isShieldData.burstHitEffect, tempAis[i].GetRootGameObject().transform);
                        // The burst deals the amount the shield absorbed; for example, with
                        // BlockDamage 100 and 30 left, each enemy in range takes 70.
                        int damage = Mathf.Min(isShieldData.BlockDamage - blockDamage, isShieldData.BlockDamage);
                        tempAis[i].ReduceHP(damage, targetAI.GetRootGameObject(), isShieldData.DamageType);
                    }
                }
            }
        }
    }
}

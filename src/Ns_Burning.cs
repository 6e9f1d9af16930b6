/*
 * Runs a burning area centred on this object. BeginEffect attaches a visual to either the caster
 * or targetGo. Every other frame, Update gives each living enemy of the caster within SkillRange a
 * BurningEffectController, unless that enemy already has one. The controller receives the
 * duration, the interval, the hit data, the damage type and a damage value from GetTotalDamage.
 * The controller then applies the burn over time.
 */
using UnityEngine;

public class Ns_Burning : MonoBehaviour
{
    public bool IsSelf;                  //  是否是自身
    public GameObject targetGo;          //  目标游戏体
    public AI CurrentAI;                 //  释放技能Ai                 
    public float BurningValue;           //  燃烧伤害
    public GameObject SkillEffect;       //  燃烧技能特效          
    public string EffectName;            //  特效名称
    public EffectBaseY effectBaseY;      //  特效高度
    public float Times;                  //  持续时间
    public float SkillRange;             //  技能范围
    public HitData hitData;              //  伤害data
    public SkillDamageTypes damageTypes; //  技能伤害类型
    public float magicWeight;            //  技能系数
    public float TimeInterval;           //  伤害间隔时间

    /// <summary>
    /// 释放技能
    /// </summary>
    public void BeginEffect()
    {
        GameObject go = null;
        if (IsSelf == true)
        {
            // IsSelf makes the visual follow the caster's root object. Otherwise it follows
            // targetGo.
            go = CurrentAI.GetRootGameObject();
        }
        else
        {
            go = targetGo;
        }
        if (go == null)
        {
            Debug.LogError("燃烧技能，特效跟随目标为 null");
        }
        ApplyToTarget(CurrentAI, go);
    }

    void Update()
    {
        // Checking only on even frame counts halves the scan cost, and enemies that walk into
        // range are still caught within about two frames.
        if (Time.frameCount % 2 == 0)
        {
            ApplyToEnemy(CurrentAI);
        }
    }

    /// <summary>
    /// 作用到敌人
    /// </summary>
    /// <param name="targetAI"></param>
    private void ApplyToEnemy(AI targetAI)
    {
        // Enemies are found through the tag of the caster's root object. Range is measured from
        // this component's own position, not from the caster.
        AI[] enemis = LevelManager.instance.GetEnemyAIsByTag(targetAI.GetRootGameObject().tag);
        for (int i = 0; i < enemis.Length; i++)
        {
            if (enemis[i] != null && !enemis[i].IsDead())
            {
                AI enemi = enemis[i];
                bool inRange = (this.gameObject.transform.position - enemi.GetRootGameObject().transform.position).sqrMagnitude <= SkillRange * SkillRange;
                if (inRange)
                {
                    // The check uses the AI's own GameObject, where the controller is added. An
                    // enemy already burning is not restarted or stacked, whichever source started
                    // the burn.
                    BurningEffectController bec = enemi.gameObject.GetComponent<BurningEffectController>();
                    if (bec == null)
                    {
                        bec = enemi.gameObject.AddComponent<BurningEffectController>();
                        bec.needTime = Times;
                        bec.effectBaseY = effectBaseY;
                        bec.fromAI = targetAI;
                        bec.targetAI = enemi;
                        bec.BurningValue =  GetTotalDamage();
                        bec.TimeInterval = TimeInterval;
                        bec.damageTypes = damageTypes;
                        bec.hitData = hitData;
                        bec.SkillRange = SkillRange;
                        bec.Ntgo = enemi.GetRootGameObject();
                    }
                }
            }
        }
    }

    private void ApplyToTarget(AI targetAI, GameObject tgo)
    {
        GameObject go = null;
        if (SkillEffect != null)
        {
            go = Instantiate(SkillEffect) as GameObject;
            // The visual is parented to the followed object, so it moves with that object. It is
            // placed 0.5 units above the object with unit local scale.
            go.transform.parent = tgo.transform;
            go.transform.position = tgo.transform.position + new Vector3(0, 0.5f, 0);
            go.transform.localScale = Vector3.one;
        }
        else
        {
            go = new GameObject();
        }
        if (!string.IsNullOrEmpty(this.EffectName))
        {
            go.name = this.EffectName;
        }
    }

    /// <summary>
    /// Damage is magicWeight × base stat × BurningValue. The base stat is read from hitData.HitAI:
    /// magicStr for magic damage, attBase for physical damage. Example: 0.5 × 200 × 0.1 = 10. Any
    /// other damage type leaves the base at 0, so the result is 0.
    /// </summary>
    float GetTotalDamage()
    {
        float Value = 0;
        float BaseValue = 0;
        switch (damageTypes)
        {
            case SkillDamageTypes.IsMagicAttack:
                BaseValue = hitData.HitAI.data.magicStr;
                break;
            case SkillDamageTypes.IsPhsicalAttack:
                BaseValue = hitData.HitAI.data.attBase;
                break;
        }
        Value = magicWeight * BaseValue * BurningValue;
        return Value;
    }
}

/*
 * Starts a damage-reflection effect on its own caster. It spawns an effect object, or an empty
 * one, carrying an AntiInjuryController, and copies the duration, height, range, percentage,
 * damage type and flat damage into that controller.
 */
using UnityEngine;

public class Ns_AntiInjury : MonoBehaviour
{
    public AI CurrentAi;                    //  目标Ai
    public string EffectName;               //  特效名称
    public float InjuryPercentage;          //  伤害百分比          
    public float maxDamage;                 //  技能伤害平面数值
    public GameObject SkillEffect;          //  技能特效
    public GameObject HittedEffect;         //  被击特效
    public EffectBaseY effectBaseY;         //  特效高度
    public float Times;                     //  持续时间
    public float SkillRange;                //  技能范围          
    public SkillDamageTypes damageTypes;    //  技能伤害类型

    public void BeginEffect()
    {
        // The caster is both the source and the protected target.
        ApplyToTarget(CurrentAi);
    }

    private void ApplyToTarget(AI targetAI)
    {
        GameObject go = null;
        if (SkillEffect != null)
        {
            // The effect is placed 0.5 units above the caster's root and takes the root's local
            // rotation. Its scale is then reset to one.
            go = Instantiate(SkillEffect, CurrentAi.GetRootGameObject().transform.position + new Vector3(0, 0.5f, 0), CurrentAi.GetRootGameObject().transform.localRotation) as GameObject;
            go.transform.localScale = Vector3.one;
        }
        else
        {
            go = new GameObject();
        }
        if (!string.IsNullOrEmpty(this.EffectName))
        {
            // The name is only changed when EffectName is non-empty; otherwise the instantiated or
            // default name is kept.
            go.name = this.EffectName;
        }
        AntiInjuryController aic = go.AddComponent<AntiInjuryController>();
        aic.needTime = this.Times;
        aic.effectBaseY = this.effectBaseY;
        aic.targetAI = targetAI;
        aic.HittedEffect = this.HittedEffect;
        aic.SkillRange = this.SkillRange;
        aic.InjuryPercentage = this.InjuryPercentage;
        aic.damageTypes = this.damageTypes;
        aic.maxDamage = this.maxDamage;
    }
}

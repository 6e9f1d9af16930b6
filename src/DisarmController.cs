/*
 * Applies a timed disarm to enemies of the caster, or to one chosen AI. BeginEffect picks the
 * targets and hands each one to ApplyToTarget. ApplyToTarget filters out targets that resist, are
 * immune or cannot take buffs. For each target that remains, it spawns an effect object carrying
 * an EffectDisarm component. That component receives the target, the caster, the time and the
 * effect height, and carries out the disarm.
 */
using UnityEngine;

/// <summary>
/// 缴械效果
/// </summary>
public class DisarmController : MonoBehaviour
{
    public float disarmTime;                          //  缴械时间
    public float disarmRange;                         //  缴械范围
    public AI CurrrentAI;                             //  当前AI
    public AI TargetAI;                               //  目标AI
    AI[] TargetAIs;                                   //  Ai集合
    public MultiTargetType TargetType;                //  查找目标方式
    public GameObject disarmEffect;                   //  缴械特效
    public Transform TarTransform;                    //  查找目标transform
    public GameObject targetGo;                       //  目标Transform
    public EffectBaseY effectBaseY;                   //  特效高度
    public float IncludedAngle;                       //  影响角度
    public float OffsetAngle;                         //  角度偏移值

    /// <summary>
    /// Any failed check ends the method silently, in this order: the LevelManager resist check,
    /// disarm immunity, invincibility, then NoBuffForever.
    /// </summary>
    void ApplyToTarget(AI targetAI)
    {
        if (targetAI != null && targetAI.status.hp > 0)
        {
            // Note the negation: the method continues only when IsResistAction returns true for a
            // disarm.
            if (!LevelManager.instance.IsResistAction(targetAI, ActionBuffType.disarm)) return;
            if (targetAI.HasImmunityBuffType(ImmunityBuffType.IsDisarm))
            {
                return;
            }
            if (targetAI.IsInvincible) return;

            if (targetAI.NoBuffForever) return;
            GameObject go;
            if (disarmEffect != null)
            {
                // The effect spawns 0.5 units above the target's root object and takes the root's
                // local rotation.
                go = Instantiate(disarmEffect, targetAI.GetRootGameObject().transform.position + new Vector3(0, 0.5f, 0), targetAI.GetRootGameObject().transform.localRotation) as GameObject;
            }
            else
            {
                // With no effect prefab, an empty GameObject still carries the EffectDisarm
                // component, so the disarm works without any visual.
                go = new GameObject();
            }
            // The target's redControllTime shortens the disarm. This changes a local copy, not
            // the field itself.
            float targetDisarmTime = disarmTime - targetAI.data.redControllTime;
            // Example: disarmTime 3 and redControllTime 1 give needTime 2. If redControllTime is
            // 4, needTime is -1.
            go.name = "disarmEffect";
            EffectDisarm ed = go.AddComponent<EffectDisarm>();
            ed.targetAI = targetAI;
            ed.fromAI = this.CurrrentAI;
            ed.needTime = targetDisarmTime;
            ed.effectBaseY = effectBaseY;
        }
    }

    public void BeginEffect()
    {

        if (CurrrentAI)
        {
            // The point used for the sector test depends on TargetType, which is passed to
            // LevelManager as its int value.
            TarTransform = LevelManager.instance.SkillGetTransform(CurrrentAI, targetGo, (int)TargetType);
        }
        AI[] EnemyAIs = null;
        if (CurrrentAI)
        {
            // Enemies are looked up by the tag of the caster's root object.
            EnemyAIs = LevelManager.instance.GetEnemyAIsByTag(CurrrentAI.GetRootGameObject().tag);
        } 
        if (TargetType != MultiTargetType.None)
        {
            // In the area mode, each living enemy must lie inside the sector around TarTransform.
            // The sector is set by disarmRange, IncludedAngle and OffsetAngle. The enemy must also
            // pass FixedAI before it is disarmed.
            for (int i = 0; i < EnemyAIs.Length; i++)
            {
                AI enemy = EnemyAIs[i];
                if (enemy != null && enemy.status.hp > 0 && Tools.InSectorArea(disarmRange, IncludedAngle, OffsetAngle, CurrrentAI.GetRootGameObject(), enemy.GetRootGameObject(), TarTransform.position, TargetType))
                {
                    if (LevelManager.instance.FixedAI(enemy, 1, targetGo))
                    {
                        ApplyToTarget(enemy);
                    }
                }
            }
        }
        else
        {
            // With TargetType None, only the single TargetAI is considered. It still has to pass
            // FixedAI with targetGo.
            if (LevelManager.instance.FixedAI(TargetAI, 1, targetGo))
            {
                ApplyToTarget(TargetAI);
            }
        }
    }
}

/*
 * Lifts one target or every eligible enemy in a sector into the air. `BeginEffect` selects the
 * targets, and `ApplyTarget` checks resistance, immunity, invincibility and the no-buff flag. It
 * then attaches an `EffectLiftOff` that carries the lift height and the caster.
 */
using UnityEngine;
/// <summary>
/// 浮空
/// </summary>
public class Ns_LiftOff : MonoBehaviour {
    public AI CurrentAi;
    public AI TargetAI;
    public Transform TarTransform;
    public int TargetType = 0;
    public GameObject targetGo;
    public float liftRange;
    public GameObject effectPrefab;
    public EffectBaseY effectBaseY;
    public float liftOffHeight;
    public float IncludedAngle;
    public float OffsetAngle;

    public void BeginEffect()
    {
        // The sector centre comes from `LevelManager`, based on the caster, `targetGo` and
        // `TargetType`.
        this.TarTransform = MonoSingleton<LevelManager>.instance.SkillGetTransform(this.CurrentAi, targetGo, this.TargetType);
        if (this.TargetType != 0)
        {
            AI[] enemyAI = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(this.CurrentAi.GetRootGameObject().tag, false);
            foreach (AI targetAI in enemyAI)
            {
                if (targetAI != null)
                {
                    GameObject go = targetAI.GetRootGameObject();
                    if (targetAI != null && targetAI.status != null && targetAI.status.hp > 0)
                    {
                        // In the multi-target branch, enemies already petrified or locked are
                        // skipped; the single-target branch does not check these flags.
                        if (targetAI.isLandification || targetAI.isLock)
                            continue;

                        if (Tools.InSectorArea(liftRange, IncludedAngle, OffsetAngle, this.CurrentAi.GetRootGameObject(), targetAI.GetRootGameObject(), TarTransform.position, (MultiTargetType)this.TargetType) && MonoSingleton<LevelManager>.instance.FixedAI(targetAI, 1, targetGo))
                        {
                            ApplyTarget(targetAI);
                        }
                    }
                }
            }
        }
        else
        {
            // `TargetType` 0 only considers the preset `TargetAI`.
            if (MonoSingleton<LevelManager>.instance.FixedAI(TargetAI, 1, targetGo))
                ApplyTarget(TargetAI);
        }
    }

    private void ApplyTarget(AI targetAI)
    {
        if (targetAI != null && targetAI.IsDead() == false)
        {
			// 在抵抗技能队列中，那么不能让其浮空
			if(!MonoSingleton<LevelManager>.instance.IsResistAction(targetAI,ActionBuffType.LiftOff))
				return;
			
			// 免疫浮空buff类型不被此类buff影响
			if(targetAI.HasImmunityBuffType(ImmunityBuffType.IsLiftOff))
				return;
			
			// 无敌状态下不被此类buff影响
			if(targetAI.IsInvincible)
				return;

            // 不可被封印的AI不被此类buff影响
            if(targetAI.NoBuffForever)
                return;

            GameObject go = null;
            if (effectPrefab != null)
            {
                // The effect spawns half a unit above the target's root. Without a prefab an empty
                // object still carries the lift logic.
                go = Instantiate(effectPrefab, targetAI.GetRootGameObject().transform.position + new Vector3(0f, 0.5f, 0f), targetAI.GetRootGameObject().transform.localRotation) as GameObject;
            }
            else
            {
                go = new GameObject();
            }
            go.name = "LiftOffEffect";
            EffectLiftOff b = go.AddComponent<EffectLiftOff>();
            b.fromAI = CurrentAi;
            b.targetAI = targetAI;
            b.liftOffHeight = liftOffHeight;
        }
    }
}

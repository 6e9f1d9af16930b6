/*
 * Grants a protective buff by spawning an `EffectDefense` object per affected AI. `BeginEffect`
 * picks a reference transform: the caster when `TargetType` is 1, otherwise `targetGo` or the
 * caster's current target. It then applies the buff to the caster alone, or to every living
 * same-side unit inside the sector around that transform. `ApplyToTarget` builds the effect object
 * and hands it the duration, type and wait time from this component.
 */
using UnityEngine;
/// <summary>
/// 保护脚本 
/// time 保护时间 
/// </summary>
public class Ns_Defense : MonoBehaviour
{
    public bool StartController = false;
    public AI CurrentAI;
    /// <summary>
    /// 防御类型
    /// </summary>
    public int DefenseType;
    public bool ControllerTarget = true;
    //监测时间
    public float Temps;
    /// <summary>
    /// 保护持续时间 如果为0 则一直到死亡为止
    /// </summary>
    public float DefenseTime;
    /// <summary>
    /// 夹角
    /// </summary>
    public float IncludedAngle;
    /// <summary>
    /// 角度偏移
    /// </summary>
    public float OffsetAngle;
    public AI[] TargetAIs;
    public int AIsNumber;
    public Transform TargetTransform;
    public int TargetType;
    /// <summary>
    /// 保护的范围
    /// </summary>
    public float DefenseRange;
    /// <summary>
    /// 保护的指示符
    /// </summary>
    public GameObject DefenseEffect;
    public EffectBaseY effectBaseY;
    public GameObject[] gos;
    /// <summary>
    /// 保护效果出现的时间
    /// </summary>
    public float EffectWaitTime;
    public GameObject targetGo;
    public float buffTime;
    public bool IsOnlyToSelf;
    public void BeginEffect()
    {
        // Resets the counter and timer each cast, so repeated casts start from zero.
        AIsNumber = 0;
        this.Temps = 0f;
        if (TargetType == 1)
        {
            TargetTransform = this.CurrentAI.GetRootGameObject().transform;
        }
        else
        {
            // When neither `targetGo` nor the caster's target exists, nothing is applied at all.
            if (targetGo == null)
            {
                if (this.CurrentAI._targetObject == null)
                {
                    return;
                }
                TargetTransform = this.CurrentAI._targetObject.transform;
            }
            else
            {
                TargetTransform = targetGo.transform;
            }

        }
        // The candidate list is the caster's own side: players for a caster whose tag contains
        // "Player", monsters otherwise.
        if (CurrentAI.GetRootGameObject().tag.Contains("Player"))
        {
            gos = MonoSingleton<LevelManager>.instance.Players;
        }
        else
        {
            gos = MonoSingleton<LevelManager>.instance.Monsters;
        }

        // `IsOnlyToSelf` overrides `TargetType` and the area check; only the caster can receive
        // the buff.
        if (IsOnlyToSelf)
        {
            if (MonoSingleton<LevelManager>.instance.FixedAI(this.CurrentAI, 1, targetGo))
                ApplyToTarget(CurrentAI);
            return;
        }

        if (this.TargetType != 0)
        {
            for (int i = 0; i < gos.Length; i++)
            {
                // Each living ally counts only if it is inside the sector around `TargetTransform`
                // and `FixedAI` accepts it.
                if (gos[i] != null && gos[i].GetComponentInChildren<AI>() != null)
                {
                    AI targetAI = gos[i].GetComponentInChildren<AI>();
                    if (targetAI != null && targetAI.status != null && targetAI.status.hp > 0)
                    {
                        if (Tools.InSectorArea(this.DefenseRange, this.IncludedAngle, this.OffsetAngle, this.CurrentAI.GetRootGameObject(), gos[i], this.TargetTransform.position, (MultiTargetType)this.TargetType) && MonoSingleton<LevelManager>.instance.FixedAI(targetAI, 1, this.targetGo))
                        {
                            ApplyToTarget(targetAI);
                        }

                    }
                }
            }
        }
        else
        {
            // A `TargetType` of 0 means a single-target cast on the caster itself.
            if(MonoSingleton<LevelManager>.instance.FixedAI( this.CurrentAI,1,this.targetGo))
                ApplyToTarget(this.CurrentAI);
        }
    }

    private void ApplyToTarget(AI targetAI)
    {
        // Dead AIs, AIs without status, and AIs marked `NoBuffForever` get no effect object.
        if (targetAI != null && targetAI.status != null && targetAI.status.hp > 0)
        {
			// 不可被封印的AI不被此类buff影响
            if(targetAI.NoBuffForever)
                return;

            GameObject go = null;
            if (DefenseEffect != null)
            {
                // The effect spawns half a unit above the target's root. Without a prefab an empty
                // object still carries the `EffectDefense` logic.
                go = Instantiate(DefenseEffect, targetAI.GetRootGameObject().transform.position + new Vector3(0f, 0.5f, 0f), targetAI.GetRootGameObject().transform.localRotation) as GameObject;
            }
            else
            {
                go = new GameObject();
            }
            // The name includes the caster's csn value, so effects from different casters can be
            // told apart.
            go.name = "DefenseEffect" + this.CurrentAI.csn.ToString();
            EffectDefense e = go.AddComponent<EffectDefense>();
            e.needTime = DefenseTime;
            e.effectBaseY = effectBaseY;
            e.DefenseType = DefenseType;
            e.EffectWaitTime = EffectWaitTime;
            e.targetAI = targetAI;
            e.fromAI = CurrentAI;
        }
    }
}

/*
 * Casts "death's turn" on the caster itself. It spawns an effect object carrying an
 * `Injury2HpController`, configured with the duration, HP percentage, range and target type from
 * this component.
 */
using UnityEngine;

/// <summary>
/// 死亡之弯
/// </summary>
public class Ns_Injury2Hp : MonoBehaviour {

    public AI CurrentAi;
    /// <summary>
    /// 生命值占最大生命质量的百分比
    /// </summary>
    public float Injury2HpPercentage;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float Times;
    public float SkillRange;
    public GameObject SkillEffect;
    public EffectBaseY effectBaseY;
    public TargetType target;

    public void BeginEffect()
    {
        ApplyToTarget(CurrentAi);
    }

    private void ApplyToTarget(AI targetAI)
    {
        GameObject go = null;

        if (SkillEffect != null)
        {
            // The effect is parented to the target's root but placed half a unit above the caster.
            // Since `BeginEffect` passes `CurrentAi`, both are the same object.
            go = Instantiate(SkillEffect) as GameObject;
            go.transform.parent = targetAI.GetRootGameObject().transform;
            go.transform.position = CurrentAi.GetRootGameObject().transform.position + new Vector3(0f, 0.5f, 0f);
            go.transform.localScale = Vector3.one;
        }
        else
        {
            go = new GameObject();
        }
        Injury2HpController e = go.AddComponent<Injury2HpController>();
        e.needTime = Times;
        e.effectBaseY = effectBaseY;
        e.targetAI = targetAI;
        e.Injury2HpPercentage = Injury2HpPercentage;
        e.SkillRange = SkillRange;
        e.targetType = target;
    }
}

/*
 * Petrifies one target or every living enemy inside a sector. `BeginEffect` finds the candidates,
 * and `ApplyToTarget` filters out those that resist, are immune, are casting an awakening, or
 * cannot be buffed. Each remaining target gets an `EffectLandification` object with the hold time,
 * death-effect name, replacement material and the target's current attack target.
 */
using UnityEngine;

/// <summary>
/// 石化
/// </summary>
public class Ns_Landification : MonoBehaviour {

    public AI CurrentAi;
    public AI TargetAI;
    /// <summary>
    /// 停顿的时间
    /// </summary>
    public float HoldOnTime;
    public int TargetType;
    /// <summary>
    /// 停顿的效果
    /// </summary>
    public GameObject LandificationEffect;
    public EffectBaseY LandificationEffectBaseY;
    public string LandificationDieEffectName;
    public GameObject targetGo;
    public float multiTargetRange;
    public Material ChangeMaterial;
    GameObject[] gos;
    public float IncludedAngle;
    public float OffsetAngle;
    public Transform TarTransform;
    void Start()
    {
    }
    public void BeginEffect()
    {
        // `TarTransform` is the centre of the sector test below.
        TarTransform = MonoSingleton<LevelManager>.instance.SkillGetTransform(this.CurrentAi, targetGo, this.TargetType);

        AI[] enemyAI = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(this.CurrentAi.GetRootGameObject().tag, false);
        if (this.TargetType != 0)
        {
            for (int i = 0; i < enemyAI.Length; i++)
            {
                AI targetAI = enemyAI[i];
                if (targetAI != null && targetAI.IsDead() == false)
                {
                    if (Tools.InSectorArea(multiTargetRange, IncludedAngle, OffsetAngle, this.CurrentAi.GetRootGameObject(), targetAI.GetRootGameObject(), TarTransform.position, (MultiTargetType)this.TargetType) && MonoSingleton<LevelManager>.instance.FixedAI(targetAI, 1, targetGo))
                        ApplyToTarget(targetAI);
                }
            }
        }
        else
        {
            // `TargetType` 0 applies to the preset `TargetAI` only, still subject to `FixedAI`.
            if (MonoSingleton<LevelManager>.instance.FixedAI(TargetAI, 1, targetGo))
                ApplyToTarget(TargetAI);
        }
    }


    private void ApplyToTarget(AI targetAI)
    {
        if (targetAI != null && targetAI.status != null && targetAI.status.hp > 0)
        {
			// 在抵抗技能队列中，那么不能让其石化
			if(!MonoSingleton<LevelManager>.instance.IsResistAction(targetAI,ActionBuffType.Landification))
				return;

			// 免疫石化buff类型不被此类buff影响
			if(targetAI.HasImmunityBuffType(ImmunityBuffType.IsLandification))
				return;

            //如果为正在释放觉醒技能的AI则不能被列入被控对象
            if (MonoSingleton<LevelManager>.instance.IsAwakingAI == targetAI && MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
                return;

            // 不可被封印的AI不被此类buff影响
            if (targetAI.NoBuffForever)
                return;

            GameObject go = null;
            // Remembers what the target was attacking, so the effect receives it as
            // `TargetObject`.
            if (targetAI._targetObject != null)
            {
                go = targetAI._targetObject;
            }
            GameObject gob = null;
            //创建停顿效果
            if (LandificationEffect != null)
            {
                gob = Instantiate(LandificationEffect, targetAI.transform.position, targetAI.transform.rotation) as GameObject;
            }
            else
            {
                gob = new GameObject();
            }
            // Position and rotation are set again so that the empty object made without a prefab
            // also sits on the target.
            gob.transform.position = targetAI.transform.position;
            gob.transform.rotation = targetAI.transform.rotation;
			// 链接技能-石化时间 = 石化时间 - 红字控制时间
			float holdTime = this.HoldOnTime - targetAI.data.redControllTime;
            EffectLandification e = gob.AddComponent<EffectLandification>();
            e.targetAI = targetAI;
            e.needTime = holdTime;
            e.effectBaseY = LandificationEffectBaseY;
            // Marks this petrification as removable by purify effects.
            e.IsCanBePurify = true;
            e.LandificationDieEffectName = LandificationDieEffectName;
            e.TargetObject = go;
            e.ChangeMaterial = ChangeMaterial;

        }
    }
}

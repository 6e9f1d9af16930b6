/*
 * Casts a buff or debuff from gainBuffDataGroup on targets. StartFunction gets a center from the
 * level manager, collects the caster's enemies or allies depending on toEnemy, and filters them by
 * sector area and FixedAI. ApplyToTarget spawns a GameObject for each accepted target and adds an
 * EffectGainBuff to it, which carries the stat change and its timing. Nothing happens without
 * CurrentAI.
 */
using UnityEngine;
using System;
public class Ns_GainBuff : MonoBehaviour
{
	public GainBuffDataGroup gainBuffDataGroup;
	public float Range;
	public MultiTargetType   TargetType;
	public AI CurrentAI;    
	public AI TargetAI;   
    public GameObject targetGo;
    public float IncludedAngle;
    public float OffsetAngle;
    private UnityEngine.Transform   TargetTransform;  
	private GameObject[] gos;
    //这是技能的驱动函数，可以在这个函数中根据技能的范围来找到多个目标
    public void StartFunction()
    {
        TargetTransform = LevelManager.instance.SkillGetTransform(CurrentAI, targetGo, (int)TargetType);

        if (CurrentAI != null)
        {
            if (gainBuffDataGroup.toEnemy)
            {
                //给敌方增加负面buff
                gos = LevelManager.instance.GetEnemyObjectsByTag(CurrentAI.GetRootGameObject().tag, false);
            }
            else
            {
                //给自己阵营增加buff
                gos = LevelManager.instance.GetEnemyObjectsByTag(CurrentAI.GetRootGameObject().tag,true);
            }
        }
        else
        {
            return;
        }
        if (TargetType != MultiTargetType.None)
        {
            for (int index = 0; index < gos.Length; index++)
            {
                AI targetAI = gos[index].GetComponentInChildren<AI>();
				// A candidate needs an AI with status, hp above 0, a position inside the sector
				// given by Range, IncludedAngle and OffsetAngle around the center, and a pass from
				// FixedAI.
				if (targetAI != null && targetAI.status != null && TargetTransform != null && targetAI.status.hp > 0 && 
				    Tools.InSectorArea(Range,IncludedAngle,OffsetAngle,CurrentAI.GetRootGameObject(), gos[index], TargetTransform.position,TargetType) &&
                    LevelManager.instance.FixedAI(targetAI, 1, targetGo))
                {
                    ApplyToTarget(targetAI);
                }
            }
        }
        else
        {
            // With TargetType None, a buff goes to the caster and a debuff to TargetAI, each still
            // checked by FixedAI.
            if (!gainBuffDataGroup.toEnemy)
            {
                if (LevelManager.instance.FixedAI(CurrentAI, 1, targetGo))
                {
                    ApplyToTarget(CurrentAI);
                }
            }
            else
            {
                if (LevelManager.instance.FixedAI(TargetAI, 1, targetGo))
                {
                    ApplyToTarget(TargetAI);
                }
            }
        }
    }

    //受影响的函数，在这个函数中处理真实的逻辑！当目标是一个技能时，说明这个技能有专门的类似buffmanager的脚本去处理
    protected void ApplyToTarget(AI targetAI)
    {
        // This check also guards the single-target path, where TargetAI may be null.
        if (targetAI != null && targetAI.status != null && targetAI.status.hp > 0)
        {
            if(!LevelManager.instance.IsResistAction(targetAI, (ActionBuffType)((int)System.Enum.Parse(typeof(ActionBuffType), gainBuffDataGroup.gainBuffType.ToString()))))
            {
                // If the target resists, a value below 1 is dropped and a value of 1 or
                // more still applies.
                if (gainBuffDataGroup.value < 1)
                {
                    return;
                }
            }
            // Targets flagged NoBuffForever get nothing, not even the visual.
            if (targetAI.NoBuffForever) { return; }
            GameObject ss = null;
            // Without an effect prefab, an empty GameObject still hosts the component.
            if (gainBuffDataGroup.effect != null)
            {
                // Spawned 0.5 above the target's root, using the root's local rotation.
                ss = Instantiate(gainBuffDataGroup.effect, targetAI.GetRootGameObject().transform.position + new Vector3(0, 0.5f, 0), targetAI.GetRootGameObject().transform.localRotation) as GameObject;
            }
            else
            {
                ss = new GameObject();
            }

            // The name carries the caster's csn.
            ss.name = "EffectGainBuff" + CurrentAI.csn;
            GainBuffDataGroup targetGroup = gainBuffDataGroup;
            if (!DataSingleton<PropertyMgr>.instance.IsGainByGround(gainBuffDataGroup))
            {
                // A copy for this target is shortened, so later targets and casts keep the skill's
                // time.
                targetGroup = (GainBuffDataGroup)gainBuffDataGroup.Clone();
                // Both durations shrink by the target's redControllTime: time 5 and effectTime 6
                // with 1.5 give 3.5 and 4.5. Ground gains skip this and share one group across all
                // targets.
                targetGroup.time -= targetAI.data.redControllTime;
                targetGroup.effectTime -= targetAI.data.redControllTime;
            }
            // AddComponent runs Awake at once but Start only later, so the fields set next are in
            // place when Start reads them.
            EffectGainBuff ssEff = ss.AddComponent<EffectGainBuff>();
            ssEff.gainBuffDataGroup = targetGroup;  // 把buffManager传递给目标，让目标来使用它
            ssEff.targetAI = targetAI;
            ssEff.fromAI = CurrentAI;
        }
    }
}

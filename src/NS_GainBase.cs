/*
 * Base class for area buffs and debuffs. StartFunction picks a center transform, then chooses
 * Players or Monsters as candidates from the caster's tag and the size of GainAndDebuffsValue.
 * Each living candidate within GDRange of the center is passed to the subclass's ApplyToTarget.
 * With TargetType None it applies to the caster or to targetGo instead. CurrentAI must be set
 * before the call.
 */
using UnityEngine;
public abstract class Ns_GainBase : MonoBehaviour
{
    public float GDRange;
    public float Temps;
    public Transform   TargetTransform;
    public MultiTargetType   TargetType;
    public AI[] TargetAIs;
    public AI CurrentAI;
    public float GainAndDebuffsValue;
    public float GainAndDebuffsTime;
    public int GainAndDebuffsType;        // 增减属性类型
    GameObject[] gos;
    public bool ControllerGainAndDebuffs = true;
    public bool ControllerTarget = true;
    public bool IsTargetChange = true;
    public GameObject targetGo;
    public GameObject Effect;
	public EffectBaseY effectBaseY;
	[HideInInspector]
	public int ChestDropType = 0;
	public void StartFunction(bool IsZero)
	{
		Temps = 0;
        if(TargetType == MultiTargetType.Player)
        {
			TargetTransform = CurrentAI.GetRootGameObject().transform;
        }
		else if(TargetType == MultiTargetType.Target)
		{
			// If neither targetGo nor the caster's _targetObject is set, TargetTransform keeps its
			// earlier value, and a null center skips all candidates.
			if(targetGo == null)
			{
				if (CurrentAI != null && CurrentAI._targetObject)
				{
					TargetTransform = CurrentAI._targetObject.transform;
				}
			}
			else
			{
                TargetTransform = targetGo.transform;
            }
        }
        float i = 0;
        // Threshold for treating the value as a gain: above 0 when IsZero is set, above 1
        // otherwise.
        if (IsZero)
        {
            i = 0;
        }
        else
        {
            i = 1;
        }

        //释放玩家增益技能
        if (CurrentAI.GetRootGameObject().tag.Contains("Player"))
        {
            if (GainAndDebuffsValue > i)
            {
                if (IsTargetChange)
                {
                    gos = LevelManager.instance.Players;
                }
                else
                {
                    gos = LevelManager.instance.Monsters;
                }
            }
            else
            {
                if (IsTargetChange)
                {
                    gos = LevelManager.instance.Monsters;
                }
                else
                {
                    gos = LevelManager.instance.Players;
                }
            }
        }
        else
        {
            // Other casters pick Monsters for gains and Players otherwise.
            if (GainAndDebuffsValue > i)
            {
                gos = LevelManager.instance.Monsters;
            }
            else
            {
                gos = LevelManager.instance.Players;
            }
        }
		// ChestDropType 1 overrides the choice with Players.
		if (ChestDropType == 1) {
			gos = LevelManager.instance.Players;
		}
        if (TargetType != MultiTargetType.None)
        {
            for (int index = 0; index < gos.Length; index++)
            {
                AI targetAI = gos[index].GetComponentInChildren<AI>();
                // Distance is measured to the candidate's root object, not to its child AI.
                if (targetAI != null && targetAI.status != null && TargetTransform != null && targetAI.status.hp > 0 && Vector3.Distance(TargetTransform.position, gos[index].transform.position) <= GDRange)
                {
                    ApplyToTarget(targetAI);
                }
            }
        }
        else
        {
            // This branch uses a fixed threshold of 1, whatever IsZero is.
            if (GainAndDebuffsValue > 1)
            {
                ApplyToTarget(CurrentAI);
            }
            else
            {
                if (targetGo)
                {
                    ApplyToTarget(targetGo.GetComponentInChildren<AI>());
                }
            }
        }
    }

    protected abstract void ApplyToTarget(AI targetAI);  // 子类实现对每个目标的具体操作
}

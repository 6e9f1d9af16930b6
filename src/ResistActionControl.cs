/*
 * Grants resistance to the action debuffs listed in ActionBuffs. BeginEffect picks the recipients,
 * and ApplyToTarget attaches an EffectResistAction lasting Times seconds. A nonzero TargetType
 * covers every living AI inside the sector around TarTransform that passes FixedAI. TargetType 0
 * covers only CurrentAi.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResistActionControl : MonoBehaviour 
{
    public AI CurrentAi;
    public float Times;
    public GameObject FirstEffect;
    public float SkillRange;
    public EffectBaseY effectBaseY;
    public List<ActionBuffType> ActionBuffs;
    public Transform TarTransform;
    public GameObject targetGo;
    public int TargetType = 0; //0为默认，1自身，2指定

    public float IncludedAngle;   //如果是扇形要有一个偏移角度，如果是范围扩散也选择这个
    public float OffsetAngle;
    // Use this for initialization
    void Start () 
    {
        
    }
    public void BeginEffect()
    {
        TarTransform = LevelManager.instance.SkillGetTransform(CurrentAi, targetGo, TargetType);

        AI[] fixAIs = LevelManager.instance.GetEnemyAIsByTag(CurrentAi.GetRootGameObject().tag, true);

        if (TargetType != 0)
        {
            for (int i = 0; i < fixAIs.Length; i++)
            {
                AI targetAI = fixAIs[i];
                // Dead AIs are skipped through IsDead rather than through an hp check.
                if (targetAI != null && !targetAI.IsDead() &&
                    Tools.InSectorArea(SkillRange, IncludedAngle, OffsetAngle, CurrentAi.GetRootGameObject(), targetAI.GetRootGameObject(), TarTransform.position, (MultiTargetType)TargetType) &&
                    LevelManager.instance.FixedAI(targetAI, 1, targetGo))
                {
                    ApplyToTarget(targetAI);
                }
            }
        }
        else
        {
            if (LevelManager.instance.FixedAI(CurrentAi, 1, targetGo))
            {
                ApplyToTarget(CurrentAi);
            }
        }

    }

    /// <summary>
    /// No hp, immunity or NoBuffForever gate runs here. The visual is spawned 0.5 above the
    /// caster's root, not the target's, whichever AI receives the effect.
    /// </summary>
    private void ApplyToTarget(AI targetAI)
    {
        GameObject effect = null;
        
        if (FirstEffect != null)
        {
            effect = Instantiate(FirstEffect, CurrentAi.GetRootGameObject().transform.position + new Vector3(0, 0.5f, 0), CurrentAi.GetRootGameObject().transform.localRotation) as GameObject;
			effect.transform.localScale = Vector3.one;
        }
        else
        {
            effect = new GameObject();
        }
        
       
		EffectResistAction affectResist = effect.AddComponent<EffectResistAction>();
        affectResist.needTime = Times;
        affectResist.effectBaseY = effectBaseY;
        affectResist.targetAI = targetAI;
        // Every recipient's component gets a reference to the same ActionBuffs list, not a copy.
        affectResist.ActionBuffs = ActionBuffs;
    }
    // Update is called once per frame
    void Update()
    {
    }
}

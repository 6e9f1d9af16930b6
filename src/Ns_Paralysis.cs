/*
 * Applies paralysis from a caster. BeginEffect picks the targets, and ApplyToTarget gates each one
 * and attaches an EffectParalysis component that carries the actual duration. With a nonzero
 * TargetType, every living candidate for the caster's tag that lies in the sector around
 * TargetTransform and passes FixedAI is affected. With TargetType 0, only TargetAI is.
 */
using UnityEngine;

public class Ns_Paralysis : MonoBehaviour {

    public bool IsControllerTarget;
    public bool ControllerTarget = true;  //选择实际目标
    public AI CurrentAI;
    public AI TargetAI;

    public float IncludedAngle;   //如果是扇形要有一个偏移角度，如果是范围扩散也选择这个
    public float OffsetAngle;

    public GameObject targetGo;

    public Transform TargetTransform;
    AI[] ParalysisAIs;
    public int ParalysisNumber;  //麻痹对象的数量
    public float ParalysisRange;  //麻痹距离
    public float ParalysisTime;  //麻痹时间
    public AI ControllerParalysisAI;
    public float ContinusTime; //持续时间
    public float EffectWaitTime;//特效延迟释放
    public GameObject EffectGo;
    public EffectBaseY effectBaseY;
    public int TargetType = 0; //0为默认，1自身，2自身增幅,3指定，4指定增幅
    public float buffTime;
    // Use this for initialization
    void Start () 
    {
        
    }

    public void BeginEffect()
    {
        // TargetTransform.position is the center that InSectorArea measures from in the area
        // branch, and it is resolved before the caster check below.
        TargetTransform = LevelManager.instance.SkillGetTransform(CurrentAI, targetGo, TargetType);

        GameObject[] fixAIs = null;
        if (CurrentAI)
        {
            // Without a caster, nothing is applied. Ns_Shield passes true as the second argument
            // of this same lookup, while this call passes false.
            fixAIs = LevelManager.instance.GetEnemyObjectsByTag(CurrentAI.GetRootGameObject().tag, false);
        }
        else
        {
            return;
        }

        // When TargetType is nonzero but the lookup returned null, control falls through to the
        // single-target branch and TargetAI is used instead.
        if (TargetType != 0 && fixAIs != null)
        {
            for (int i = 0; i < fixAIs.Length; i++)
            {
                if (fixAIs[i] != null)
                {
                    AI targetAI = fixAIs[i].GetComponentInChildren<AI>();
                    // The conditions short-circuit from left to right, so FixedAI is consulted
                    // only for living candidates that are already inside the sector.
                    if (targetAI != null && targetAI.status.hp > 0 &&
                        Tools.InSectorArea(ParalysisRange, IncludedAngle, OffsetAngle, CurrentAI.GetRootGameObject(), fixAIs[i], TargetTransform.position, (MultiTargetType)TargetType) &&
                        LevelManager.instance.FixedAI(targetAI, 1, targetGo))
                    {
                        ApplyToTarget(targetAI);
                    }
                }
            }
        }
        else
        {
            if (LevelManager.instance.FixedAI(TargetAI, 1, targetGo))
            {
                ApplyToTarget(TargetAI);
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Each gate returns without any effect. The target goes on only when IsResistAction returns
    /// true, when it has neither NoBuffForever nor paralysis immunity, when it is not the awakening
    /// AI during the awake effect, and when it is not invincible.
    /// </summary>
    private void ApplyToTarget(AI targetAI)
    {
        if (targetAI != null && targetAI.status.hp > 0)
        {
            //减益命中免疫  add by 14-08-11
            if (!(LevelManager.instance.IsResistAction(targetAI, ActionBuffType.Paralysis)))
                return;

            
            if (targetAI.NoBuffForever)
				return;
			
			
			if (targetAI.HasImmunityBuffType(ImmunityBuffType.IsParalysis))
	            return;
			
			 //觉醒时当前人物无敌
            if (LevelManager.instance.IsAwakingAI == targetAI &&
                LevelManager.instance.IsPlayAwakeEffect())
            {
                return;
            }
            if (targetAI.IsInvincible)
            {
                return;
            }

            GameObject effect = null;
            if (EffectGo != null)
            {
                effect = Instantiate(EffectGo, targetAI.GetRootGameObject().transform.position + new Vector3(0, 0.5f, 0), targetAI.GetRootGameObject().transform.localRotation) as GameObject;
               
            }
            else
            {
                effect = new GameObject();
            }

            // These two lines move the effect to the root's world position and rotation, so the
            // 0.5 upward offset and the local rotation given to Instantiate do not remain.
            effect.transform.position = targetAI.GetRootGameObject().transform.position;
            effect.transform.rotation = targetAI.GetRootGameObject().transform.rotation;
            effect.name = "ParalysisEffect" + CurrentAI.csn;

            // Each target's reduction is applied to local copies, so the fields keep their set
            // values. For example, 3s with 0.5s of reduction per target gives 2.5s for every target.
            float paralysisTime = ParalysisTime - targetAI.data.redControllTime;
            // The effect delay is reduced in the same way, so a 1s wait with 0.5s of reduction
            // gives 0.5s.
            float effectWaitTime = EffectWaitTime - targetAI.data.redControllTime;
            // From here on, EffectParalysis on the spawned object carries the paralysis, and this
            // component keeps no reference to it.
            EffectParalysis affectController = effect.AddComponent<EffectParalysis>();
            affectController.needTime = paralysisTime;
            affectController.fromAI = CurrentAI.GetComponentInChildren<AI>();
            affectController.targetAI = targetAI;
            affectController.EffectWaitTime = effectWaitTime;
            affectController.effectBaseY = effectBaseY; 
        }
    }
}

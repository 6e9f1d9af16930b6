/*
 * Applies silence from CurrrentAI. BeginEffect selects the targets, and ApplyToTarget gates each
 * one and attaches an EffectSilence. A nonzero TargetType silences every living AI inside the
 * sector around TarTransform that passes FixedAI. TargetType 0 silences only TargetAI.
 */
using UnityEngine;

public class Ns_Silence : MonoBehaviour
{
    public float SilenceTime;
    public float SilenceRange;
    public AI CurrrentAI;
    public AI TargetAI;
    AI[] TargetAIs;

    public int TargetType = 0; //0为默认，1自身，2自身增幅,3指定，4指定增幅
    public GameObject SilenceEffect;
    public Transform TarTransform;  //方向制导中心点

    public float IncludedAngle;   //如果是扇形要有一个偏移角度，如果是范围扩散也选择这个
    public float OffsetAngle;

    public GameObject targetGo;
    public EffectBaseY effectBaseY;

    // Use this for initialization
    void Awake()
    {

    }

    public void BeginEffect()
    {
        if (CurrrentAI)
        {
            // TarTransform is the center used by the sector test. When CurrrentAI is unset,
            // neither TarTransform nor fixAIs is assigned.
            TarTransform = LevelManager.instance.SkillGetTransform(CurrrentAI, targetGo, TargetType);
        }

        AI[] fixAIs = null;
        if (CurrrentAI)
        {
            // This lookup returns AI components directly, so the loop needs no
            // GetComponentInChildren.
            fixAIs = LevelManager.instance.GetEnemyAIsByTag(CurrrentAI.GetRootGameObject().tag, false);
        }

        if (TargetType != 0)
        {
            for (int i = 0; i < fixAIs.Length; i++)
            {
                AI targetAI = fixAIs[i];
                // Because the conditions short-circuit, FixedAI is reached only for living
                // candidates that are already in the sector.
                if (targetAI != null && targetAI.status.hp > 0 &&
                    Tools.InSectorArea(SilenceRange, IncludedAngle, OffsetAngle, CurrrentAI.GetRootGameObject(), targetAI.GetRootGameObject(), TarTransform.position, (MultiTargetType)TargetType) &&
                    LevelManager.instance.FixedAI(targetAI, 1, targetGo))
                {
                    ApplyToTarget(targetAI);
                }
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

    private void ApplyToTarget(AI targetAI)
    {
        // The gates run in this order: IsResistAction must return true, then the target must lack
        // silence immunity, invincibility and NoBuffForever.
        if (targetAI != null && targetAI.status.hp > 0)
        {
            //减益命中免疫  add by 14-08-11
            if (!(LevelManager.instance.IsResistAction(targetAI, ActionBuffType.Silence)))
                return;

            if (targetAI.HasImmunityBuffType(ImmunityBuffType.IsSilence))
                return;

            if (targetAI.IsInvincible)
            {
                return;
            }
			
            if (targetAI.NoBuffForever)
                return;


            GameObject effect = null;
            if (SilenceEffect != null)
            {
                // The visual is placed 0.5 above the target root with the root's local rotation,
                // and it is not moved afterwards.
                effect = Instantiate(SilenceEffect, targetAI.GetRootGameObject().transform.position + new Vector3(0, 0.5f, 0), targetAI.GetRootGameObject().transform.localRotation) as GameObject;

            }
            else
            {
                effect = new GameObject();
            }

            // Each target's control reduction applies only to its own silence time.
            float silenceTime = SilenceTime - targetAI.data.redControllTime;
            effect.name = "SilenceEffect" + CurrrentAI.csn;

            // For SilenceTime 3 and redControllTime 0.5, the component's needTime is 2.5.
            EffectSilence affectController = effect.AddComponent<EffectSilence>();
            affectController.targetAI = targetAI;
            affectController.fromAI = CurrrentAI;
            affectController.needTime = silenceTime;
            affectController.effectBaseY = effectBaseY;
        }
    }
}

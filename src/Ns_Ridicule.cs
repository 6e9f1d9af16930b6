/*
 * Applies a taunt from SelfAI. BeginEffect resolves a center point and the target set, and
 * ApplyToTarget gates each target and attaches an EffectRidicule that holds the taunt duration and
 * IsRidiculeMultiple. A nonzero TargetType taunts every living candidate inside the sector around
 * TargetTransform that passes FixedAI. TargetType 0 taunts only TargetAI.
 */
using UnityEngine;

public class Ns_Ridicule : MonoBehaviour {

    public bool IsRidicule;
    public bool SetAIs = true;
    public bool ControllerTarget = true;  //选择实际目标
    public AI SelfAI;
    public AI TargetAI;
    public AI[] rangeAI;  
    public int RidiculeNumber;  //嘲讽对象的数量
    public float RidiculeRange; //嘲讽距离
    public float RidiculeTime;  //嘲讽时间
    public float Temps;
    public Transform TargetTransform;
    public GameObject RidiculeEffect ;
    public EffectBaseY effectBaseY;

    public float IncludedAngle;   //如果是扇形要有一个偏移角度，如果是范围扩散也选择这个
    public float OffsetAngle;
    public GameObject targetGo; //自身0,施放者1,指定2,周围3
    public int TargetType = 0;
    public float IsRidiculeMultiple;

	public float buffTime;
	
	public void BeginEffect () 
    {
        Temps = 0;
        RidiculeNumber = 0;
        // TargetType 1 uses SelfAI's root as the center. Otherwise the center is targetGo, or
        // SelfAI's current _targetObject when targetGo is null. If neither exists, the method
        // returns before any target is touched, even when the single-target branch would have been
        // used.
        if (TargetType == 1)
        {
            TargetTransform = SelfAI.GetRootGameObject().transform;
        }
        else if (targetGo == null)
        {
            if (SelfAI != null && SelfAI._targetObject != null)
            {
                TargetTransform = SelfAI._targetObject.transform;
            }
            else
                return;
        }
        else
        {
            TargetTransform = targetGo.transform;
        }

        // ControllerTarget is cleared on every call that gets past the choice of center.
        ControllerTarget = false;

        GameObject[] fixAIs = LevelManager.instance.GetEnemyObjectsByTag(SelfAI.GetRootGameObject().tag, false);

        if(TargetType !=0)
        {
            for (int i = 0; i < fixAIs.Length; i++)
            {
                AI targetAI = fixAIs[i].GetComponentInChildren<AI>();
                // The sector test is given the target's root object, and FixedAI is reached only
                // for living targets that are already in the area.
                if (targetAI != null && targetAI.status.hp > 0 &&
                    Tools.InSectorArea(RidiculeRange, IncludedAngle, OffsetAngle, SelfAI.GetRootGameObject(), targetAI.GetRootGameObject(), TargetTransform.position, (MultiTargetType)TargetType) &&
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
            else
            {
                return;
            }
        } 
    }

    /// <summary>
    /// The gates run in this order: IsResistAction must return true, then the target must lack
    /// taunt immunity, NoBuffForever and invincibility. Any failure returns without an effect.
    /// </summary>
    private void ApplyToTarget(AI targetAI)
    {
        if (targetAI != null && targetAI.status.hp > 0)
        {
            //减益命中免疫  add by 14-08-11
            if (!(LevelManager.instance.IsResistAction(targetAI, ActionBuffType.Ridicule)))
                return;
			
	        if (targetAI.HasImmunityBuffType(ImmunityBuffType.IsRidicule))
	            return;
            
			
			
			
			if (targetAI.NoBuffForever)
				return;
			
            if (targetAI.IsInvincible)
            {
                return;
            }
            GameObject affect = null;
            if (RidiculeEffect != null)
            {
                // The effect object stays where Instantiate puts it, 0.5 above the target root
                // with the root's local rotation. Without a prefab, an empty object at the origin
                // is used instead.
                affect = Instantiate(RidiculeEffect, targetAI.GetRootGameObject().transform.position + new Vector3(0, 0.5f, 0), targetAI.GetRootGameObject().transform.localRotation) as GameObject;
            }
            else
            {
                affect = new GameObject();
            }

            // Each target's taunt is shortened by that target's own redControllTime.
            float ridiculeTime = RidiculeTime - targetAI.data.redControllTime;
            affect.name = "RidiculeEffect" + SelfAI.csn;

            // For example, RidiculeTime 4 and redControllTime 1 give that target a needTime of 3.
            EffectRidicule affectController = affect.AddComponent<EffectRidicule>();
            affectController.targetAI = targetAI;
            affectController.fromAI = SelfAI;
            affectController.needTime = ridiculeTime;
            affectController.effectBaseY = effectBaseY;
            affectController.IsRidiculeMultiple = IsRidiculeMultiple;
        }
    }
}

/*
 * Grants a shield described by isShieldData. BeginEffect chooses the recipients, and ApplyToTarget
 * attaches an EffectShield carrying the duration, the data and an extra block amount derived from
 * the caster's attributes. IsOnlyToSelf shields only CurrentAI. Otherwise, a nonzero TargetType
 * shields every eligible AI within Range of the skill's target point, and TargetType 0 shields the
 * living AI with the lowest hp.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Xml.Serialization;
using System.Security;
using System.Runtime.CompilerServices;

public class Ns_Shield:MonoBehaviour
{
    public IsShieldData isShieldData;
    public AI CurrentAI;
    public int TargetType = 0; //0为默认，1自身，2指定,3指定队友
    public GameObject targetGo;
    public float Range;
   
    public  void BeginEffect()
    {
		
        if(isShieldData.IsOnlyToSelf)
        {
            ApplyToTarget(CurrentAI);
        }
        else
        {
            Transform target = LevelManager.instance.SkillGetTransform(CurrentAI, targetGo, TargetType);

            // These candidates use true as the second argument, unlike the debuff scripts, and
            // only the area branch reads this array.
            GameObject[] fixAIs = LevelManager.instance.GetEnemyObjectsByTag(CurrentAI.GetRootGameObject().tag, true);

            if(TargetType != 0)
            {
                for (int i = 0; i < fixAIs.Length; i++ )
                {
                    if (fixAIs[i] != null)
                    {
                        AI targetAI = fixAIs[i].GetComponentInChildren<AI>();
                        // The distance test is centered on the transform returned by
                        // SkillGetTransform, and candidates marked NoInSearchArea are skipped
                        // before it.
                        if (targetAI != null && targetAI != null && !targetAI.NoInSearchArea && !targetAI.IsDead() && Tools.SKillTargetDistance(Range, target.position, fixAIs[i]) &&
                            LevelManager.instance.FixedAI(targetAI, 1, targetGo))
                        {
                            ApplyToTarget(targetAI);
                        }
                    }
                }
            }
            else
            {
                AI[] fixedAis = LevelManager.instance.GetEnemyAIsByTag(CurrentAI.GetRootGameObject().tag, true);
                
                // The strict comparison keeps the first of equal values, so hp values of 300, 120
                // and 120 pick the second entry. If no AI is alive, minAi stays null and the null
                // check in ApplyToTarget stops it.
                int minHp = int.MaxValue;
                AI minAi = null;
                for (int i = 0; i < fixedAis.Length;i++ )
                {
                    AI t = fixedAis[i];
                    if ( t != null && !t.IsDead() && t.status.hp <minHp)
                    {
                        minHp = t.status.hp;
                        minAi = t;
                    }
                }

                if(LevelManager.instance.FixedAI(minAi, 1, targetGo))
                {
                    ApplyToTarget(minAi);
                }
            }
        }
    }

    private void ApplyToTarget(AI targetAI)
    {
        if (targetAI != null && targetAI.status.hp > 0)
        {
            // NoBuffForever is the only gate here, and the shield's needTime is isShieldData.Time
            // with no redControllTime reduction.
            if (targetAI.NoBuffForever)
                return;
            
            GameObject affect = null;
            if (isShieldData.Effect != null)
            {
                affect = Instantiate(isShieldData.Effect, targetAI.GetRootGameObject().transform.position + new Vector3(0, 0.5f, 0), targetAI.GetRootGameObject().transform.localRotation) as GameObject;
            }
            else
            {
                affect = new GameObject();
            }
            affect.name = "ShieldEffect" + CurrentAI.csn;
            EffectShield affectController = affect.AddComponent<EffectShield>();
            affectController.targetAI = targetAI;
            affectController.fromAI = CurrentAI;
            affectController.effectBaseY = isShieldData.EffectBaseY;
            affectController.needTime = isShieldData.Time;
            affectController.isShieldData = isShieldData;
            affectController.attrValue = isShieldData.AttrValue;
            int addBlock = 0;
            float value = 0;

            // AttrValue is read as name|percent. With GetAttrValue returning 500 and a percent of
            // 0.2, extraBlock is 100, and the int cast truncates any fraction. Any other number of
            // parts leaves both extraBlock and realAttrValue at 0.
            string[] buffStrs = isShieldData.AttrValue.Split('|');
            if (buffStrs.Length == 2)
            {
                // float.Parse uses the invariant culture, so the number format must match it or the
                // parse throws.
                float percent = float.Parse(buffStrs[1], System.Globalization.CultureInfo.InvariantCulture);
                // The attribute is taken from the caster's data, not from the shielded target's.
                value = CurrentAI.data.GetAttrValue(buffStrs[0]);
                addBlock = (int)(value * percent);
            }
            affectController.extraBlock = addBlock;
            affectController.realAttrValue = value;
        }
    }
}

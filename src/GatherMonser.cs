/*
 * Starts the gather control on the caster's enemies in a sector, or on one chosen AI. BeginEffect
 * picks the reference transform and the candidates. ApplyTarget filters each candidate and creates
 * a "GatherMonster" object with a GatherAndMove component. That component does the actual pulling.
 */
using UnityEngine;

public class GatherMonser : MonoBehaviour
{
    public AI CurrentAi;                              //  当前ai
    public AI TargetAI;                               //  目标
    public float GatherMonsterTime;                   //  聚集时间
    AI[] TargetAIs;                                   //  Ai集合
    public MultiTargetType multiTargetType;           //  怪物类型
    public GameObject targetGo;                       //  目标Transform
    public float GatherMonserRadius;                  //  怪物有效半径
    public float GatherMonserSpeed;                   //  怪物聚集速度
    public Transform TarTransform;                    //  怪物类型的Transform
    public float GatherDistance;                      //  聚集距离
    public float IncludedAngle;                       //  影响角度
    public float OffsetAngle;                         //  角度偏移值

    public void BeginEffect()
    {
        // Player mode centres on targetGo if given, otherwise on the caster. Target mode prefers
        // targetGo, then the caster's _targetObject, then the caster. For any other type,
        // TarTransform keeps whatever value it already holds.
        if (multiTargetType == MultiTargetType.Player)
        {
            if (targetGo == null)
            {
                TarTransform = CurrentAi.GetRootGameObject().transform;
            }
            else
            {
                TarTransform = targetGo.transform;
            }
        }
        else if (multiTargetType == MultiTargetType.Target)
        {
            if (targetGo == null)
            {
                if (CurrentAi._targetObject != null)
                {
                    TarTransform = CurrentAi._targetObject.transform;
                }
                else
                {
                    TarTransform = CurrentAi.GetRootGameObject().transform;
                }
            }
            else
            {
                TarTransform = targetGo.transform;
            }
        }
        if (multiTargetType != MultiTargetType.None)
        {
            // A caster tagged "Player" gathers monsters. Any other tag gathers players.
            if (CurrentAi.GetRootGameObject().tag == "Player")
            {
                TargetAIs = LevelManager.instance.MonsterAIs;
            }
            else
            {
                TargetAIs = LevelManager.instance.PlayerAIs;
            }
            for (int i = 0; i < TargetAIs.Length; i++)
            {
                // The sector test uses GatherDistance. GatherMonserRadius is used later as the
                // pull point's distance from the caster.
                if (TargetAIs[i] != null && Tools.InSectorArea(GatherDistance, IncludedAngle, OffsetAngle, CurrentAi.GetRootGameObject(), TargetAIs[i].GetRootGameObject(), TarTransform.position, multiTargetType))
                {
                    if (LevelManager.instance.FixedAI(TargetAIs[i], 1, targetGo))
                    {
                        ApplyTarget(TargetAIs[i]);
                    }
                }
            }
        }
        else
        {
            // With multiTargetType None, only TargetAI is considered, still gated by FixedAI.
            if (LevelManager.instance.FixedAI(TargetAI, 1, targetGo))
            {
                ApplyTarget(TargetAI);
            }
        }
    }

    private void ApplyTarget(AI targetAI)
    {
        if (targetAI != null && !targetAI.IsDead())
        {
            // These checks run in a different order from the disarm checks, and there is no
            // invincibility check here. The resist check must return true to continue, then
            // NoBuffForever and gather immunity each stop the method.
            if (!LevelManager.instance.IsResistAction(targetAI, ActionBuffType.GatherMonser)) return;

            if (targetAI.NoBuffForever) return;

            if (targetAI.HasImmunityBuffType(ImmunityBuffType.IsGather))
            {
                return;
            }

            // The target's redControllTime shortens the gather for this target only.
            float gatherTime = GatherMonsterTime - targetAI.data.redControllTime;
            GameObject go = new GameObject("GatherMonster");
            go.AddComponent<GatherAndMove>();
            GatherAndMove gam = go.GetComponent<GatherAndMove>();
            // These fields are set after AddComponent has already run Awake, but before Start
            // runs. GatherAndMove reads targetAI and MasterAI only in Start.
            gam.GatherMonserRadius = GatherMonserRadius;
            gam.GatherMonserSpeed = GatherMonserSpeed;
            gam.GatherMonsterTime = gatherTime;
            gam.targetAI = targetAI;
            if (targetGo != null)
            {
                gam.TargetGo = targetGo;
            }
            gam.MasterAI = CurrentAi;
        }
    }
}

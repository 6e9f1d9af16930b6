/*
 * Applies fear to one target or to every living enemy in a sector. `BeginEffect` resolves the area
 * centre and the enemy list from `ControllerFearAI`. Each candidate passes through the
 * `ApplyToTarget` checks before an `EffectFear` object is attached with a random flee route and a
 * shortened duration.
 */
using UnityEngine;

public class Ns_Fear : MonoBehaviour {
    public bool ControllerPosition = true;
    public bool ControllerTarget = true;
    public bool IsControllerTarget;
    public AI TargetAnimationAI;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float ContinusTime;
    public float IncludedAngle;
    public float OffsetAngle;
    public AI ControllerFearAI;
    public AI TargetAI;
    AI[] FearAIs;
    public int[] FearPositionNos;
    FearPosition[] fearPositions = null;
    public int FearNumber = 0;
    public Transform TargetTransform;
    public int TargetType;
    /// <summary>
    /// 恐惧的范围
    /// </summary>
    public float FearRange;
    /// <summary>
    /// 恐惧时间
    /// </summary>
    public float FearTime;
    /// <summary>
    /// 恐惧特效
    /// </summary>
    public GameObject FearEffect;
    public EffectBaseY effectBaseY;
    public GameObject targetGo;
    GameObject Feargo;
    public float buffTime;
    void Start()
    {
    }
    public void BeginEffect()
    {
        // The area centre and enemy list are filled only when a controlling AI is set, so the
        // multi-target branch depends on `ControllerFearAI`.
        if(ControllerFearAI)
        {
            TargetTransform = MonoSingleton<LevelManager>.instance.SkillGetTransform(ControllerFearAI,targetGo, this.TargetType);
        }
        
        AI[] enemyAI = null;
        if (ControllerFearAI)
        {
            enemyAI = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(ControllerFearAI.GetRootGameObject().tag, false);
        }
        if (this.TargetType != 0)
        {

            // Enemies must be alive, inside the sector around `TargetTransform`, and accepted by
            // `FixedAI`.
            for(int i=0; i < enemyAI.Length; i++)
            {
                AI targetAI = enemyAI[i];
                if (targetAI != null && targetAI.status != null && targetAI.status.hp > 0)
                {
                    if (Tools.InSectorArea(FearRange, IncludedAngle, OffsetAngle, ControllerFearAI.GetRootGameObject(), targetAI.GetRootGameObject(), TargetTransform.position, (MultiTargetType)this.TargetType) && MonoSingleton<LevelManager>.instance.FixedAI(targetAI, 1, targetGo))
                    {
                        ApplyToTarget(targetAI);
                    }
                }
            }
        }

        else
        {
            // With `TargetType` 0 only the preset `TargetAI` is considered.
            if(MonoSingleton<LevelManager>.instance.FixedAI( TargetAI,1,targetGo))
               ApplyToTarget(TargetAI);
        }


    }
    private void ApplyToTarget(AI targetAI)
    {
        if (targetAI != null && targetAI.status != null && targetAI.status.hp > 0)
        {
			// 在抵抗技能队列中，那么不能让其恐惧
			if(!MonoSingleton<LevelManager>.instance.IsResistAction(targetAI,ActionBuffType.Fear))
				return;

			// 不可被封印的AI不被此类buff影响
            if(targetAI.NoBuffForever)
                return;

			// 免疫恐惧buff类型不被此类buff影响
			if(targetAI.HasImmunityBuffType(ImmunityBuffType.IsFear))
				return;

			// 无敌状态下不被此类buff影响
			if(targetAI.IsInvincible)
				return;

            GameObject go = null;
            if (FearEffect != null)
            {
                go = Instantiate(FearEffect, targetAI.GetRootGameObject().transform.position + new Vector3(0f, 0.5f, 0f), targetAI.GetRootGameObject().transform.localRotation) as GameObject;
            }
            else
            {
                go = new GameObject();
            }
            go.name = "FearEffect" + ControllerFearAI.csn.ToString();
			// 链接技能-恐惧持续时间 = 恐惧持续时间 - 红字控制时间
			float fearTime = this.FearTime - targetAI.data.redControllTime;
			// 恐惧的位置
            FearPosition fearPosition = new FearPosition();
            System.Random rd = new System.Random();
            // Picks one of four route variants (0–3). `FearPosition` turns it into three waypoints
            // around the target.
            fearPosition.SetPosition(rd.Next(0, 4), targetAI);
			
			
            EffectFear b = go.AddComponent<EffectFear>();
            b.effectBaseY = effectBaseY;
            b.targetAI = targetAI;
            b.fromAI = ControllerFearAI;
			b.targetPositions = new Vector3[3];
            b.targetPositions[0] = fearPosition.FirstPos;
            b.targetPositions[1] = fearPosition.SecondPos;
            b.targetPositions[2] = fearPosition.ThirdPos;
            b.needTime = fearTime;
        }
    }
}

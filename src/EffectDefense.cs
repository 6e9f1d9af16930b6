/*
 * Holds targetAI's DefenseType at the configured value every frame until needTime has passed since
 * beginTime; type 3 also sets IsInvincible. Both are reset afterward. Once the base end check
 * fires, Update clears them again each frame and destroys the object after EffectWaitTime seconds.
 */
using System.Collections;
using UnityEngine;
// 控制目标攻防特性
public class EffectDefense : EffectTargetBase {
    public int DefenseType;
    public float EffectWaitTime;
    private float TempTime;
	
    protected override void Start()
    {
        base.Start();
        StartCoroutine("OnEffect");		// 控制目标的属性改变
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
	}
	
	IEnumerator OnEffect()
	{
		// Writing the values each frame overrides any other change made to them during the effect.
		while(Time.time - beginTime < needTime)
		{
			UpdateEffect();	
			yield return null;
		}
		EndEffect();
	}
	
	void UpdateEffect()
    {
		if(targetAI != null)
        {
			targetAI.DefenseType = DefenseType;
            if(DefenseType == 3)
            {
                targetAI.IsInvincible = true;
            }
		}
	}
	
	protected override void EndEffect(){
		if(targetAI != null)
        {
			// DefenseType is reset to 0 whatever value was applied; invincibility is cleared only
			// for type 3.
			targetAI.DefenseType = 0 ;
            if(DefenseType == 3)
            {
                targetAI.IsInvincible = false;
            }
		}
	}

    private void Update()
    {
        if (IsNeedDestroy())
        {
            EndEffect();	// 结束剩余的操作
            if (EffectWaitTime == 0)
            {
                Destroy(this.gameObject);	         // 结束销毁自己
            }
            TempTime += Time.deltaTime;
			if(TempTime >= EffectWaitTime)
			{
                Destroy(this.gameObject);
            }
        }        
        SetEffectPosition();
    }
}

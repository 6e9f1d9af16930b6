/*
 * Deals periodic burn damage to targetAI on a coroutine while the effect exists. Start sets the
 * tick count to needTime / TimeInterval, at least one, and launches Burning_Ienum, which calls
 * BurnInjury once per tick. Once IsNeedDestroy is true, Update stops the coroutine, then removes
 * this component after EffectWaitTime. Meanwhile the effect stays placed on Ntgo. A "ChangeModel"
 * message retargets Ntgo when the AI it held is replaced.
 */
using UnityEngine;

//灼烧buff逻辑
public class BurningEffectController : EffectTargetBase
{
    public HitData hitData;
    public float BurningValue;
    public float SkillRange;
    public SkillDamageTypes damageTypes;
    public float TimeInterval;
    public float EffectWaitTime = 0.1f;
    public GameObject Ntgo;

    private int addBloodTime;//加血次数
    private int currenAddBloodTime;//当前加血次数
    private float TempTime;
    private bool burningValueSplit;

    void Awake()
    {
        Messenger<AI, AI>.AddListener("ChangeModel",ChangeTargetAI);    
    }

    protected override void EndEffect()
    {

    }
    /// <summary>
    /// Swaps Ntgo only when OldAI is the AI under it; a null Ntgo is left unchanged.
    /// </summary>
    void ChangeTargetAI(AI NewAI, AI OldAI)
    {
        if(Ntgo != null && Ntgo.GetComponentInChildren<AI>() != null)
        {
            if(OldAI == Ntgo.GetComponentInChildren<AI>())
            {
                Ntgo = NewAI.GetRootGameObject();
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeTargetAI);
    }

    protected override void Start()
    {
        base.Start();
        if (TimeInterval != 0)
        {
            // Example: needTime 3 and TimeInterval 0.5 give 6 ticks. Needtime 0.2 gives 0, which
            // the Max below raises to 1.
            addBloodTime = (int)(needTime / TimeInterval);
        }
        else
        {
            addBloodTime = 1;
        }

        addBloodTime = Mathf.Max(addBloodTime, 1);
        // StartCoroutine runs the body up to its first yield at once, so the first burn tick
        // happens inside this call.
        StartCoroutine("Burning_Ienum");
        IsCanBePurify = true;
        currenAddBloodTime = 0;
    }

    void Update(){
        if (IsNeedDestroy()){
            StopCoroutine("Burning_Ienum");
            TempTime += Time.deltaTime;
            if (TempTime >= EffectWaitTime){
                Destroy(this);
            }
        }
        SetNEffectPosition();
    }
	
    protected override bool IsNeedDestroy() {
        if (Vector3.Distance(transform.position, fromAI.GetRootGameObject().transform.position) > SkillRange * SkillRange){
            return true;
        }
        return base.IsNeedDestroy();
    }
	
 
	
	private System.Collections.IEnumerator Burning_Ienum(){
		while (currenAddBloodTime < addBloodTime){
			BurnInjury(targetAI);// 灼烧伤害处理
			currenAddBloodTime++;
			// The wait follows the damage, so ticks land at 0, TimeInterval, 2 × TimeInterval and
			// so on.
			yield return new WaitForSeconds(TimeInterval);
		}
	}
	
	private void BurnInjury(AI cuAI){
		if (cuAI == null){
			return;
		}
		if (cuAI.status.hp <= 0){
			return;
		}
        // During an awake effect no damage is dealt, but the caller still counts the tick.
        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
        {
            return;
        }

        // BurningValue is divided once, on the first tick, when hitNumber is greater than 1.
        if (hitData != null)
        {
            // Example: BurningValue 90 with hitNumber 3 becomes 30 per tick; the flag keeps later
            // ticks from dividing again.
            if (hitData.hitNumber > 1 && !burningValueSplit)
            {
                BurningValue = this.BurningValue / hitData.hitNumber;
                burningValueSplit = true;
            }
        }

        // Player-tagged targets use the colM2P colors and others the colP2M ones; a value
        // truncating to 0 shows no number.
        if(cuAI.GetRootGameObject().tag == "Player"){
			if ((int)this.BurningValue != 0){
			     cuAI.ShowReduceBlood(((int)this.BurningValue).ToString(), Color.white, Constant.colM2P_T, Constant.colM2P_B, 0.1f);
			}
		}else if ((int)this.BurningValue != 0){
			cuAI.ShowReduceBlood(((int)this.BurningValue).ToString(), Color.white, Constant.colP2M_T, Constant.colP2M_B, 0.1f);
		}
		
		// Without fromAI, the damage is applied with no source object.
		if (cuAI && fromAI)
		{
			cuAI.ReduceHP((int)this.BurningValue, fromAI.GetRootGameObject(), damageTypes);
		}else
		{
			cuAI.ReduceHP((int)this.BurningValue, null, damageTypes);
		}
		
		// Keeps hp within 0 to maxhp after the reduction.
		if (cuAI.status.hp < 0){
			cuAI.status.hp = 0;
		}
		if (cuAI.status.hp >= cuAI.status.maxhp){
			cuAI.status.hp = cuAI.status.maxhp;
		}
		
	}
	
	
	/// <summary>
	/// Height offset is the navAgent height × the animator's y scale: half for Center, full for
	/// Top, 0 otherwise. Example: 2 × 1.5 / 2 = 1.5. The scale copies data.scale when an AI is
	/// found, else Ntgo's own scale.
	/// </summary>
	private void SetNEffectPosition(){
		if (Ntgo != null){
			AI againAI = Ntgo.GetComponentInChildren<AI>();
			float yBase = 0f;
			if (againAI != null) {
				if (effectBaseY == EffectBaseY.Center){
					yBase = againAI._navAgent.height * againAI._aniCtrl.transform.localScale.y / 2;
				}
				if (effectBaseY == EffectBaseY.Top){
					yBase = againAI._navAgent.height * againAI._aniCtrl.transform.localScale.y;
				}
			}
			
			
			transform.position = Ntgo.transform.position + new Vector3(0, yBase, 0);
			if (againAI != null) {
				transform.localScale = new Vector3(againAI.data.scale, againAI.data.scale, againAI.data.scale);
			}else{
				transform.localScale = Ntgo.transform.localScale;
			}
			
		}
	}
	
	
}

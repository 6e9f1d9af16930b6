/*
 * Applies a heal or damage over time to targetAI in equal ticks. Start splits needTime into a tick
 * count, and a coroutine waits Interval seconds before each tick. Each tick adds or subtracts hp
 * and shows a floating number. Once the ticks run out, or the target dies, disappears or goes
 * inactive, Update stops the coroutine and destroys the object after EffectWaitTime seconds. A
 * damage instance also destroys itself when a ResistAction message names its target, while a heal
 * ignores that message.
 */
using System.Collections;
using UnityEngine;
public class EffectAddBlood : EffectTargetBase
{
	public int bloodValue;
    public float magicWeight;
    public HitData hitData;
    public float TimeSpansTrip;
    public float Interval;
    public float EffectWaitTime;

    public SkillDamageTypes hitDamageType;

    public bool IsAddOrReduce = true;       // 是恢复血量还是减血！默认是恢复血量

	/// <summary>
	/// Number of ticks the effect deals, never below 1; it also divides the total amount into
	/// per-tick shares.
	/// </summary>
	int addBloodTime;
	/// <summary>
	/// Ticks already applied; IsNeedDestroy compares this with addBloodTime to end the effect.
	/// </summary>
	int currenAddBloodTime;
    /// <summary>
    /// Seconds counted since the effect finished, compared with EffectWaitTime.
    /// </summary>
    private float TempTime;
	
    protected override void Start()
    {
        base.Start();
        TimeSpansTrip = 0;
		if (Interval != 0) {
			// The division truncates, so needTime 5 and Interval 2 give 2 ticks, and needTime 1
			// with Interval 2 gives 0, which the next clamp raises to 1.
			addBloodTime = (int)(needTime / Interval);
		} else {
			addBloodTime = 1;
		}
		addBloodTime = Mathf.Max (addBloodTime,1);//防止addBloodTime = 0导致add加血计算gameObject.GetComponent.status.hp = 0; 
		currenAddBloodTime = 0;
		StartCoroutine("AddBlood_Ienum");
        // Heals cannot be purified; damage can.
        if (IsAddOrReduce)
        {
            IsCanBePurify = false;
        }
        else
        {
            IsCanBePurify = true;
        }
    }

    protected override void OnDestroy()
    {
		Messenger<AI>.RemoveListener("ResistAction", ResistAction);
        base.OnDestroy();
	}

    private void Awake()
    {
        // Awake runs as soon as the component is added, before Start, so the listener is in place
        // from then on; OnDestroy removes it again.
        Messenger<AI>.AddListener("ResistAction", ResistAction);
    }

    private void ResistAction(AI _ai)
    {
        if (targetAI == _ai)
        {
            if (!IsAddOrReduce)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void Update()
    {
        if (IsNeedDestroy())
        {
			StopCoroutine("AddBlood_Ienum");
            // With no wait the object is destroyed this frame; Destroy takes effect at frame end,
            // so the rest of Update still runs.
            if (EffectWaitTime == 0)
            {
                Destroy(this.gameObject);	         // 结束销毁自己
            }
            TempTime += Time.deltaTime;
            if(GameControl.instance.gameType == GameType.Teach_Guild)
            {
                // In the Teach_Guild game type, a target already at full health ends the wait at
                // once because TempTime is pushed past EffectWaitTime.
                if(targetAI != null && targetAI.status.hp == targetAI.MaxHp)
                {
                    TempTime = EffectWaitTime +1;
                }
            }
            if (TempTime >= EffectWaitTime)
            {
                Destroy(this.gameObject);	
            }
        }        
        SetEffectPosition();
	}
	
	protected override bool IsNeedDestroy(){  
		// 时间超过需要的时间
		// 目标死亡
        if (targetAI != null && targetAI.IsFadeDie())
        {
            return true;
        }
		if (currenAddBloodTime >= addBloodTime || targetAI == null || targetAI.status.hp <= 0 || !targetAI.gameObject.activeInHierarchy)  {
			return true;	
		}
		return false;
	}
    
	IEnumerator AddBlood_Ienum()
	{
        // 等待时间去回血
		while(currenAddBloodTime < addBloodTime)
		{
			// The wait comes before the tick, so the first change lands Interval seconds after
			// Start.
			yield return new WaitForSeconds(Interval);
            AddBloodOrInjury();  // 回血
			currenAddBloodTime++;
		}
	}
	
	void AddBloodOrInjury()
    {
        // With the target gone, the object is destroyed and no further ticks are worth applying.
        if (targetAI == null) { Destroy(this.gameObject); return; }  // 目标死亡的话回血就没意义了
		if(targetAI.status.hp <= 0)
			return;
        if (IsAddOrReduce)
        {  // 是否是加血的
            float val = 0;
            // With a caster the total is (bloodValue + magicStr * magicWeight) times (1 + caster
            // cure bonus + target cureEffectAdd); without one it is bloodValue alone. For example,
            // bloodValue 100, magicStr 50, magicWeight 0.4 and a total bonus of 0.2 give 144.
            float TotalBloodValue = fromAI != null ? (bloodValue + fromAI.data.magicStr * magicWeight) * (1 + Tools.GetBaseCureAdd(fromAI.data.cureAdd,fromAI.data.cureAddtion) + targetAI.data.cureEffectAdd) : bloodValue;
            
            // The total is spread over the ticks and, for multi-hit skills, over the hits: 144
            // over 3 ticks and 2 hits is 24 per tick.
            val = TotalBloodValue / addBloodTime;
            if (hitData !=null && hitData.hitNumber > 1)
            {
                val /= hitData.hitNumber;
            }
			if (GameControl.instance.gameType == GameType.LightFight)
			{
				if (targetAI != null && fromAI != null)
				{
					// In LightFight, heals from the two named heal traps replace the computed
					// amount with a fixed share of the target's MaxHp per tick.
					if (fromAI.GetRootGameObject().name == "trap_monster_heal" || fromAI.GetRootGameObject().name == "trap_player_heal")
					{
						float value = DataSingleton<ConstantMgr>.instance.GetValue("ConstAddBlood");
						val = targetAI.MaxHp * value / addBloodTime;
					}
				}
			}
            if (targetAI.GetRootGameObject().tag == "Player")
            {
                // A per-tick amount under 1 truncates to 0 and shows no number.
                if ((int)val != 0)
                {
                    targetAI.ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_heal") + " " + ((int)val).ToString(), Color.white, Constant.colHeal_T, Constant.colHeal_B,
                      0.1f);
                }
            }
            else {
                if ((int)val != 0) {
                    targetAI.ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_heal") + " " + ((int)val).ToString(), Color.white, Constant.colHeal_T, Constant.colHeal_B,
                    0.1f);
                }
            }
            // The heal is added only while hp is at or below maxhp; the clamp at the end trims any
            // overshoot.
            if (targetAI.status.hp <= targetAI.status.maxhp)
                targetAI.status.hp += (int)val;
            
        }else  // 减血
        {
            // Damage ticks are skipped while the level's awake effect plays, but the coroutine
            // still counts the tick.
            if (LevelManager.instance.IsPlayAwakeEffect())
            {
                return;
            }
            float val = 0;
            // An invincible target shows the immune text and takes nothing for this tick.
            if (targetAI.IsInvincible)
            {
                targetAI.ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_immune"), Color.white, Constant.colP2M_T, Constant.colP2M_B,
                     0.1f);
                return;
            }
            // 计算减血的量
            val = (int)(bloodValue * 1.0f / addBloodTime) + 1;
            if (hitData != null && hitData.hitNumber > 1)
            {
                val /= hitData.hitNumber;
            }
            // Shield and harm reduction apply after the hit split.
            val = Tools.GetShieldReduceAndHarmReduce(targetAI, val);
            
            if (targetAI.IsPlayer())
            {
                targetAI.ShowReduceBlood(((int)val).ToString(), Color.white, Constant.colM2P_T, Constant.colM2P_B,
                    0.1f);
            }
            else
            {
                targetAI.ShowReduceBlood(((int)val).ToString(), Color.white, Constant.colP2M_T, Constant.colP2M_B,
                    0.1f);
            }
            if (targetAI && fromAI)
                targetAI.ReduceHpAfterShield((int)val, fromAI.GetRootGameObject(), SkillDamageTypes.None);
            else
                targetAI.ReduceHpAfterShield((int)val, null, SkillDamageTypes.None);
		}
		// After either branch, hp is clamped to the range 0 to maxhp; a drop below zero also
		// records the caster in RecordInjuryAI.
		if (targetAI.status.hp < 0)
		{
			targetAI.status.hp = 0;
			targetAI.RecordInjuryAI = fromAI;
		}
		if (targetAI.status.hp >= targetAI.status.maxhp) {
			targetAI.status.hp = targetAI.status.maxhp;
		}
	}
	
	protected override void EndEffect(){

	}
	
}

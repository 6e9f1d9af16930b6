/*
 * Runs summoner team skills for both sides of a battle. Start loads the player and monster skill
 * lists and applies talent-skill levels to them. Two lists of still-ready skill types track
 * readiness; ReleasedSummonerSkill and TeamSkillNumber read them. A "PlayerReleaseSummonSkill"
 * message triggers a release: the skill must still be ready for that side, its data is stored in
 * CSkillData, and then a screen effect, per-target hit effects and a heal, damage, buff or
 * landification routine run on units the camera sees, all reading that stored data. Update keeps
 * the screen effect placed relative to the orbit object and destroys it after five seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReleaseSummonSkill : MonoSingleton<ReleaseSummonSkill> {
	/// <summary>
	/// Skill types the player side can still release. A type is removed when it is released, and
	/// once the list is empty the icon-move message goes out one second later.
	/// </summary>
	[HideInInspector]
	public List<SummonerSkillType> ReadyPlayerSummonerSkill=new List<SummonerSkillType>();
	/// <summary>
	/// Same for the monster side, used by count checks and by releases sent with IsPlayer false.
	/// </summary>
	public List<SummonerSkillType> ReadyMonsterSummonerSkill=new List<SummonerSkillType>();
	/// <summary>
	/// Latest instantiated screen effect. Update repositions it every frame and destroys it once
	/// TempTime reaches SEHoldTime.
	/// </summary>
	private GameObject ScreenEffect;
	/// <summary>
	/// Seconds the screen effect stays before Update destroys it. TempTime only accumulates while
	/// ScreenEffect exists.
	/// </summary>
	private float SEHoldTime=5;
	private float TempTime=0;
	/// <summary>
	/// Skill data for the release in progress, set by SetSkillData and read by every effect
	/// routine. It is never cleared, so a skill type with no matching entry reuses the previous
	/// skill's data.
	/// </summary>
	private SkillData CSkillData;
	private GameObject OGO;
	void Awake(){
		// Releases for both sides arrive through this one message, with the bool choosing the
		// side. OnDestroy removes the same listener.
		Messenger<SummonerSkillType, bool>.AddListener("PlayerReleaseSummonSkill", PlayerReleaseSummonSkill);
		// The orbit object anchors the screen effect's position in Update.
		OGO=FindObjectOfType<OrbitGameObject>().gameObject;
	}
	
	/// <summary>
	/// Returns false while a skill is still ready and true when it is not. Index 0 asks whether the
	/// side's whole list is empty, so true means every team skill is used. Indexes 1 to 6 ask about
	/// one player skill type. For the monster side any nonzero index returns true, and so does any
	/// player index outside 1 to 6.
	/// </summary>
	public bool ReleasedSummonerSkill(int SkillIndex,bool IsPlayer)
	{
		bool BReleased=true;
		if(SkillIndex==0)
		{
			if(IsPlayer)
			{
				if(ReadyPlayerSummonerSkill.Count >=1)
				{
					BReleased=false;
				}
			}
			else
			{
				if(ReadyMonsterSummonerSkill.Count>=1)
				{
					BReleased=false;
				}
			}
		}
		else
		{
			if(IsPlayer)
			{
				switch(SkillIndex)
				{
				case 1:
					if(ReadyPlayerSummonerSkill.Contains(SummonerSkillType.treatment))
					{
						BReleased=false;
					}
					   break;
				case 2:
					   if(ReadyPlayerSummonerSkill.Contains(SummonerSkillType.inspire))
					   {
						   BReleased=false;
					   }
					   break;
				case 3:
					   if(ReadyPlayerSummonerSkill.Contains(SummonerSkillType.guard))
					   {
						   
						   BReleased=false;
					   }
					   break;
				case 4:
					   if(ReadyPlayerSummonerSkill.Contains(SummonerSkillType.lightning))
					   {
						   BReleased=false;
					   }
					   break;
				case 5:
					    if(ReadyPlayerSummonerSkill.Contains(SummonerSkillType.duwu))
					    {
						    BReleased=false;
					    }
					   break;
				case 6:
					    if(ReadyPlayerSummonerSkill.Contains(SummonerSkillType.frozen))
					    {
						    BReleased=false;
					    }
					   break;
				}
			}
		}
		return BReleased;
	}
	void OnDestroy(){
		Messenger<SummonerSkillType, bool>.RemoveListener("PlayerReleaseSummonSkill", PlayerReleaseSummonSkill);
	}
	/// <summary>
	/// Linear search by aniName. A later match overwrites an earlier one, and null comes back when
	/// nothing matches.
	/// </summary>
	SkillData GetSkillData(SkillData[] listData,SummonerSkillType sst)
	{
		SkillData outSkillData=null;
		for(int i=0;i<listData.Length;i++)
		{
			if(listData[i].aniName==sst.ToString())
			{
				outSkillData=listData[i];
			}
		}
		return outSkillData;
	}
	public int TeamSkillNumber(bool IsPlayer)
	{
		int SkillNumber=0;
		if(IsPlayer)
		{
			SkillNumber=ReadyPlayerSummonerSkill.Count;
		}
		else
		{
			SkillNumber=ReadyMonsterSummonerSkill.Count;
		}
		return SkillNumber;
	}
	/// <summary>
	/// Handles a release request for either side. It is ignored unless the type is still in that
	/// side's ready list, so a second request for a used skill does nothing.
	/// </summary>
	void PlayerReleaseSummonSkill(SummonerSkillType sst, bool IsPlayer)
    {
		if(IsPlayer)
		{
			if(!ReadyPlayerSummonerSkill.Contains(sst))
			{
			    return;
			}
		}
		else
		{
			if(!ReadyMonsterSummonerSkill.Contains(sst))
			{
			    return;
			}
		}
		// CSkillData must be set before the steps below, which all read it.
		SetSkillData(sst,IsPlayer);
        // GetSEffect is looked up twice. A missing screen effect leaves ScreenEffect as it was.
        if (GetSEffect(sst) != null)
        {
            ScreenEffect = Instantiate(GetSEffect(sst)) as GameObject;
        }
		// Targets are the opposing side's units in view, and one hit effect follows each of them.
		List<AI> ListAis=GetAIs(IsPlayer);
		for(int i=0;i<ListAis.Count;i++)
		{
			HitEffectFollowTarget(CSkillData.hitData.HitEffect,ListAis[i],CSkillData.hitData.HitEffectBaseY);
		}
		// Each case removes the type from the ready list before running its effect. treatment
		// heals and inspire and guard buff the caster's own side, because those routines call
		// GetAIs with the side flipped. lightning, duwu and frozen hit the opposing side, and
		// frozen deals damage before trying landification on the same targets.
		switch (sst)
		{
		case SummonerSkillType.treatment:
			if(IsPlayer)
			{
				ReadyPlayerSummonerSkill.Remove(SummonerSkillType.treatment);
			}
			else
			{
				ReadyMonsterSummonerSkill.Remove(SummonerSkillType.treatment);
			}
			TreatmentSkill(sst,IsPlayer,true);
			break;
		case SummonerSkillType.inspire:
			if(IsPlayer)
			{
				ReadyPlayerSummonerSkill.Remove(SummonerSkillType.inspire);
			}
			else
			{
				ReadyMonsterSummonerSkill.Remove(SummonerSkillType.inspire);
			}
			GainBuffsSkill(sst,IsPlayer);
			break;
		case SummonerSkillType.guard:
			if(IsPlayer)
			{
				ReadyPlayerSummonerSkill.Remove(SummonerSkillType.guard);
			}
			else
			{
				ReadyMonsterSummonerSkill.Remove(SummonerSkillType.guard);
			}		 
			GainBuffsSkill(sst,IsPlayer);
			break;
		case SummonerSkillType.lightning:
			if(IsPlayer)
			{
				ReadyPlayerSummonerSkill.Remove(SummonerSkillType.lightning);
			}
			else
			{
				ReadyMonsterSummonerSkill.Remove(SummonerSkillType.lightning);
			}
			HurtSKill(IsPlayer);
			break;
		case SummonerSkillType.duwu:
			if(IsPlayer)
			{
				ReadyPlayerSummonerSkill.Remove(SummonerSkillType.duwu);
			}
			else
			{
				ReadyMonsterSummonerSkill.Remove(SummonerSkillType.duwu);
			}
			TreatmentSkill(sst,IsPlayer,false);
			break;
		case SummonerSkillType.frozen:
			if(IsPlayer)
			{
				ReadyPlayerSummonerSkill.Remove(SummonerSkillType.frozen);
			}
			else
			{
				ReadyMonsterSummonerSkill.Remove(SummonerSkillType.frozen);
			}
			HurtSKill(IsPlayer);
			LandificationSkill(sst,IsPlayer);
			break;
		}
		// Index 0 is true once this side has no ready skills left, which schedules the icon-move
		// message after one second.
		if(ReleasedSummonerSkill(0,IsPlayer))
		{
		    StartCoroutine(WaitMoveTeamSkillIcon(1,IsPlayer));
		}
    }

	/// <summary>
	/// Broadcasts "TeamSkillIconMove" with the side flag after WaitTime seconds.
	/// </summary>
	IEnumerator WaitMoveTeamSkillIcon(float WaitTime,bool IsPlayer)
	{
		yield return new WaitForSeconds(WaitTime);

		Messenger<bool>.Broadcast("TeamSkillIconMove",IsPlayer);
	}
	/// <summary>
	/// Returns the units opposing the given side: true selects MonsterAIs and false selects
	/// PlayerAIs, keeping only those the current camera sees. Callers pass the flipped flag to
	/// reach the caster's own side.
	/// </summary>
	List<AI> GetAIs(bool isPlayer)
	{
		List<AI> ListAIs=new List<AI>();
		AI[] Ais = isPlayer ? MonoSingleton<LevelManager>.instance.MonsterAIs : MonoSingleton<LevelManager>.instance.PlayerAIs;
		for(int i=0;i<Ais.Length;i++)
		{
			if(Tools.IsTargetInCamera(Ais[i].GetRootGameObject(),MonoSingleton<CameraManager>.instance.CurrentCamera))
			{
				ListAIs.Add(Ais[i]);
			}
		}
		return ListAIs;
	}
	/// <summary>
	/// Spawns a copy of the hit effect bound to the target through HitEffectFollow for 5 seconds. A
	/// null prefab spawns nothing.
	/// </summary>
	private void HitEffectFollowTarget(GameObject hitE,AI TAI,EffectBaseY eby)
	{
		if(hitE!=null)
		{
			GameObject FollowEffect=Instantiate(hitE) as GameObject;
			HitEffectFollow HEF = FollowEffect.AddComponent<HitEffectFollow>();
			HEF.FollowTime=5;
			HEF.baseY=eby;
			HEF.TargetAI=TAI;
		}
	}
	void HurtSKill(bool IsPlayer)
	{
		List<AI> TempAiList=GetAIs(IsPlayer);
		for(int i=0;i<TempAiList.Count;i++)
		{
			AI ChosenAi=TempAiList[i];
			if(CSkillData!=null)
			{
				int HitDamage=0;
				float magicDmg=CSkillData.magicDamage;
				// Damage is m*m/(m + 2*wisBase) scaled by 1 minus ConstHarmReduce, truncated to
				// int. Example: magicDamage 100 and wisBase 50 give 10000/200 = 50, and a
				// reduction of 0.2 makes that 40.
				HitDamage = (int)(magicDmg * magicDmg / (magicDmg + 2 * ChosenAi.data.wisBase)*(1f-ChosenAi.aIPropertyModel.ConstHarmReduce));
				// A zero result, for example from magicDamage 0 or a reduction of 1, deals and
				// shows nothing.
				if(HitDamage!=0)
				{
					ChosenAi.ReduceHP(HitDamage,null,SkillDamageTypes.IsPhsicalAttack);
					// The floating number's colour pair depends on which side cast the skill.
					if(IsPlayer)
					{
						ChosenAi.ShowReduceBlood(HitDamage.ToString(),new Color(1,1,1),Constant.colP2M_T,Constant.colP2M_B,0.1f);
					}
					else
					{
						ChosenAi.ShowReduceBlood(HitDamage.ToString(),new Color(1,1,1),Constant.colM2P_T,Constant.colM2P_B,0.1f);
					}
				}
			}
		}
	}
	/// <summary>
	/// IsAddOrReduce true heals the caster's own side using FixedTreatValue; false hits the
	/// opposing side using IsInjuryDatas.Value. Each target rolls against its branch's Probability
	/// on its own, so a Probability of 0 never passes.
	/// </summary>
	void TreatmentSkill(SummonerSkillType sst,bool IsPlayer,bool IsAddOrReduce)
	{
		List<AI> TempAiList=IsAddOrReduce?GetAIs(!IsPlayer):GetAIs(IsPlayer);
		if(IsAddOrReduce)
		{
			for(int i=0;i<TempAiList.Count;i++)
			{
				if(CSkillData!=null)
				{
					if(Random.value<CSkillData.IsAddBloodDatas.Probability)
					{
						AI ChosenAi=TempAiList[i];
						if(IsCanTreatmentOrInjury(ChosenAi,CSkillData,IsAddOrReduce))
						{
							GameObject effectTreat=null;
							if(CSkillData.IsAddBloodDatas.Effect!=null)
							{
								effectTreat=Instantiate(CSkillData.IsAddBloodDatas.Effect,ChosenAi.GetRootGameObject().transform.position+new Vector3(0,0.5f,0),ChosenAi.GetRootGameObject().transform.localRotation) as GameObject;
							}
							else
							{
								// Without an effect prefab, an empty object still carries the
								// configured EffectAddBlood component.
								effectTreat=new GameObject();
							}
							effectTreat.name="FirstEffect"+i;
							EffectAddBlood EAB=effectTreat.AddComponent<EffectAddBlood>();
							EAB.targetAI=ChosenAi;
							EAB.effectBaseY=CSkillData.IsAddBloodDatas.EffectBaseY;
	       				    EAB.bloodValue=(int)CSkillData.IsAddBloodDatas.FixedTreatValue;
							EAB.needTime=CSkillData.IsAddBloodDatas.Time;
							EAB.IsAddOrReduce=IsAddOrReduce;
							EAB.Interval=CSkillData.IsAddBloodDatas.Interval;
							EAB.EffectWaitTime=CSkillData.IsAddBloodDatas.EffectTime;
							EAB.magicWeight=CSkillData.magicWeight;
							EAB.hitDamageType=CSkillData.hitDamageType;
							EAB.hitData=CSkillData.hitData;
						}
					}
				}
			}
		}
		else
		{
			for(int i=0;i<TempAiList.Count;i++)
			{
				if(CSkillData!=null)
				{
					if(Random.value<CSkillData.IsInjuryDatas.Probability)
					{
						AI ChosenAi=TempAiList[i];
						if(IsCanTreatmentOrInjury(ChosenAi,CSkillData,IsAddOrReduce))
						{
							GameObject effectTreat=null;
							if(CSkillData.IsInjuryDatas.Effect!=null)
							{
								effectTreat=Instantiate(CSkillData.IsInjuryDatas.Effect,ChosenAi.GetRootGameObject().transform.position+new Vector3(0,0.5f,0),ChosenAi.GetRootGameObject().transform.localRotation) as GameObject;
							}
							else
							{
								effectTreat=new GameObject();
							}
							effectTreat.name="FirstEffect"+i;
							EffectAddBlood EAB=effectTreat.AddComponent<EffectAddBlood>();
							EAB.targetAI=ChosenAi;
							EAB.effectBaseY=CSkillData.IsInjuryDatas.EffectBaseY;
							EAB.bloodValue=(int)CSkillData.IsInjuryDatas.Value;
							EAB.needTime=CSkillData.IsInjuryDatas.Time;
							EAB.IsAddOrReduce=IsAddOrReduce;
							EAB.Interval=CSkillData.IsInjuryDatas.Interval;
							EAB.EffectWaitTime=CSkillData.IsInjuryDatas.EffectTime;
							EAB.magicWeight=CSkillData.magicWeight;
							EAB.hitDamageType=CSkillData.hitDamageType;
							EAB.hitData=CSkillData.hitData;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Tries landification on the opposing side's visible units. The effect is placed at each
	/// unit's own transform rather than its root object.
	/// </summary>
	void LandificationSkill(SummonerSkillType sst,bool IsPlayer)
	{
		List<AI> TempAiList=GetAIs(IsPlayer);
		for(int i=0;i<TempAiList.Count;i++)
		{
			if(CSkillData!=null)
		    {
				AI ChosenAi=TempAiList[i];
			    IsLandificationData ChosenIsLandifationD=CSkillData.IsLandificationDatas;
				// If the loop reaches the awakening unit while its awake effect plays, the whole
				// method returns, so units after it in the list are skipped too.
				if(MonoSingleton<LevelManager>.instance.IsAwakingAI == ChosenAi && MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
				{
					return;
				}
			    if(Random.value<ChosenIsLandifationD.Probability && IsCanLandification(ChosenAi))
			    {
				GameObject effectOBJ=null;
				if(ChosenIsLandifationD.Effect!=null)
				{
					effectOBJ=Instantiate(ChosenIsLandifationD.Effect,ChosenAi.transform.position,ChosenAi.transform.rotation) as GameObject;
				}
				else
				{
					effectOBJ=new GameObject();
				}
				effectOBJ.transform.position=ChosenAi.transform.position;
				effectOBJ.transform.rotation=ChosenAi.transform.rotation;
				EffectLandification el=effectOBJ.AddComponent<EffectLandification>();
				el.targetAI = ChosenAi;
				el.needTime = ChosenIsLandifationD.Time;
				el.effectBaseY = ChosenIsLandifationD.EffectBaseY;
				el.IsCanBePurify = true;
				el.LandificationDieEffectName = ChosenIsLandifationD.DieEffectName;
				el.ChangeMaterial = ChosenIsLandifationD.LandificationMaterial;
				}
			 }
		}
	}
	/// <summary>
	/// Allowed only for a live unit that passes IsResistAction for Landification, has no
	/// landification immunity and is not NoBuffForever. A false from IsResistAction blocks the
	/// effect.
	/// </summary>
	bool IsCanLandification(AI tAi)
	{
		bool IsCan=false;
		if(tAi!=null && tAi.status!=null && tAi.status.hp>0)
		{
			IsCan=true;
		}
		if(!MonoSingleton<LevelManager>.instance.IsResistAction(tAi,ActionBuffType.Landification))
		{
			IsCan=false;
		}
		if(tAi.HasImmunityBuffType(ImmunityBuffType.IsLandification))
		{
			IsCan=false;
		}
		if(tAi.NoBuffForever)
		{
			IsCan=false;
		}
		return IsCan;
	}
	/// <summary>
	/// Applies the skill's gain-buff groups to the caster's own visible units. Each group rolls
	/// separately per unit, so one unit can get several groups, each with its own effect object.
	/// </summary>
	void GainBuffsSkill(SummonerSkillType sst,bool IsPlayer)
	{
		List<AI> TempAiList=GetAIs(!IsPlayer);
		for(int i=0;i<TempAiList.Count;i++)
		{
			if(CSkillData!=null)
		    {
				AI ChosenAi=TempAiList[i];
				for(int j=0;j<CSkillData.IsGainBuffs.Count;j++)
				{
					GainBuffDataGroup gBG=CSkillData.IsGainBuffs[j];
				    if(Random.value<gBG.Probability && IsCanGainBuffs(ChosenAi,CSkillData,gBG))
					{
						GameObject effectGB=null;
						if(gBG.effect!=null)
						{
							effectGB=Instantiate(gBG.effect,ChosenAi.GetRootGameObject().transform.position+new Vector3(0,0.5f,0),ChosenAi.GetRootGameObject().transform.localRotation) as GameObject;
						}
						else
						{
							effectGB=new GameObject();
						}
						effectGB.name="EffectGainBuff"+i+j;
						EffectGainBuff EGB=effectGB.AddComponent<EffectGainBuff>();
						EGB.gainBuffDataGroup=gBG;
						EGB.targetAI=ChosenAi;
				    }
				}
		    }
		}
	}
	/// <summary>
	/// Requires a live unit that is not NoBuffForever. The gain-buff type is mapped to
	/// ActionBuffType by name, so every gainBuffType name must exist in ActionBuffType or
	/// Enum.Parse throws. The IsResistAction check only blocks groups whose value is below 1.
	/// </summary>
	bool IsCanGainBuffs(AI tAi,SkillData CSkillData,GainBuffDataGroup gbdg)
	{
		bool IsCanGain=false;
		if(tAi!=null && tAi.status!=null && tAi.status.hp>0)
		{
			IsCanGain=true;
		}
		if(!MonoSingleton<LevelManager>.instance.IsResistAction(tAi,(ActionBuffType)System.Enum.Parse(typeof(ActionBuffType),gbdg.gainBuffType.ToString())) &&gbdg.value<1)
		{
			IsCanGain=false;
		}
		if(tAi.NoBuffForever)
		{
			IsCanGain=false;
		}
		return IsCanGain;
	}
	/// <summary>
	/// Heals need only a live target that is not NoBuffForever. Injuries also need IsResistAction
	/// to pass for InjuryDatas, no injury immunity, no invincibility, and a damage type the defence
	/// allows: DefenseType 1 blocks hitDamageType 0 and DefenseType 2 blocks magic attacks.
	/// </summary>
	bool IsCanTreatmentOrInjury(AI tAi,SkillData CSkillData,bool IsAddOrReduce)
	{
		bool IsCan=false;
		if(tAi!=null && tAi.status.hp>0)
		{
			IsCan=true;
		}
		if(!MonoSingleton<LevelManager>.instance.IsResistAction(tAi,ActionBuffType.InjuryDatas) && !IsAddOrReduce)
		{
			IsCan=false;
		}
		if(tAi.NoBuffForever)
		{
			IsCan=false;
		}
		if(!IsAddOrReduce && tAi.HasImmunityBuffType(ImmunityBuffType.IsInjury))
		{
			IsCan=false;
		}
		if(!IsAddOrReduce && tAi.IsInvincible)
		{
			IsCan=false;
		}
		if(!IsAddOrReduce)
		{
			if(tAi.DefenseType==1 && CSkillData.hitDamageType == 0)
			{
				IsCan=false;
			}
			if(tAi.DefenseType==2 && CSkillData.hitDamageType==SkillDamageTypes.IsMagicAttack)
			{
				IsCan=false;
			}
		}
		return IsCan;
	}
	/// <summary>
	/// Matches the skill type's name against aniName in the side's list. The last match wins, and
	/// no match leaves CSkillData unchanged.
	/// </summary>
	void SetSkillData(SummonerSkillType sst,bool IsPlayer)
	{
		SkillData[] DataTemp= IsPlayer ? MonoSingleton<SummonerSkillModel>.instance.PlayerSkillList : MonoSingleton<SummonerSkillModel>.instance.MonsterSkillList;
		for(int i=0;i<DataTemp.Length;i++)
		{
			if(DataTemp[i].aniName==sst.ToString())
			{
				CSkillData=DataTemp[i];
			}
		}
	}
	/// <summary>
	/// Finds the screen effect whose EffectName equals the skill type's name. The last match wins,
	/// and null comes back when none matches.
	/// </summary>
	GameObject GetSEffect(SummonerSkillType sst)
	{
		GameObject EffectOutput = null;
		List<SummonerEffectList> ListEffectTemp = MonoSingleton<SummonerSkillModel>.instance.SummonerElist;
        foreach (SummonerEffectList SEL in ListEffectTemp)
        {
            if (SEL.EffectName == sst.ToString())
            {
                EffectOutput = SEL.ScreenEffect;
            }
        }
		return EffectOutput;
	}
	/// <summary>
	/// Sets the player and monster skill lists from the model's SkillList and MSkillList, then
	/// applies talent skills to them. Enemy talents are read only when a PvP user id is set.
	/// </summary>
	void Start () {
		MonoSingleton<SummonerSkillModel>.instance.PlayerSkillList=MonoSingleton<SummonerSkillModel>.instance.SkillList;
		MonoSingleton<SummonerSkillModel>.instance.MonsterSkillList=MonoSingleton<SummonerSkillModel>.instance.MSkillList;
		//天赋技能
		string Pvpid=MonoSingleton<GameControl>.instance.pvpUserId;
		TalentState tts=DataSingleton<UserMgr>.instance.GetTalentState(false,string.Empty);
		TalentState ttsEnemy=null;
		if(!string.IsNullOrEmpty(Pvpid))
		{
			ttsEnemy=DataSingleton<UserMgr>.instance.GetTalentState(true,Pvpid);
		}
		//召唤师技能列表
		List<string> playerSMSkill=new List<string>(); 
		List<string> monsterSMSkill=new List<string>(); 
		
		//我方
		playerSMSkill=tts.TalentTeanSkillList;
		
		//敌方
		if(!string.IsNullOrEmpty(Pvpid))
		{
			monsterSMSkill=ttsEnemy.TalentTeanSkillList;
		}
		
		for(int i=0;i<playerSMSkill.Count;i++)
		{
			string one=playerSMSkill[i];
			
			string onkey=DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(one,TalentSkillKey.skillId.ToString());
			string onvalue=DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(one,TalentSkillKey.cid.ToString());
			string level=DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(one,TalentSkillKey.skillLv.ToString());
			
			if(!string.IsNullOrEmpty(onvalue))
			{
				// The last character of cid, read as one digit, is the 1-based index into the
				// skill list, so a cid ending in 3 selects entry 2. That digit must run from 1 up
				// to the list length and level must parse as an integer, otherwise this throws.
				int indexnum=int.Parse(onvalue.Substring(onvalue.Length-1,1));
				DataSingleton<SkillDataMgr>.instance.SetSummonSkillValue(MonoSingleton<SummonerSkillModel>.instance.PlayerSkillList[indexnum-1],onkey,int.Parse(level),true);
			}
		}
		
		if(!string.IsNullOrEmpty(Pvpid))
		{
			for(int j=0;j<monsterSMSkill.Count;j++)
			{
				string one=monsterSMSkill[j];
				
				string onkey=DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(one,TalentSkillKey.skillId.ToString());
				string onvalue=DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(one,TalentSkillKey.cid.ToString());
				string level=DataSingleton<TalentSkillMgr>.instance._GetValueByPropertyName(one,TalentSkillKey.skillLv.ToString());
				
				if(!string.IsNullOrEmpty(onvalue))
				{
					// Same cid-to-index rule, applied to the enemy's list.
					int indexnum=int.Parse(onvalue.Substring(onvalue.Length-1,1));
					DataSingleton<SkillDataMgr>.instance.SetSummonSkillValue(MonoSingleton<SummonerSkillModel>.instance.MonsterSkillList[indexnum-1],onkey,int.Parse(level),true);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	    // Unity's object test turns false once the effect is destroyed, which stops both the
	    // positioning and the timer.
	    if(ScreenEffect)
	    {
			// In the PvP-style modes the effect sits at a fixed world offset from the orbit
			// object. Otherwise it is placed five units along the orbit object's local forward
			// axis, so it follows its rotation.
			if(MonoSingleton<GameControl>.instance.gameType==GameType.PVP || MonoSingleton<GameControl>.instance.gameType==GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType==GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType==GameType.Friend_Pvp)
			{
				if(OGO)
				{
					ScreenEffect.transform.position=OGO.transform.position+new Vector3(0,-9,14);
				}
			}
			else
			{
				if(OGO)
				{
					ScreenEffect.transform.position=OGO.transform.TransformPoint(0,0,5);
				}
			}
			TempTime+=Time.deltaTime;
	    }
		// At 60 frames per second the effect is destroyed after about 300 frames, and TempTime
		// resets for the next one.
		if(TempTime>=SEHoldTime && ScreenEffect)
		{
			TempTime=0;
			Destroy(ScreenEffect);
		}
	}
}

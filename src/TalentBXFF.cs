/*
 * Applies a periodic buff to units based on the TalentThreeOneBXFF talent value. Start reads the
 * player's value and, in PVP-type games, the opponent's value. For each side with a positive
 * value, it builds a walk-speed group and an attack-speed group, and for the player it also spawns
 * an effect that Update keeps 20 units in front of the current camera. A little over once per
 * second of scaled time, unless TimeManager has stopped time, every on-camera unit of the opposing
 * side receives both groups through new EffectGainBuff objects.
 */
using System.Collections.Generic;
using UnityEngine;
public class TalentBXFF : MonoBehaviour {

	float buffInteval=1f;

	float tempTime=0;
	float playerTalentVal=0;
	float enemyTalentVal=0;
	GainBuffDataGroup walkBuffData_Player;
	GainBuffDataGroup attackSpeedBuffData_Player;
	
	GainBuffDataGroup walkBuffData_Enemy;
	GainBuffDataGroup attackSpeedBuffData_Enemy;


	GameObject effect;
	string effectPath="FX/e_snow";

	void Start () {
		SetBuff(false);
		
		if(MonoSingleton<GameControl>.instance.gameType==GameType.PVP 
		    || MonoSingleton<GameControl>.instance.gameType==GameType.GuildProtoss 
		    || MonoSingleton<GameControl>.instance.gameType==GameType.Lord_Pvp 
		    || MonoSingleton<GameControl>.instance.gameType==GameType.Friend_Pvp){
			SetBuff(true);
		}

		if(playerTalentVal>0){
			GenerateBuffData(ref walkBuffData_Player,playerTalentVal,NGainBuffType.spe);
			GenerateBuffData(ref attackSpeedBuffData_Player,playerTalentVal,NGainBuffType.attSpe);
		}

		
		if(enemyTalentVal>0){
			GenerateBuffData(ref walkBuffData_Enemy,enemyTalentVal,NGainBuffType.spe);
			GenerateBuffData(ref attackSpeedBuffData_Enemy,enemyTalentVal,NGainBuffType.attSpe);
		}

	}

	void GenerateBuffData(ref GainBuffDataGroup gainBuffDataGroup,float value,NGainBuffType buffType){
		gainBuffDataGroup=new GainBuffDataGroup();
		gainBuffDataGroup.effect=null;
		gainBuffDataGroup.time=1;
		gainBuffDataGroup.gainBuffType=buffType;
		// Stores 1 minus the talent value, so a talent of 0.2 gives 0.8, and time is fixed at 1.
		gainBuffDataGroup.value=1-value;
	}

	void Update () {
		if(effect!=null){
			effect.transform.position=MonoSingleton<CameraManager>.instance.CurrentCamera.transform.TransformPoint(0,0,20);			
		}

		// The effect keeps following the camera while time is stopped, but no buffs are applied.
		if(MonoSingleton<TimeManager>.instance.IsStopTime()){
			return;
		}
		tempTime+=Time.deltaTime;
		// The check is strictly greater than the interval, and the counter resets to 0 so the
		// remainder is dropped. This makes ticks come slightly more than one second apart.
		if(tempTime>buffInteval){
			
			if(playerTalentVal>0){
				BeginBuff(false);
			}
			if(enemyTalentVal>0){
				BeginBuff(true);
			}
			tempTime=0;
		}
	}

	void SetBuff(bool isPvp){
		TalentState ts=null;
		if(!isPvp){
			ts=DataSingleton<UserMgr>.instance.talentState;
			playerTalentVal=ts.TalentThreeOneBXFF();
			
			if(playerTalentVal>0){
				GameObject go=MonoSingleton<ResourceManager>.instance.Load(effectPath,typeof(GameObject),false,false) as GameObject;
				effect=GameObject.Instantiate(go) as GameObject;
				MonoSingleton<AssetBundleLoadMgr>.instance.Unload(effectPath);
			}



		}
		else{
			ts=DataSingleton<PvpUserMgr>.instance.talentStateDic[MonoSingleton<GameControl>.instance.pvpUserId];
			enemyTalentVal=ts.TalentThreeOneBXFF();

		}
	}


	void BeginBuff(bool isPvpEnemy){
		List<AI> ais=new List<AI>();

		// The flag is inverted here: the player's talent targets MonsterAIs, and the opponent's
		// talent targets PlayerAIs.
		if(isPvpEnemy){
			ais=GetAIs(false);
		}
		else{
			ais=GetAIs(true);
		}
		
		for (int i=0;i<ais.Count;i++){
			BeginSlowBuffToTarget(ais[i],isPvpEnemy);
		}
	}

	List<AI> GetAIs(bool isEnemy){
		List<AI> ais=new List<AI>();
		AI[] Ais=isEnemy?MonoSingleton<LevelManager>.instance.MonsterAIs:MonoSingleton<LevelManager>.instance.PlayerAIs;

		for (int i=0;i<Ais.Length;i++){
			// Only units that Tools.IsTargetInCamera reports for the current camera are included.
			if(Tools.IsTargetInCamera(Ais[i].GetRootGameObject(),MonoSingleton<CameraManager>.instance.CurrentCamera)){
				ais.Add(Ais[i]);
			}
		}

		return ais;
	}

	void BeginSlowBuffToTarget(AI targetAI,bool isPvp){
		GainBuffDataGroup walkBuffData=isPvp?walkBuffData_Enemy:walkBuffData_Player;
		GainBuffDataGroup attackSpeedBuffData=isPvp?attackSpeedBuffData_Enemy:attackSpeedBuffData_Player;


		// Each tick creates two new GameObjects per target, each with an EffectGainBuff and no
		// source AI. Every target shares the same two GainBuffDataGroup references for its side.
		GameObject goWalk=new GameObject();
		goWalk.name="BXFF_BUFF_walk";			
		EffectGainBuff egWalk=goWalk.AddComponent<EffectGainBuff>();
		egWalk.gainBuffDataGroup=walkBuffData;
		egWalk.targetAI=targetAI;
		egWalk.fromAI=null;
		egWalk.needTime=1;

		GameObject goSpe=new GameObject();
		goSpe.name="BXFF_BUFF_attackSpeed";			
		EffectGainBuff egSpe=goSpe.AddComponent<EffectGainBuff>();
		egSpe.gainBuffDataGroup=attackSpeedBuffData;
		egSpe.targetAI=targetAI;
		egSpe.fromAI=null;
		egSpe.needTime=1;

	}



}

/*
 * Draws chain effects between the three members of a team whose talent state has teamShareDamage,
 * and removes those chains as members die. Start builds the player's chains and, in PVP-type
 * games, also the opponent's chains. Each chain is a SoulChain whose start and end are set to two
 * members' transforms. The RoleDie message drives deletion from both lists; it is subscribed in
 * Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulChainManager : MonoBehaviour {

	List<SoulChain> chainList=new List<SoulChain>();
	List<SoulChain> enemyChainList=new List<SoulChain>();

	void Awake () {
		Messenger<GameObject>.AddListener("RoleDie",RoleDie);
	}
	void OnDestroy () {
		Messenger<GameObject>.RemoveListener("RoleDie",RoleDie);
	}
	void Start () {
		SetSoulChain(false);
		if(MonoSingleton<GameControl>.instance.gameType==GameType.PVP
		    || MonoSingleton<GameControl>.instance.gameType==GameType.GuildProtoss
		    || MonoSingleton<GameControl>.instance.gameType==GameType.Lord_Pvp
		    || MonoSingleton<GameControl>.instance.gameType==GameType.Friend_Pvp){
			SetSoulChain(true);
		}
	}
	
	
	void SetSoulChain (bool isPvpEnemy) {
		TalentState ts=null;
		if(!isPvpEnemy){
			ts=DataSingleton<UserMgr>.instance.talentState;			
		}
		else{
			ts=DataSingleton<PvpUserMgr>.instance.talentStateDic[MonoSingleton<GameControl>.instance.pvpUserId];
		}
		
		
		if(ts.GetTalentValue(TalentType.teamShareDamage)>0 && ts.IsNeedCareer(TalentType.teamShareDamage,ts.heroCareer,ts.heroCamp)){			

			GameObject[] GoPlayers=null;

			if(!isPvpEnemy){
				GoPlayers=MonoSingleton<LevelManager>.instance.Players;
			}
			else{
				GoPlayers=MonoSingleton<LevelManager>.instance.Monsters;
				
			}
			int count=0;
			List<GameObject> players=new List<GameObject>();
			for (int i=0;i<GoPlayers.Length;i++){
				// Keeps only objects whose name contains "Player" or "Enemy".
				if(GoPlayers[i].name.Contains("Player") || GoPlayers[i].name.Contains("Enemy")){
					players.Add(GoPlayers[i]);
				}
			}
			

			// Chains are made only when exactly three objects match. They form a triangle of three
			// links, 0-1, 0-2 and 1-2, so a team of two or four gets no chains.
			if(players.Count!=3){
				return;
			}
			
			CreateChain(players[0].transform,players[1].transform,isPvpEnemy);
			CreateChain(players[0].transform,players[2].transform,isPvpEnemy);
			CreateChain(players[1].transform,players[2].transform,isPvpEnemy);
		}
		
	}

	void CreateChain(Transform player1,Transform player2,bool isPvpEnemy){
		// The prefab is loaded and its bundle path unloaded once for each link, so one team causes
		// three load and unload pairs.
		GameObject chainPrefab=MonoSingleton<ResourceManager>.instance.Load("FX/SoulChain",typeof(GameObject),false,false) as GameObject;
		GameObject go=GameObject.Instantiate(chainPrefab) as GameObject;
		MonoSingleton<AssetBundleLoadMgr>.instance.Unload("FX/SoulChain");

		SoulChain sc=go.GetComponent<SoulChain>();
		
		sc.start=player1;
		sc.end=player2;
		if(!isPvpEnemy){
			chainList.Add(sc);
		}
		else{
			enemyChainList.Add(sc);
		}
	}

	void RoleDie(GameObject role){
		DeleteChain(role,chainList);
		DeleteChain(role,enemyChainList);
	}

	void DeleteChain(GameObject role,List<SoulChain> chainList){
		// Walks the list backwards so that Remove does not shift items not yet visited. A role at
		// the end of two chains removes and destroys both of them.
		for (int i=chainList.Count-1;i>=0;i--){
			SoulChain sc=chainList[i];
			if(sc.start==role.transform || sc.end==role.transform){
				chainList.Remove(sc);
				Destroy(sc.gameObject);
			}
		}
	}
}

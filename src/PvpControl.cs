/*
 * Brings in reinforcement heroes in PVP-style battles. For the listed game types only, Start runs
 * a coroutine that waits for the fight to start and then four more seconds. It then activates both
 * sides' reinforcement heroes from InitPlayer, refreshes roles and announces each arrival with a
 * floating message.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 增援的脚本
/// </summary>
public class PvpControl : MonoBehaviour
{
    public PvpControl()
    { }

	// Use this for initialization
	void Awake () {
        
	}
	
	void Start () {
        // The coroutine is started by name so that StopCoroutine with the same name can end a
        // running copy first.
        StopCoroutine("AutoCreateSupriseStrikeHero");
        StartCoroutine("AutoCreateSupriseStrikeHero");
	}

    IEnumerator AutoCreateSupriseStrikeHero()
    {
        Debuger.Log("AutoCreateSupriseStrikeHero is Start");
        if (GameControl.instance.gameType == GameType.PVP || GameControl.instance.gameType == GameType.Friend_Pvp || GameControl.instance.gameType == GameType.GuildProtoss || GameControl.instance.gameType == GameType.WorldBossUserRob)
        {
            //等待游戏开始
            while (!LevelManager.instance.FightStart)
            {
                yield return null;
            }
            //等待前端的角色出现完毕
            yield return new WaitForSeconds(4f);
            // If the game ended during the wait, no reinforcements appear.
            if (!LevelManager.instance.IsGameOvers)
            {
                Debuger.Log("AutoCreateSupriseStrikeHero is create");
                List<AI> superisePlayers = InitPlayer.instance.superisePlayers;
                List<AI> superiseEnemys = InitPlayer.instance.superiseEnemys;

           
                for (int i = 0; i < superisePlayers.Count; i++)
                {
                    superisePlayers[i].GetRootGameObject().SetActive(true);
                }
                for (int i = 0; i < superiseEnemys.Count; i++)
                {
                    superiseEnemys[i].GetRootGameObject().SetActive(true);
                }
                // Roles are refreshed once, after both lists are activated and before any message
                // goes out.
                LevelManager.instance.RefreshRoles();
                //增加飘字斗将比较
                for (int i = 0; i < superisePlayers.Count; i++)
                {
                    FloatNewPvpKillData killData = new FloatNewPvpKillData();
                    killData.heroIcon1 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(superisePlayers[i].data.heroID);
                    string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(superisePlayers[i].data.heroID, UserRolesKey.cid);
                    // Friendly and enemy names get different color tags, so the two sides can be
                    // told apart in the message.
                    killData.name2 = string.Format("[ff0000]{0}[-]",DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name));
                    killData.name2 += DataSingleton<LocalizationMgr>.instance.GetValue("援助英雄上场");
                    Messenger<FloatNewPvpKillData>.Broadcast("AddFloatNewPvpKillItem", killData);
                    // Messages are 0.5 s apart, friendly ones first. With 2 players and 1 enemy,
                    // messages appear at 0, 0.5 and 1.0 s after activation, and the coroutine ends
                    // at 1.5 s.
                    yield return new WaitForSeconds(0.5f);
                }

                for (int i = 0; i < superiseEnemys.Count; i++)
                {
                    FloatNewPvpKillData killData = new FloatNewPvpKillData();
                    killData.heroIcon1 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(superiseEnemys[i].data.heroID, true, true);
                    string cid =  DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(superiseEnemys[i].data.heroID, UserRolesKey.cid + string.Empty, true);
                    killData.name2 = string.Format("[00c6ff]{0}[-]", DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name));
                    killData.name2 += DataSingleton<LocalizationMgr>.instance.GetValue("援助英雄上场");
                    Messenger<FloatNewPvpKillData>.Broadcast("AddFloatNewPvpKillItem", killData);
                   yield return new WaitForSeconds(0.5f);
                }
            }
        }
    }
}

/*
 * Sets monster stats from data tables and builds display-only copies of models. SetMonsterAttr
 * turns an id into a row of the MonsterMgr table, hands that row to HeroCreator.AssemblyAttr and
 * stores the row's model name on the AI. In most game modes the id is a "field&index" reference
 * into the current mission's scene table, while the listed special modes use the id directly.
 * CreateShowModel loads a prefab, instantiates it, removes most scripts, then makes it loop its
 * idle animation and gives it a collider.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


public class MonsterCreator
{

    public static void SetMonsterAttr(AI ai,string id)
    {
        

        // The mission id selects the scene-table row that the field name is read from.
        string missionId = GameControl.instance.missionId;
        string realId = "";

        string sceneMonsterIds = "";

        // For every mode listed here, the id is already a monster-table key, so the scene-table
        // lookup below is skipped.
        if ( GameControl.instance.gameType != GameType.Midas_Pve && GameControl.instance.gameType != GameType.Monster_Hunting && GameControl.instance.gameType != GameType.GuildBoss && GameControl.instance.gameType != GameType.Lord_Pve && GameControl.instance.gameType != GameType.Teach_Guild && GameControl.instance.gameType != GameType.Climb_Tower && GameControl.instance.gameType != GameType.WorldBoss && GameControl.instance.gameType != GameType.LightFight)
	    {
       
          if(!ai.IsSummonerMonster)
            {
            // Example: "boss&2" gives field "boss" and index 2, which is 1-based.
            string[] str = id.Split('&');
            string fieldName = "";
            int indexNum = 0;
            if(str.Length > 1)
            {
                fieldName = str[0];
            indexNum = int.Parse(str[1]);
            }

            else
            {
                Debuger.LogError("错误的monsterId格式，id:" + id + "   name:" + ai.GetRootGameObject().name);
                return ;
            }
            
	        sceneMonsterIds = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,fieldName);
	         
	        if (!string.IsNullOrEmpty(sceneMonsterIds))
	        {
	            string[] ids = sceneMonsterIds.Split (',');
                // This rejects an index past the end of the list: with three ids, index 4 fails
                // and index 3 passes.
                if(ids.Length <= indexNum - 1)
                {
                 Debuger.LogError("monsterId &符号后的序号大于表中填的数量，id:" + id + "   name:" + ai.GetRootGameObject().name);
                return ;
                }

                // Continuing the example, a field value of "a,b,c" with index 2 gives realId "b".
                realId = ids[indexNum - 1];
	          
	        } 
		    else
	        {
	            Debuger.LogError("表中不存在字段或该字段下没有填数据：+"+ fieldName +"+   MonsterId:" + id + "  name:" + ai.GetRootGameObject().name);
	            return;
	        }


            // Each failure above logs an error and returns before any stats are assigned.
            if(!DataSingleton<MonsterMgr>.instance.IdDataDic.ContainsKey(realId))
             {
                  Debuger.LogError("Monster Error, id:" + id  + " name:" + ai.GetRootGameObject().name + "  Ids:" + sceneMonsterIds);
                 return;
             }

            }
		}
        else
        {
           realId = id;
                    
           // Climb_Tower does not use the raw id but maps it through climbTowerMgr, which also
           // receives the AI.
           if(GameControl.instance.gameType == GameType.Climb_Tower)
           {
             realId = DataSingleton<climbTowerMgr>.instance.GetMonsterIDByIds(id, ai);
           }
        }
       
        // Summoner monsters always use the raw id, whatever either branch above produced.
        if(ai.IsSummonerMonster)
            {
                realId = id;

            }
       
        Dictionary<string, string> monsterData = DataSingleton<MonsterMgr>.instance.IdDataDic[realId];
     


        if ( monsterData != null )
        {
            HeroCreator.AssemblyAttr(ai, monsterData,false);
            // Appending string.Empty turns the key into its string form for the dictionary lookup.
            ai.AIModelName = monsterData[MonsterKey.model + string.Empty];
        }

    }

    /// <summary>
    /// 创建展示的模型，里面会把其它mono组件干掉除了了sound和Animation，NguiParticle组件，然后注意给返回最外层的对象设置layer
    /// </summary>
    public static GameObject CreateShowModel(string modelName,UIPanel parentPanel = null)
    {

        GameObject model = null;
        // Only this model loads from the ShowPlayers folder with a "show_" prefix.
        if (modelName == "boss_ironman_boss")
        {
            model = MonoSingleton<ResourceManager>.instance.Load("Roles/ShowPlayers/show_" + modelName, typeof(GameObject), false, false) as GameObject;
        }
        else {
            model = MonoSingleton<ResourceManager>.instance.Load("AIModel/" + modelName, typeof(GameObject), false, false) as GameObject;
        }

        if(model == null)
        {
            return null;
        }
            
        GameObject tempModel = UnityEngine.Object.Instantiate(model) as GameObject;
        // Unloading comes after Instantiate, so the instance already exists when the loaded asset
        // is released.
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("AIModel/" + modelName);

        MonoBehaviour[] componts = tempModel.GetComponentsInChildren<MonoBehaviour>();

        // Keeps effect, animation, sound and NguiParticle behaviours so the model still plays
        // visuals; every other script is destroyed.
        foreach (MonoBehaviour item in componts)
        {
            if (item is EffectController)
            {
                continue;
            }

            if (item is NcEffectBehaviour)
            {
                continue;
            }

            if (item is AnimationController || item is SoundController || item is NguiParticle)
            {
                continue;
            }

            UnityEngine.Object.Destroy(item);
        }
        // Makes sure the root has an NguiParticle and ties it to the given panel, which may be
        // null.
        NguiParticle nguiParticle = tempModel.gameObject.GetComponent<NguiParticle>() == null ? tempModel.gameObject.AddComponent<NguiParticle>() : tempModel.gameObject.GetComponent<NguiParticle>();
        nguiParticle.parentPanel = parentPanel;

        AnimationController animationController = tempModel.GetComponentInChildren<AnimationController>();
        // Expects an AnimationController somewhere in the hierarchy with an "idle" clip, which is
        // set to loop.
        animationController.animation["idle"].wrapMode = WrapMode.Loop;
        animationController.animation.Play("idle");

        // A centre at 1.26 with height 3.25 spans from about -0.37 to 2.89 on the local Y axis.
        CapsuleCollider capsuleCollider = tempModel.AddComponent<CapsuleCollider>();
        capsuleCollider.center = new Vector3(0, 1.26f, 0);
        capsuleCollider.radius = 1f;
        capsuleCollider.height = 3.25f;

        return tempModel;
    }
}

/*
 * Holds the client-side scene manager, kept as a single shared object in GameCenter.sceneMng, and
 * applies server messages to AI units looked up by user name through LevelManager. CreateNew
 * reuses an existing manager, resetting it through UnRegist before Regist runs again.
 * UserActionHandler applies one command per call, while UserUpdate walks a map of user names to
 * state dictionaries and forwards hp, position and target to each unit.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 场景管理
/// </summary>
public class SceneMng 
{

    public static SceneMng CreateNew()
    {
        // The first call creates the manager; later calls keep the same object but reset it before
        // registering again.
        if (GameCenter.sceneMng == null)
        {
            GameCenter.sceneMng = new SceneMng();
        }
        else
        {
            GameCenter.sceneMng.UnRegist();
        }
        GameCenter.sceneMng.Regist();
        return GameCenter.sceneMng;
    }

    private void Regist()
    {
    }


    private void UnRegist()
    {
        ResetData();
    }

    private void ResetData()
    {
    }

    public void UserActionHandler(string _userName, int _skillIndex, int _actionID)
    {
        AI ai = MonoSingleton<LevelManager>.instance.GetAiByName(_userName);
        if (ai != null)
        {
            switch (_actionID)
            {
                case 1://移动
                    ai.serverSkillIndex = _skillIndex;
                    break;
                case 2://技能
                    ai._skillManager.UseSkill(_skillIndex,false);
                    break;
                default:
                    Debuger.LogError("未知指令:" + _actionID);
                    break;
            }
        }
        else
        {
            Debuger.LogError("找不到操作对象:" + _userName);
        }
    }

    /// <summary>
    /// 用户更新状态信息
    /// </summary>
    public void UserUpdate(Dictionary<object, object> _data)
    {
        if(_data == null)
        {
            return;
        }
        foreach (KeyValuePair<object, object> _kvp in _data)
        {
            string _userName = _kvp.Key as string;
            Dictionary<object, object> _info = _kvp.Value as Dictionary<object, object>;
            UserUpdate(_userName, _info);
        }
    }

    protected void UserUpdate( string _userName , Dictionary<object,object> _info )
    {
        AI ai = MonoSingleton<LevelManager>.instance.GetAiByName(_userName);
        if(ai != null)
        {
            // The direct unboxing casts need values boxed as exactly int and float, or they throw
            // InvalidCastException; a missing key throws KeyNotFoundException.
            int hp = (int)_info["hp"];
            float x = (float)_info["x"];
            float y = (float)_info["y"];
            float z = (float)_info["z"];
            string target = _info["target"] as string;
            ai.UpdateGuildPvpAI(hp,x,y,z,target);
        }
    }
}

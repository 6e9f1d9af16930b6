/*
 * Keeps opponent user rows and sends match replies on to the role and talent tables. Each handler
 * reads the reply's data object and applies its user list here and its roles to PvpUserRolesMgr.
 * When talents are present they go to PvpUserTalentMgr. The handlers differ in field names, and
 * one merges three team lists into a single roles list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PvpUserMgr : DataSingleton<PvpUserMgr>
{
    public object myUserData;//玩家自己的数据
    public List<LightFightUserModel> lightBattleUsers;
    public Dictionary<string, TalentState> talentStateDic = new Dictionary<string, TalentState>();//天赋状态集合

    public PvpUserMgr()
    {
    }

    /// <summary>
    /// talentStateDic is cleared before each new user list is applied, which drops states from the
    /// previous match data.
    /// </summary>
    public override void ApplyDataBase(List<object> values)
    {
        talentStateDic.Clear();
        base.ApplyDataBase(values);
    }

    public Dictionary<string, string> GetPvpUserData(string uid)
    {
        if (idDataDic.ContainsKey(uid))
        {
            return idDataDic[uid];
        }

        return null;
    }
    #region 匹配接口
    /// <summary>
    /// 普通竞技场匹配接口数据
    /// </summary>
    public void OnMatchData(object datas)
    {
        Dictionary<string, object> dict = datas as Dictionary<string, object>;

        // A reply without data changes nothing. Talents are optional, and when they are absent the
        // talent table is not touched.
        if (dict.ContainsKey("data"))
        {
            Dictionary<string, object> data = dict["data"] as Dictionary<string, object>;
            List<object> users = data["users"] as List<object>;
            DataSingleton<PvpUserMgr>.instance.ApplyDataBase(users);
            List<object> roles = data["roles"] as List<object>;
            DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(roles);

            if(data.ContainsKey("talents"))
            {
                List<object> talents = data["talents"] as List<object>;
                DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(talents);
            }
        }
    }

    /// <summary>
    /// 封神台匹配数据
    /// </summary>
    public void GodPvpOnMatchData(object datas)
    {
        Dictionary<string, object> dict = datas as Dictionary<string, object>;

        if (dict.ContainsKey("data"))
        {
            Dictionary<string, object> data = dict["data"] as Dictionary<string, object>;
            List<object> users = data["match_user_info"] as List<object>;
            DataSingleton<PvpUserMgr>.instance.ApplyDataBase(users);
          
            // The three teams' roles are joined in the order team1, team2, team3 and applied in a
            // single call. With 3 roles per team, ApplyDataBase receives 9 entries.
            List<object> datasRoles = new List<object>();
            List<object> one = data["team1"] as List<object>;
            List<object> two = data["team2"] as List<object>;
            List<object> three = data["team3"] as List<object>;
            datasRoles.AddRange(one);
            datasRoles.AddRange(two);
            datasRoles.AddRange(three);
            DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(datasRoles);

            if (data.ContainsKey("talents"))
            {
                List<object> talents = data["talents"] as List<object>;
                DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(talents);
            }
        }
    }

    /// <summary>
    /// 世界boss挑战数据
    /// </summary>
    public void WorldBossRobOnMatchData(object datas)
    {
        Dictionary<string, object> dict = datas as Dictionary<string, object>;

        if (dict.ContainsKey("data"))
        {
            Dictionary<string, object> data = dict["data"] as Dictionary<string, object>;
            List<object> users = data["users"] as List<object>;
            DataSingleton<PvpUserMgr>.instance.ApplyDataBase(users);
            List<object> roles = data["roles"] as List<object>;
            DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(roles);
            // Logs the role table as JSON right after it is filled.
            Debug.Log("PvpUserRolesMgr.instance.ApplyDataBase data=" + MiniJSON.Json.Serialize(DataSingleton<PvpUserRolesMgr>.instance.IdDataDic));

            if (data.ContainsKey("talents"))
            {
                List<object> talents = data["talents"] as List<object>;
                DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(talents);
            }
        }
    }

    #endregion

    /// <summary>
    /// 通过对手uid获取对手等级信息
    /// </summary>
    public int GetLevel(string pvpUid)
    {
        // The stored exp is parsed and turned into a level on the user experience curve given by
        // ExpKey.userExp.
        int exp = int.Parse(_GetValueByPropertyName(pvpUid, UserKey.exp.ToString()));
        int level = DataSingleton<ExpMgr>.instance.GetLevelByExp(exp, ExpKey.userExp);

        return level;
    }

    /// <summary>
    /// Names uid as the main key field; the lookups in this class pass a uid as the row id.
    /// </summary>
    public override string GetMainKey()
    {
        return "uid";
    }
}

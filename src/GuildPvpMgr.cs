/*
 * Holds hero data for a guild PvP fight. ApplyGuildPvpData splits a server response into the
 * player's heroes (userData1) and the enemy's heroes (userData2), each stored as string columns
 * keyed by hero id. Battle code then reads columns through GetHeroDataByEnum, which chooses the
 * side by whether the AI's root GameObject name contains "Enemy". GetSkillLevels and
 * GetHeroSkinIcon build on those reads, so the data must be applied before an AI asks for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class GuildPvpMgr : DataSingleton<GuildPvpMgr>
{
    public Dictionary<string, Dictionary<string, string>> playerDic = new Dictionary<string, Dictionary<string, string>>();
    public Dictionary<string, Dictionary<string, string>> enemyDic = new Dictionary<string, Dictionary<string, string>>();

    public GuildPvpMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }

    public string GetHeroDataByEnum(string _heroID, UserRolesKey _key, bool _isEnemy)
    {
        // An unknown hero logs an error and returns an empty string; a known hero missing the
        // column throws KeyNotFoundException.
        if (_isEnemy && enemyDic.ContainsKey(_heroID))
            return enemyDic[_heroID][_key.ToString()];

        if (!_isEnemy && playerDic.ContainsKey(_heroID))
            return playerDic[_heroID][_key.ToString()];

        Debuger.LogError("找不到英雄数据: _heroID:" + _heroID + ",_key:" + _key + ",_isEnemy:" + _isEnemy);
        return string.Empty;
    }

    public string GetHeroDataByEnum(string _heroID, UserRolesKey _key, AI _ai)
    {
        return GetHeroDataByEnum(_heroID, _key, _ai.GetRootGameObject().name.Contains("Enemy"));
    }

    public string GetHeroDataByEnum(UserRolesKey _key, AI _ai)
    {
        return GetHeroDataByEnum(_ai.data.heroID, _key, _ai.GetRootGameObject().name.Contains("Enemy"));
    }
    
    /// <summary>  
    /// 获得技能信息   
    /// </summary>   
    /// <returns></returns>
    public int[] GetSkillLevels(AI _ai)
    {
        string id = _ai.data.heroID;
        string jsonData = GetHeroDataByEnum(id, UserRolesKey.skills, _ai);
        List<object> lstUserSkill = Json.Deserialize(jsonData) as List<object>;
        // The array has one slot more than the skill list; the extra last slot holds a value
        // derived from the star level.
        int[] arrSkill = new int[lstUserSkill.Count + 1];

        for (int i = 0; i < lstUserSkill.Count; i++)
        {
            arrSkill[i] = int.Parse(lstUserSkill[i] + string.Empty);
        }

        int starLv = int.Parse(GetHeroDataByEnum(id, UserRolesKey.starlv, _ai));

        // Stars below 6 give 0, otherwise stars minus 5; for example, starlv 7 puts 2 in the last
        // slot.
        if (starLv < 6)
            arrSkill[arrSkill.Length - 1] = 0;
        else
            arrSkill[arrSkill.Length - 1] = starLv - 5;

        return arrSkill;
    }

    public string GetHeroSkinIcon(AI _ai)
    {
        string cid = GetHeroDataByEnum(UserRolesKey.cid, _ai);  
        string icon = string.Empty;



        //皮肤id判断
        string skinid = GetHeroDataByEnum(UserRolesKey.skinId, _ai);
        // A set skinId picks that skin's icon. Otherwise the first skin row whose heroId matches
        // the role table's heroId for this cid is used, and the icon stays empty if none matches.
        if (!string.IsNullOrEmpty(skinid))
        {
            icon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinid, HeroSkinKey.icon);
        }
        else
        {
            //加入皮肤判断
            string heroid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);
            foreach (KeyValuePair<string, Dictionary<string, string>> dicdata in DataSingleton<HeroSkinMgr>.instance.IdDataDic)
            {
                if (dicdata.Value[HeroSkinKey.heroId.ToString()] == heroid)
                {
                    icon = dicdata.Value[HeroSkinKey.icon.ToString()];
                    break;
                }
            }
        }
        return icon;
    
    }

    public void ApplyGuildPvpData(object datas)
    {
        Dictionary<string, object> demo = datas as Dictionary<string, object>;
        if (demo.ContainsKey("data"))
        {
            Dictionary<string, object> data = demo["data"] as Dictionary<string, object>;

            // Each side is replaced only when its roles list is present; a missing userData leaves
            // that side's previous heroes in place.
            if (data.ContainsKey("userData1"))
            {
                Dictionary<string, object> userData1 = data["userData1"] as Dictionary<string, object>;

                if (userData1.ContainsKey("roles"))
                {
                    List<object> rolesPlayer = userData1["roles"] as List<object>;
                    ApplyRoles2Dic(rolesPlayer, playerDic);
                }
            }
                
            if (data.ContainsKey("userData2"))
            {
                Dictionary<string, object> userData2 = data["userData2"] as Dictionary<string, object>;

                if (userData2.ContainsKey("roles"))
                {
                    List<object> rolesEnemy = userData2["roles"] as List<object>;
                    ApplyRoles2Dic(rolesEnemy, enemyDic);
                }
            }
        }
    }
    
    protected void ApplyRoles2Dic(List<object> _roles, Dictionary<string, Dictionary<string, string>> _targetDic)
    {
        // Clearing first means the dictionary holds only the heroes of the latest response.
        _targetDic.Clear();
        
        foreach (object oRoles in _roles)
        {
            Dictionary<string, object> dicRole = (Dictionary<string, object>)oRoles;
            Dictionary<string, string> dicRoleRecord = new Dictionary<string, string>();

            foreach (KeyValuePair<string, object> pair in dicRole)
            {
                // A key seen twice in one role keeps its first value; each value is stored as its
                // ToString text.
                if (!dicRoleRecord.ContainsKey(pair.Key.ToString()))
                    dicRoleRecord.Add(pair.Key, pair.Value.ToString());
            }

            // Roles sharing an id overwrite each other, so the last one wins.
            _targetDic[dicRoleRecord["id"]] = dicRoleRecord;
        }

        Debug.Log("_targetDic:" + _targetDic.Count);
    }

    public void ReqGuildPvpData()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("tuid1", 10000033);
        data.Add("tuid2", 10000079);
        // Sends request 12101 with two fixed tuid values.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("12101", data, true);

    }
   
}

/*
 * Keeps guild instance data in two places: rows in IdDataDic matched by scene (cid) and guild
 * (gid), and a flat dataDic of column values. Row reads need both ids, while SetGuildListValues
 * matches only the scene, so it updates that scene's rows for every guild. SetValue, ApplyLoadData
 * and SetValues write the flat map and broadcast "RefreshGuildHall" on every write.
 */
using System.Collections.Generic;
using UnityEngine;


public class Guild_fbMgr : DataSingleton<Guild_fbMgr>
{

    public Guild_fbMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }
    
    public string GetGuildSceneInfor(string SceneID, string GuildID, Guild_fbKey guildfb)
    {
        string ret = string.Empty;

        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Both ids must match; the last matching row wins, and an empty string means no match.
            if (dicInfo.Value[Guild_fbKey.cid.ToString()] == SceneID && dicInfo.Value[Guild_fbKey.gid.ToString()]==GuildID)
                ret = dicInfo.Value[guildfb.ToString()];
        }

     return ret;
    
    }
    /// <summary>
    /// 根据唯一ID设置数据的值
    /// </summary>
    /// <param name="SceneID"></param>
    /// <param name="Values"></param>
    /// <param name="guildFbkey"></param>
    public void SetGuildListValues(string SceneID, string Values, Guild_fbKey guildFbkey)
    {
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_fbKey.cid.ToString()] == SceneID)
                dicInfo.Value[guildFbkey.ToString()] = Values;
           
        }
    }
    
    

    public string GetValue(Guild_fbKey ColomnName)
    {
        if (dataDic.Count > 0)
        {
            // Throws KeyNotFoundException for a missing column once the map is non-empty; returns
            // null only while the map is empty.
            return dataDic[ColomnName.ToString()];
        }
        return null;
    }

    public void ApplyLoadData(Dictionary<string, object> datas)
    {
        foreach (KeyValuePair<string, object> kv in datas)
        {
            SetValue(kv.Key, kv.Value.ToString());
        }
    }

    public void SetValue(string property, string val)
    {
        if (string.IsNullOrEmpty(property))
        {
            Debuger.LogError("property value error!");
            return;
        }

        if (dataDic.ContainsKey(property))
            dataDic[property] = val;
        else
            dataDic.Add(property, val);

        Messenger.Broadcast("RefreshGuildHall");
    }

    public void SetValues(string SceneID, string Values, Guild_fbKey gFBK)
    {
        // SceneID is not used; the value lands in the flat map under the key's name.
        SetValue(gFBK.ToString(), Values);
        
    }
    

    void Start()
    {

    }


    void Update()
    {
    }



}

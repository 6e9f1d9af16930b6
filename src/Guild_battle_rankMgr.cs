/*
 * Looks up guild battle ranking rows by rank, by guild id, or by position in the protoss order
 * list. Each lookup scans all rows without stopping, so the last match wins, and returns an empty
 * string when nothing matches. GuildMemberMgr and Guild_winMgr depend on GetValueByGuildID to
 * resolve guild names and icons.
 */
using System.Collections.Generic;
using UnityEngine;


public class Guild_battle_rankMgr : DataSingleton<Guild_battle_rankMgr>
{

    public Guild_battle_rankMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }
    /// <summary>
    /// 获得工会信息Guild_battle_rank
    /// </summary>
    /// <param name="Rank"></param>
    /// <param name="KeyValue"></param>
    /// <returns></returns>
    public string GetValue(int Rank, Guild_battle_rankKey KeyValue)
    {
        string ret = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_battle_rankKey.rank.ToString()] == Rank.ToString())
                ret = dicInfo.Value[KeyValue.ToString()];
        }
        return ret;

      
    }

    public string GetValueByGuildID(string GuildID, Guild_battle_rankKey keys)
    {
        string ret = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_battle_rankKey.gid.ToString()] == GuildID)
                ret = dicInfo.Value[keys.ToString()];
        }
        return ret;

     
    }

    public string GetValueByProtossOrder(int Number, Guild_battle_rankKey Keys)
    {
        string ret = string.Empty;
        // Reads rows from Tools.GetGuildProtossList rather than this singleton's own table,
        // matching on each row's rank column.
        List<object> ProtossOrderList = Tools.GetGuildProtossList();
          

        for (int i = 0; i < ProtossOrderList.Count; i++)
        {
            Dictionary<string, string> UserData = ProtossOrderList[i] as Dictionary<string, string>;
            if (UserData[Guild_battle_rankKey.rank.ToString()].ToString() == Number.ToString())
            {
                // Each list entry must be a Dictionary<string, string> holding rank and the
                // requested column; otherwise the lookup throws.
                ret = UserData[Keys.ToString()];
            }
          
        }
        

        return ret;
    
    }

    void Start()
    {

    }


    void Update()
    {
    }

}

/*
 * Resolves the winning or losing guild of a battle type (ftype) to a name, icon or other column
 * from Guild_battle_rankMgr. Each row records a loser gid (fgid) and a winner gid (wgid), and the
 * last row with the requested ftype decides. The first overload starts from a localized
 * placeholder text and selects by Rtype. The second returns an empty string when nothing is found.
 */
using System.Collections.Generic;
using UnityEngine;


public class Guild_winMgr : DataSingleton<Guild_winMgr>
{

    public Guild_winMgr()
    {
    }

    public string GetGuildInfor(string Ftype, string Rtype,bool GuildIcon=false)
    {
        string ret = DataSingleton<LocalizationMgr>.instance.GetValue("暂无");
        string Ids = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_winKey.ftype.ToString()] == Ftype)
            {
                // Rtype "0" picks the loser and "1" the winner; any other value leaves Ids empty,
                // so the placeholder is returned.
                if (Rtype == "0")
                {
                    Ids = dicInfo.Value[Guild_winKey.fgid.ToString()];
                }
                if (Rtype == "1")
                {
                    Ids = dicInfo.Value[Guild_winKey.wgid.ToString()];
                }
            }
        }
        if (!string.IsNullOrEmpty(Ids))
        {
            // If the guild id is missing from the rank table, the result becomes an empty string
            // rather than the placeholder.
            if (GuildIcon)
            {
                ret = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(Ids, Guild_battle_rankKey.gicon);
            }
            else
            {
                ret = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(Ids, Guild_battle_rankKey.gname);
            }
        }

        return ret;
    
    }

    public string GetGuildInfor(string Ftype, bool IsWin,Guild_battle_rankKey keys)
    {
        string ret = string.Empty;

        string Ids = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_winKey.ftype.ToString()] == Ftype)
            {
                if (IsWin)
                {
                    Ids = dicInfo.Value[Guild_winKey.wgid.ToString()];
                }
                else
                {
                    Ids = dicInfo.Value[Guild_winKey.fgid.ToString()];
                }
            }
          
          
        }

        if (!string.IsNullOrEmpty(Ids))
        {
            ret = DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(Ids, keys);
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

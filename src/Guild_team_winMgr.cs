/*
 * Answers team battle results from two sources. IdDataDic rows hold an id, a winner (wid) and a
 * loser (fid). UserDatas is a map of player records, each holding id, gid and other fields. Each
 * wid or fid is looked up in UserDatas to find that player's guild, so UserDatas must be filled
 * before these methods give results. Every lookup scans all entries and keeps the last match.
 */
using System.Collections.Generic;
using UnityEngine;


public class Guild_team_winMgr : DataSingleton<Guild_team_winMgr>
{
    public Dictionary<string, object> UserDatas = new Dictionary<string, object>();

    public Guild_team_winMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }

    /// <summary>
    /// 通过自己的GID获得胜利数
    /// </summary>
    /// <param name="Gid"></param>
    /// <returns></returns>
    public string GetWinNumber(string Gid,bool IsWin)
    {
        
        
        int ret = 0;
        
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            string str = string.Empty;
            // IsWin counts the winner column, otherwise the loser column; for example, three rows
            // whose winners are two players from Gid and one from elsewhere give "2".
            if (IsWin)
            {
                str = dicInfo.Value[Guild_team_winKey.wid.ToString()];
            }
            else
            {
                str = dicInfo.Value[Guild_team_winKey.fid.ToString()];
            }
            
            // Empty slots are skipped, so rows without a player on that side never count.
            if (!string.IsNullOrEmpty(str))
            {
                if (GetUserInforS(str, GuildUserDataKey.gid) == Gid)
                    ret += 1;
            }
          
        
        }
        return ret.ToString();
    }


    /// <summary>
    /// 通过位置获得对应的信息
    /// </summary>
    public string GetUserInforByGuildID(string Gid, GuildUserDataKey keys,string Ids)
    {
        string ret = string.Empty;
        string WId = string.Empty;
        string FId = string.Empty;
        string UId = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_team_winKey.id.ToString()] == Ids)
            {
                WId = dicInfo.Value[Guild_team_winKey.wid.ToString()];
                FId = dicInfo.Value[Guild_team_winKey.fid.ToString()];
            }
        }
        // When both sides belong to Gid, the loser check runs second and its player is used.
        if (GetUserInforS(WId, GuildUserDataKey.gid) == Gid)
        {
            UId = WId;
        }
        if (GetUserInforS(FId, GuildUserDataKey.gid) == Gid)
        {
            UId = FId;
        }
        // If neither side belongs to Gid, or no row has id Ids, the result is an empty string.
        if (!string.IsNullOrEmpty(UId))
        {
            ret = GetUserInfor(UId, keys);
        }
        return ret;
   
    }

    public bool GetUserWinOrLose(string Gid,string Ids)
    {
        bool ret = false;
        string WId = string.Empty;
        string FId = string.Empty;
        string UId = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_team_winKey.id.ToString()] == Ids)
            {
                WId = dicInfo.Value[Guild_team_winKey.wid.ToString()];
                FId = dicInfo.Value[Guild_team_winKey.fid.ToString()];
            }
        }
        if (GetUserInforS(WId, GuildUserDataKey.gid) == Gid)
        {
            ret = true;
        }
        if (GetUserInforS(FId, GuildUserDataKey.gid) == Gid)
        {
            // A loser from Gid overrides a winner from Gid; false is also returned when neither
            // side belongs to it.
            ret = false;
        }
        return ret;
    }

    /// <summary>
    /// 通过玩家的uid获取信息
    /// </summary>
    /// <param name="Uid">玩家的UID</param>
    /// <param name="Keys"></param>
    /// <returns></returns>
    public string GetUserInfor(string Uid, GuildUserDataKey Keys)
    {
        string ret = string.Empty;
        foreach (KeyValuePair<string, object> dicInfo in UserDatas)
        {
            Dictionary<string, object> userData = dicInfo.Value as Dictionary<string, object>;

            // Each record needs id and the requested key; ToString on a null value throws.
            if (userData[GuildUserDataKey.id.ToString()].ToString() == Uid)
            {
                ret = userData[Keys.ToString()].ToString();
            
            }
                
        }
        return ret;
    
    }

    public string GetUserInforS(string id, GuildUserDataKey Keys)
    {

        string ret = string.Empty;
        foreach (KeyValuePair<string, object> dicInfo in UserDatas)
        {
            Dictionary<string, object> userData = dicInfo.Value as Dictionary<string, object>;

            // Performs the same scan as GetUserInfor, matching the record's id field.
            if (userData[GuildUserDataKey.id.ToString()].ToString() == id)
            {
                ret = userData[Keys.ToString()].ToString();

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

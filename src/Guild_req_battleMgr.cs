/*
 * Tracks guild battle request rows, one per player uid, each with an idx column. Lookups by the
 * current player's uid, by any uid or by idx scan all rows and return the last match or an empty
 * string. SetValueByUid writes idx for a player, and IsSendedTeamData reports whether any row has
 * an idx of 1 or more.
 */
using System.Collections.Generic;
using UnityEngine;


public class Guild_req_battleMgr : DataSingleton<Guild_req_battleMgr>
{

    public Guild_req_battleMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }

    public string GetUserData(Guild_req_battleKey keys)
    {
        string ret = string.Empty;
        string Uid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
      
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_req_battleKey.uid.ToString()] == Uid)
            {
                ret = dicInfo.Value[keys.ToString()];
            }
        
        }
             

        return ret;

      
    }

    /// <summary>
    /// 根据UID获取对应的数据
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="keys"></param>
    /// <returns></returns>
    public string GetValueByUid(string uid, Guild_req_battleKey keys)
    {
        string ret = string.Empty;

      
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_req_battleKey.uid.ToString()] == uid)
            {
                ret = dicInfo.Value[keys.ToString()];
            }

        }


        return ret;


    }

    public string GetValueByIdx(int Idx, Guild_req_battleKey Keys)
    {
        string ret = string.Empty;

        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Compares idx as text, so "01" in the data does not match Idx 1.
            if (dicInfo.Value[Guild_req_battleKey.idx.ToString()] == Idx.ToString())
            {
                ret = dicInfo.Value[Keys.ToString()];
            }

        }

        return ret;
    
    }

    public bool IsSendedTeamData()
    {
        bool ret = false;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            string data = dicInfo.Value[Guild_req_battleKey.idx.ToString()];
            // Empty idx values are skipped; a non-numeric one makes int.Parse throw
            // FormatException.
            if (!string.IsNullOrEmpty(data))
            {
                // Any row with an idx of at least 1 makes the result true; 0 or negative values do
                // not count.
                if (int.Parse(data) >= 1)
                {
                    ret = true; 
                }
            }
        }

        return ret;
    

    
    }

    /// <summary>
    /// 根据Uid设置数据
    /// </summary>
    /// <param name="Idx"></param>
    /// <param name="Uid"></param>
    public void SetValueByUid(string Idx, string Uid)
    {
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Every row with that uid gets the new idx; no row is added when none matches.
            if (dicInfo.Value[Guild_req_battleKey.uid.ToString()] == Uid)
            {
                dicInfo.Value[Guild_req_battleKey.idx.ToString()] =Idx;
            }

        }
        
    }


    void Start()
    {

    }


    void Update()
    {
    }
}

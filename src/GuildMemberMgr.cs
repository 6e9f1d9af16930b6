/*
 * Answers questions about guild members from rows that each carry a uid, a job and other member
 * columns. Most lookups find the current player by the uid stored in UserMgr and scan every row
 * without stopping, so the last matching row wins. Command rights combine the player's job with
 * whether the player's guild appears in the Guild_battle_rankMgr table, and that table must be
 * filled for the checks to pass.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuildMemberMgr : DataSingleton<GuildMemberMgr>
{

    public GuildMemberMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }

    public int GetPost()
    {
        int ret = 0;
        string OpenUID = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());

        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Returns 0 when the player has no row; int.Parse throws if the job column is not a
            // number.
            if (dicInfo.Value["uid"].ToString() == OpenUID)
            {
                string job = dicInfo.Value[GuildMemberKey.job.ToString()];
                ret = int.Parse(job);
            }
        }


        return ret;
    }
    /// <summary>
    /// 自己是否有工会指挥权限
    /// </summary>
    /// <returns></returns>
    public bool IsComeInGuildOrder()
    {
        bool ret = false;
        string GuildId = GetUInfor(GuildMemberKey.gid);
        // Needs a job of 2 or higher and a non-empty guild name for the player's gid in the battle
        // rank table.
        if (GetPost() >= 2 && !string.IsNullOrEmpty(DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(GuildId, Guild_battle_rankKey.gname)))
        {
            ret = true;
        }
        return ret;
     
    }


    public bool IsGuildFightMember()
    {
        bool ret = false;
        string GuildId = GetUInfor(GuildMemberKey.gid);
        // Only the battle rank entry matters here; the player's job is not checked.
        if (!string.IsNullOrEmpty(DataSingleton<Guild_battle_rankMgr>.instance.GetValueByGuildID(GuildId, Guild_battle_rankKey.gname)))
        {
            ret = true;
        }
        return ret;
     
    }

    /// <summary>
    /// 获取工会成员信息
    /// </summary>
    /// <param name="guildMemberK"></param>
    /// <returns></returns>
    public string GetUInfor(GuildMemberKey guildMemberK)
    {
        string ret = string.Empty;
        string OpenUID = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
        
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value["uid"].ToString() == OpenUID)
            {
                ret = dicInfo.Value[guildMemberK.ToString()];
            }
        }

        return ret;
    }

    /// <summary>
    /// 删除工会成员
    /// </summary>
    /// <param name="Uid">删除成员的id</param>
    public void DeleteMember(string Uid)
    {
        string strIndex = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value["uid"].ToString() == Uid)
            {
                // The last matching key is removed; with no match, the key passed to Remove is an
                // empty string.
                strIndex = dicInfo.Key;
            }
        }
        IdDataDic.Remove(strIndex);
    }

    public string GetGuildPresidentName()
    {
        string ret = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Job "3" marks the president; the result is an empty string if no row has it.
            if (dicInfo.Value[GuildMemberKey.job.ToString()] == "3")
                ret = dicInfo.Value[GuildMemberKey.nickname.ToString()];
        }
        return ret; 
      }

    /// <summary>
    /// 设置属性
    /// </summary>
    /// <param name="Uid"></param>
    /// <param name="MValue"></param>
    /// <param name="guildMemberKey"></param>
    public void SetValues(List<string> Uid, List<string> MValue, GuildMemberKey guildMemberKey)
    {
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Uid and MValue are paired by index, so MValue needs at least as many entries as Uid;
            // every row with a listed uid gets the paired value.
            for (int i = 0; i < Uid.Count; i++)
            {
                if (dicInfo.Value["uid"] == Uid[i])
                {
                    dicInfo.Value[guildMemberKey.ToString()] = MValue[i];
                }
            }
          
        }
     
    }
    
    public string GetMemberInfor(string Uid, GuildMemberKey guildMemberK)
    {
        string ret = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value["uid"].ToString() == Uid)
            {
                ret = dicInfo.Value[guildMemberK.ToString()];
            }
        }
        return ret;
    }

    public int GetMemberNumber()
    {
        
        int ret = 0;
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Counts rows whose job is not "0", so members with job 0 are left out of the total.
            if (dicInfo.Value[GuildMemberKey.job.ToString()].ToString() != "0")
                ret++;
        }

        return ret;
    }
}

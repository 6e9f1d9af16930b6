/*
 * Reads and writes per-player guild instance rows, each identified by a uid and an instance id
 * (fbid). GetUserValue and SetUserValue work on the current player from UserMgr and need both ids
 * to match. GetMemberValue takes any uid and does not check fbid. No table is loaded in InitData,
 * so the rows come from elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;



public class Guild_fb_dekMgr : DataSingleton<Guild_fb_dekMgr>
{
    public Guild_fb_dekMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }

    public string GetUserValue(string IndexSceneID, Guild_fb_dekKey guildKey)
    {
        string ret = string.Empty;
        string UID = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
       
        
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Without a matching row the result is an empty string.
            if (dicInfo.Value[Guild_fb_dekKey.uid.ToString()] == UID && dicInfo.Value[Guild_fb_dekKey.fbid.ToString()] == IndexSceneID)
            {
                ret = dicInfo.Value[guildKey.ToString()];
                
            }
        }
        return ret;
    }

    public void SetUserValue(string IndexSceneID, string Values, Guild_fb_dekKey guildKey)
    {

        string UID = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
      
      
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            if (dicInfo.Value[Guild_fb_dekKey.uid.ToString()] == UID && dicInfo.Value[Guild_fb_dekKey.fbid.ToString()] == IndexSceneID)
            {
                dicInfo.Value[guildKey.ToString()] = Values;
            }
        }
    }

    public string GetMemberValue(string UID, Guild_fb_dekKey guildKey)
    {
        string ret = string.Empty;
             

            string OpenUID = UID;
        
        foreach (KeyValuePair<string, Dictionary<string, string>> dicInfo in IdDataDic)
        {
            // Matches on uid alone, so for a player with rows in several instances the value comes
            // from the last row scanned.
            if (dicInfo.Value[Guild_fb_dekKey.uid.ToString()] == OpenUID)
            {
                ret = dicInfo.Value[guildKey.ToString()];

            }
        }

        return ret;
    }
    
}

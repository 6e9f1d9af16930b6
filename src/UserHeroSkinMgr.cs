/*
 * Tracks the hero skins the player owns in idDataDic, keyed by skin cid, and keeps role skin
 * choices consistent with it. Skins enter through AddSkin and are matched to heroes by looking up
 * heroId through UserRolesMgr, RoleMgr and HeroSkinMgr. When a skin is removed, roles wearing it
 * are reset to their hero's default skin. "UseHeroSkin" is broadcast per affected role so views
 * can refresh. Update throttles periodic expiry checks to once per second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserHeroSkinMgr : DataSingleton<UserHeroSkinMgr>
{
    /// <summary>
    /// Realtime timestamp of the last UpdateSkins pass; Update compares against it to run the check
    /// at most once per second.
    /// </summary>
    private float lastRefreshTime;

	public UserHeroSkinMgr()
	{
	}

    public override void InitData()
    {
        base.InitData();
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2064", null, true);
    }

    public bool HaveSkin(string skinId)
    {
        return idDataDic.ContainsKey(skinId);
    }

    /// <summary>
    /// Maps the role instance id hid to its role cid, then to a hero id. It returns the cids of
    /// owned skins whose HeroSkinMgr heroId matches that hero.
    /// </summary>
    public List<string> GetAllHaveSkins(string hid)
    {
        string cid= DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        string hero = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);
        List<string> skinIds = new List<string>();
        foreach (var item in idDataDic.Values)
        {
            string skinCid = item[UserHeroSkinKey.cid + string.Empty];
            string id= DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid,HeroSkinKey.heroId);
            if (id == hero && idDataDic.ContainsKey(skinCid))
            {
                skinIds.Add(skinCid);
            }
        }
        return skinIds;
    }

   
    /// <summary>
    /// Skips work while no skins are stored. Otherwise it runs UpdateSkins when more than one
    /// second of realtimeSinceStartup has passed since the last run.
    /// </summary>
    void Update()
    {
        if (idDataDic.Count == 0)
        {
            return;
        }
        if (Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateSkins();
        }
       
    }
    /// <summary>
    /// Expired skin ids are gathered first and removed after the loop, because RemoveSkin changes
    /// idDataDic, which cannot be modified while its values are enumerated.
    /// </summary>
    void UpdateSkins()
    {
       
        List<string> delSkinIds = new List<string>();
        foreach (Dictionary<string,string> skinDic in idDataDic.Values)
        {
            string durationTime = "0";
            if (durationTime!="0")
            {
                long useDurationTime = (long.Parse(skinDic[UserHeroSkinKey.ownTime + string.Empty]))+(int.Parse(durationTime))*1000;
                DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
                DateTime nowTime = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
                DateTime gemSkinTime = startTime.AddMilliseconds(useDurationTime);
                if (nowTime >= gemSkinTime)
                {
                    delSkinIds.Add(skinDic[UserHeroSkinKey.cid + string.Empty]);
                }
            }
        }
        for (int i = 0; i < delSkinIds.Count; i++)
        {
            RemoveSkin(delSkinIds[i]);
        }
    }

    /// <summary>
    /// Removes an owned skin, then repairs role state in two stages. Every role wearing the skin
    /// gets the default skin from GetSkinIdByCid and a "UseHeroSkin" broadcast. If no role was
    /// wearing it, the method finds the skin's hero and broadcasts for each role of that hero so
    /// lists showing the skin refresh.
    /// </summary>
    public void RemoveSkin(string skinId)
    {
        bool tempRole = false;
        if (idDataDic.ContainsKey(skinId))
        {
            idDataDic.Remove(skinId);
        }
       
        foreach (var item in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values)
        {
            if (item[UserRolesKey.skinId + string.Empty] == skinId)
            {

              
                string id=item[UserRolesKey.id + string.Empty];
                
                item[UserRolesKey.skinId + string.Empty] = DataSingleton<HeroSkinMgr>.instance.GetSkinIdByCid(item[UserRolesKey.cid + string.Empty]);
                Messenger<string, bool>.Broadcast("UseHeroSkin", id, true);
                tempRole = true;
            }
        }
        // Returning here means the hero-wide broadcast below runs only when no role had the skin
        // equipped.
        if (tempRole)
        {
            return;
        }
        string tempHeroId = string.Empty;
       
        // Scans all skin definitions; if several share the id, the last match sets tempHeroId. If
        // none match, tempHeroId stays empty and only roles whose hero id is empty are broadcast.
        foreach (var item in DataSingleton<HeroSkinMgr>.instance.IdDataDic.Values)
        {
            if (item[HeroSkinKey.id + string.Empty] == skinId)
            {
                tempHeroId = item[HeroSkinKey.heroId + string.Empty];
            }
        }
        
        foreach (var item in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values)
        {
            string id=item[UserRolesKey.id + string.Empty];
            string cid=item[UserRolesKey.cid + string.Empty];
            string tempid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId + string.Empty);
            if (tempid == tempHeroId)
            {
                Messenger<string, bool>.Broadcast("UseHeroSkin", id, true);
            }

        }

    }

    public void RemoveSkins(List<object> delSkins)
    {
        for (int i = 0; i < delSkins.Count; i++)
        {
            string skinId = delSkins[i].ToString();
            RemoveSkin(skinId);
        }
       
    }

    /// <summary>
    /// Stores a copy of the skin data with every value turned into a string, keyed by its cid. A
    /// cid already present is ignored, so the first data stored for a skin wins.
    /// </summary>
    public void AddSkin(Dictionary<string,object> dic)
    {
         Dictionary<string, string> data = new Dictionary<string, string>();
         foreach (KeyValuePair<string, object> kvp in dic)
         {
             if (!data.ContainsKey(kvp.Key.ToString()))
             {
                 data.Add(kvp.Key, kvp.Value.ToString());
             }
         }
         if (!idDataDic.ContainsKey( dic[UserHeroSkinKey.cid + string.Empty].ToString()))
        {
            idDataDic.Add(dic[UserHeroSkinKey.cid + string.Empty].ToString(),data);
        }
    }

    public void AddSkin(List<object> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Elements that are not dictionaries become null here, and AddSkin then fails while
            // enumerating them.
            Dictionary<string, object> dic = list[i] as Dictionary<string, object>;
            AddSkin(dic);
        }
    }
    /// <summary>
    /// Updates the role's skinId only when UserRolesMgr knows the id, but always broadcasts
    /// "UseHeroSkin" with false, unlike the true used by RemoveSkin.
    /// </summary>
    public void UseHeroSkin(Dictionary<string, object> dic)
    {
        string id = dic["id"].ToString();
        Dictionary<string, string> tempDic=DataSingleton<UserRolesMgr>.instance.GetValuesById(id);
        if (tempDic != null)
        {
            tempDic[UserRolesKey.skinId + string.Empty] = dic["skinId"].ToString();
        }
        Messenger<string, bool>.Broadcast("UseHeroSkin", id, false);
    }
    /// <summary>
    /// Uses the same role-to-hero lookup as GetAllHaveSkins and returns every stored skin cid whose
    /// hero matches.
    /// </summary>
    public List<string> GetAllSkins(string hid)
    {
        string userCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        string userHero = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(userCid, RoleKey.heroId);

        List<string> skinIds = new List<string>();
        foreach (var item in idDataDic.Values)
        {
            string skinCid = item[UserHeroSkinKey.cid + string.Empty];
            string hero = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinCid, HeroSkinKey.heroId);
            if (hero == userHero)
            {
                skinIds.Add(skinCid);
            }
        }
        return skinIds;
    }

}

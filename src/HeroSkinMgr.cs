/*
 * Resolves which skin a hero shows and reads skin columns from type_heroSkin.txt. Hero ids are
 * matched through the normal or PvP user-role tables and RoleMgr. When a role has no chosen skin,
 * a default is picked from skins whose unlockLv fits the quality held in the last digit of the
 * hero's cid. GetHeroSkinData chains these lookups to fill a SkinHeroData with icon, model, awake
 * model and frame names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Display asset names for one hero, as filled by GetHeroSkinData.
/// </summary>
public class SkinHeroData
{
    public string model;
    public string awakeModel;
    public string stepBg;
    public string stepBorder;
    public string icon;
}
public class HeroSkinMgr : DataSingleton<HeroSkinMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_heroSkin.txt");
    }
    public string GetSkinId(string hid, bool isPvp = false)
    {
        // hid is first tried as a user-role key. A skinId of "0" or empty falls back to the
        // default skin for the role's cid, and a hid that is not a key is treated as a cid.
        Dictionary<string, Dictionary<string, string>> curDic = isPvp ? DataSingleton<PvpUserRolesMgr>.instance.IdDataDic : DataSingleton<UserRolesMgr>.instance.IdDataDic;
        if (curDic.ContainsKey(hid))
        {
            Dictionary<string, string> roleRow = curDic[hid];
            string skinId = roleRow[UserRolesKey.skinId.ToString()];
            if (skinId == "0" || string.IsNullOrEmpty(skinId))
            {
                string Hcid = roleRow[UserRolesKey.cid.ToString()];
                skinId = GetSkinIdByCid(Hcid);
            }
            return skinId;
        }
        else
        {
            return GetSkinIdByHeroId(hid, isPvp);
        }
    }
    public string GetSkinAttriByCid(string cid)
    {
        // Returns the attrAdd column of skin row cid; a missing or empty cid logs a message and
        // returns empty.
        if (string.IsNullOrEmpty(cid) || !idDataDic.ContainsKey(cid)) 
        {
            Debug.Log("没有皮肤属性");
            return string.Empty;
        }
        return idDataDic[cid]["attrAdd"];
    }
    //将attr1&3 --- Atk+3
    public string ChangeAttriToNormal(string attr)
    {
        if(string.IsNullOrEmpty(attr))
        {
            return string.Empty;
        }
        // Expects at least one '&': e.g. "attr1&3" becomes the localized text for attr1 followed
        // by "+3". Input with no '&' throws on parts[1].
        string[] parts = attr.Split('&');
        return DataSingleton<LocalizationMgr>.instance.GetValue(parts[0]) + "+" + parts[1];
    }
    public string GetSkinIdByHeroId(string HeroId, bool isPvp = false)
    {
        string skinId = string.Empty;
        Dictionary<string, Dictionary<string, string>> curDic = isPvp ? DataSingleton<PvpUserRolesMgr>.instance.IdDataDic : DataSingleton<UserRolesMgr>.instance.IdDataDic;
        // The last role row with that cid wins. A stored "0" is returned as is, and only an empty
        // result falls back to GetSkinIdByCid.
        foreach (KeyValuePair<string, Dictionary<string, string>> kvp in curDic)
        {
            if (kvp.Value[UserRolesKey.cid.ToString()] == HeroId)
            {
                skinId = kvp.Value[UserRolesKey.skinId.ToString()];
            }
        }
        if (string.IsNullOrEmpty(skinId))
        {
            skinId = GetSkinIdByCid(HeroId);
        }
        return skinId;
    }
    
    public string GetSkinIdByCid(string hcid)
    {
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.heroId + string.Empty);
        string skinId = string.Empty;
        foreach (Dictionary<string, string> info in idDataDic.Values)
        {
            if (info[HeroSkinKey.heroId + string.Empty] == heroId)
            {
                // The last digit of hcid is read as a quality level. Skins with unlockLv 0 never
                // qualify, and among those at or below the level the last one enumerated wins, not
                // the highest.
                int lastNum = int.Parse(hcid.Substring(hcid.Length - 1));
                int unlockLv = int.Parse(info[HeroSkinKey.unlockLv + string.Empty]);
                if (unlockLv != 0 && unlockLv <= lastNum)
                {
                    skinId = info[HeroSkinKey.id + string.Empty];
                }
            }
        }
       
        return skinId;
    }

    public string GetInforByRoleAndQu(string RoleId, string Qu, HeroSkinKey keys)
    {
        string URL = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> kvp in IdDataDic)
        {
            // unlockLv is compared as text to Qu, and the last matching row supplies the requested
            // column.
            if (kvp.Value[HeroSkinKey.heroId.ToString()] == RoleId && kvp.Value[HeroSkinKey.unlockLv.ToString()] == Qu)
            {
                URL = kvp.Value[keys.ToString()];
            }
        }
        return URL;

    }
    public string GetHeadIcon(string RoleId)
    {
        string URL = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> kvp in IdDataDic)
        {
            if (kvp.Value[HeroSkinKey.heroId.ToString()] == RoleId)
            {
                URL = kvp.Value[HeroSkinKey.icon.ToString()];
                break;
            }
        }
        return URL;
    }
    public string GetHeroIconByHeroId(string HeroId)
    {
        string iconUrl = string.Empty;
        // Three characters from index 2 are taken as the hero id and the final character as the
        // quality, e.g. "AB1235" gives hero "123" and quality 5. Ids shorter than 5 characters
        // throw.
        int roleQu = int.Parse(HeroId.Substring(HeroId.Length-1,1));
        string Hid = HeroId.Substring(2, 3);
        foreach (Dictionary<string, string> info in idDataDic.Values)
        {
            if (info[HeroSkinKey.heroId + string.Empty] == Hid)
            {
                int unlockLv = int.Parse(info[HeroSkinKey.unlockLv + string.Empty]);
                if (unlockLv != 0 && unlockLv <= roleQu)
                {
                    iconUrl = info[HeroSkinKey.icon + string.Empty];
                }
            }
        }
        return iconUrl;
    }
    public List<string> GetSkinIDsByRoleId(string RoleID)
    {
        List<string> t_skinIDList = new List<string>();
        List<Dictionary<string, string>> skinlist = new List<Dictionary<string, string>>();

        foreach (KeyValuePair<string, Dictionary<string, string>> t_kvp in IdDataDic)
        {
            if (t_kvp.Value[HeroSkinKey.heroId.ToString()] == RoleID)
            {
                skinlist.Add(t_kvp.Value);
            }
        }

        // Sorts by the numeric order column, ascending; List.Sort is unstable, so skins with equal
        // order may come back in any sequence.
        skinlist.Sort(delegate(Dictionary<string, string> obj1, Dictionary<string, string> obj2)
        {
            int order1 = 0;
            int order2 = 0;

            order1 = int.Parse(obj1[HeroSkinKey.order.ToString()].ToString());
            order2 = int.Parse(obj2[HeroSkinKey.order.ToString()].ToString());

            
            return order1.CompareTo(order2);
        });

        for (int i = 0; i < skinlist.Count; i++)
        {
            t_skinIDList.Add(skinlist[i][HeroSkinKey.id.ToString()].ToString());
        }
        return t_skinIDList;
    }

    public string GetSkinIcon(string Hid)
    {
        int maxLevel = -1;
        string iconurl = string.Empty;
        string t_hid = Hid.Substring(2, 3);
        string t_qu = Hid.Substring(Hid.Length - 1, 1);
        // Keeps the highest unlockLv not above the quality and accepts unlockLv 0, since maxLevel
        // starts at -1; e.g. quality 3 over unlockLv 0, 2 and 5 picks the skin at 2.
        foreach (KeyValuePair<string, Dictionary<string, string>> t_kvp in IdDataDic)
        {
            if (t_kvp.Value[HeroSkinKey.heroId.ToString()] == t_hid)
            {
                if (int.Parse(t_kvp.Value[HeroSkinKey.unlockLv.ToString()]) <= int.Parse(t_qu))
                {
                    if (int.Parse(t_kvp.Value[HeroSkinKey.unlockLv.ToString()]) > maxLevel)
                    {
                        iconurl = t_kvp.Value[HeroSkinKey.icon.ToString()];
                        maxLevel = int.Parse(t_kvp.Value[HeroSkinKey.unlockLv.ToString()]);
                    }
                }     
            }
        }
        return iconurl;
    }

    public List<string> GetAllSkins(string hid, bool  isGet = true)
    {
        string cid;
        // With isGet, hid is a user-role key mapped to its cid; otherwise hid is already the cid.
        if (isGet)
        {
            cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        }
        else
        {
            cid = hid;
        }
        string roleId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);
        List<string> skinIds = new List<string>();
        foreach (Dictionary<string, string> info in idDataDic.Values)
        {
            string hasSkinSpecialID = info[HeroSkinKey.id.ToString()];
            string allTime = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(hasSkinSpecialID, HeroSkinKey.allTime);
            string changeId = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(hasSkinSpecialID, HeroSkinKey.idChange);
            if (DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(hasSkinSpecialID, HeroSkinKey.heroId) == roleId)
            {
                string skinId = hasSkinSpecialID;

                // A skin whose allTime and idChange are both not "0" is left out when the player
                // already owns its idChange skin; every other skin of the hero is listed.
                if (allTime != "0" && changeId != "0")
                {
                    if (DataSingleton<UserHeroSkinMgr>.instance.HaveSkin(changeId))
                    {
                        continue;
                    }
                }
                skinIds.Add(skinId);

            }
        }
        return skinIds;
    }
    public SkinHeroData GetHeroSkinData(string id, bool isHid = false, bool isPvp = false)
    {
        SkinHeroData skinData = new SkinHeroData();
        string Hcid = id;
        string skinId = string.Empty;
        float proExp = 0f;
        // With isHid, id is a user-role key in the PvP or normal table. Without it, id is a cid
        // and skinId stays empty, so the non-PvP GetSkinIdByHeroId lookup below always runs.
        if (isHid)
        {
            Hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.cid + string.Empty, isPvp);
            if (isPvp)
            {
                if(!string.IsNullOrEmpty(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.proexp)))
                {
                    proExp = int.Parse(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.proexp));
                }
            }
            else
            {
                if(!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.proexp + string.Empty)))
                {
                    proExp = float.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.proexp + string.Empty));
                }
            }
            skinId = GetSkinId(id, isPvp);
        }
        if (skinId == "0" || string.IsNullOrEmpty(skinId))
        {
            skinId = GetSkinIdByHeroId(Hcid, false);
        }

        int totalPoint = DataSingleton<RoleMgr>.instance.GetCurrentTotalPoint(Hcid);
        // Throws unless the pointPro column for the current total point has a numeric second
        // ';'-separated field.
        int fightValue = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(Hcid, "pointPro" + totalPoint).Split(';')[1]);
   
        skinData.stepBg = "head_box01b";
        // stepBg is fixed, while the frame is looked up with the original id and isPvp, not the
        // resolved cid.
        skinData.stepBorder = Tools.GetHeroBoxById(id, isPvp);
        skinData.icon = _GetValueByPropertyName(skinId, HeroSkinKey.icon + string.Empty);
        skinData.model = _GetValueByPropertyName(skinId, HeroSkinKey.model + string.Empty);
        skinData.awakeModel = _GetValueByPropertyName(skinId, HeroSkinKey.awakeModel + string.Empty);
        return skinData;
    }

    public string GetHeroSkinModel(string id, bool isHid = false, bool isPvp = false)
    {
        return GetHeroSkinData(id, isHid, isPvp).model;
    }

    public string GetHeroAwakeSkinModel(string id, bool isHid = false, bool isPvp = false)
    {
        return GetHeroSkinData(id, isHid, isPvp).awakeModel;
    }

    public string GetHeroSkinModelBySkinId(string skinId)
    {
        return _GetValueByPropertyName(skinId, HeroSkinKey.model + string.Empty);
    }
    public string GetAudioNameByModelName(string modelName)
    {
        foreach (KeyValuePair<string, Dictionary<string, string>> kvp in idDataDic)
        {
            Dictionary<string, string> row = kvp.Value;
            // Matches either the normal or the awake model name and returns the first matching
            // row's audioName; no match logs an error and returns empty.
            if (row[HeroSkinKey.model.ToString()] == modelName || row[HeroSkinKey.awakeModel.ToString()] == modelName)
            {
                return row[HeroSkinKey.audioName.ToString()];
            }
        }
        Debug.LogError("找不到模型:" + modelName + "的音效名");
        return string.Empty;
    }
    /// <summary>
    /// 是否是品质提升后的皮肤
    /// </summary>
    /// <returns><c>true</c> if is qua ulity skin the specified hcid; otherwise, <c>false</c>.</returns>
    /// <param name="hcid">Hcid.</param>
    public bool IsQualityUpSkin(string hcid)
    {
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.heroId + string.Empty);
        foreach (Dictionary<string, string> info in idDataDic.Values)
        {
            if (info[HeroSkinKey.heroId + string.Empty] == heroId)
            {
                int lastNum = int.Parse(hcid.Substring(hcid.Length - 1));
                int unlockLv = int.Parse(info[HeroSkinKey.unlockLv + string.Empty]);
                // True when some skin of the hero unlocks exactly at the quality in the cid's last
                // digit, e.g. a cid ending in 3 with a skin at unlockLv 3.
                if (unlockLv != 0 && unlockLv == lastNum)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

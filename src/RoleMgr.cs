/*
 * Works out hero attributes and a combat rating by layering bonuses from many data tables onto
 * rows of the hero type table that RoleMgr holds. Rows are keyed by a cid: the code reads its last
 * digit as quality, and characters 2 to 4 as the hero id used by other tables. Per-hero user data
 * comes from UserRolesMgr and UserEquipMgr, or from the Pvp managers when isPvp is set.
 * GetHeroDataWithAll passes each bonus source through CombineBaseAttris, which adds them up, and
 * then through CombineBaseAttrisPercent, which scales them; GetFightVal turns that result into an
 * integer. All values travel as string dictionaries, so every step parses floats and formats them
 * back into strings.
 */
using System.Collections.Generic;
using MiniJSON;
using System;
using UnityEngine;

public class RoleMgr : DataSingleton<RoleMgr>
{
    public RoleMgr()
    {
    }

    /// <summary>
    /// Runs the base initialisation first and then loads the table from type_hero.txt, so idDataDic
    /// holds the hero type rows that every cid lookup below depends on.
    /// </summary>
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_hero.txt");
    }

    /// <summary>
    /// Adds the attrAdd bonuses of every skin the hero owns into one key to value map. Each attrAdd
    /// is "key&amp;val,key&amp;val", and "0" means no bonus. A key repeated across skins is summed,
    /// so skins giving att&amp;10 and att&amp;5 yield att "15". In PVP mode the role row is read
    /// but an empty map is returned, so skins add nothing to PVP stats.
    /// </summary>
    public Dictionary<string, string> GetSkinValues(string hid, bool isPvp)
    {
        Dictionary<string, string> skinAttrs = new Dictionary<string, string>();
        Dictionary<string, string> userRole = new Dictionary<string, string>();
        if (!isPvp)
        {
            userRole = DataSingleton<UserRolesMgr>.instance.IdDataDic[hid];
        }
        else
        {
            userRole = DataSingleton<PvpUserRolesMgr>.instance.IdDataDic[hid];
            return skinAttrs;
        }
        List<string> skins = DataSingleton<UserHeroSkinMgr>.instance.GetAllSkins(hid);
        for (int i = 0; i < skins.Count; i++)
        {
            string attrAdd = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skins[i], HeroSkinKey.attrAdd);
            if (attrAdd != "0")
            {
                string[] attrArr = attrAdd.Split(',');
                for (int j = 0; j < attrArr.Length; j++)
                {
                    // Each pair must contain '&'. On first sight a value is stored as its raw
                    // string; later sums parse it and store it back in float format.
                    string[] tempArr = attrArr[j].Split('&');
                    string key = tempArr[0];
                    string val = tempArr[1];

                    if (skinAttrs.ContainsKey(key))
                    {
                        skinAttrs[key] = (float.Parse(skinAttrs[key]) + float.Parse(val)).ToString();
                    }
                    else
                    {
                        skinAttrs.Add(key, val);
                    }
                }
            }
        }
        return skinAttrs;
    }

    /// <summary>
    /// Starts with every HeroAllAttrs name set to "0", so the result always has the full key set,
    /// then adds each slot's configured values from GetEquipConfigValueWithRise. Only keys that are
    /// HeroAllAttrs names are summed; other keys in an equipment map are ignored. A null or empty
    /// map, as may come back for a "0" slot, adds nothing.
    /// </summary>
    public Dictionary<string, string> GetEquipValues(string hid, bool isPvp)
    {
        Dictionary<string, string> value = new Dictionary<string, string>();
        string[] keyNames = Enum.GetNames(typeof(HeroAllAttrs));
        foreach (string subKeyName in keyNames)
        {
            value.Add(subKeyName, "0");
        }
        List<string> eid = GetHeroEquips(hid, isPvp);
        foreach (string equip in eid)
        {
            string eq = equip;
            Dictionary<string, string> equipAttris = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(eq, isPvp);
            if (equipAttris != null && equipAttris.Count > 0)
            {
                if (equipAttris != null)
                {
                    foreach (string subKeyName in keyNames)
                    {
                        if (equipAttris.ContainsKey(subKeyName))
                        {
                            string keyval = equipAttris[subKeyName];
                            value[subKeyName] = (float.Parse(value[subKeyName]) + float.Parse(keyval)).ToString();
                        }
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// 计算是否可以换装
    /// </summary>
    /// <returns></returns>
    public bool PveHaveAvaliableEquip()
    {
        // Checks positions 1 to 3 and returns true at the first slot that can be improved;
        // positions with no role data are skipped rather than ending the scan.
        for (int i = 1; i <= 3; i++)
        {
            Dictionary<string, string> roleValue = DataSingleton<UserRolesMgr>.instance.GetValuesByPos(i);
            if (roleValue == null)
                continue;
            if (roleValue.Count == 0)
                continue;
            string hid = roleValue[UserRolesKey.id + ""];
            // GetHeroEquips always returns six entries ordered by slot, so j + 1 below is the
            // 1-based slot number.
            List<string> result2 = DataSingleton<RoleMgr>.instance.GetHeroEquips(hid, false);
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career);
            for (int j = 0; j < result2.Count; j++)
            {
                object equipId = result2[j];
                // An occupied slot is asked whether a better item exists for this career. An empty
                // slot ("" or "0") is asked whether any fitting item exists for slot j + 1: for
                // example result2[2] == "0" queries HasAvaliableEquip with slot "3".
                if (!string.IsNullOrEmpty(equipId.ToString()) && equipId.ToString() != "0")
                {
                    //是否有可进阶状态的装备
                    if (DataSingleton<UserEquipMgr>.instance.HasBetterEquip(equipId.ToString(), career, hid))
                    {
                        return true;
                    }
                }
                else if (DataSingleton<UserEquipMgr>.instance.HasAvaliableEquip(j + 1 + "", career, hid))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 计算是否可以换装
    /// </summary>
    /// <returns></returns>
    public bool PveHaveAvaliableEquipByPos(int i)
    {
        // Runs the same check as PveHaveAvaliableEquip for a single position i, but returns false
        // as soon as that position has no role data.
        Dictionary<string, string> roleValue = DataSingleton<UserRolesMgr>.instance.GetValuesByPos(i);
        if (roleValue == null)
            return false;
        if (roleValue.Count == 0)
            return false;
        string hid = roleValue[UserRolesKey.id + ""];
        List<string> result2 = DataSingleton<RoleMgr>.instance.GetHeroEquips(hid, false);
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career);
        for (int j = 0; j < result2.Count; j++)
        {
            object equipId = result2[j];
            if (!string.IsNullOrEmpty(equipId.ToString()) && equipId.ToString() != "0")
            {
                //是否有可进阶状态的装备
                if (DataSingleton<UserEquipMgr>.instance.HasBetterEquip(equipId.ToString(), career, hid))
                {
                    return true;
                }
            }
            else if (DataSingleton<UserEquipMgr>.instance.HasAvaliableEquip(j + 1 + "", career, hid))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取英雄装备
    /// </summary>
    /// <param name="hid">英雄id</param>
    /// <param name="isPvp">是否pvp</param>
    public List<string> GetHeroEquips(string hid, bool isPvp = false)
    {
        // A missing or "0" hero id yields six "0" slots, the same shape as a hero with nothing
        // equipped, so callers can index slots 1 to 6 without checking.
        if (string.IsNullOrEmpty(hid) || hid == "0")
        {
            return new List<string>() { "0", "0", "0", "0", "0", "0" };
        }
        List<string> eid = new List<string>();
        Dictionary<string, Dictionary<string, string>> idDataDic = new Dictionary<string, Dictionary<string, string>>();
        if (isPvp)
        {
            idDataDic = DataSingleton<PvpUserEquipMgr>.instance.IdDataDic;
        }
        else
        {
            idDataDic = DataSingleton<UserEquipMgr>.instance.IdDataDic;
        }
        ICollection<Dictionary<string, string>> equipDatas = idDataDic.Values;

        string ridKey = UserEquipKey.rid.ToString();
        string idKey = UserEquipKey.id.ToString();
        string posKey = UserEquipKey.pos.ToString();

        // Scans every equipment row in the chosen table, user or PVP. Rows whose rid equals hid
        // belong to this hero and are collected in the table's enumeration order.
        foreach (Dictionary<string, string> equipData in equipDatas)
        {
            if (equipData[ridKey] == hid)//id相同
            {
                eid.Add(equipData[idKey]);
            }
        }

        // The slot list is pre-filled with "0" so that slots nothing is assigned to read as empty.
        List<string> heroEquips = new List<string>() { "0", "0", "0", "0", "0", "0" };


        for (int i = 0; i < eid.Count; i++)
        {
            // pos is a 1-based slot number, so pos 3 lands in heroEquips[2]. Items with a pos
            // above 6 are left out. When two items share a pos, the one later in eid overwrites
            // the earlier one.
            string pos = idDataDic[eid[i]][posKey];

            int posInt = int.Parse(pos);
            if (posInt > 6)
            {
                continue;
            }
            heroEquips[posInt - 1] = eid[i];
        }
        return heroEquips;
    }

    /// <summary>
    /// 获取类型人数
    /// </summary>
    /// <returns></returns>
    public int GetAllHeroNumber()
    {
        // Divides the row count by 5 only when it divides evenly, so 40 rows give 8. Otherwise it
        // logs an error and returns the raw row count unchanged.
        int dataSize = this.idDataDic.Count;
        if (dataSize % 5 != 0)
        {
            Debuger.LogError("type_hero.xlsx Data is Error!");
        }
        else
        {
            dataSize /= 5;
        }
        return dataSize;
    }

    /// <summary>
    /// 获取英雄类型表信息
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, Dictionary<string, string>> getAllHeroData()
    {
        // Returns the table dictionary itself, not a copy, so any change a caller makes alters the
        // data RoleMgr uses.
        return this.idDataDic;
    }

    /// <summary>
    /// 当前领悟点数
    /// </summary>
    /// <param name="roleID"></param>
    /// <returns></returns>
    public int GetCurrentTotalPoint(string roleID)
    {
        // roleID is a row key of this table (a cid), not a user hero id. Counts how many of
        // pointPro1 to pointPro6 are set, treating "" and "0" as unset; each of those six columns
        // must exist on the row.
        int totalPoint = 0;
        Dictionary<string, string> roleData = this.IdDataDic[roleID];
        for (int i = 1; i <= 6; i++)
        {
            if (!string.IsNullOrEmpty(roleData["pointPro" + i]) && roleData["pointPro" + i] != "0")
            {
                totalPoint++;
            }
        }
        return totalPoint;
    }

    /// <summary>
    /// Sums the attribute bonuses unlocked along a hero's point nodes. Each pointPro cell is read
    /// as "x;maxExp;key&amp;val,key&amp;val,…". Nodes before the current node give all of their
    /// pairs, the current node gives only the pairs proexp has paid for, and later nodes give
    /// nothing. Example: node 2, pointPro2 "a;300;att&amp;5,hp&amp;20,def&amp;3" and proexp 250
    /// give 300 / 3 = 100 exp per pair and 250 / 100 = 2 pairs. That adds att 5 and hp 20, on top
    /// of everything from node 1.
    /// </summary>
    public Dictionary<string, string> GetPointValues(string hid, bool isPvp)
    {
        Dictionary<string, string> keyVals = new Dictionary<string, string>();

        string cid = string.Empty;
        int proexp = 0;
        int node = 1;
        if (isPvp)
        {
            cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            proexp = int.Parse(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.proexp));
            // An empty node value is read as node 1, so a hero with no recorded node gets nothing
            // from earlier nodes.
            node = string.IsNullOrEmpty(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node)) ? 1 : int.Parse(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node));
        }
        else
        {
            cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            proexp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.proexp));
            node = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node)) ? 1 : int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node));
        }
        Dictionary<string, string> heroTable = this.IdDataDic[cid];
        var createQuality = int.Parse(cid.Substring(cid.Length - 1));
        int attrSize = 0;
        for (int i = 1; i <= 6; i++)
        {
            // attrSize counts the set cells among pointPro1..6. The loop below then reads
            // pointPro1 to pointPro(attrSize), so the set cells are expected to come first, with
            // no gaps.
            if (!string.IsNullOrEmpty(heroTable["pointPro" + i]) && heroTable["pointPro" + i] != "0")
            {
                attrSize++;
            }
        }

        for (int index = 1; index <= attrSize; index++)
        {
            string[] attris = heroTable["pointPro" + index].Split(';');
            // A cell without ';' splits into a single part and is skipped.
            if (attris.Length > 1)
            {
                if (node == index)
                {
                    if (proexp > 0)
                    {
                        int maxExp = int.Parse(attris[1]);
                        string[] preSkills = attris[2].Split(',');
                        int attrSize2 = preSkills.Length;
                        // Uses integer division: the exp is split evenly across the pairs and
                        // partial progress rounds down, so a proexp below oneSkillExp unlocks
                        // nothing.
                        int oneSkillExp = maxExp / attrSize2;
                        int unLockNum = proexp / oneSkillExp;
                        for (int i = 0; i < attrSize2; i++)
                        {
                            if (i < unLockNum)
                            {
                                string attrStr = preSkills[i];
                                // Pairs with the same key, from this node or earlier ones, are
                                // added together as floats.
                                if (keyVals.ContainsKey(attrStr.Split('&')[0]))
                                {
                                    keyVals[attrStr.Split('&')[0]] = (float.Parse(keyVals[attrStr.Split('&')[0]]) + float.Parse(attrStr.Split('&')[1])).ToString();
                                }
                                else
                                {
                                    keyVals.Add(attrStr.Split('&')[0], attrStr.Split('&')[1]);
                                }

                            }
                        }
                    }
                }
                else if (node > index)
                {
                    string[] preSkills = attris[2].Split(',');
                    int attrSize2 = preSkills.Length;
                    for (int i = 0; i < attrSize2; i++)
                    {
                        string attrStr = preSkills[i];
                        if (keyVals.ContainsKey(attrStr.Split('&')[0]))
                        {
                            keyVals[attrStr.Split('&')[0]] = (float.Parse(keyVals[attrStr.Split('&')[0]]) + float.Parse(attrStr.Split('&')[1])).ToString();
                        }
                        else
                        {
                            keyVals.Add(attrStr.Split('&')[0], attrStr.Split('&')[1]);
                        }


                    }
                }
            }
        }
        return keyVals;
    }


    /// <summary>
    /// 根据等级计算英雄属性二次方增加属性
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetRiseValues(string hid, bool isPvp, bool IsView = false)
    {
        // Reads the hero's current starlv from the user or PVP role table and hands it to the
        // overload below, passing IsView on.
        string starLv = string.Empty;
        if (isPvp)
        {
            starLv = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);

        }
        else
        {
            starLv = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
        }
        return GetRiseValues(hid, starLv, isPvp, IsView);
    }
    /// <summary>
    /// 根据星级信息获取二次方增加属性
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="starLv"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetRiseValues(string hid, string starLv, bool isPvp, bool IsView = false)
    {
        // Works out the level-scaled growth of five stats (attBase, hpBase, defBase, magicStr and
        // wisBase). Each one is heroLevel × (star growth from HeroStarMgr + wash bonus). Example:
        // level 10, star growth 5 and a wash bonus of 2 on attBase give "70". The keys are written
        // with Add into a fresh map, so each of the five appears exactly once.
        Dictionary<string, string> values = new Dictionary<string, string>();
        string cid = string.Empty;
        int exp = 0;
        string washAtt = string.Empty;
        // washTempAtt defaults to "{}", which deserialises to an empty map, so temporary wash
        // values only come into play when IsView is set and the role holds some.
        string washTempAtt = "{}";
        if (isPvp)
        {
            cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");

            exp = int.Parse(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp + ""));
            if (IsView)
            {
                washTempAtt = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.washTempAtt.ToString());
            }
            washAtt = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.washAtt.ToString());
        }
        else
        {
            cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
            exp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp + ""));
            if (IsView)
            {
                washTempAtt = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.washTempAtt.ToString());
            }
            washAtt = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.washAtt.ToString());
        }

        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId.ToString());
        Dictionary<string, string> heroTable = this.IdDataDic[cid];


        float PropertyValueAdd_attRise = 0f;
        float PropertyValueAdd_hpRise = 0f;
        float PropertyValueAdd_defRise = 0f;
        float PropertyValueAdd__magicStrRise = 0f;
        float PropertyValueAdd_wisRise = 0f;

        // Wash bonuses are added only when washAtt is set and ModuleMgr reports module "38" open.
        // Otherwise every PropertyValueAdd stays 0 and only star growth is scaled by level.
        if (!string.IsNullOrEmpty(washAtt) && DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("38"))
        {
            Dictionary<string, object> washAttr = Json.Deserialize(washAtt) as Dictionary<string, object>;
            Dictionary<string, object> washTempAttr = Json.Deserialize(washTempAtt) as Dictionary<string, object>;
            // An empty washAttr is filled with zero for all five keys, so each ContainsKey check
            // below passes and sets its value to 0.
            if (washAttr.Count == 0)
            {
                washAttr.Add("attRise", 0);
                washAttr.Add("hpRise", 0);
                washAttr.Add("defRise", 0);
                washAttr.Add("magicStrRise", 0);
                washAttr.Add("wisRise", 0);
            }

            if (washAttr.ContainsKey("attRise"))
            {
                // When washTempAttr has entries, view mode adds its value for the same key, and
                // that key must then be present. Without view mode, or with an empty temporary
                // map, only washAtt counts. Example: attRise 3 with a temporary value of 1 gives 4
                // in view mode and 3 otherwise.
                if (washTempAttr.Count == 0)
                {
                    PropertyValueAdd_attRise = IsView ? float.Parse(washAttr["attRise"].ToString()) : float.Parse(washAttr["attRise"].ToString());
                }
                else
                {
                    PropertyValueAdd_attRise = IsView ? float.Parse(washAttr["attRise"].ToString()) + float.Parse(washTempAttr["attRise"].ToString()) : float.Parse(washAttr["attRise"].ToString());
                }
            }
            if (washAttr.ContainsKey("hpRise"))
            {
                if (washTempAttr.Count == 0)
                {
                    PropertyValueAdd_hpRise = IsView ? float.Parse(washAttr["hpRise"].ToString()) : float.Parse(washAttr["hpRise"].ToString());
                }
                else
                {
                    PropertyValueAdd_hpRise = IsView ? float.Parse(washAttr["hpRise"].ToString()) + float.Parse(washTempAttr["hpRise"].ToString()) : float.Parse(washAttr["hpRise"].ToString());
                }
            }
            if (washAttr.ContainsKey("defRise"))
            {
                if (washTempAttr.Count == 0)
                {
                    PropertyValueAdd_defRise = IsView ? float.Parse(washAttr["defRise"].ToString()) : float.Parse(washAttr["defRise"].ToString());
                }
                else
                {
                    PropertyValueAdd_defRise = IsView ? float.Parse(washAttr["defRise"].ToString()) + float.Parse(washTempAttr["defRise"].ToString()) : float.Parse(washAttr["defRise"].ToString());
                }
            }
            if (washAttr.ContainsKey("magicStrRise"))
            {
                if (washTempAttr.Count == 0)
                {
                    PropertyValueAdd__magicStrRise = IsView ? float.Parse(washAttr["magicStrRise"].ToString()) : float.Parse(washAttr["magicStrRise"].ToString());
                }
                else
                {
                    PropertyValueAdd__magicStrRise = IsView ? float.Parse(washAttr["magicStrRise"].ToString()) + float.Parse(washTempAttr["magicStrRise"].ToString()) : float.Parse(washAttr["magicStrRise"].ToString());
                }
            }
            if (washAttr.ContainsKey("wisRise"))
            {
                if (washTempAttr.Count == 0)
                {
                    PropertyValueAdd_wisRise = IsView ? float.Parse(washAttr["wisRise"].ToString()) : float.Parse(washAttr["wisRise"].ToString());
                }
                else
                {
                    PropertyValueAdd_wisRise = IsView ? float.Parse(washAttr["wisRise"].ToString()) + float.Parse(washTempAttr["wisRise"].ToString()) : float.Parse(washAttr["wisRise"].ToString());
                }
            }
        }

        // The level comes from ExpMgr's mapping of total exp, and the whole bonus grows linearly
        // with it.
        int heroLevel = DataSingleton<ExpMgr>.instance.GetHeroLevel(exp);
        values.Add("attBase", (heroLevel * (DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "attBase") + PropertyValueAdd_attRise)).ToString());
        values.Add("hpBase", (heroLevel * (DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "hpBase") + PropertyValueAdd_hpRise)).ToString());
        values.Add("defBase", (heroLevel * (DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "defBase") + PropertyValueAdd_defRise)).ToString());
        values.Add("magicStr", (heroLevel * (DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "magicStr") + PropertyValueAdd__magicStrRise)).ToString());
        values.Add("wisBase", (heroLevel * (DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "wisBase") + PropertyValueAdd_wisRise)).ToString());

        return values;
    }

    /// <summary>
    /// Gives the same star growth as GetRiseValues, but neither multiplied by level nor including
    /// wash bonuses, so it is the amount added per level.
    /// </summary>
    public Dictionary<string, string> GetRiseValuesNoLv(string hid, bool isPvp)
    {
        string starLv = string.Empty;
        if (isPvp)
        {
            starLv = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);

        }
        else
        {
            starLv = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
        }
        return GetRiseValuesNolv(hid, starLv, isPvp);
    }

    /// <summary>
    /// Resolves heroId through the role's cid and returns the five raw growth values from
    /// HeroStarMgr, formatted as strings.
    /// </summary>
    public Dictionary<string, string> GetRiseValuesNolv(string hid, string starLv, bool isPvp)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        string cid = string.Empty;
        if (isPvp)
        {
            cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        }
        else
        {
            cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        }
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId.ToString());
        Dictionary<string, string> heroTable = this.IdDataDic[cid];
        values.Add("attBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "attBase").ToString());
        values.Add("hpBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "hpBase").ToString());
        values.Add("defBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "defBase").ToString());
        values.Add("magicStr", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "magicStr").ToString());
        values.Add("wisBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "wisBase").ToString());

        return values;
    }


    public string GetHeroIconByQualityLvAndHeroID(int QualityLv, string HeroID)
    {
        // Returns the id column of a row whose heroId and quality both match; if several rows
        // match, the last one enumerated wins, and "" means no match. The returned value is a row
        // id, not an icon field.
        string RetID = "";
        foreach (var item in idDataDic)
        {
            if (item.Value[RoleKey.heroId.ToString()] == HeroID && item.Value[RoleKey.quality.ToString()] == QualityLv.ToString())
            {
                RetID = item.Value[RoleKey.id.ToString()];
            }
        }
        return RetID;
    }
    /// <summary>
    /// 根据cid和列名获取值
    /// </summary>
    /// <param name="Id"></param>
    /// <param name="roleKey"></param>
    /// <returns></returns>
    public string GetColoumValueByIDAndColoumName(string Id, RoleKey roleKey)
    {
        // Throws if Id or the column is absent; it returns "" only when the stored cell itself is
        // null.
        string keyVal = string.Empty;
        if (idDataDic[Id][roleKey.ToString()] != null)
        {
            keyVal = idDataDic[Id][roleKey.ToString()];
        }
        return keyVal;
    }

    /// <summary>
    /// 获取羁绊增加的百分比属性
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetFeterPercentAttris(string hid, bool isPvp)
    {
        // Builds percentage bonuses from up to four fetter entries of the hero's heroId, starting
        // every BasePropKey name at "0". For entry i, propertyTypei names the stat and
        // propertyValuei holds '&'-separated values, one per fetter star; the star from
        // GetFetterStar picks one. Example: propertyValue1 "0.02&0.04&0.06" at star 2 adds 0.04.
        // Entries with no star ("" or "0") add nothing.
        Dictionary<string, string> percentAttri = new Dictionary<string, string>();

        string[] keyNames = Enum.GetNames(typeof(BasePropKey));
        foreach (string subKeyName in keyNames)
        {
            percentAttri.Add(subKeyName, "0");
        }

        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "", isPvp);
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);
        for (int i = 1; i <= 4; i++)
        {
            string pkey = DataSingleton<FettersMgr>.instance._GetValueByPropertyName(heroId, "propertyType" + i);

            // pkey must be a BasePropKey name, because it is read from percentAttri before the
            // star is checked, even for an entry with no star.
            float originalVal = float.Parse(percentAttri[pkey]);
            string star = DataSingleton<UserRolesMgr>.instance.GetFetterStar(string.Empty, i, heroId);//根据当前人物职业获取对应职业的星级
            string[] rva = DataSingleton<FettersMgr>.instance._GetValueByPropertyName(heroId, "propertyValue" + i).Split('&');
            if (!string.IsNullOrEmpty(star) && star != "0")
            {
                string value = rva[int.Parse(star) - 1];
                originalVal += float.Parse(value);
                percentAttri[pkey] = originalVal + "";
            }
        }
        return percentAttri;
    }
    /// <summary>
    /// 获取套装加成的百分比属性
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetSuitPercentAttris(string hid, bool isPvp)
    {
        // Counts the worn pieces of each suit and adds suit percentage bonuses. suits[n - 1]
        // counts pieces of suit n, so suit ids must run from 1 to the number of SuitMgr rows; suit
        // "0" means the item belongs to no suit.
        Dictionary<string, string> percentAttri = new Dictionary<string, string>();

        string[] keyNames = Enum.GetNames(typeof(BasePropKey));
        foreach (string subKeyName in keyNames)
        {
            percentAttri.Add(subKeyName, "0");
        }

        List<string> ids = DataSingleton<UserEquipMgr>.instance.GetEuipsOfHero(hid, isPvp);
        int[] suits = new int[DataSingleton<SuitMgr>.instance.IdDataDic.Count];
        foreach (string id in ids)
        {
            Dictionary<string, string> data;
            if (!isPvp)
            {
                data = DataSingleton<UserEquipMgr>.instance.GetValuesById(id);
            }
            else
            {
                data = DataSingleton<PvpUserEquipMgr>.instance.GetValuesById(id);
            }
            string suit = data[UserEquipKey.suit + ""];
            if (suit != "0")
            {
                suits[int.Parse(suit) - 1]++;
            }
        }

        for (int i = 0; i < suits.Length; i++)
        {
            int pieceCount = suits[i];
            // A suit with N ≥ 2 pieces collects every tier from property_suit2 through
            // property_suitN, not just the highest. Four pieces add the 2-, 3- and 4-piece values
            // together; a single piece adds nothing.
            if (pieceCount < 2)
                continue;
            for (int j = 2; j <= pieceCount; j++)
            {
                // Each tier cell is "key&value", and the key must be a BasePropKey name already
                // seeded above.
                string[] attrArr = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(i + 1 + "", "property_suit" + j).Split('&');
                float originalVal = float.Parse(percentAttri[attrArr[0]]);
                originalVal += float.Parse(attrArr[1]);
                percentAttri[attrArr[0]] = originalVal + "";
            }
        }
        return percentAttri;
    }
    /// <summary>
    /// 套装加成属性
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetSuitAttris(string hid, bool isPvp)
    {
        // Adds flat suit bonuses item by item, starting with every HeroAllAttrs name at "0".
        // Unlike GetSuitPercentAttris, each item contributes its own cell whatever the piece
        // count.
        Dictionary<string, string> attrs = new Dictionary<string, string>();

        string[] keyNames = Enum.GetNames(typeof(HeroAllAttrs));
        foreach (string subKeyName in keyNames)
        {
            attrs.Add(subKeyName, "0");
        }

        List<string> ids = DataSingleton<UserEquipMgr>.instance.GetEuipsOfHero(hid, isPvp);
        foreach (string id in ids)
        {
            Dictionary<string, string> data;
            if (!isPvp)
            {
                data = DataSingleton<UserEquipMgr>.instance.GetValuesById(id);
            }
            else
            {
                data = DataSingleton<PvpUserEquipMgr>.instance.GetValuesById(id);
            }
            IDataSingleton ds = isPvp ? DataSingleton<PvpUserEquipMgr>.instance : (IDataSingleton)DataSingleton<UserEquipMgr>.instance;
            string suit = ds._GetValueByPropertyName(id, UserEquipKey.suit);
            string equipCid = ds._GetValueByPropertyName(id, UserEquipKey.cid);
            // component is the item's EquipMgr component number minus one, so an item with
            // component 3 reads the suit's property2 cell.
            int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(equipCid, EquipKey.component)) - 1;
            if (suit != "0")
            {
                string[] attrArr = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(suit, "property" + component).Split('&');
                float originalVal = float.Parse(attrs[attrArr[0]]);
                originalVal += float.Parse(attrArr[1]);
                attrs[attrArr[0]] = originalVal + "";
            }
        }
        return attrs;
    }
    /// <summary>
    /// 自身光环属性（选择了哪个光环就获取其对应光环的属性）
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetSelfHaloAttris(string hid, bool isPvp)
    {
        // Collects the stat bonuses of halo skills the hero has learned. Skill slots 3 to 6 are
        // read from the cid with its last character replaced by "5", so every quality of a hero
        // uses the same skill list. A slot counts when its skill id ends in a number above 10, its
        // user skill level is at least 1, and HaloMgr gives it skillType "0".
        string cid = string.Empty;
        if (isPvp)
        {
            cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        }
        else
        {
            cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        }
        int index = -1;
        //统一人物星级最高为5级那个技能对应的光环加成
        string skillId = cid.Substring(0, cid.Length - 1) + "5";

        List<string> haloNames = new List<string>();
        List<int> levels = new List<int>();
        for (int i = 3; i <= 6; i++)
        {
            string skillByID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(skillId, "skill" + i);
            // GetSkillLevels is indexed by slot minus one, so skill3 pairs with levels[2].
            int skillLevel = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(hid, isPvp)[i - 1];
            if (int.Parse(skillByID.Substring(skillByID.Length - 2, 2)) > 10 && skillLevel >= 1)    //已经装备了光环技能
            {
                string haloType = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillByID, HaloKey.skillType);
                if (haloType == "0")
                {
                    index = i;
                    haloNames.Add(skillByID);
                    levels.Add(skillLevel);
                }

            }
        }
        // index only records whether any halo qualified; if none did, an empty map is returned.
        if (index == -1)
        {
            return new Dictionary<string, string>();
        }
        Dictionary<string, string> keyVals = new Dictionary<string, string>();
        for (int i = 0; i < haloNames.Count; i++)
        {
            string haloName = haloNames[i];
            Dictionary<string, string> keyVal2 = DataSingleton<HaloMgr>.instance.HaloToHeroData(haloName);
            foreach (var item in keyVal2)
            {
                if (keyVals.ContainsKey(item.Key))
                {

                    // A "base&step" value grows with skill level as base + step × (level − 1), so
                    // "0.05&0.01" at level 3 gives 0.07. Plain values are added as they are. The
                    // same key from several halos is summed.
                    if (item.Value.Contains("&"))//百分比属性
                    {
                        float AttrVal_0 = float.Parse(item.Value.Split('&')[0]);
                        float AttrVal_1 = float.Parse(item.Value.Split('&')[1]) * (levels[i] - 1);//光环属性例子： “防御力加成”

                        string total = AttrVal_0 + AttrVal_1 + "";
                        keyVals[item.Key] = (float.Parse(keyVals[item.Key]) + float.Parse(total)) + "";
                    }
                    else
                    {
                        //光环属性例子： "防御"
                        keyVals[item.Key] = (float.Parse(keyVals[item.Key]) + float.Parse(item.Value)) + "";
                    }

                }
                else
                {

                    if (item.Value.Contains("&"))//百分比属性
                    {
                        float AttrVal_0 = float.Parse(item.Value.Split('&')[0]);
                        float AttrVal_1 = float.Parse(item.Value.Split('&')[1]) * (levels[i] - 1);//光环属性例子： “防御力加成”

                        string total = AttrVal_0 + AttrVal_1 + "";
                        keyVals.Add(item.Key, total);
                    }
                    else
                    {
                        //光环属性例子： "防御"
                        keyVals.Add(item.Key, item.Value);
                    }

                }
            }
        }

        return keyVals;
    }



    /// <summary>
    /// 天赋加成属性
    /// </summary>
    /// <param name="isPvp"></param>
    /// <param name="pvpUid"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetTalentAttris(bool isPvp, string pvpUid = "")
    {
        // Returns the talent stat map. For the player, the TalentState is built once and stored in
        // UserMgr.talentState, then reused for as long as that field is non-null. For PVP it is
        // rebuilt on each call from pvpUid, and an empty pvpUid logs an error and yields an empty
        // map.
        TalentState talentState = null;
        if (!isPvp)
        {
            if (DataSingleton<UserMgr>.instance.talentState == null)
            {
                DataSingleton<UserMgr>.instance.talentState = DataSingleton<UserMgr>.instance.GetTalentState(false, string.Empty);
            }
            talentState = DataSingleton<UserMgr>.instance.talentState;
        }
        else
        {
            if (string.IsNullOrEmpty(pvpUid))
            {
                Debuger.LogError("GetTalentAttris pvpUid is null");
                return new Dictionary<string, string>();
            }
            talentState = DataSingleton<UserMgr>.instance.GetTalentState(isPvp, pvpUid);
        }

        return talentState.PropertyValueDic;
    }

    /// <summary>
    /// Uses the same TalentState lookup as GetTalentAttris, including the cached player state and
    /// the empty-pvpUid guard, but returns AwakeStrengthPropertyValueDic.
    /// </summary>
    public Dictionary<string, string> GetTalentAwakeStrengthAttris(bool isPvp, string pvpUid = "")
    {
        TalentState talentState = null;
        if (!isPvp)
        {
            if (DataSingleton<UserMgr>.instance.talentState == null)
            {
                DataSingleton<UserMgr>.instance.talentState = DataSingleton<UserMgr>.instance.GetTalentState(false, string.Empty);
            }
            talentState = DataSingleton<UserMgr>.instance.talentState;
        }
        else
        {
            if (string.IsNullOrEmpty(pvpUid))
            {
                Debuger.LogError("GetTalentAttris pvpUid is null");
                return new Dictionary<string, string>();
            }
            talentState = DataSingleton<UserMgr>.instance.GetTalentState(isPvp, pvpUid);
        }

        return talentState.AwakeStrengthPropertyValueDic;
    }


    /// <summary>
    /// 获得英雄阵营加成值
    /// </summary>
    /// <param name="camp"></param>
    /// <param name="isPvp"></param>
    /// <param name="pvpUid"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetCampTalentAttrs(int camp, bool isPvp, string pvpUid)
    {
        // Uses the same TalentState lookup, then returns the map for this camp; a camp with no
        // entry yields an empty map.
        TalentState talentState = null;
        if (!isPvp)
        {
            if (DataSingleton<UserMgr>.instance.talentState == null)
            {
                DataSingleton<UserMgr>.instance.talentState = DataSingleton<UserMgr>.instance.GetTalentState(false, string.Empty);
            }
            talentState = DataSingleton<UserMgr>.instance.talentState;
        }
        else
        {
            if (string.IsNullOrEmpty(pvpUid))
            {
                Debuger.LogError("GetTalentAttris pvpUid is null");
                return new Dictionary<string, string>();
            }
            talentState = DataSingleton<UserMgr>.instance.GetTalentState(isPvp, pvpUid);
        }
        if (talentState.CampPropertyValueDic.ContainsKey(camp))
            return talentState.CampPropertyValueDic[camp];
        else
            return new Dictionary<string, string>();
    }

    /// <summary>
    /// 获取角色的所有属性
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetHeroDataWithAll(string hid, bool isPvp = false, string pvpUid = "", bool isView = false)
    {
        // Builds the hero's full stat map. Outside view mode the result is cached by method name,
        // hid, isPvp and pvpUid, and a cached map is returned before any work is done. View mode
        // always recomputes and never stores, so temporary wash values are kept out of the cache.
        // An unknown hid or cid logs an error and returns null.
        if (!isView)
        {
            Dictionary<string, string> cacheRes = GetCacheData("GetHeroDataWithAll", hid, isPvp, pvpUid) as Dictionary<string, string>;
            if (cacheRes != null)
            {
                return cacheRes;
            }
        }
        string cid = string.Empty;
        if (isPvp)
        {
            cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        }
        else
        {
            cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        }

        if (string.IsNullOrEmpty(cid))
        {
            Debuger.LogError("不存在英雄id:" + hid);
            return null;
        }

        if (!this.idDataDic.ContainsKey(cid))
        {
            Debuger.LogError("不存在英雄cid:" + cid);
            return null;
        }

        Dictionary<string, string> finalInfo = new Dictionary<string, string>();

        // The base row plus quality step bonuses from GetBaseAddQUAttr is the starting point for
        // both branches.
        Dictionary<string, string> talentInfo = GetBaseAddQUAttr(this.idDataDic[cid], cid);

        // PVP heroes take their stored stats straight from the PVP role row. Every HeroAllAttrs
        // key present there overwrites the base value, and none of the bonus layers below are
        // applied.
        if (isPvp)
        {
            Dictionary<string, string> userRole = DataSingleton<PvpUserRolesMgr>.instance.GetValuesById(hid);
            GetTalentAttris(isPvp, pvpUid);
            foreach (var item in talentInfo)
            {
                finalInfo.Add(item.Key, item.Value);
            }
            string[] keyNames = Enum.GetNames(typeof(HeroAllAttrs));
            foreach (string subKeyName in keyNames)
            {
                if (userRole.ContainsKey(subKeyName))
                {
                    finalInfo[subKeyName] = userRole[subKeyName];
                }
            }
            return finalInfo;
        }
        // Flat layers are added in this order. Each CombineBaseAttris call returns a new map
        // holding every HeroAllAttrs key, so a later layer always finds its key.
        finalInfo = CombineBaseAttris(talentInfo, GetSkinValues(hid, isPvp));
        finalInfo = CombineBaseAttris(finalInfo, GetEquipValues(hid, isPvp));
        finalInfo = CombineBaseAttris(finalInfo, GetPointValues(hid, isPvp));
        finalInfo = CombineBaseAttris(finalInfo, GetRiseValues(hid, isPvp, isView));
        finalInfo = CombineBaseAttris(finalInfo, GetSelfHaloAttris(hid, isPvp));
        finalInfo = CombineBaseAttris(finalInfo, GetTalentAttris(isPvp, pvpUid));
        int camp = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.camp.ToString()));
        //阵营天赋加成
        finalInfo = CombineBaseAttris(finalInfo, GetCampTalentAttrs(camp, isPvp, pvpUid));
        //套装加成
        finalInfo = CombineBaseAttris(finalInfo, GetSuitAttris(hid, isPvp));
        //铸魂加成
        finalInfo = CombineBaseAttris(finalInfo, GetAllSoulAttrs(hid, isPvp, false));

        ////套装加成比例
        Dictionary<string, string> attriPercent = GetAllSoulAttrs(hid, isPvp, true);
        // Percentage layers are summed among themselves first: soul percentages, then suit
        // percentages, then fetter percentages when module "34" is open.
        attriPercent = CombineBaseAttris(attriPercent, GetSuitPercentAttris(hid, isPvp));
        //羁绊加成
        if (DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("34"))
        {
            attriPercent = CombineBaseAttris(attriPercent, GetFeterPercentAttris(hid, isPvp));
        }

        // The summed percentages are applied once, after all flat layers, as stat = flat total ×
        // (1 + sum). Example: attBase 1000 with 0.1 from suits and 0.05 from fetters gives 1150.
        finalInfo = CombineBaseAttrisPercent(finalInfo, attriPercent);

        if (!isView)
        {
            PutCacheData(finalInfo, "GetHeroDataWithAll", hid, isPvp, pvpUid);
        }
        return finalInfo;
    }

    /// <summary>
    /// 以顺序1、英雄信息 2、加成属性来合拼属性(从后者覆盖前者)
    /// </summary>
    /// <param name="heroData"></param>
    /// <param name="otherData"></param>
    /// <returns></returns>
    public Dictionary<string, string> CombineBaseAttris(Dictionary<string, string> heroData, Dictionary<string, string> otherData)
    {
        // Returns a new map: a copy of heroData plus, for each HeroAllAttrs name, the float sum of
        // both sides. A key present on one side keeps that side's value, and a key absent on both
        // sides becomes "0". Keys of otherData outside HeroAllAttrs are dropped, while heroData's
        // other keys are kept, and neither input is changed. Example: {att:"10"} and {att:"2.5"}
        // give att "12.5".
        Dictionary<string, string> finalInfo = new Dictionary<string, string>();
        foreach (var item in heroData)
        {
            finalInfo.Add(item.Key, item.Value);
        }
        string[] keyNames = Enum.GetNames(typeof(HeroAllAttrs));
        foreach (string subKeyName in keyNames)
        {
            if (otherData.ContainsKey(subKeyName))
            {
                if (finalInfo.ContainsKey(subKeyName))
                {
                    string temp = (float.Parse(finalInfo[subKeyName]) + float.Parse(otherData[subKeyName])) + "";
                    finalInfo[subKeyName] = temp;
                }
                else
                {
                    finalInfo.Add(subKeyName, otherData[subKeyName]);
                }
            }
            else
            {
                if (!finalInfo.ContainsKey(subKeyName))
                {
                    finalInfo.Add(subKeyName, "0");
                }
            }
        }
        return finalInfo;
    }

    public Dictionary<string, string> GetBaseAddQUAttr(Dictionary<string, string> baseData, string Cid)
    {
        // The last digit of Cid is taken as quality qul. Quality 1 or below returns baseData
        // itself, not a copy.
        int qul = int.Parse(Cid.Substring(Cid.Length - 1, 1));
        if (qul <= 1)
        {
            return baseData;
        }
        Dictionary<string, string> finalInfo = new Dictionary<string, string>();
        foreach (var item in baseData)
        {
            finalInfo.Add(item.Key, item.Value);
        }
        string[] keyNames = Enum.GetNames(typeof(HeroAllAttrs));//所有属性

        // heroId is characters 2 to 4 of Cid. Cells Product1 to Product(qul − 1) of its
        // HeroAbilityMgr row are joined with ',' between them. Example: qul 3 joins Product1 and
        // Product2, and "att&10" in both adds att 20.
        string heroId = Cid.Substring(2, 3);
        string AllBaseAddQUAttr = string.Empty;
        for (var i = 1; i < qul; ++i)
        {
            if (i != qul - 1)
            {
                AllBaseAddQUAttr = AllBaseAddQUAttr + DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(heroId, "Product" + i) + ",";
            }
            else
            {
                AllBaseAddQUAttr = AllBaseAddQUAttr + DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(heroId, "Product" + i);
            }
        }
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        for (int i = 0; i < AllBaseAddQUAttr.Split(',').Length; i++)
        {
            string[] attrArr = AllBaseAddQUAttr.Split(',')[i].Split('&');
            if (tempDic.ContainsKey(attrArr[0]))
            {
                // Step values are summed as integers here, so they must be whole numbers; they are
                // added to the base as floats below.
                tempDic[attrArr[0]] = (int.Parse(tempDic[attrArr[0]]) + int.Parse(attrArr[1])) + "";
            }
            else
            {
                tempDic.Add(attrArr[0], attrArr[1]);
            }
        }
        // Only HeroAllAttrs names receive the bonus; every other column of the base row is carried
        // over unchanged in the copy.
        foreach (string subKeyName in keyNames)
        {
            if (tempDic.ContainsKey(subKeyName))
            {
                if (finalInfo.ContainsKey(subKeyName))
                {
                    string temp = (float.Parse(finalInfo[subKeyName]) + float.Parse(tempDic[subKeyName])) + "";
                    finalInfo[subKeyName] = temp;
                }
                else
                {
                    finalInfo.Add(subKeyName, tempDic[subKeyName]);
                }
            }
        }
        return finalInfo;
    }

    /// <summary>
    /// 获取指定星级英雄的属性
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="StarLv"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetHeroDataWithAllStarLv(string hid, int StarLv, bool isPvp = false, string pvpUid = "")
    {
        // Builds the same layered stats as GetHeroDataWithAll, but uses StarLv in place of the
        // stored star level. The rise layer uses StarLv, halo bonuses apply only from star 2, and
        // temporary wash values are never included. No cache is read or written.
        string cid = string.Empty;
        if (isPvp)
        {
            cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        }
        else
        {
            cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        }

        if (string.IsNullOrEmpty(cid))
        {
            Debuger.LogError("不存在英雄id:" + hid);
            return null;
        }

        if (!this.idDataDic.ContainsKey(cid))
        {
            Debuger.LogError("不存在英雄cid:" + cid);
            return null;
        }

        Dictionary<string, string> finalInfo = new Dictionary<string, string>();

        Dictionary<string, string> talentInfo = GetBaseAddQUAttr(this.idDataDic[cid], cid);

        // The PVP branch copies each BasePropKey stat from the PVP role row, so that row must hold
        // all of them.
        if (isPvp)
        {
            Dictionary<string, string> userRole = DataSingleton<PvpUserRolesMgr>.instance.GetValuesById(hid);
            GetTalentAttris(isPvp, pvpUid);
            foreach (var item in talentInfo)
            {
                finalInfo.Add(item.Key, item.Value);
            }
            string[] keyNames = Enum.GetNames(typeof(BasePropKey));
            foreach (string subKeyName in keyNames)
            {
                finalInfo[subKeyName] = userRole[subKeyName];
            }
            return finalInfo;
        }
        finalInfo = CombineBaseAttris(talentInfo, GetSkinValues(hid, isPvp));
        finalInfo = CombineBaseAttris(finalInfo, GetEquipValues(hid, isPvp));
        finalInfo = CombineBaseAttris(finalInfo, GetPointValues(hid, isPvp));
        finalInfo = CombineBaseAttris(finalInfo, GetRiseValues(hid, StarLv.ToString(), isPvp));
        if (StarLv >= 2)
        {
            finalInfo = CombineBaseAttris(finalInfo, GetSelfHaloAttris(hid, isPvp));
        }
        finalInfo = CombineBaseAttris(finalInfo, GetTalentAttris(isPvp, pvpUid));
        int camp = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.camp.ToString()));
        //阵营天赋加成
        finalInfo = CombineBaseAttris(finalInfo, GetCampTalentAttrs(camp, isPvp, pvpUid));
        //套装加成
        finalInfo = CombineBaseAttris(finalInfo, GetSuitAttris(hid, isPvp));
        //铸魂加成
        finalInfo = CombineBaseAttris(finalInfo, GetAllSoulAttrs(hid, isPvp, false));

        ////套装加成比例
        Dictionary<string, string> attriPercent = GetAllSoulAttrs(hid, isPvp, true);
        attriPercent = CombineBaseAttris(attriPercent, GetSuitPercentAttris(hid, isPvp));
        //羁绊加成
        if (DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("34"))
        {
            attriPercent = CombineBaseAttris(attriPercent, GetFeterPercentAttris(hid, isPvp));
        }

        finalInfo = CombineBaseAttrisPercent(finalInfo, attriPercent);
        return finalInfo;
    }

    /// <summary>
    /// 以顺序1、英雄信息 2、加成属性来合拼属性百分比属性(从后者覆盖前者)
    /// </summary>
    /// <param name="heroData"></param>
    /// <param name="otherData"></param>
    /// <returns></returns>
    public Dictionary<string, string> CombineBaseAttrisPercent(Dictionary<string, string> heroData, Dictionary<string, string> otherData)
    {
        // Scales stats by percentages: for each BasePropKey name present in otherData the result
        // is stat × (1 + pct), so 200 with 0.25 gives 250. The stat must already exist in
        // heroData; all other keys are copied over unchanged.
        Dictionary<string, string> finalInfo = new Dictionary<string, string>();
        foreach (var item in heroData)
        {
            finalInfo.Add(item.Key, item.Value);
        }
        string[] keyNames = Enum.GetNames(typeof(BasePropKey));
        foreach (string subKeyName in keyNames)
        {
            if (otherData.ContainsKey(subKeyName))
            {
                finalInfo[subKeyName] = (float.Parse(finalInfo[subKeyName]) * (1 + float.Parse(otherData[subKeyName]))) + "";

            }
        }
        return finalInfo;

    }

    //修正白突飞猛进属性
    public Dictionary<string, string> CorrectBaseAttr(Dictionary<string, string> BaseAttr, string Cid)
    {
        int qul = int.Parse(Cid.Substring(Cid.Length - 1, 1));
        if (qul >= 1)
        {
            return BaseAttr;
        }
        Dictionary<string, string> returnDic = new Dictionary<string, string>();
        foreach (var item in BaseAttr)
        {
            returnDic.Add(item.Key, item.Value);
        }
        Dictionary<string, string> AddLvUpAbility = new Dictionary<string, string>();
        for (int i = 2; i <= qul; ++i)
        {
        }

        string[] keyNames = Enum.GetNames(typeof(BasePropKey));

        return returnDic;
    }

    /// <summary>
    /// 获取战斗力
    /// </summary>
    /// <param name="hid">当前人物实例id</param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public int GetFightVal(string hid, bool isPvp = false, string pvpUid = "", bool IsView = false)
    {
        // Turns the hero's full stats into an integer combat rating. Skill-card bonuses are first
        // added to the stats, and rating stats are then converted into rates. A damage term and a
        // survival term are combined, a sweep-type halo can add 5%, and the fraction is cut off by
        // the int cast.
        int fightVal = 0;
        Dictionary<string, string> allMessage = GetHeroDataWithAll(hid, isPvp, pvpUid, IsView);
        // allMessageSkill keeps the stats as they were before skill bonuses. Scaled skill bonuses
        // therefore read pre-skill values, and one skill's bonus never feeds into another's.
        Dictionary<string, string> allMessageSkill = new Dictionary<string, string>(allMessage);
        //增加武功带来的战力 
        int[] skillLv = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(hid, isPvp);
        string mainSkillId = string.Empty;
        if (isPvp)
        {
            mainSkillId = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        }
        else
        {
            mainSkillId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");
        }
        string skillByID = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(mainSkillId, RoleKey.skill0);

        string heroId = mainSkillId.Substring(2, 3);
        // mainSkillId now names the quality-5 form of the cid and is used for the halo search
        // below; skillByID above was read from the hero's own cid.
        mainSkillId = mainSkillId.Substring(0, mainSkillId.Length - 1) + "5";
        // magicStr is read before skill bonuses are added, and magicBase after, so magicBase −
        // magicStr in the magic damage term counts only the magic strength that skill cards added.
        float magicStr = float.Parse(allMessage[RoleKey.magicStr + ""]);//角色的魔法伤害
        bool isHeal = false;
        for (int i = 0; i < skillLv.Length; i++)//计算武功牌带来的战力            
        {
            int k = skillLv[i];
            // Only the first six levels are used, and slot i reads skill(i+1) from the stat map. A
            // skill counts only if SkillDataMgr knows its id and the id's last two digits are at
            // most 10, which leaves out the ids above 10 that the halo code handles.
            if (k > 0 && i < 6)
            {
                string skillKey = "skill" + (i + 1);
                string skillId = allMessage[skillKey];
                if (DataSingleton<SkillDataMgr>.instance.IdDataDic.ContainsKey(skillId) && int.Parse(skillId.Substring(skillId.Length - 2, 2)) <= 10)
                {
                    if (IsCureSkill(skillId))
                    {
                        isHeal = true;
                    }
                    string attrType = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.attrType);
                    string attrBase = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.attrBase);
                    string attrRise = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.attrRise);
                    // The flat part is attrBase + (k − 1) × attrRise, so 20 + 2 × 5 = 30 at level
                    // 3. The scaled part is (attrBase1 + (k − 1) × attrRise1) × the pre-skill
                    // value of attrType1, added only when that stat exists. Both parts go to
                    // attrType through CombineBaseAttris.
                    float tempVal = float.Parse(attrBase) + (k - 1) * float.Parse(attrRise);

                    string attrType1 = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.attrType1);
                    string attrBase1 = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.attrBase1);
                    string attrRise1 = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.attrRise1);
                    float tempVal1 = 0;
                    if (allMessageSkill.ContainsKey(attrType1))
                    {
                        float curAttrVal = float.Parse(allMessageSkill[attrType1]);
                        tempVal1 = (float.Parse(attrBase1) + (k - 1) * float.Parse(attrRise1)) * curAttrVal;
                    }

                    Dictionary<string, string> tempDic = new Dictionary<string, string>();
                    tempDic.Add(attrType, (tempVal + tempVal1) + "");
                    allMessage = CombineBaseAttris(allMessage, tempDic);
                }
            }

        }
        //计算伤害的战力 
        float damageAddProp = 0;
        float defReduceProp = 0;
        float pythsyBaseDmg = 0;
        float magicBaseDmg = 0;
        float avgPhysiResis = 0;
        float atk = float.Parse(allMessage[RoleKey.attBase + ""]);//角色的physicsDamageBase
        float magicBase = float.Parse(allMessage[RoleKey.magicStr + ""]);
        float globalHarmBase = float.Parse(allMessage[RoleKey.attWeight + ""]);
        float physiResisBase = float.Parse(allMessage[RoleKey.defBase + ""]);
        float magicResisBase = float.Parse(allMessage[RoleKey.wisBase + ""]);
        float health = float.Parse(allMessage[RoleKey.hpBase + ""]);
        float harmReduce = float.Parse(allMessage[HeroAllAttrs.harmReduceProp + ""]);
        float suckBlood = float.Parse(allMessage[HeroAllAttrs.suckBlood + ""]);
        float suckBloodProp = float.Parse(allMessage[HeroAllAttrs.suckBloodProp + ""]);
        float globalSuperRate = float.Parse(allMessage[HeroAllAttrs.attSpeProp + ""]);
        float attSpe = float.Parse(allMessage[HeroAllAttrs.attSpe + ""]);
        float cureAddtion = float.Parse(allMessage[HeroAllAttrs.cureAddtion + ""]);
        float cureAdd = float.Parse(allMessage[HeroAllAttrs.cureAdd + ""]);
        float globalSuperCri = float.Parse(allMessage[HeroAllAttrs.criProp + ""]);
        float superCritri = float.Parse(allMessage[HeroAllAttrs.cri + ""]);
        float defcriProp = float.Parse(allMessage[HeroAllAttrs.defcriProp + ""]);
        float defCri = float.Parse(allMessage[HeroAllAttrs.defCri + ""]);
        float evaBaseProp = float.Parse(allMessage[HeroAllAttrs.evaBaseProp + ""]);
        float evaBase = float.Parse(allMessage[HeroAllAttrs.evaBase + ""]);
        float hitProp = float.Parse(allMessage[HeroAllAttrs.hitProp + ""]);
        float hit = float.Parse(allMessage[HeroAllAttrs.hit + ""]);
        float physiResis = float.Parse(allMessage[HeroAllAttrs.breakArm + ""]);
        float physiResisRate = float.Parse(allMessage[HeroAllAttrs.breakArmProp + ""]);
        float superCriHurtAdd = float.Parse(allMessage[HeroAllAttrs.criHurtAdd + ""]);
        float magicResis = float.Parse(allMessage[HeroAllAttrs.penetrate + ""]);
        float magicResisRate = float.Parse(allMessage[HeroAllAttrs.penetrateProp + ""]);
        float cureEffectAdd = float.Parse(allMessage[HeroAllAttrs.cureEffectAdd + ""]);
        float damageAdd = float.Parse(allMessage[HeroAllAttrs.harmReduce + ""]);
        // Rating stats become rates of the form x / (x + 1115) plus the existing rate, and four of
        // them are capped by ConstantMgr maxima. A rating of 1115 with a base rate of 0 gives 0.5
        // before the cap.
        harmReduce = Mathf.Min((damageAdd / (damageAdd + 1115f) + harmReduce), DataSingleton<ConstantMgr>.instance.GetValue("harmReduceRateMax"));
        suckBloodProp = Mathf.Min((suckBlood / (suckBlood + 1115f) + suckBloodProp), DataSingleton<ConstantMgr>.instance.GetValue("suckBloodMax"));
        globalSuperRate = Mathf.Min((attSpe / (attSpe + 1115f) + globalSuperRate), DataSingleton<ConstantMgr>.instance.GetValue("attSpeMax"));
        cureAddtion = Mathf.Min((cureAdd / (cureAdd + 1115f) + cureAddtion), DataSingleton<ConstantMgr>.instance.GetValue("cureAddRateMax"));
        // Crit, anti-crit, dodge and hit use their own uncapped curves; for anti-crit and hit a
        // second curve is subtracted from the first.
        globalSuperCri = (superCritri / (superCritri * 5f + 3000f)) + globalSuperCri;
        defcriProp = (defCri * 2f / (10f * defCri + 3000f)) - (defCri / (15f * defCri + 3000f)) + defcriProp;
        evaBaseProp = (evaBase * 2f / (evaBase * 5f + 1115f)) + evaBaseProp;
        hitProp = (hit / (hit * 2.5f + 1115f)) - (hit / (hit * 17.5f + 1115f)) + hitProp;
        // Healing bonus counts toward the rating only when some counted skill card is a cure
        // skill.
        if (isHeal == false)
        {
            cureAddtion = 0f;
        }
        // The hero's skill0 decides which penetration pair feeds the main damage term:
        // hitDamageType 1 selects penetrate and penetrateProp, and any other value selects
        // breakArm and breakArmProp.
        float damageType_physi_magic = float.Parse(DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillByID, SkillDataKey.hitDamageType));
        float tempResis = 0;
        float tempResisRate = 0;
        if (damageType_physi_magic == 1)
        {
            tempResis = magicResis;//角色的魔法穿透
            tempResisRate = magicResisRate;
        }
        else
        {
            tempResis = physiResis;//角色的物理穿透
            tempResisRate = physiResisRate;
        }
        // Each damage term is (attack + 1.27 × penetration) × (penetration factor + hit rate) × (1
        // + crit rate × (0.5 + crit damage)). The total adds the magic term weighted by attWeight
        // and scales it by 1 + the attack speed rate.
        pythsyBaseDmg = (atk + 1.27f * tempResis) * (9f / (7f + 2f * (1f - tempResisRate)) + hitProp) * (1f + globalSuperCri * (0.5f + superCriHurtAdd));
        magicBaseDmg = (magicBase - magicStr + 1.27f * magicResis) * (9f / (7f + 2f * (1f - magicResisRate)) + hitProp) * (1f + globalSuperCri * (0.5f + superCriHurtAdd));
        damageAddProp = (pythsyBaseDmg + globalHarmBase * magicBaseDmg) * (1f + globalSuperRate); //资料片属性修正
        avgPhysiResis = (physiResisBase + magicResisBase) / 2f;
        // The survival term is health scaled by the healing bonuses, plus lifesteal applied to
        // damage. The score is (survival + (35 × damage + 44 × average defence) × (1 + anti-crit /
        // 2)) / (1 − damage reduction) / (1 − dodge) / 80.
        defReduceProp = health * (1f + cureAddtion * 0.2f + cureEffectAdd * 0.1f) + damageAddProp * suckBloodProp * 30f; //资料片属性修正
        float skillDamageScore = (defReduceProp + ((35f * damageAddProp) + (44f * avgPhysiResis)) * (1f + defcriProp * 0.5f)) / (1f - harmReduce) / (1f - evaBaseProp) / (80f); ;

        //增加了横扫光环带来的
        int haloIndex = -1;
        // Uses the first of skill3 to skill6 on the quality-5 row whose id ends above 10 and whose
        // HaloMgr skillType is "1". Slot 3 checks the level of slot 4 and slot 4 checks slot 3,
        // while slots 5 and 6 check themselves. If that level is above 0, the score grows by 5%.
        for (int i = 3; i <= 6; i++)
        {
            string skillByID1 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(mainSkillId, "skill" + i);
            if (int.Parse(skillByID1.Substring(skillByID1.Length - 2, 2)) > 10)
            {
                string haloType = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillByID1, HaloKey.skillType);
                if (haloType == "1")//横扫光环
                {
                    if (i == 4 || i == 3)
                    {
                        if (i == 3)
                        {
                            haloIndex = 4;
                        }
                        else if (i == 4)
                        {
                            haloIndex = 3;
                        }
                    }
                    else
                    {
                        haloIndex = i;
                    }
                    break;
                }
            }
        }
        if (haloIndex != -1 && skillLv[haloIndex - 1] > 0)
        {
            skillDamageScore *= 1.05f;
        }

        fightVal = (int)skillDamageScore;

        return fightVal;
    }
    /// <summary>
    /// A skill counts as healing when its s1Id or s2Id column in SkillDataMgr is "2"; a null or
    /// empty id is never one.
    /// </summary>
    private bool IsCureSkill(string skillId)
    {
        if (string.IsNullOrEmpty(skillId))
        {
            return false;
        }
        string hitDamageType = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.s1Id + "");
        string hitDamageType1 = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.s2Id + "");
        if (hitDamageType == "2" || hitDamageType1 == "2")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sums GetFightVal over the player's roles whose posType column is not "0". Each call goes
    /// through GetHeroDataWithAll outside view mode, so cached stats are reused.
    /// </summary>
    public int GetUserFightVal(PosType posType)
    {
        int fightVal = 0;
        foreach (Dictionary<string, string> userRole in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values)
        {
            if (userRole[posType.ToString()] != "0")
            {
                fightVal += GetFightVal(userRole[UserRolesKey.id + ""], false);
            }
        }
        return fightVal;
    }

    /// <summary>
    /// 通过玩家Uid获取玩家的所有战力
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public int GetPvpFightVal(string uid)
    {
        // Sums the ratings of every PVP role row owned by uid, passing uid along so that player's
        // PVP talents are used.
        int fightVal = 0;
        foreach (Dictionary<string, string> userRole in DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.Values)
        {

            if (userRole[UserRolesKey.uid + ""] == uid)
            {
                string hid = userRole[UserRolesKey.id + ""];
                fightVal += DataSingleton<RoleMgr>.instance.GetFightVal(hid, true, uid);
            }
        }
        return fightVal;
    }

    /// <summary>
    /// 根据英雄品质生成不同颜色的英雄名称
    /// </summary>
    /// <param name="hcid"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetColorName(string hcid, string name)
    {
        // Reads the row's quality column, which must parse as an integer, and passes it to the
        // overload below.
        int quality = int.Parse(_GetValueByPropertyName(hcid, RoleKey.quality + ""));

        return GetColorName(quality, name);
    }

    /// <summary>
    /// 根据品质生成不同颜色的英雄名称
    /// </summary>
    /// <param name="quality"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetColorName(int quality, string name)
    {
        string colorString = string.Empty;
        // Qualities 1 to 5 pick a colour; any other value leaves colorString empty before it is
        // passed on.
        switch (quality)
        {
            case 1:
                colorString = Constant.white2;
                break;
            case 2:
                colorString = Constant.green2;
                break;
            case 3:
                colorString = Constant.blue2;
                break;
            case 4:
                colorString = Constant.purple2;
                break;
            case 5:
                colorString = Constant.orange2;
                break;
        }
        return Tools.TargetColorText(colorString, name);
    }

    /// <summary>
    /// 根据索引获取领悟点信息（1为低鉴以上加成，2为下鉴以上加成，3为中鉴以上加成，4为大鉴以上加成）
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ProPointInfo GetProPointInfo(string hcid, int index)
    {
        // Accepts a non-empty hcid and an index from 1 to 6, otherwise returns null. From the
        // pointPro cell "x;exp;key&val,…", proExp comes from the second part and attrName and
        // attrVal from the first pair of the third part. iconName comes from the matching pIcon
        // column. Example: "a;300;att&5,hp&20" gives proExp 300, att and 5.
        if (string.IsNullOrEmpty(hcid) || index > 6 || index < 1)
        {
            return null;
        }

        ProPointInfo pInfo = new ProPointInfo();

        string pKey = "pointPro" + index;
        string pValue = _GetValueByPropertyName(hcid, pKey);

        string pointValue = pValue.Split(';')[2].Split(',')[0];
        string attrName = pointValue.Split('&')[0];
        float attrVal = float.Parse(pointValue.Split('&')[1]);

        pInfo.proExp = int.Parse(pValue.Split(';')[1]);
        pInfo.attrName = attrName;
        pInfo.attrVal = attrVal;
        pInfo.iconName = _GetValueByPropertyName(hcid, "pIcon" + index);

        return pInfo;
    }

    /// <summary>
    /// 获取下一个级别领悟点加成
    /// </summary>
    /// <param name="hcid"></param>
    /// <returns></returns>
    public Dictionary<string, int> GetNextItems(string hcid)
    {
        Dictionary<string, string> heroData = DataSingleton<RoleMgr>.instance.GetValuesById(hcid);
        string nextItem = heroData[RoleKey.nextItem + ""];
        Dictionary<string, int> result = new Dictionary<string, int>();
        if (nextItem != "0")
        {
            // The format is "itemId&num;itemId&num". A repeated item id throws on Add, and "0"
            // means no items.
            string[] param = nextItem.Split(';');
            for (int i = 0; i < param.Length; i++)
            {
                string itemId = param[i].Split('&')[0];
                int itemCount = int.Parse(param[i].Split('&')[1]);
                result.Add(itemId, itemCount);
            }
        }
        return result;
    }
    /// <summary>
    /// 通过阵营值获取角色cid集合
    /// </summary>
    /// <param name="camp"></param>
    /// <returns></returns>
    public List<string> GetHcidByCamp(string camp)
    {
        // Collects the ids that end in "1", the digit GetBaseAddQUAttr reads as quality, of rows
        // whose camp column equals camp.
        List<string> resultList = new List<string>();
        foreach (Dictionary<string, string> itemData in this.idDataDic.Values)
        {
            string beKey = itemData[RoleKey.id + ""];
            if (beKey.EndsWith("1") && itemData[RoleKey.camp + ""] == camp)
            {
                resultList.Add(beKey);
            }
        }
        return resultList;
    }
    /// <summary>
    /// 通过英雄id获取职业值（由于职业不受品质影响，所以可直接取品质1的数据）
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public string GetCareerByHeroId(string heroId)
    {
        // Returns the career of the first row with this heroId in dictionary enumeration order, or
        // an empty string when no row has it.
        foreach (Dictionary<string, string> itemData in this.idDataDic.Values)
        {
            if (itemData[RoleKey.heroId + ""] == heroId)
            {
                return itemData[RoleKey.career + ""];
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 通过英雄id获取特定的值
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public string GetValueByHeroId(string heroId, string roleKey)
    {
        // The first row with this heroId that also has the column supplies the value; null means
        // no such row, unlike the empty string from GetCareerByHeroId.
        foreach (Dictionary<string, string> itemData in this.idDataDic.Values)
        {
            if (itemData[RoleKey.heroId + ""] == heroId && itemData.ContainsKey(roleKey))
            {
                return itemData[roleKey];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取某一个装备的铸魂属性加成
    /// </summary>
    /// <param name="eid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetSoulAttrs(string eid, bool isPvp,bool IsPer)
    {
        // Returns one item's soul bonus as a key to value map. The soul row's risetype decides
        // which calls see it: percent calls (IsPer true) skip risetype "0", and flat calls skip
        // risetype "1". A count mismatch, a non-numeric value or a name outside HeroAllAttrs logs
        // an error and drops the whole item.
        Dictionary<string, string> soulAttrs = new Dictionary<string, string>();
        if (!DataSingleton<UserEquipMgr>.instance.IsActiveSoul(eid))
        {
            return new Dictionary<string, string>();
        }
        string hid = DataSingleton<UserEquipMgr>.instance.GetSoulHeroId(eid, isPvp);
        string risetype = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hid, EquipSoulKey.risetype);
        // risetype is read before hid is checked, so the empty-hid check below only guards the
        // later lookups.
        if (IsPer==true&&risetype=="0")
        {        
            return new Dictionary<string, string>();
        }
        if (IsPer ==false&& risetype == "1")
        {
            return new Dictionary<string, string>();
        }
        if (string.IsNullOrEmpty(hid) || hid == "0")
        {
            return new Dictionary<string, string>();
        }

        string[] attrAdds = Enum.GetNames(typeof(HeroAllAttrs));
        List<string> attrAdd = new List<string>();
        attrAdd.AddRange(attrAdds);

        string attrAddStr = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hid, EquipSoulKey.addAttr);
        string addVal = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hid, EquipSoulKey.addVal);
        string[] keys = attrAddStr.Split('&');
        string[] vals = addVal.Split('&');
        if (keys.Length != vals.Length)
        {
            Debuger.LogError("铸魂表数据错误，属性名称和属性值数量不匹配:" + hid);
            return new Dictionary<string, string>();
        }
        for (int i = 0; i < keys.Length; i++)
        {
            float val = 0;
            if (!float.TryParse(vals[i], out val))
            {
                Debuger.LogError("铸魂表addVal错误:" + hid);
                return new Dictionary<string, string>();
            }
            if (!attrAdd.Contains(keys[i]))
            {
                Debuger.LogError("铸魂表addAttr字段名称错误:" + hid + "," + keys[i]);
                return new Dictionary<string, string>();
            }
            // A key listed twice in addAttr would throw on Add.
            soulAttrs.Add(keys[i], val + "");
        }
        return soulAttrs;
    }

    /// <summary>
    /// 获取所有已装备装备的属性
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetAllSoulAttrs(string hid, bool isPvp, bool isPer)
    {
        // Combines the soul bonuses of every item whose rid is hid. Because CombineBaseAttris
        // fills every HeroAllAttrs name, the result is empty when no item matches and otherwise
        // holds every key, with "0" where nothing applies. A zero in the percent map scales a stat
        // by 1.
        if (string.IsNullOrEmpty(hid))
        {
            return new Dictionary<string, string>();
        }
        Dictionary<string, Dictionary<string, string>> idDataDic = isPvp ? DataSingleton<PvpUserEquipMgr>.instance.IdDataDic : DataSingleton<UserEquipMgr>.instance.IdDataDic;
        IDataSingleton ds = isPvp ? DataSingleton<PvpUserEquipMgr>.instance : (IDataSingleton)DataSingleton<UserEquipMgr>.instance;
        Dictionary<string, string> allDic = new Dictionary<string, string>();
        foreach (Dictionary<string, string> equipData in idDataDic.Values)
        {
            string eid = equipData["id"];
            if (ds._GetValueByPropertyName(eid, UserEquipKey.rid) == hid)
            {
                Dictionary<string, string> soulAttrs = GetSoulAttrs(eid, isPvp,isPer);
                allDic = CombineBaseAttris(allDic, soulAttrs);
            }
        }
        return allDic;
    }
    /// <summary>
    /// 获取某一个装备的技能变更属性
    /// </summary>
    /// <param name="eid"></param>
    /// <param name="isPvp"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetSoulSkillAttrs(string eid, bool isPvp)
    {
        // Works like GetSoulAttrs but for skill changes: names must be SkillDataSoulKey names, and
        // the soul row's skillId is added under the id key so callers can tell which skill the
        // values change.
        Dictionary<string, string> soulSkillAttrs = new Dictionary<string, string>();
        if (!DataSingleton<UserEquipMgr>.instance.IsActiveSoul(eid))
        {
            return new Dictionary<string, string>();
        }
        string hid = DataSingleton<UserEquipMgr>.instance.GetSoulHeroId(eid, isPvp);
        if (string.IsNullOrEmpty(hid) || hid == "0")
        {
            return new Dictionary<string, string>();
        }

        string[] attrAdds = Enum.GetNames(typeof(SkillDataSoulKey));
        List<string> attrAdd = new List<string>();
        foreach (string attrName in attrAdds)
        {
            attrAdd.Add(attrName);
        }

        string attrAddStr = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hid, EquipSoulKey.skillAttrs + "");
        string addVal = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hid, EquipSoulKey.skillVals + "");
        string skillId = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hid, EquipSoulKey.skillId + "");
        string[] keys = attrAddStr.Split('&');
        string[] vals = addVal.Split('&');
        if (keys.Length != vals.Length)
        {
            Debuger.LogError("铸魂表数据错误，技能属性名称和技能属性值数量不匹配:" + hid);
            return new Dictionary<string, string>();
        }
        for (int i = 0; i < keys.Length; i++)
        {
            float val = 0;
            if (!float.TryParse(vals[i], out val))
            {
                Debuger.LogError("铸魂表skillVals错误:" + hid);
                return new Dictionary<string, string>();
            }
            if (!attrAdd.Contains(keys[i]))
            {
                Debuger.LogError("铸魂表skillAttrs字段名称错误:" + hid + "," + keys[i]);
                return new Dictionary<string, string>();
            }
            soulSkillAttrs.Add(keys[i], val + "");
        }
        soulSkillAttrs.Add(SkillDataKey.id.ToString(), skillId);
        return soulSkillAttrs;
    }
    /// <summary>
    ///获取该英雄的所有已装备装备的技能属性全部加值
    /// </summary>
    /// <param name="hid"></param>
    /// <returns></returns>
    public Dictionary<string, Dictionary<string, string>> GetAllSoulSkillAttrs(string hid)
    {
        // Groups the skill-change values of the hero's soul items by skillId, summing values that
        // share a key. A non-numeric value is skipped with a log. A name and value count mismatch
        // on any item discards everything gathered so far. Example: two items both giving skill S
        // "k&-1" yield S → {k: "-2", id: S}.
        if (string.IsNullOrEmpty(hid))
        {
            return new Dictionary<string, Dictionary<string, string>>();
        }
        Dictionary<string, Dictionary<string, string>> allDic = new Dictionary<string, Dictionary<string, string>>();
        // isPvp comes from UserRolesMgr.IsPvp, but the item list and soul ids are always read
        // through UserEquipMgr.
        bool isPvp = DataSingleton<UserRolesMgr>.instance.IsPvp(hid);
        List<string> eidList = DataSingleton<UserEquipMgr>.instance.GetSoulEidList(hid);
        for (int i = 0; i < eidList.Count; i++)
        {
            string eid = eidList[i];
            string hidInEquip = DataSingleton<UserEquipMgr>.instance.GetSoulHeroId(eid, isPvp);

            string attrAddStr = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hidInEquip, EquipSoulKey.skillAttrs + "");
            string addVal = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hidInEquip, EquipSoulKey.skillVals + "");
            string skillId = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hidInEquip, EquipSoulKey.skillId + "");
            string[] keys = attrAddStr.Split('&');
            string[] vals = addVal.Split('&');
            if (keys.Length != vals.Length)
            {
                Debuger.LogError("铸魂技能属性和值不匹配");
                return new Dictionary<string, Dictionary<string, string>>();
            }
            Dictionary<string, string> soulSkillAttrs = null;
            if (allDic.ContainsKey(skillId))
            {
                soulSkillAttrs = allDic[skillId];
            }
            else
            {
                soulSkillAttrs = new Dictionary<string, string>();
            }
            for (int j = 0; j < keys.Length; j++)
            {
                float val = 0;
                if (!float.TryParse(vals[j], out val))
                {
                    Debuger.LogError("铸魂技能值不是数字:" + addVal);
                    continue;
                }
                if (soulSkillAttrs.ContainsKey(keys[j]))
                {
                    soulSkillAttrs[keys[j]] = (float.Parse(soulSkillAttrs[keys[j]]) + float.Parse(vals[j])) + "";
                }
                else
                {
                    soulSkillAttrs.Add(keys[j], vals[j]);
                }
            }
            if (soulSkillAttrs.Count > 0)
            {
                if (!soulSkillAttrs.ContainsKey(SkillDataKey.id.ToString()))
                {
                    soulSkillAttrs.Add(SkillDataKey.id.ToString(), skillId);
                }

                if (allDic.ContainsKey(skillId))
                {
                    allDic[skillId] = soulSkillAttrs;
                }
                else
                {
                    allDic.Add(skillId, soulSkillAttrs);
                }

            }
        }
        return allDic;
    }

    /// <summary>
    /// Lists the ids of every row whose quality column is "1".
    /// </summary>
    public List<string> GetOneLevelHeros()
    {
        List<string> result = new List<string>();
        foreach (var roleData in idDataDic.Values)
        {
            if (roleData[RoleKey.quality + ""] == "1")
            {
                result.Add(roleData[RoleKey.id + ""]);
            }
        }
        return result;
    }


    /// <summary>
    /// 是否是角色ID
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public bool IsHeroId(string heroId)
    {
        // Scans all rows comparing their heroId column and returns true at the first match.
        foreach (var key in idDataDic.Keys)
        {
            if (idDataDic[key][RoleKey.heroId + ""] == heroId)
            {
                return true;
            }
        }
        return false;
    }
}

/*
 * Keeps the player's owned equipment records, one string-to-string row per instance id with fields
 * such as cid, exp, rid, star, soul and suit, and answers questions about them by joining each
 * row's cid with the config managers (EquipMgr, ExpMgr, EquipConsumeMgr, EquipStarMgr, SuitMgr,
 * EquipSoulMgr). Most queries take an isPvp flag and then read the same fields from
 * PvpUserEquipMgr instead of the inherited table, and GetValuesById falls back to that store on
 * its own. A rid of "0", and in most checks also an empty rid, marks an item no hero is wearing.
 * Stat display runs through GetEquipConfigValueWithRise, which scales the upAtt entries by level
 * and star, and then into SetEquipAttrs, which formats them into the UI collections of an
 * EquipCtx. The rest are eligibility checks (strengthen, advance, star-up, wear, better-item
 * hints) and soul and suit text built from the same rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EZData;

/// <summary>
/// Gets its record table (idDataDic / IdDataDic) and the two-argument _GetValueByPropertyName from
/// DataSingleton; those lookups are what every method here builds on.
/// </summary>
public class UserEquipMgr : DataSingleton<UserEquipMgr>
{
    
	/// <summary>
	/// Maps an equipment id to a count kept as a string; GetTheEquipIsGet parses it, so values must
	/// be integer text.
	/// </summary>
	public Dictionary<string, string> getEquipDic = new Dictionary<string, string>();

    #region INITDATA & REFRESH & GETVALUE

	public override void InitData()
	{
		base.InitData();

        // Sends request "2003" once base initialisation has run.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2003", null, true);
	}

	public bool GetTheEquipIsGet(String eid)
	{
		// The ContainsKey test short-circuits, so a missing id returns false instead of throwing;
		// a present but non-numeric value makes int.Parse throw.
		if (getEquipDic.ContainsKey(eid) && int.Parse(getEquipDic[eid]) > 0)
		{
			return true;
		}
		return false;
	}

    //背包里可用的数量(英雄未装备)
    public int GetBagEquipmentNumber()
    {
        // Only a rid that is exactly "0" is counted; a null or empty rid fails the first test and
        // is skipped, and a row without a rid key throws.
        int bagCount = 0;
        var equips = IdDataDic.Values;
        foreach (Dictionary<string, string> equipData in equips)
        {
            if (!string.IsNullOrEmpty(equipData[UserEquipKey.rid.ToString()]) && equipData[UserEquipKey.rid.ToString()] == "0")
            {
                bagCount++;
            }
        }
        return bagCount;
    }

    /// <summary>
    /// Counts rows of config id ecid whose rid is "0" and compares with num, e.g. three such rows
    /// and num 2 gives true; num of zero or less is always true.
    /// </summary>
    public bool HaveEquip(string ecid, int num)
    {
        int equipNum = 0;
        foreach (Dictionary<string, string> equipData in IdDataDic.Values)
        {
            if (equipData["cid"] == ecid && equipData["rid"] == "0")
            {
                equipNum++;
            }
        }

        if (equipNum >= num)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each id is converted with ToString before removal, so boxed numbers and strings both work;
    /// ids not in the table are left alone by Dictionary.Remove.
    /// </summary>
    public void DelEquips(List<object> eids)
    {
        for (int i = 0; i < eids.Count; i++)
        {
            IdDataDic.Remove(eids[i].ToString());
        }
    }

    public bool isHasEquip(string eid)
    {
        return idDataDic.ContainsKey(eid);
    }

    /// <summary>
    /// Returns null for an empty or "0" id, or when the id is absent from the chosen store (logging
    /// the error). Otherwise it copies the config row and rewrites every non-zero upAtt slot from
    /// "NAME&amp;base&amp;growth" to "NAME&amp;value". It also builds a reduced map that keeps the
    /// plain fields and adds one entry per attribute name. IsShow picks the full copy; the default
    /// false returns the reduced one.
    /// </summary>
    public Dictionary<string, string> GetEquipConfigValueWithRise(string eid, bool isPvp = false, bool IsShow = false, int level = 0, int Star = -1)
    {
        if (string.IsNullOrEmpty(eid) || eid == "0") return null;
        if (!isPvp)
        {
            if (!idDataDic.ContainsKey(eid))
            {
                Debuger.LogError("不存在此装备id，eid:" + eid + "  isPvp:" + isPvp);
                return null;
            }
        }
        else
        {
            if (!DataSingleton<PvpUserEquipMgr>.instance.IdDataDic.ContainsKey(eid))
            {
                Debuger.LogError("不存在此装备id，eid:" + eid + "  isPvp:" + isPvp);
                return null;
            }
        }
        // cid and exp come from whichever store isPvp selects; exp must parse as an integer or
        // int.Parse throws.
        string cid = string.Empty;
        int exp = 0;
        if (!isPvp)
        {
            cid = this._GetValueByPropertyName(eid, UserEquipKey.cid);
            exp = int.Parse(this._GetValueByPropertyName(eid, UserEquipKey.exp));
        }
        else
        {
            cid = DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid);
            exp = int.Parse(DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.exp));
        }

        var currentVal = DataSingleton<EquipMgr>.instance.GetValuesById(cid);
        var originEquipConfig = new Dictionary<string, string>();
        var minEquipConfig = new Dictionary<string, string>();
        int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color));
        int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component));
        string equip_Sta_Str = this._GetValueByPropertyName(eid, UserEquipKey.star);
        // Star -1 means "use the stored star"; an empty stored star counts as 0, and any other
        // value passed in overrides the stored one.
        if(Star == -1)
        {
            Star = string.IsNullOrEmpty(equip_Sta_Str) ? 0 : int.Parse(equip_Sta_Str);
        }

        // level 0 means "derive from exp"; ExpMgr turns exp, color and component into the current
        // level.
        if (level == 0)
        {
            level = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp, color, component);
        }
        // First pass: the full copy gets every config entry, while the reduced map drops any key
        // containing "upAtt" or "rareAtts", including the "upAttNStar" ratio keys.
        foreach (KeyValuePair<string, string> p in currentVal)
        {
            originEquipConfig.Add(p.Key, p.Value);
            if (!p.Key.Contains("upAtt") && !p.Key.Contains("rareAtts"))
            {
                minEquipConfig.Add(p.Key, p.Value);
            }
        }
        foreach (KeyValuePair<string, string> p in currentVal)
        {
            // Keys containing "Star" are skipped because they hold star ratio lists, not attribute
            // slots; GetEquipStarUpValue reads them by appending "Star" to the slot key.
            if (p.Key.Contains("upAtt") && !p.Key.Contains("Star"))
            {
                string itemKey = p.Key;  //exa --> upAtt2 || upAtt1
                string itemVal = originEquipConfig[p.Key].ToString();  //exa --> ATT_MAX_HP&20&100
                // A slot whose value is "0" is empty and keeps "0" in the full copy; SetEquipAttrs
                // relies on that marker.
                if(originEquipConfig[p.Key].ToString() != "0")
                {
                    // Worked example: "ATT_MAX_HP&20&100" at level 3 gives 20 + 100 × (3 − 1) =
                    // 220 before star scaling; at level 1 the growth part adds nothing.
                    float baseProduct = float.Parse(itemVal.Split('&')[1]) + float.Parse(itemVal.Split('&')[2]) * (level - 1);
                    //计算升星的装备
                    baseProduct = GetEquipStarUpValue(Star, baseProduct, p.Key, cid);
                    originEquipConfig[p.Key] = itemVal.Split('&')[0] + "&" + baseProduct;
                    // The reduced map is keyed by attribute name, so if two slots carry the same
                    // name only the first value is kept and nothing is summed.
                    if (!minEquipConfig.ContainsKey(itemVal.Split('&')[0]))
                        minEquipConfig.Add(itemVal.Split('&')[0], baseProduct.ToString());
                }
            }

            if (p.Key.Contains("rareAtts"))
            {
                string itemKey = p.Key;
                string itemVal = originEquipConfig[p.Key].ToString();
                if (originEquipConfig[p.Key].ToString() != "0")
                {
                    // Rare slots are not scaled by level or star; the value is only passed through
                    // float.Parse, so a value like "0.50" is stored back as "0.5" and anything
                    // after the second field is dropped.
                    originEquipConfig[p.Key] = itemVal.Split('&')[0] + "&" + float.Parse(itemVal.Split('&')[1]);
                    if (!minEquipConfig.ContainsKey(itemVal.Split('&')[0]))
                        minEquipConfig.Add(itemVal.Split('&')[0], itemVal.Split('&')[1]);
                }
            }
        }
        // The full copy keeps slot keys with "NAME&value" strings (what SetEquipAttrs parses); the
        // reduced map is keyed by attribute name with bare numbers.
        if (IsShow)
            return originEquipConfig;
        else
            return minEquipConfig;
    }

    //计算装备升星后的属性增加值
    public float GetEquipStarUpValue(int Star,float BasePro, string keys, string ecid)
    {
        float currentValue = 0;
        var equipConfig = DataSingleton<EquipMgr>.instance.GetValuesById(ecid);
        string starRatios = equipConfig[keys + "Star"];
        if (Star - 1 >= 0)
        {
            currentValue = BasePro * (1 + float.Parse(starRatios.Split('&')[Star - 1]));
        }
        else
        {
            currentValue = BasePro;
        }
        return currentValue;
    }

    /// <summary>
    /// Same level rule that GetEquipConfigValueWithRise uses when level is 0: exp from the instance
    /// row, color and component from its config row.
    /// </summary>
    public int GetEquipLevel(string eid, bool isPvp = false)
    {
        string cid = string.Empty;
        int exp = 0;
        if (!isPvp)
        {
            cid = this._GetValueByPropertyName(eid, UserEquipKey.cid + "");
            exp = int.Parse(this._GetValueByPropertyName(eid, UserEquipKey.exp + ""));
        }
        else
        {
            cid = DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + "");
            exp = int.Parse(DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.exp + ""));
        }
        var equipVal = DataSingleton<EquipMgr>.instance.GetValuesById(cid);
        int color = int.Parse(equipVal[EquipKey.color + ""]);
        int component = int.Parse(equipVal[EquipKey.component + ""]);

        int level = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp, color, component);
        return level;
    }

    public int GetEquipColor(string eid, bool isPvp = false)
    {
        string cid = string.Empty;

        if (!isPvp)
        {
            cid = this._GetValueByPropertyName(eid, UserEquipKey.cid + "");
        }
        else
        {
            cid = DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + "");
        }

        var equipVal = DataSingleton<EquipMgr>.instance.GetValuesById(cid);
        int color = int.Parse(equipVal[EquipKey.color + ""]);

        return color;
    }

    /// <summary>
    /// A config advance value of "0" means no material list and yields an empty list; otherwise
    /// every '&amp;' separated piece becomes its own entry, in config order.
    /// </summary>
    public List<string> GetEquipAdvanceItems(string eid, bool isPvp = false)
    {
        List<string> items = new List<string>();
        string cid = string.Empty;

        if (!isPvp)
        {
            cid = this._GetValueByPropertyName(eid, UserEquipKey.cid + "");
        }
        else
        {
            cid = DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + "");
        }

        var equipVal = DataSingleton<EquipMgr>.instance.GetValuesById(cid);
        string advance = equipVal[EquipKey.advance + ""];
        if (advance == "0")
        {
            return items;
        }

        var advanceMats = advance.Split('&');
        for (int i = 0; i < advanceMats.Length; i++)
        {
            items.Add(advanceMats[i]);
        }

        return items;
    }

    /// <summary>
    /// Uses the same color/component pair as GetEquipLevel, so IsEquipCanStrenghten and
    /// IsEquipCanAdvance compare like with like.
    /// </summary>
    public int GetEquipMaxLevel(string eid, bool isPvp = false)
    {
        string cid = string.Empty;
        int exp = 0;
        if (!isPvp)
        {
            cid = this._GetValueByPropertyName(eid, UserEquipKey.cid + "");
            exp = int.Parse(this._GetValueByPropertyName(eid, UserEquipKey.exp + ""));
        }
        else
        {
            cid = DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + "");
            exp = int.Parse(DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.exp + ""));
        }
        var equipVal = DataSingleton<EquipMgr>.instance.GetValuesById(cid);
        int color = int.Parse(equipVal[EquipKey.color + ""]);
        int component = int.Parse(equipVal[EquipKey.component + ""]);
        return DataSingleton<ExpMgr>.instance.GetEquipMaxLevel(color, component);
    }

    public int GetEquipMaxExp(string eid, bool isPvp = false)
    {
        string cid = string.Empty;
        if (!isPvp)
        {
            cid = this._GetValueByPropertyName(eid, UserEquipKey.cid + "");
        }
        else
        {
            cid = DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + "");
        }
        var equipVal = DataSingleton<EquipMgr>.instance.GetValuesById(cid);
        int color = int.Parse(equipVal[EquipKey.color + ""]);
        int component = int.Parse(equipVal[EquipKey.component + ""]);
        return DataSingleton<ExpMgr>.instance.GetEquipMaxExp(color, component);
    }

    //根据经验，颜色，部件得到当前经验条内的左右边界
    public void GetEquipExpProgressValues(int exp, int color, int component, out int leftExp, out int rightExp)
    {
        ExpKey ekey = DataSingleton<ExpMgr>.instance.GetEquipExpKey(color, component);
        DataSingleton<ExpMgr>.instance.GetExpProgressValues(exp, ekey, out leftExp, out rightExp);
    }

    /// <summary>
    /// Exp this item gives when used as strengthening material. The three listed cids return fixed
    /// Constant values and ignore their own exp. Any other item gives its color's strengthenExp
    /// from EquipConsumeMgr plus the exp it has already gained, e.g. 50 base and 120 gained gives
    /// 170.
    /// </summary>
    public int GetEquipMaterialExp(string eid)
    {
        string cid = string.Empty;
        cid = this._GetValueByPropertyName(eid, UserEquipKey.cid + "");
        if (cid == "119997")
        {
            return Constant.Equip_AddExp_1;
        }
        if (cid == "119998")
        {
            return Constant.Equip_AddExp_2;
        }
        if (cid == "119999")
        {
            return Constant.Equip_AddExp_3;
        }

        string color = DataSingleton<EquipMgr>.instance
            ._GetValueByPropertyName(cid, EquipKey.color.ToString());

        int baseExp = int.Parse(DataSingleton<EquipConsumeMgr>.instance
            ._GetValueByPropertyName(color, EquipConsumeKey.strengthenExp.ToString()));

        int currentExp = int.Parse(this._GetValueByPropertyName(eid, UserEquipKey.exp.ToString()));
        return baseExp + currentExp;
    }

    #endregion

    #region SET_VALUES

    /// <summary>
    /// Fills an EquipCtx for an owned item. It passes IsShow true so upAtt slots arrive as
    /// "NAME&amp;scaled value", which is the form SetEquipAttrs reads from field 1. LimitStarSS
    /// receives the raw wearNeedStar value here, unformatted.
    /// </summary>
    public void AssemblyEquipCtx(EquipCtx euipCtx, string eid)
    {
        string ecid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
        var userEquipConfig = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(eid, false, true);
        int equipColor = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.color));
        euipCtx.LimitStarSS = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor.ToString(), EquipConsumeKey.wearNeedStar);
        euipCtx.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid);
        euipCtx.EquipType = Tools.GetEquipmentTypeName(userEquipConfig[EquipKey.component + ""]);
        euipCtx.Career = Tools.GetCareerName(userEquipConfig[EquipKey.profNeed + ""]);
        euipCtx.Descript = userEquipConfig[EquipKey.descp.ToString()];
        euipCtx.ecid = ecid;
        euipCtx.Level = "Lv" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid);
        euipCtx.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eid);
        // Level 30 is shown as "MAX"; the string comparison only works because Level has just been
        // built as "Lv" plus the number.
        if (euipCtx.Level == "Lv30")
        {
            euipCtx.Level = "MAX";
        }
        euipCtx.IconName = userEquipConfig[EquipKey.icon + ""];
        string rid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid.ToString());
        // For a worn item the hero's role cid leads to the role name, which is put into the
        // localized "equipped" text; an unworn item gets an empty Hero string.
        if (rid != "0")
        {
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(rid, UserRolesKey.cid.ToString());
            euipCtx.Hero = DataSingleton<LocalizationMgr>.instance.GetValue("{0}已装备", new object[]
            {
                DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name.ToString())
            });
        }
        else
        {
            euipCtx.Hero = String.Empty;
        }
        euipCtx.IsCanSoul = IsCanSoul(ecid);
		euipCtx.IsCanSuit = IsCanSuit(ecid);
        euipCtx.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid);
        euipCtx.SoulDescript = DataSingleton<UserEquipMgr>.instance.GetSoulDescript(eid);
        // SetEquipAttrs clears and refills both collections on every call.
        SetEquipAttrs(ecid, userEquipConfig, euipCtx.EquipAttriCollection, euipCtx.RateAttriCollection);
    }

    /// <summary>
    /// Fills an EquipCtx from a config id alone, with no owned instance: Level is always "Lv1" and
    /// Hero is empty. The raw config row goes to SetEquipAttrs, so field 1 of each upAtt slot is
    /// the base value with no level growth or star bonus.
    /// </summary>
    public void AssemblyOriginEquipCtx(EquipCtx euipCtx, string ecid)
    {
        var userEquipConfig = DataSingleton<EquipMgr>.instance.GetValuesById(ecid);
        euipCtx.Name = DataSingleton<EquipMgr>.instance.GetColorName(ecid, userEquipConfig[EquipKey.name.ToString()]);
        euipCtx.EquipType = Tools.GetEquipmentTypeName(userEquipConfig[EquipKey.component + ""]);
        euipCtx.Career = Tools.GetCareerName(userEquipConfig[EquipKey.profNeed + ""]);

        // ecid is already a config id, so it is used directly.
        string cid = ecid;

        int equipColor = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color));
        string limit = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor.ToString(), EquipConsumeKey.wearNeedStar);
        // A missing wearNeedStar entry is shown as requiring 1 star.
        limit = string.IsNullOrEmpty(limit) ? "1" : limit;
        euipCtx.LimitStarSS = string.Format("穿戴条件：英雄达到{0}星", limit);

        euipCtx.Descript = userEquipConfig[EquipKey.descp.ToString()];
        euipCtx.ecid = ecid;
        euipCtx.Level = "Lv" + 1;
        if (euipCtx.Level == "Lv30")
            euipCtx.Level = "MAX";
        euipCtx.IconName = userEquipConfig[EquipKey.icon + ""];
        euipCtx.Hero = string.Empty;
        SetEquipAttrs(ecid, userEquipConfig, euipCtx.EquipAttriCollection, euipCtx.RateAttriCollection);
    }

    /// <summary>
    /// Sort rule for attribute names: a name found in baseAttr (the upAtt slot names joined by
    /// '&amp;') goes before one that is not; otherwise the order follows the HeroAllAttrs enum
    /// values. The test is a substring Contains, so a name that is part of a longer slot name also
    /// counts as found. Both names must parse as HeroAllAttrs or Enum.Parse throws.
    /// </summary>
    private int CompareEquipAttri(string attr1, string attr2, string baseAttr)
    {
        if (baseAttr.Contains(attr1) && !baseAttr.Contains(attr2))
        {
            return -1;
        }
        if (!baseAttr.Contains(attr1) && baseAttr.Contains(attr2))
        {
            return 1;
        }
        if ((int)(HeroAllAttrs)Enum.Parse(typeof(HeroAllAttrs), attr1) < (int)(HeroAllAttrs)Enum.Parse(typeof(HeroAllAttrs), attr2))
        {
            return -1;
        }
        if ((int)(HeroAllAttrs)Enum.Parse(typeof(HeroAllAttrs), attr1) > (int)(HeroAllAttrs)Enum.Parse(typeof(HeroAllAttrs), attr2))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Turns one equipment row into display lines. upAtt slots go to collection in white; rareAtts
    /// slots go to rateCollection in Constant.blue3. The row must contain upAtt1, upAtt2 and
    /// rareAtts1–3, or the indexer throws.
    /// </summary>
    public void SetEquipAttrs(string ecid, Dictionary<string, string> equipVal, Collection<EquipAttriCtx> collection, Collection<EquipAttriCtx> rateCollection)
	{
		collection.Clear();
        rateCollection.Clear();

		string[] names = Enum.GetNames(typeof(HeroAllAttrs));
		var attrList = new List<string>();
		var addAttrList = new List<string>();
		var rareAttrList = new List<string>();
		// Walking every HeroAllAttrs name, rather than the slots, gives each attribute at most one
		// entry even when two slots share it; the first order follows the enum before the sort
		// below.
		for (int i = 0; i < names.Length; i++)
		{
			string key = names[i];
			if (equipVal[EquipKey.upAtt1.ToString()].Split('&')[0] == key || equipVal[EquipKey.upAtt2.ToString()].Split('&')[0] == key)
			{
				addAttrList.Add(key);
			}
			if (equipVal[EquipKey.rareAtts1.ToString()].Split('&')[0] == key ||
				equipVal[EquipKey.rareAtts2.ToString()].Split('&')[0] == key ||
				equipVal[EquipKey.rareAtts3.ToString()].Split('&')[0] == key)
			{
				rareAttrList.Add(key);
			}
		}
        string baseAttr = string.Empty;
		// baseAttr is built only from non-"0" upAtt slots and stays empty when both are "0", so
		// the comparer then falls back to enum order.
		if (equipVal[EquipKey.upAtt1.ToString()] != "0" && equipVal[EquipKey.upAtt2.ToString()] != "0")
		{
			baseAttr = equipVal[EquipKey.upAtt1.ToString()].Split('&')[0] + "&" + equipVal[EquipKey.upAtt2.ToString()].Split('&')[0];
		}
		else if (equipVal[EquipKey.upAtt1.ToString()] == "0" && equipVal[EquipKey.upAtt2.ToString()] != "0")
		{
			baseAttr = equipVal[EquipKey.upAtt2.ToString()].Split('&')[0];
		}
		else if (equipVal[EquipKey.upAtt1.ToString()] != "0" && equipVal[EquipKey.upAtt2.ToString()] == "0")
		{
			baseAttr = equipVal[EquipKey.upAtt1.ToString()].Split('&')[0];
		}
		attrList.Sort((string attr1, string attr2) =>
		{
			return CompareEquipAttri(attr1, attr2, baseAttr);
		});
		addAttrList.Sort((string attr1, string attr2) =>
		{
			return CompareEquipAttri(attr1, attr2, baseAttr);
		});
		rareAttrList.Sort((string attr1, string attr2) =>
		{
			return CompareEquipAttri(attr1, attr2, baseAttr);
		});
		var presentAttrList = new List<EquipAttriCtx>();
		var rateAttrList = new List<EquipAttriCtx>();
		for (int j = 0; j < addAttrList.Count; j++)
		{
			float attriNum = 0f;
			// Field 1 after '&' is the value; with both upAtt slots naming the same attribute, the
			// upAtt2 text overwrites the upAtt1 text.
			if (equipVal[EquipKey.upAtt1.ToString()].Contains(addAttrList[j]) || equipVal[EquipKey.upAtt2.ToString()].Contains(addAttrList[j]))
			{
				var addAttriCtx = new EquipAttriCtx();
				addAttriCtx.attri = addAttrList[j];
				addAttriCtx.IsShow = true;
				if (equipVal[EquipKey.upAtt1.ToString()].Contains(addAttrList[j]))
				{
					attriNum = float.Parse(equipVal[EquipKey.upAtt1.ToString()].Split('&')[1]);
					// Values of 1 or more are flat and rounded up (219.4 shows "+220"); values
					// below 1 are fractions shown as percent (0.5 shows "+50%").
					if (attriNum >= 1f)
					{
						attriNum = Mathf.Ceil(attriNum);
						addAttriCtx.AttriVal = Tools.TargetColorText("ffffff", DataSingleton<LocalizationMgr>.instance.GetValue(addAttrList[j]) + "+" + attriNum);
					}
					else
					{
						attriNum *= 100f;
						addAttriCtx.AttriVal = Tools.TargetColorText("ffffff", DataSingleton<LocalizationMgr>.instance.GetValue(addAttrList[j]) + "+" + attriNum + "%");
					}
				}
				if (equipVal[EquipKey.upAtt2.ToString()].Contains(addAttrList[j]))
				{
					attriNum = float.Parse(equipVal[EquipKey.upAtt2.ToString()].Split('&')[1]);
					if (attriNum >= 1f)
					{
						attriNum = Mathf.Ceil(attriNum);
						addAttriCtx.AttriVal = Tools.TargetColorText("ffffff", DataSingleton<LocalizationMgr>.instance.GetValue(addAttrList[j]) + "+" + attriNum);
					}
					else
					{
						attriNum *= 100f;
						addAttriCtx.AttriVal = Tools.TargetColorText("ffffff", DataSingleton<LocalizationMgr>.instance.GetValue(addAttrList[j]) + "+" + attriNum + "%");
					}
				}
				presentAttrList.Add(addAttriCtx);
			}
		}
		// Same formatting as the upAtt loop; with several rare slots for one attribute, the last
		// matching slot's text wins.
		for (int k = 0; k < rareAttrList.Count; k++)
		{
			float attriNum = 0f;
			if (equipVal[EquipKey.rareAtts1.ToString()].Contains(rareAttrList[k]) ||
				equipVal[EquipKey.rareAtts2.ToString()].Contains(rareAttrList[k]) ||
				equipVal[EquipKey.rareAtts3.ToString()].Contains(rareAttrList[k]))
			{
				var addAttriCtx = new EquipAttriCtx();
				addAttriCtx.attri = rareAttrList[k];
				addAttriCtx.IsShow = true;
				if (equipVal[EquipKey.rareAtts1.ToString()].Contains(rareAttrList[k]))
				{
					attriNum = float.Parse(equipVal[EquipKey.rareAtts1.ToString()].Split('&')[1]);
					if (attriNum >= 1f)
					{
						attriNum = Mathf.Ceil(attriNum);
						addAttriCtx.AttriVal = Tools.TargetColorText(Constant.blue3, DataSingleton<LocalizationMgr>.instance.GetValue(rareAttrList[k]) + "+" + attriNum);
					}
					else
					{
						attriNum *= 100f;
						addAttriCtx.AttriVal = Tools.TargetColorText(Constant.blue3, DataSingleton<LocalizationMgr>.instance.GetValue(rareAttrList[k]) + "+" + attriNum + "%");
					}
				}
				if (equipVal[EquipKey.rareAtts2.ToString()].Contains(rareAttrList[k]))
				{
					attriNum = float.Parse(equipVal[EquipKey.rareAtts2.ToString()].Split('&')[1]);
					if (attriNum >= 1f)
					{
						attriNum = Mathf.Ceil(attriNum);
						addAttriCtx.AttriVal = Tools.TargetColorText(Constant.blue3, DataSingleton<LocalizationMgr>.instance.GetValue(rareAttrList[k]) + "+" + attriNum);
					}
					else
					{
						attriNum *= 100f;
						addAttriCtx.AttriVal = Tools.TargetColorText(Constant.blue3, DataSingleton<LocalizationMgr>.instance.GetValue(rareAttrList[k]) + "+" + attriNum + "%");
					}
				}
				if (equipVal[EquipKey.rareAtts3.ToString()].Contains(rareAttrList[k]))
				{
					attriNum = float.Parse(equipVal[EquipKey.rareAtts3.ToString()].Split('&')[1]);
					if (attriNum >= 1f)
					{
						attriNum = Mathf.Ceil(attriNum);
						addAttriCtx.AttriVal = Tools.TargetColorText(Constant.blue3, DataSingleton<LocalizationMgr>.instance.GetValue(rareAttrList[k]) + "+" + attriNum);
					}
					else
					{
						attriNum *= 100f;
						addAttriCtx.AttriVal = Tools.TargetColorText(Constant.blue3, DataSingleton<LocalizationMgr>.instance.GetValue(rareAttrList[k]) + "+" + attriNum + "%");
					}
				}
				rateAttrList.Add(addAttriCtx);
			}
		}
		// The lists are built first and copied in one step, so the collections are only touched
		// after every line has been formatted.
		Tools.CopyContextList<EquipAttriCtx>(presentAttrList, collection);
		Tools.CopyContextList<EquipAttriCtx>(rateAttrList, rateCollection);
	}

    #endregion

    /// <summary>
    /// True while the current level is below the cap for this color/component; needs a non-PvP row.
    /// </summary>
    public bool IsEquipCanStrenghten(string eid)
    {
        int leve = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid);
        int maxLevel = DataSingleton<UserEquipMgr>.instance.GetEquipMaxLevel(eid);
        if (leve < maxLevel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the level cap first so CanStrenghToNextLevel only runs for items that can still
    /// level.
    /// </summary>
    public bool HasStrenghtenMat(string eid)
    {
        int leve = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid);
        int maxLevel = DataSingleton<UserEquipMgr>.instance.GetEquipMaxLevel(eid);
        if (leve < maxLevel)
        {
            return CanStrenghToNextLevel(eid);
        }
        return false;
    }

    /// <summary>
    /// needExp is the full width of the current bar, not what is left of it: bounds 100 and 250
    /// give 150 whatever the current exp. It succeeds if the summed exp of component "7" items
    /// covers that. Otherwise it counts every row with an empty or "0" rid, the checked item
    /// included, and succeeds when ExpMgr's GetEquipUpLimit is no greater than that count.
    /// </summary>
    private bool CanStrenghToNextLevel(string eid)
    {
        int needExp = 0;
        int leftExp = 0;
        int rightExp = 0;
        string cid = this.idDataDic[eid][UserEquipKey.cid.ToString()];
        int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString()));
        int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString()));
        int exp = int.Parse(this._GetValueByPropertyName(eid, UserEquipKey.exp.ToString()));
        GetEquipExpProgressValues(exp, color, component, out leftExp, out rightExp);
        needExp = rightExp - leftExp;
        if (GetAllStrenghStoneExp() >= needExp)
        {
            return true;
        }
        //检测装备
        int useEquipNum = 0;
        var equips = DataSingleton<UserEquipMgr>.instance.IdDataDic.Values;
        foreach (Dictionary<string, string> equipData in equips)
        {
            if (!string.IsNullOrEmpty(equipData[UserEquipKey.rid.ToString()])
                && equipData[UserEquipKey.rid.ToString()] != "0")
            {
                continue;
            }
            useEquipNum++;
        }

        if (DataSingleton<ExpMgr>.instance.GetEquipUpLimit() <= useEquipNum)
        {
            return true;
        }

        return false; 
    }

    /// <summary>
    /// Sums GetEquipMaterialExp over every row whose config component is "7", worn or not; with no
    /// such rows the total is 0.
    /// </summary>
    private int GetAllStrenghStoneExp()
    {
        int totalNum = 0;
        foreach (string eid in this.idDataDic.Keys)
        {
            string cid = this.idDataDic[eid][UserEquipKey.cid.ToString()];
            if (DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component) == "7")
            {
                totalNum += GetEquipMaterialExp(eid);
            }
        }

        return totalNum;
    }

    /// <summary>
    /// Advancing needs the item to be exactly at its level cap and its color below 5.
    /// </summary>
    public bool IsEquipCanAdvance(string eid)
    {
        int leve = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid);
        int maxLevel = DataSingleton<UserEquipMgr>.instance.GetEquipMaxLevel(eid);
        if (leve == maxLevel)
        {
            string ecid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + "");
            int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.color + ""));
            if (color < 5)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same gate as IsEquipCanAdvance, then looks for a matching material of the same color.
    /// </summary>
    public bool HasAdvancetenMat(string eid)
    {
        int leve = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid);
        int maxLevel = DataSingleton<UserEquipMgr>.instance.GetEquipMaxLevel(eid);
        if (leve == maxLevel)
        {
            string ecid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + "");
            int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.color + ""));
            if (color < 5)
            {
                return IsHasSameEquip(eid, color);
            }
        }
        return false;
    }

    /// <summary>
    /// Another row qualifies if it is a different instance, has component below 7 and the same
    /// color, is unworn, and has reached the checked item's cap level. Any row with component 8 and
    /// the same color qualifies with no rid or id check. Every row's level is computed before these
    /// filters, so every row needs parseable exp.
    /// </summary>
    public bool IsHasSameEquip(string eid, int color)
    {
        int maxLevel = GetEquipMaxLevel(eid, false);
        foreach (string key in this.idDataDic.Keys)
        {
            string cid = this._GetValueByPropertyName(key, UserEquipKey.cid + "");
            int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString()));
            int tempColor = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color + ""));
            string rid = this._GetValueByPropertyName(key, UserEquipKey.rid);
            int level = GetEquipLevel(key, false);
            if (key != eid && component < 7 && tempColor == color)
            {
                if (string.IsNullOrEmpty(rid) || rid == "0")
                {
                    if (level == maxLevel)
                    {
                        Debug.Log("有可用的进阶装备:" + DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.name.ToString()));
                        return true;
                    }
                }
            }
            if (component == 8 && tempColor == color)
            {
                return true;
            }
        }
        return false;
    }

    //指定职业中是否有更好的装备
    public bool HasBetterEquip(string currentEid, string needCareer, string hId = "")
    {
        int starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.starlv));
        string currentCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(currentEid, UserEquipKey.cid.ToString());
        string currentComp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(currentCid, EquipKey.component.ToString());
        int currentColor = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(currentCid, EquipKey.color.ToString()));
        int currentExp = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(currentEid, UserEquipKey.exp.ToString()));
        int currentLevel = DataSingleton<ExpMgr>.instance.GetEquipLevel(currentExp, currentColor, int.Parse(currentComp));

        foreach (Dictionary<string, string> equipData in DataSingleton<UserEquipMgr>.instance.IdDataDic.Values)
        {
            string rid = equipData[UserEquipKey.rid.ToString()];
            if (!string.IsNullOrEmpty(rid) && rid != "0")
            {
                continue;
            }
            string eid = equipData[UserEquipKey.id.ToString()];
            string cid = equipData[UserEquipKey.cid.ToString()];
            string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component + "");
            string career = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.profNeed + "");
            string equipColor = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color);
            // needStar is parsed before the slot filter, so every unworn row's color must have a
            // numeric wearNeedStar, even rows from other slots.
            int needStar = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor, EquipConsumeKey.wearNeedStar));
            if (comp != currentComp)
            {
                continue;
            }
            if (career != "0" && career != needCareer)
            {
                continue;
            }
            if (starLv < needStar)
            {
                continue;
            }
            if (cid == "119997" || cid == "119998" || cid == "119999")
            {
                continue;
            }
            int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color + ""));
            int exp = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.exp + ""));
            int level = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp, color, int.Parse(comp));
            if (color > currentColor)
            {
                return true;
            }
            if (color < currentColor)
            {
                continue;
            }
            if (level > currentLevel)
            {
                return true;
            }
            if (level < currentLevel)
            {
                continue;
            }
        }

        return false;
    }

    //判断某个装备是否可以穿到英雄身上
    public bool CanEquipUp(string equipEid, string hid, string pos)
    {
        string star = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
        int starLevel = int.Parse(star);
        string hCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hCid, RoleKey.career);
        string ecid = this.IdDataDic[equipEid][UserEquipKey.cid.ToString()];
        string needCareer = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.profNeed.ToString());
        if (string.IsNullOrEmpty(pos) || pos == "0")
        {
            Debuger.Log("pos不满足");
            return false;
        }
        if (needCareer != "0" && needCareer != career)
        {
            Debug.Log("职业不满足");
            return false;
        }
        var color = this.GetEquipColor(equipEid);
        string needStar = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(color.ToString(), EquipConsumeKey.wearNeedStar);
        if (starLevel < int.Parse(needStar))
        {
            Debug.Log("星级不满足");
            return false;
        }
        Debug.Log("可以穿装");
        return true;
    }

    //是否有比otherEid更好的
    public bool HasBetterToThis(string currentEid, string otherEid, string needCareer, string hId = "")
    {
        int starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hId, UserRolesKey.starlv));
        string currentCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(currentEid, UserEquipKey.cid.ToString());
        string currentComp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(currentCid, EquipKey.component.ToString());
        int currentColor = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(currentCid, EquipKey.color.ToString()));
        int currentExp = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(currentEid, UserEquipKey.exp.ToString()));
        int currentLevel = DataSingleton<ExpMgr>.instance.GetEquipLevel(currentExp, currentColor, int.Parse(currentComp));
        // Compares the current item's config id with otherEid, and returns false on a match before
        // the empty check below.
        if (currentCid == otherEid)
        {
            return false;
        }
        if (string.IsNullOrEmpty(otherEid) || otherEid == "0")
        {
            return true;
        }

        string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(otherEid, UserEquipKey.cid.ToString());
        string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component + "");
        string career = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.profNeed + "");
        string equipColor = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color);
        int needStar = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor, EquipConsumeKey.wearNeedStar));

        if (comp != currentComp)
        {
            return false;
        }
        if (career != "0" && career != needCareer)
        {
            return false;
        }
        if (starLv < needStar)
        {
            return false;
        }
        int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color + ""));
        int exp = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(otherEid, UserEquipKey.exp + ""));
        int level = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp, color, int.Parse(comp));
        if (currentColor > color)
        {
            return true;
        }
        if (currentColor < color)
        {
            return false;
        }
        if (currentLevel > level)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fully advanced means the config has no advance list ("0") and the level is exactly 30.
    /// </summary>
    public bool IsMaxAdvance(string eid)
    {
        string cid = this._GetValueByPropertyName(eid, UserEquipKey.cid);
        if (DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.advance).Equals("0")
            && DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid) == 30)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Star-up needs color 4 or more, the PageHero page level check in MainPageMgr to pass, and a
    /// stored star other than "10". It also needs enough items for every "cid&amp;count" pair,
    /// comma separated, in the EquipStarMgr row for star + 1. Example: star "3" reads row "4". The
    /// loop checks all pairs without stopping early, and any shortfall makes the result false.
    /// </summary>
    public bool IsCanUpStarEquip(string eid)
    {
        var color = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid);
        if (color < 4)
        {
            return false;
        }
		if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHero", false))
		{
			return false;
		}

        var nextStar = this._GetValueByPropertyName(eid, UserEquipKey.star);
		// The next star is computed before the "10" test, so an empty or non-numeric stored star
		// throws even for a capped item.
		var _nextStar = (int.Parse(nextStar) + 1).ToString();
        if (nextStar == "10")
        {
            return false;
        }
		string matStr = DataSingleton<EquipStarMgr>.instance._GetValueByPropertyName(_nextStar, EquipStarKey.matiral);
        string[] mats = matStr.Split(new char[] { ',' });
		bool isSuccess = true;
		for (int i = 0; i < mats.Length; i++)
		{
			string[] mat2Num = mats[i].Split(new char[] { '&' });
			string ecid = mat2Num[0];
			string ctn = mat2Num[1];
			int contian = DataSingleton<UserMgr>.instance.GetItemCtn(ecid);
			if (contian < int.Parse(ctn))
				isSuccess = false;
		}
		return isSuccess;
    }

    //是否可以升星与材料无关
    public bool IsCanUpStarEquipNotMat(string eid)
    {
        var color = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid);
        if (color < 4)
        {
            return false;
        }
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHero", false))
        {
            return false;
        }

        var nextStar = this._GetValueByPropertyName(eid, UserEquipKey.star);
        var _nextStar = (int.Parse(nextStar) + 1).ToString();
        if (nextStar == "10")
        {
            return false;
        }
       
        return true;
    }

    //这个added判断有可用的武器，结果可用于判断武器类型按钮是否显示higher箭头
    public bool HasAvaliableEquip(string equipType, string needCareer, string hid = "",bool notBeEquiped = true)
    {
        var equips = DataSingleton<UserEquipMgr>.instance.IdDataDic.Values;
        int starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv));
        foreach (Dictionary<string, string> equipData in equips)
        {
            string rid = equipData[UserEquipKey.rid.ToString()];
            if (notBeEquiped && (string.IsNullOrEmpty(rid) || rid == "0") || !notBeEquiped)
            {
                string cid = equipData[UserEquipKey.cid.ToString()];
                string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component + "");
                string career = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.profNeed + "");
                string equipColor = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color);
                int needStar = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor, EquipConsumeKey.wearNeedStar));
                if (comp != equipType)
                {
                    continue;
                }
                if (career != "0" && career != needCareer)
                {
                    continue;
                }
                if (starLv < needStar)
                {
                    continue;
                }
                if (cid == "119997" || cid == "119998" || cid == "119999")
                {
                    continue;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Three-argument form: isPvp chooses between this store and PvpUserEquipMgr, so callers can
    /// pass the flag straight through.
    /// </summary>
    public string _GetValueByPropertyName(string id, object propertyName, bool isPvp)
    {
        if (!isPvp)
        {
            return _GetValueByPropertyName(id, propertyName);
        }
        else
        {
            return DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(id, propertyName);
        }
    }

    #region soul and suit

    //以一个cid判断一个物品是否能铸魂
    public bool IsCanSoul(string ecid)
    {
        if (string.IsNullOrEmpty(ecid))
        {
            return false;
        }
        int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.color.ToString()));
        string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component.ToString());
        if (color >= 3 && comp == "1")
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Suits are allowed for color 3 or more on any component except "1" and "7", so no component
	/// is eligible for both soul and suit.
	/// </summary>
	public bool IsCanSuit(string ecid)
	{
		if (string.IsNullOrEmpty(ecid))
		{
			return false;
		}
		int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.color.ToString()));
		string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component.ToString());
		if (color >= 3 && comp != "1" && comp != "7")
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// A soul binding takes precedence over a suit when both are set; "xxxx" is returned when
    /// neither applies.
    /// </summary>
    public string GetEquipTagIcon(string eid, bool isPvp = false)
    {
        if (IsAddSoul(eid, isPvp))
        {
            return "tag_fm";
        }
        if (IsAddSuit(eid, isPvp))
        {
            return "tag_fm02";
        }
        return "xxxx";
    }

    public string GetSoulHeroId(string eid, bool isPvp)
    {
        if (!isPvp)
        {
            return this._GetValueByPropertyName(eid, UserEquipKey.soul);
        }
        else
        {
            return DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.soul);
        }
    }

    public string GetSuitId(string eid, bool isPvp)
    {
        if (!isPvp)
        {
            return this._GetValueByPropertyName(eid, UserEquipKey.suit.ToString());
        }
        else
        {
            return DataSingleton<PvpUserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.suit.ToString());
        }      
    }

    public bool IsAddSuit(string eid, bool isPvp = false)
    {
        string suitId = GetSuitId(eid, isPvp);
        if (string.IsNullOrEmpty(suitId) || suitId == "0")
        {
            return false;
        }
        return true;
    }

    //判断装备是否生效，需要同一套装在2件或以上才显示
    public bool IsActiveSuit(string eid, bool isPvp = false)
    {
        if (IsAddSuit(eid, isPvp))
        {
			string hid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid.ToString(), isPvp);
            if (string.IsNullOrEmpty(hid) || hid == "0")
            {
                return false;
            }
            string suitId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.suit.ToString(), isPvp);
            var eids = GetEuipsOfHero(hid, isPvp);
            int suitPieces = 0;
            for (int i = 0; i < eids.Count; i++)
            {
                string celSuitId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eids[i], UserEquipKey.suit.ToString(), isPvp);
                if (celSuitId == suitId)
                {
                    suitPieces++;
                }
            }
            if (suitPieces >= 2)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsAddSoul(string eid, bool isPvp = false)
    {
        string hid = GetSoulHeroId(eid, isPvp);
        if (string.IsNullOrEmpty(hid) || hid == "0")
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The soul value is a hero id. It is active only when it equals the non-empty, non-"0" heroId
    /// of the hero wearing the item; in PvP the wearer's cid comes from PvpFetterHeroMgr instead of
    /// UserRolesMgr.
    /// </summary>
    public bool IsActiveSoul(string eid, bool isPvp = false)
    {
        if (IsAddSoul(eid, isPvp))
        {
            string currentRid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid, isPvp);
            string cid = isPvp ? DataSingleton<PvpFetterHeroMgr>.instance._GetValueByPropertyName(currentRid, PvpFetterHeroKey.cid) : DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(currentRid, UserRolesKey.cid);
            string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId.ToString());
            string soulHid = GetSoulHeroId(eid, isPvp);
            if (heroId != "0" && !string.IsNullOrEmpty(heroId) && heroId == soulHid)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    #endregion

    //升级属性判断
    public bool IsCanUpAttack(string _hid)
    {
        var equips = DataSingleton<UserEquipMgr>.instance.IdDataDic.Values;
        string hid = _hid;
        if (!string.IsNullOrEmpty(hid))
        {
            string hCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hCid, RoleKey.career);
            string star = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
            int starLevel = int.Parse(star);
            List<string> besteids = DataSingleton<RoleMgr>.instance.GetHeroEquips(hid);
            foreach (Dictionary<string, string> equipData in equips)
            {
                if (!string.IsNullOrEmpty(equipData[UserEquipKey.rid.ToString()]) && equipData[UserEquipKey.rid.ToString()] != "0")
                {
                    continue;
                }
                string ecid = equipData[UserEquipKey.cid.ToString()];
                string needCareer = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.profNeed.ToString());
                if (needCareer != "0" && needCareer != career)
                {
                    continue;
                }
                var equip2Values = DataSingleton<EquipMgr>.instance.GetValuesById(ecid);
                string eid = equipData[UserEquipKey.id.ToString()];
                string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component.ToString());
                int color = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid);
                string needStar = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(color.ToString(), EquipConsumeKey.wearNeedStar);
                if (starLevel < int.Parse(needStar))
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(comp) && int.Parse(comp) < 7)
                {
                    string lastEid = besteids[int.Parse(comp) - 1];
                    if(string.IsNullOrEmpty(lastEid))
                    {
                        if (HasEquipTypeBg(comp))
                        {
                            return true;
                        }
                    }
                    else if (HasBetterToThis(eid, lastEid, career, hid))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //判断背包內是否有该类型的装备
    public bool HasEquipTypeBg(string _compent)
    {
        var equips = DataSingleton<UserEquipMgr>.instance.IdDataDic.Values;
        foreach (Dictionary<string, string> equipData in equips)
        {
            if (!string.IsNullOrEmpty(equipData[UserEquipKey.rid.ToString()]) && equipData[UserEquipKey.rid.ToString()] != "0")
            {
                continue;
            }
            string ecid = equipData[UserEquipKey.cid.ToString()];
            string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component.ToString());
            if(_compent.Equals(comp))
            {
                Debug.Log("有该装备:" + comp);
                return true;
            }
        }
        Debug.Log("无该装备");
        return false;
    }

    #region ATTRIBUTES
    
    /// <summary>
    /// Items other than component "1" get the suit text instead; GetSuitDescript takes no isPvp and
    /// relies on GetValuesById's fallback. Without a soul, the generic text for the config id is
    /// returned. Otherwise the soul text is green with "activated" when the wearer's heroId equals
    /// the soul hero id, else orange with "not activated". '|' in the config text becomes a line
    /// break.
    /// </summary>
    public string GetSoulDescript(string eid, bool isPvp = false)
    {
        string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString(), isPvp);
        string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component + "");
        if (comp != "1")
        {
            return GetSuitDescript(eid);
        }
        string hid = GetSoulHeroId(eid, isPvp);
        if (hid == "0" || string.IsNullOrEmpty(hid))
        {
            return GetSoulDescriptByCid(cid);
        }
        string soulDescript = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(hid, EquipSoulKey.descript.ToString());
        string hName = DataSingleton<RoleMgr>.instance.GetValueByHeroId(hid, RoleKey.name.ToString());
        string rid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid.ToString(), isPvp);
		// A "0" rid has no hero row, so _hid will not match a real soul hero id and the text falls
		// to the not-activated branch.
		string hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(rid, UserRolesKey.cid.ToString(), isPvp);
        string _hid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.heroId.ToString());
        if (_hid == hid)
        {
			soulDescript = DataSingleton<LocalizationMgr>.instance.GetValue("{0}的专属：激活\n{1}",
				new object[] { hName, soulDescript });
			soulDescript = Tools.TargetColorText(Constant.green2, soulDescript);
        }
        else
        {
            soulDescript = DataSingleton<LocalizationMgr>.instance.GetValue("{0}的专属：未激活\n{1}",
                new object[] { hName, soulDescript });
            soulDescript = Tools.TargetColorText(Constant.newOrange2, soulDescript);
        }
		soulDescript = soulDescript.Replace('|', '\n');
        return soulDescript;
    }

    /// <summary>
    /// Items other than component "1" get their suit name appended instead; a soul-bound item gets
    /// "·" plus the soul hero name from EquipSoulMgr before EquipMgr applies the color.
    /// </summary>
    public string GetColorEquipNameWithSoul(string eid, bool isPvp = false)
    {
        string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString(), isPvp);
        string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component + "");
        if (comp != "1")
        {
            return GetColorEquipNameWithSuit(eid, isPvp);
        }
        string name = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.name.ToString());
        bool isSoul = IsAddSoul(eid, isPvp);
        if (isSoul)
        {
            string soulHid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.soul.ToString(), isPvp);
            string heroName = DataSingleton<EquipSoulMgr>.instance._GetValueByPropertyName(soulHid, EquipSoulKey.heroName.ToString());
            name += "·" + heroName;
        }
        return DataSingleton<EquipMgr>.instance.GetColorName(cid, name);
    }

    /// <summary>
    /// Both branches use the same orange color; only the localized message depends on IsCanSuit.
    /// </summary>
    public string GetSuitDescriptByCid(string ecid)
    {
        if (!IsCanSuit(ecid))
        {
            return Tools.TargetColorText(Constant.newOrange2, DataSingleton<LocalizationMgr>.instance.GetValue("蓝色品质以上装备可附魔"));
        }
        else
        {
            return Tools.TargetColorText(Constant.newOrange2, DataSingleton<LocalizationMgr>.instance.GetValue("该装备可以附魔"));
        }
    }

    /// <summary>
    /// Like GetSoulDescriptByCid's suit counterpart, this routes non-"1" components to the suit
    /// message.
    /// </summary>
    public string GetSoulDescriptByCid(string ecid)
    {
        string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component + "");
        if (comp != "1")
        {
            return GetSuitDescriptByCid(ecid);
        }
        if (!IsCanSoul(ecid))
        {
            return Tools.TargetColorText(Constant.newOrange2, DataSingleton<LocalizationMgr>.instance.GetValue("蓝色品质以上武器可铸魂"));
        }
        else
        {
            return Tools.TargetColorText(Constant.newOrange2, DataSingleton<LocalizationMgr>.instance.GetValue("该装备可以铸魂"));
        }
    }
    
    /// <summary>
    /// With suit "0" the generic cid message is returned. Otherwise tier 1 is the flat bonus in
    /// "property" + (component − 1), e.g. component 3 reads "property2". Tiers 2–5 are fractions
    /// from property_suit2–5 multiplied by 100 and shown as percent. The output puts the header and
    /// tier 1 on one line, then tiers 2 and 3, then tiers 4 and 5.
    /// </summary>
    public string GetSuitDescript(string eid)
    {
		Dictionary<string, string> euipVal = GetValuesById(eid);
        string suitDescript = string.Empty;
		string suitId = euipVal[UserEquipKey.suit.ToString()];
        string cid = euipVal[UserEquipKey.cid.ToString()];
        int index = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString())) - 1;
        if (suitId == "0")
        {
            suitDescript = GetSuitDescriptByCid(cid);
        }
        else
        {
            Dictionary<string, string> suitVal = DataSingleton<SuitMgr>.instance.GetValuesById(suitId);
            string[] proLevel1 = suitVal["property" + index].Split('&');
            string tier1Text = string.Format("{0}+{1}", DataSingleton<LocalizationMgr>.instance.GetValue(proLevel1[0]), proLevel1[1]);
            string[] proLevel2 = suitVal[SuitKey.property_suit2.ToString()].Split('&');
            string tier2Text = string.Format("{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(proLevel2[0]), float.Parse(proLevel2[1]) * 100);
            string[] proLevel3 = suitVal[SuitKey.property_suit3.ToString()].Split('&');
            string tier3Text = string.Format("{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(proLevel3[0]), float.Parse(proLevel3[1]) * 100);
            string[] proLevel4 = suitVal[SuitKey.property_suit4.ToString()].Split('&');
            string tier4Text = string.Format("{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(proLevel4[0]), float.Parse(proLevel4[1]) * 100);
            string[] proLevel5 = suitVal[SuitKey.property_suit5.ToString()].Split('&');
            string tier5Text = string.Format("{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(proLevel5[0]), float.Parse(proLevel5[1]) * 100);
            suitDescript = string.Format("{0}{1}\n{2} {3}\n{4} {5}", GetSuitDescriptHead(eid, suitVal[SuitKey.name.ToString()]),
                GetSuitDescriptColor(tier1Text, eid, 1), GetSuitDescriptColor( tier2Text, eid, 2), GetSuitDescriptColor(tier3Text, eid, 3),
                GetSuitDescriptColor( tier4Text, eid, 4), GetSuitDescriptColor(tier5Text, eid, 5));
        }
        return suitDescript;
    }

    /// <summary>
    /// Shows "name(n/5)", green once the wearer has at least one piece of the suit and white
    /// otherwise; an unworn item shows 0/5.
    /// </summary>
    public string GetSuitDescriptHead(string eid, string suitName)
    {
        int suitPieces = GetSuitNum(eid);
        if (suitPieces > 0)
        {
			return Tools.TargetColorText("00ff00", string.Format("{0}({1}/5)", suitName, suitPieces));
        }
        return Tools.TargetColorText("ffffff", string.Format("{0}({1}/5)", suitName, suitPieces));
    }

    /// <summary>
    /// Tier 1 gets a "：" prefix so it follows the header, and the others get "[n]". A tier is green
    /// when the wearer's piece count reaches n and white when the item is unworn or short. Example:
    /// 3 pieces turns tiers 1–3 green.
    /// </summary>
    public string GetSuitDescriptColor(string des, string eid, int suitNum)
    {
        //第一个特殊添加标记，减少易读文本长度
        if (suitNum != 1)
			des = string.Format("[{0}]{1}", suitNum, des);
		else
			des = string.Format("：{0}", des);
		Dictionary<string, string> euipVal = GetValuesById(eid);
        string suitId = euipVal[UserEquipKey.suit.ToString()];
        string rid = euipVal[UserEquipKey.rid.ToString()];
		
        if (rid == "0")
        {
			return Tools.TargetColorText("ffffff", des);
        }

        var eids = GetEuipsOfHero(rid);
        int suitPieces = GetSuitNum(eid);
        if(suitPieces >= suitNum)
        {
            return Tools.TargetColorText("00ff00", des);
        }
        return Tools.TargetColorText("ffffff", des);
    }

    public int GetSuitNum(string eid)
    {
        int suitPieces = 0;
		// PvP is detected by whether the PvP store knows the id, which decides which hero's item
		// list is searched.
		bool ispvp = DataSingleton<PvpUserEquipMgr>.instance.HasID(eid);
		Dictionary<string, string> euipVal = GetValuesById(eid);
        string suitId = euipVal[UserEquipKey.suit.ToString()];
        string rid = euipVal[UserEquipKey.rid.ToString()];
        // An unworn item counts 0 pieces. Otherwise every item on the same hero with an equal suit
        // id is counted, the item itself included.
        if (rid == "0")
        {
            return suitPieces;
        }

		var eids = GetEuipsOfHero(rid, ispvp);
        for (int i = 0; i < eids.Count; i++)
        {
            Dictionary<string, string> euipVal2 = GetValuesById(eids[i]);
            string suitId2 = euipVal2[UserEquipKey.suit.ToString()];
            if (suitId2 == suitId)
            {
                suitPieces++;
            }
        }
        return suitPieces;
    }

    /// <summary>
    /// Returns null for an empty id, this store's row when present, and otherwise whatever
    /// PvpUserEquipMgr returns. Callers in this class that use it, such as the suit helpers,
    /// therefore work for PvP ids without an isPvp flag.
    /// </summary>
    public override Dictionary<string, string> GetValuesById(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        if (idDataDic.ContainsKey(id))
        {
            return idDataDic[id];
        }
        else
        {
			return DataSingleton<PvpUserEquipMgr>.instance.GetValuesById(id);
		}
    }

    /// <summary>
    /// With suit "0" only the colored base name is returned; otherwise "·" plus the suit name from
    /// SuitMgr is appended before coloring.
    /// </summary>
    public string GetColorEquipNameWithSuit(string eid, bool isPvp)
    {
        string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString(), isPvp);
        string name = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.name.ToString());
        string suitId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.suit.ToString(), isPvp);
        if (suitId == "0")
        {
            return DataSingleton<EquipMgr>.instance.GetColorName(cid, name);
        }
        string suitName = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(suitId, SuitKey.name + "");
        name += "·" + suitName;
        return DataSingleton<EquipMgr>.instance.GetColorName(cid, name);
    }

    /// <summary>
    /// UserRolesMgr.IsPvp picks the store searched. The result is the ids worn by hid whose soul is
    /// active for that wearer, and an empty hid gives an empty list.
    /// </summary>
    public List<string> GetSoulEidList(string hid)
    {
        List<string> soulEidList = new List<string>();
        if (string.IsNullOrEmpty(hid))
        {
            return new List<string>();
        }
        bool isPvp = DataSingleton<UserRolesMgr>.instance.IsPvp(hid);
        Dictionary<string, Dictionary<string, string>> equips = !isPvp ? DataSingleton<UserEquipMgr>.instance.IdDataDic : DataSingleton<PvpUserEquipMgr>.instance.IdDataDic;
        foreach (Dictionary<string, string> equipData in equips.Values)
        {
            if (equipData[UserEquipKey.rid.ToString()] == hid)
            {
                string eid = equipData[UserEquipKey.id.ToString()];
                if (DataSingleton<UserEquipMgr>.instance.IsActiveSoul(eid, isPvp))
                {
                    soulEidList.Add(eid);
                }
            }
        }
        return soulEidList;
    }

    //到一个英雄部位上在用的装备ID
    public string GetEquipOfHero(string hid, string component)
    {
        var equips = idDataDic.Values;
        foreach (Dictionary<string, string> equipData in equips)
        {
            string eid = equipData[UserEquipKey.id.ToString()];
            string cid = equipData[UserEquipKey.cid.ToString()];
            string erid = equipData[UserEquipKey.rid.ToString()];
            string comp = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString());
            if (erid == hid && comp == component)
            {
                return eid;
            }
        }
        return null;
    }

    //英雄身上的装备，pvp或者pve都可用
    public List<string> GetEuipsOfHero(string hid, bool isPvp = false)
    {
        List<string> eids = new List<string>();
        var equips = !isPvp ? idDataDic.Values : DataSingleton<PvpUserEquipMgr>.instance.IdDataDic.Values;
        foreach (Dictionary<string, string> equipData in equips)
        {
            string eid = equipData[UserEquipKey.id.ToString()];
            string erid = equipData[UserEquipKey.rid.ToString()];
            if (erid == hid)
            {
                eids.Add(eid);
            }
        }

        return eids;
    }

    /// <summary>
    /// Star is stored as an integer and returned divided by 10, e.g. "7" gives 0.7 and "10", where
    /// star-up stops, gives 1.0.
    /// </summary>
    public float GetStarLv(string eid, bool isPvp = false)
    {
        var equips = !isPvp ? idDataDic : DataSingleton<PvpUserEquipMgr>.instance.IdDataDic;
        return int.Parse(equips[eid][UserEquipKey.star + ""]) / 10f;
    }

    #endregion

}

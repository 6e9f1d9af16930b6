/*
 * Level table from type_level.txt with rows keyed "1", "2" and so on. Each experience column holds
 * the amount needed to leave that level, and a "0" marks the last level for that column. Level
 * lookups add these amounts until the running sum passes the given experience; totals sum the rows
 * below a level; progress values combine both. Equipment and skill helpers first map a color,
 * component or slot index to a column, and bag, stamina, talent and hero limits read other columns
 * of a level's row.
 */
using System.Collections.Generic;
using System;


/// <summary>
/// 经验
/// </summary>
public class ExpMgr : DataSingleton<ExpMgr>
{
    /// <summary>
    /// Per-column cache of max levels, keyed by column name.
    /// </summary>
    Dictionary<string, int> MaxLevel = new Dictionary<string, int>();
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_level.txt");
    }

    /// <summary>
    /// 获取主角等级
    /// </summary>
    public int GetUserLevel(int exp)
    {
        return GetLevelByExp(exp, ExpKey.userExp);
    }

    public int GetEquipUpLimit()
    {
        int result = 0;
        // The user's stored experience becomes a level, whose bagMax is added to the current VIP
        // row's extraBackpack.
        int a = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
        string level = DataSingleton<ExpMgr>.instance.GetUserLevel(a).ToString();
        int bagMax = int.Parse(_GetValueByPropertyName(level, ExpKey.bagMax));
        int vip = DataSingleton<VipMgr>.instance.VipLevel();
        int vipextra = int.Parse(DataSingleton<VipMgr>.instance._GetValueByPropertyName(vip.ToString(), VipKey.extraBackpack));
        result = bagMax + vipextra;
        return result;
    }
    public int GetEquipUpLimitBylevel(int Level)
    {
        int result = 0;
        string level = Level.ToString();
        int bagMax = int.Parse(_GetValueByPropertyName(level, ExpKey.bagMax));
        int vip = DataSingleton<VipMgr>.instance.VipLevel();
        int vipextra = int.Parse(DataSingleton<VipMgr>.instance._GetValueByPropertyName(vip.ToString(), VipKey.extraBackpack));
        result = bagMax + vipextra;
        return result;
    }

    /// <summary>
    /// 获取英雄等级
    /// </summary>
    public int GetHeroLevel(int exp)
    {
        return GetLevelByExp(exp, ExpKey.heroExp);
    }

    /// <summary>
    /// 获取该经验条件的等级LV
    /// </summary>
    public int GetLevelByExp(int exp, ExpKey expKey)
    {
        // Only column names containing "Exp" are accepted; skill gold columns log and return 0.
        if (!expKey.ToString().Contains("Exp"))
        {
            Debuger.LogError("Exp Type Error");
            return 0;
        }
        int result = 1;
        int expAddValue = 0;
        // With values 100, 200, 0: exp 50 gives 1; exp 250 gives 2, because the sum 300 passes it;
        // exp 350 reaches the "0" row and gives 3. If the table ends before either happens, the
        // result stays 1.
        for (int i = 1; i <= idDataDic.Count; i++)
        {
            int value = 0;
            // An unparseable cell is logged and counts as 0, which ends the scan at that row
            // unless the sum already passes exp.
            if (!int.TryParse(idDataDic[i + string.Empty][expKey + string.Empty], out value))
            {
                Debuger.LogError("Parsse Exp Error, id:" + i + " expKey:" + expKey.ToString());
            }
            expAddValue += value;
            if (expAddValue > exp)
            {
                result = i;
                break;
            }
            else if (value == 0)
            {
                return i;
            }
        }
        return result;
    }
    /// <summary>
    ///  英雄体力
    /// </summary>
    /// <param name="OldLevel"></param>
    /// <param name="NewLevel"></param>
    /// <returns></returns>
    public int GetPowerByLevelUp(int OldLevel, int NewLevel)
    {
        int addValue = 0;
        // Adds lvmanual for rows whose level column is above OldLevel and at most NewLevel, so 3
        // to 5 counts levels 4 and 5; equal levels give 0.
        foreach (KeyValuePair<string, Dictionary<string, string>> item in IdDataDic)
        {
            if (int.Parse(item.Value[ExpKey.level.ToString()].ToString()) > OldLevel && int.Parse(item.Value[ExpKey.level.ToString()].ToString()) <= NewLevel)
            {
                addValue += int.Parse(item.Value[ExpKey.lvmanual.ToString()]);
            }
        }
        return addValue;
    }

    /// <summary>
    ///  英雄天赋点
    /// </summary>
    public int GetTalpotByLevelUp(int OldLevel, int NewLevel)
    {
        int addValue = 0;
        // Same range rule as the stamina sum, adding talentPoint.
        foreach (KeyValuePair<string, Dictionary<string, string>> item in IdDataDic)
        {
            if (int.Parse(item.Value[ExpKey.level.ToString()].ToString()) > OldLevel && int.Parse(item.Value[ExpKey.level.ToString()].ToString()) <= NewLevel)
            {
                addValue += int.Parse(item.Value[ExpKey.talentPoint.ToString()]);
            }
        }
        return addValue;
    }


    /// <summary>
    /// 获取装备的等级
    /// </summary>
    public int GetEquipLevel(int exp, int color, int component)
    {
        ExpKey expKey = GetEquipExpKey(color, component);
        return GetLevelByExp(exp, expKey);
    }

    public ExpKey GetEquipExpKey(int color, int component)
    {
        // Component 1 selects the weapon columns and any other component the plain ones; a color
        // outside 1 to 5 is logged and falls back to whiteExp.
        ExpKey expKey = ExpKey.whiteExp;
        if (color < 1 || color > 5)
        {
            Debuger.LogError("Weapon Color Error");
        }
        if (component == 1)
        {
            if (color == 1)
            {
                expKey = ExpKey.weaponWhiteExp;
            }
            else if (color == 2)
            {
                expKey = ExpKey.weaponGreenExp;
            }
            else if (color == 3)
            {
                expKey = ExpKey.weaponBlueExp;

            }
            else if (color == 4)
            {
                expKey = ExpKey.weaponPurpleExp;

            }
            else if (color == 5)
            {
                expKey = ExpKey.weaponOrangeExp;
            }
        }
        else
        {
            if (color == 1)
            {
                expKey = ExpKey.whiteExp;
            }
            else if (color == 2)
            {
                expKey = ExpKey.greenExp;
            }
            else if (color == 3)
            {
                expKey = ExpKey.blueExp;

            }
            else if (color == 4)
            {
                expKey = ExpKey.purpleExp;

            }
            else if (color == 5)
            {
                expKey = ExpKey.orangeExp;
            }
        }
        return expKey;
    }

    /// <summary>
    /// 获取升级到当前指定等级所需总经验
    /// </summary>
    public int GetTotalExpByType(int Level, ExpKey expKey)
    {
        int TotalExp = 0;
        // Sums rows 1 to Level-1, the experience at which Level starts: values 100, 200 give 300
        // for level 3. Missing ids are skipped, and Level 1 or below gives 0.
        for (int i = 1; i < Level; i++)
        {
            if (!idDataDic.ContainsKey(i.ToString() + string.Empty))
            {
                continue;
            }
            int exp = int.Parse(idDataDic[i.ToString() + string.Empty][expKey + string.Empty]);
            TotalExp += exp;
        }
        return TotalExp;
    }

    /// <summary>
    /// 获取指定经验类型最大经验值
    /// </summary>
    /// <param name="expKey"></param>
    /// <returns></returns>
    public int GetMaxExpByType(ExpKey expKey)
    {
        // The "0" row itself adds nothing; a column without "0" has max level 0 and gives 0.
        int maxLevel = GetMaxLevel(expKey);
        return GetTotalExpByType(maxLevel, expKey);
    }

    /// <summary>
    /// 获取指定装备的最大经验值
    /// </summary>
    public int GetEquipMaxExp(int color, int component)
    {
        ExpKey expKey = GetEquipExpKey(color, component);
        return GetMaxExpByType(expKey);
    }

    /// <summary>
    /// 获取增量经验
    /// </summary>
    public int GetDeltaExp(int exp, ExpKey expKey)
    {
        int delatExp = 0;
        int currLevel = 0;
        // Hero experience uses the hero level; any other key takes its level from the user column,
        // while the subtraction uses the passed column. With heroExp values 100, 200, 0 and exp
        // 250, level 2 starts at 100, giving 150.
        if (expKey == ExpKey.heroExp)
        {
            currLevel = GetHeroLevel(exp);
        }
        else
        {
            currLevel = GetUserLevel(exp);
        }
        int oldTotalExp = GetTotalExpByType(currLevel, expKey);
        delatExp = exp - oldTotalExp;
        return delatExp;
    }

    /// <summary>
    /// 获取单级升级所需经验
    /// </summary>
    public int GetExpByLevel(int level, ExpKey expKey)
    {
        int result = 0;
        // Returns the column of the row whose id equals level, or 0 if none does.
        foreach (KeyValuePair<string, Dictionary<string, string>> item in IdDataDic)
        {
            if (item.Key.ToString() == level.ToString())
            {
                result = int.Parse(item.Value[expKey.ToString()]);
            }
        }
        return result;
    }
    public int GetTotalExpByLevel(int level, ExpKey expKey)
    {
        int result = 0;
        // Includes the row equal to level, unlike GetTotalExpByType: values 100, 200 with level 2
        // give 300. Every row id is parsed as int.
        foreach (KeyValuePair<string, Dictionary<string, string>> item in IdDataDic)
        {
            int list = int.Parse(item.Key.ToString());
            if (list <= level)
            {
                result += int.Parse(item.Value[expKey.ToString()]);
            }
        }
        return result;
    }
    /// <summary>
    /// 通过等级获取经验
    /// </summary>
    public int GetExpByLevel(int level)
    {
        int exp = 0;
        // Gives the largest hero experience still at that level: values 100, 200 with level 2 give
        // 299, which GetHeroLevel maps back to 2; level 0 gives -1.
        for (int i = 0; i < level; i++)
        {
            exp += GetExpByLevel(i + 1, ExpKey.heroExp);
        }
        return exp - 1;
    }

    /// <summary>
    /// 获取指定经验类型最大等级
    /// </summary>
    public int GetMaxLevel(ExpKey expKey)
    {
        int result = 0;
        if (MaxLevel.ContainsKey(expKey.ToString()))
        {
            return MaxLevel[expKey.ToString()];
        }
        // The first row whose cell is "0" is cached and returned; a column without "0" returns 0
        // uncached.
        for (int i = 1; i <= idDataDic.Count; i++)
        {
            if (idDataDic[i + string.Empty][expKey + string.Empty] == "0")
            {
                result = i;
                MaxLevel.Add(expKey.ToString(), i);
                return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取经验进度参数(当前经验现状Left/满级经验Right)
    /// </summary>
    public void GetExpProgressValues(int exp, ExpKey expKey, out int leftExp, out int rightExp)
    {
        leftExp = 0;
        rightExp = 0;

        int currLevel = GetLevelByExp(exp, expKey);
        // At max level the bar is full, both values taking the row below max. Otherwise the right
        // value is the current row minus 1 and the left is experience within the level: values
        // 100, 200, 0 with exp 250 give right 199 and left 150.
        if (currLevel == GetMaxLevel(expKey))
        {
            rightExp = GetExpByLevel(currLevel - 1, expKey);
            leftExp = rightExp;
        }
        else
        {
            rightExp = GetExpByLevel(currLevel, expKey) - 1;
            leftExp = exp - GetTotalExpByType(currLevel, expKey);
        }

    }

    /// <summary>
    /// 获取指定装备等级最大值
    /// </summary>
    public int GetEquipMaxLevel(int color, int component)
    {
        ExpKey expKey = GetEquipExpKey(color, component);
        return GetMaxLevel(expKey);
    }

    /// <summary>
    /// 根据技能栏位设置类型
    /// </summary>
    public ExpKey GetSkillTypeByIndex(int index)
    {
        // Slots 1 and 2 map to white, 3 to green, 4 to blue, 5 to purple, and 6 or above to
        // orange; 0 or below logs and uses white.
        if (index == 1 || index == 2)
        {
            return ExpKey.skillwhitegold;
        }
        else if (index == 3)
        {
            return ExpKey.skillgreengold;
        }
        else if (index == 4)
        {
            return ExpKey.skillbluegold;
        }
        else if (index == 5)
        {
            return ExpKey.skillpurplegold;
        }
        else if (index >= 6)
        {
            return ExpKey.skillorangegold;
        }
        else
        {
            Debuger.LogError("Skill Type Error!");
            return ExpKey.skillwhitegold;
        }
    }

    /// <summary>
    /// 获取技能升级消耗
    /// </summary>
    public int GetSkillLevelUpPrice(string hid, int skillIndex, int level, string skillId)
    {
        // A price is read only when the slot's stored skill level is above 0 and below limitLv.
        // The skill's costGoldRule names the column and the level argument picks the row;
        // otherwise the result is 0.
        if (skillIndex > 6 || skillIndex < 1)
        {
            Debuger.LogError("GetSkillLevelUpPrice: index error");
            return 0;
        }
        int result = 0;
        ExpKey expKey = GetSkillTypeByIndex(skillIndex);
        int[] skillsLevel = DataSingleton<UserRolesMgr>.instance.GetSkillLevels(hid, false);
        int nowSkillLevel = skillsLevel[skillIndex - 1];
        if (nowSkillLevel > 0 && nowSkillLevel < GetMaxSkillLevel(skillId))
        {
            string key = string.Empty;
            if (Tools.isHaloSkill(skillId))
            {
                key = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.costGoldRule + string.Empty);
            }
            else
            {
                key = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.costGoldRule + string.Empty);
            }
            result = int.Parse(_GetValueByPropertyName(level + string.Empty, key));
        }
        return result;
    }

    /// <summary>
    /// 获取技能最高等级
    /// </summary>
    public int GetMaxSkillLevel(string skillId)
    {
        int result = 0;
        // Halo skills read limitLv from HaloMgr and all others from SkillDataMgr.
        if (Tools.isHaloSkill(skillId))
        {
            result = int.Parse(DataSingleton<HaloMgr>.instance._GetValueByPropertyName(skillId, HaloKey.limitLv + string.Empty));
        }
        else
        {
            result = int.Parse(DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.limitLv + string.Empty));
        }
        return result;

    }

    /// <summary>
    /// 最高英雄等级
    /// </summary>
    public int GetHeroMaxLevel()
    {
        // The user's level is the row id, and a level without a row throws on lookup.
        int level = DataSingleton<UserMgr>.instance.GetLevel();
        string id = IdDataDic[level.ToString()][ExpKey.heroMaxLevel.ToString()];
        return int.Parse(id);
    }
}

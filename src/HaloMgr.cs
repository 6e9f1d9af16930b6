/*
 * Reads halo rows from type_halo.txt and turns them into hero or skill effects. HaloToHeroData and
 * GainBuffTypeToRoleType translate halo columns into role attribute keys. SetHaloToSkill finds the
 * skill a halo targets through getSkillDataByHalo and hands paired attribute names and halo values
 * to SkillDataMgr.SetBuffValue. GetHeroAddLevel sums per-star level bonuses stored in a single
 * row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HaloMgr : DataSingleton<HaloMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_halo.txt");
    }

    //只取键值对,不修改数据
    public Dictionary<string,string> HaloToHeroData(string haloId)
    {
        Dictionary<string, string> haloData = new Dictionary<string, string>();
        // Only halos whose sId is "1" yield an entry, keyed by the attr1 value with attr4 as its
        // value; any other halo gives an empty dictionary.
        string skillIdType = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(haloId,HaloKey.sId+string.Empty);
        if(skillIdType == "1"){
            string key = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(haloId,HaloKey.attr1+string.Empty);
            string value = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(haloId,HaloKey.attr4+string.Empty);
            haloData.Add(key,value);
        }
        return haloData;
    }

    /// <summary>
    /// Maps buff codes "0" to "12" to role attribute key names, e.g. "5" gives the cri key; any
    /// other code returns an empty string.
    /// </summary>
    public string GainBuffTypeToRoleType(string gainType) {
        string roleKey=string.Empty;
        if (gainType == "0")
        {
            roleKey = RoleKey.attBase + string.Empty;
        }
        else if (gainType == "1")
        {
            roleKey = RoleKey.defBase + string.Empty;
        }
        else if (gainType == "2")
        {
            roleKey = RoleKey.magicStr + string.Empty;
        }
        else if (gainType == "3")
        {
            roleKey = RoleKey.wisBase + string.Empty;

        }
        else if (gainType == "4")
        {
            roleKey = RoleKey.evaBase + string.Empty;

        }
        else if (gainType == "5")
        {
            roleKey = RoleKey.cri + string.Empty;

        }
        else if (gainType == "6")
        {
            roleKey = RoleKey.breakArm + string.Empty;

        }
        else if (gainType == "7")
        {
            roleKey = RoleKey.harmReduce + string.Empty;

        }
        else if (gainType == "8")
        {
            roleKey = RoleKey.suckBlood + string.Empty;

        }
        else if (gainType == "9")
        {
            roleKey = RoleKey.cureAdd + string.Empty;

        }
        else if (gainType == "10")
        {
            roleKey = RoleKey.attSpe + string.Empty;

        }
        else if (gainType == "11")
        {
            roleKey = RoleKey.spe + string.Empty;

        }
        else if (gainType == "12")
        {
            roleKey = RoleKey.hpBase + string.Empty;

        }
        return roleKey;
    }

    // 获取光环对应的那个技能数据
    public SkillData getSkillDataByHalo(string Hcid, SkillData[] skillList, string haloId,bool IsNoChangeModel)
    {
        // The halo's IsSelfPerperty column holds the id of the skill it affects. "0" means no
        // skill; otherwise the first non-null skill in the array with that skillID is returned, or
        // null if none has it.
        string idOfSkill = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(haloId, HaloKey.IsSelfPerperty);
        if(idOfSkill=="0"){
            return null;
        }
        for (int i = 0, iMax = skillList.Length; i < iMax; ++i)
        {
            if (skillList[i] != null && skillList[i].skillID == idOfSkill)
            {
                return skillList[i];
            }
        }

        return null;
    }

    /// ///用光环的数据影响光环对应的技能
    ///  <param name="Hcid">角色？</param>
    ///  <param name="skillList">拥有的所有技能</param>
    ///  <param name="haloId">光环Id</param>
    public void SetHaloToSkill(string Hcid, SkillData[] skillList, string haloId, bool IsNoChangeModel, int HaloLv)
    {
        if (string.IsNullOrEmpty(haloId))
        {
            Debuger.LogError("SetHaloToSkill haloid is null");
            return;
        }
        // sId selects a SkillAttri row whose fieldName names the SkillData field to change. An sId
        // other than "1" acts only on fields other than IsGainBuffs, and sId "1" acts only on
        // IsGainBuffs, so other combinations change nothing.
        string skillIdType = DataSingleton<HaloMgr>.instance._GetValueByPropertyName(haloId, HaloKey.sId + string.Empty);
        SkillData  skillDate= getSkillDataByHalo (Hcid, skillList, haloId,IsNoChangeModel);
        if (skillDate == null)
        {
            return;
        }
		if (skillIdType != "1")
        {
			string fieldName = DataSingleton<SkillAttriMgr>.instance._GetValueByPropertyName(skillIdType, SkillAttriKey.fieldName + string.Empty);
            object val = null;
            if (fieldName != "IsGainBuffs")
            {
                // A fieldName that names no public field of SkillData makes GetField return null,
                // and this line then throws.
                val = typeof(SkillData).GetField(fieldName).GetValue(skillDate);
            }
            List<string> slp = new List<string>();
            List<string> hlp = new List<string>();
            // Builds two parallel lists for attributes 1 to 5, skipping any index where the
            // SkillAttri name or the halo value is empty, so entries stay paired by position; e.g.
            // an empty halo attr2 leaves indices 1 and 3 to 5.
            for (int i = 1; i <= 5; ++i)
            {
                string attr = _GetValueByPropertyName(haloId, "attr" + i);
                string actualAttr = DataSingleton<SkillAttriMgr>.instance._GetValueByPropertyName(skillIdType, "attr"+i);
                if (!string.IsNullOrEmpty(actualAttr) && !string.IsNullOrEmpty(attr))
                {
                    slp.Add (actualAttr);
                    hlp.Add (attr);
                }
            }
            //如果光环有概率属性，添加概率
            slp.Add ("Probability");
            // Probability is paired with value 1 and appended unconditionally, so SetBuffValue
            // always receives at least one pair.
            hlp.Add ("1");

			if (fieldName != "IsGainBuffs")
			{
                DataSingleton<SkillDataMgr>.instance.SetBuffValue(skillDate, fieldName, slp, hlp, false, HaloLv, haloId);
			}
        }
        else
        {
			string fieldName = DataSingleton<SkillAttriMgr>.instance._GetValueByPropertyName(skillIdType, SkillAttriKey.fieldName + string.Empty);
            if (fieldName == "IsGainBuffs")
            {

                List<string> slp = new List<string>();
                List<string> hlp = new List<string>();
                for (int i = 1; i <= 5; ++i)
                {
                    string attr = _GetValueByPropertyName(haloId, "attr" + i);
                    string actualAttr = DataSingleton<SkillAttriMgr>.instance._GetValueByPropertyName(skillIdType, "attr" + i);
                    if (!string.IsNullOrEmpty(actualAttr) && !string.IsNullOrEmpty(attr))
                    {
                        slp.Add(actualAttr);
                        hlp.Add(attr);
                    }
                }
                //如果光环有概率属性，添加概率
                slp.Add("Probability");
                hlp.Add("1");

                if (fieldName == "IsGainBuffs")
                {
                    DataSingleton<SkillDataMgr>.instance.SetBuffValue(skillDate, fieldName, slp, hlp, false, HaloLv,haloId);
                }
            }
        }
    }

    //获取光环加的级数
    public int GetHeroAddLevel(string starLv)
    {
        // Row "19999" stores attr4 as '&'-separated bonuses, where element i applies from star
        // level 6+i upward. For example, "1&2&3" with starLv "7" sums 1+2 = 3, and a star level
        // below 6 gives 0. Non-numeric values throw.
        string[] levels = idDataDic["19999"][HaloKey.attr4 + string.Empty].Split('&');
        int curlv = 0;
        for (int i = 0; i < levels.Length; i++)
        {
            if (int.Parse(starLv) < 6 + i)
            {
                continue;
            }
            curlv += int.Parse(levels[i]);
        }
        return curlv;
    }
}

/*
 * Loads the team talent skill table, where each row id is the pairing cid followed by a two-digit
 * level. GetData and GetIdByCid build that id, and GetMaxLevel counts a cid's rows to cap the
 * level.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalentSkillMgr : DataSingleton<TalentSkillMgr>
{

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_talentSkill.txt");
    }
    /// <summary>
    /// Tav队伍技能读取
    /// </summary>
    /// <param name="cid">凑对CID</param>
    /// <param name="level">技能等级</param>
    public Dictionary<string, string> GetData(string cid, int level)
    {

        Dictionary<string, string> temp = new Dictionary<string, string>();
        string id = string.Empty;
        int maxLevel = GetMaxLevel(cid);



        // Level 0 reads the level-1 row, cid + "01", without checking that it exists.
        if (level == 0)
        {
            id = cid + "01";
        }
        else
        {
            

            //level超出最大等级时取最大等级
            if (level > maxLevel)
            {
                level = maxLevel;
            }

            // Levels are padded to two digits: cid "105" at level 3 gives "10503", at level 12
            // "10512".
            if (level > 9)
            {
                id = cid + level;
            }
            else
            {
                id = cid + "0" + level;
            }
            // A missing row is logged and the method returns null.
            if (!HasID(id))
            {
                Debuger.LogError("队伍技能ID错误, cid:" + cid + " level:" + level);
                return null;
            }
        }

        temp = GetValuesById(id);
        return temp;
    }

    //根据cid获取该被动技能的属性值
    public string GetTalentSkillValueByCid(string cid, TalentSkillKey keys)
    {
        // Scans every row; the last one enumerated with this cid wins, and no match returns an
        // empty string.
        string value = string.Empty;
        foreach (var item in IdDataDic)
        {
            if (item.Value[TalentSkillKey.cid.ToString()] == cid)
            {
                value = item.Value[keys.ToString()];

            }
        }
        return value;
    }


    /// <summary>
    /// The row count for a cid is used as its top level, which holds only when its levels run from
    /// 01 without gaps.
    /// </summary>
    public int GetMaxLevel(string cid)
    {
        int maxLevel = 0;
        foreach (var item in idDataDic.Values)
        {

            if (item[TalentSkillKey.cid.ToString()] == cid)
                maxLevel++;
        }

        return maxLevel;

    }

    /// <summary>
    /// Uses the same two-digit padding as GetData: level 7 appends "07".
    /// </summary>
    public string GetIdByCid(string talentId,int level)
    {
        return talentId + (level < 10 ? "0" + level : level.ToString() + string.Empty);
    }
}

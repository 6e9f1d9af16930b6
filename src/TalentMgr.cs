/*
 * Loads the talent table and derives upgrade costs and summed awakening bonuses from it together
 * with the player's talent levels in UserTalentMgr. Talents with three-character ids are treated
 * as awakening talents.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalentMgr : DataSingleton<TalentMgr>
{
    public override void InitData()
    {
        base.InitData();

        // In play mode the table loads with LoadDataSyn; outside play mode it is read from the
        // DataTxt resource path with LoadData.
        if (Application.isPlaying)
        {
            LoadDataSyn("type_talent.txt");
        }
        else
        {
            LoadData("DataTxt/type_talent", false);
        }
    }


    /// <summary>
    /// Returns the stars needed to raise talent id from its current level, taken from a five-value
    /// upLvNeed list.
    /// </summary>
    public int GetUpLevelNeedStar(string id)
    {
        int need = 0;
        int talentLevel = UserTalentMgr.instance.GetTalentLevel(id, null);
        string upLvNeed = _GetValueByPropertyName(id, TalentKey.upLvNeed.ToString());
        string[] tempKeyVal = upLvNeed.Split(',');
        // A list without exactly five values is logged and costs 0.
        if (tempKeyVal.Length != 5)
        {
            Debuger.LogError("天赋升级所需星级错误:"+id);
            return 0;
        }

        // Level 5 or above needs nothing more.
        if (talentLevel >= 5)
        {
            return 0;
        }
        // The current level indexes the list: "1,2,3,4,5" at level 2 returns 3.
        need = int.Parse(tempKeyVal[talentLevel]);
        return need;
    }



    /// <summary>
    /// 获取一二阶 觉醒的属性加成
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> GetAwakeProperty()
    {
        Dictionary<string, string> temp = new Dictionary<string, string>();
        foreach (var item in IdDataDic.Values)
        {
            string talentId = item[TalentKey.id.ToString()];
            string showType = item[TalentKey.risetype.ToString()];
            string talentName = item[TalentKey.name.ToString()];
            // Only three-character talent ids contribute.
            if (talentId.Length == 3)
            {
                int talentLevel = UserTalentMgr.instance.GetTalentLevel(talentId, null);
                string valName = item[TalentKey.type.ToString()];
                // The type column "x&key" names the bonus key after the "&"; rows without "&" are
                // ignored.
                if (valName.Contains("&"))
                {
                    string key = valName.Split('&')[1];
                    float value = 0;
                    if (talentLevel > 0)
                    {
                        string rise = item[TalentKey.rise.ToString()];
                        float star1 = float.Parse(rise.Split('&')[0]);
                        float riseVal = float.Parse(rise.Split('&')[1]);
                        // With rise "5&2" at level 3 the bonus is 5 + (3 - 1) * 2 = 9; level 0
                        // contributes 0.
                        value = star1 + (talentLevel - 1) * riseVal;
                    }

                    // Entries are "value,showType,name"; a repeated key adds to the value and
                    // keeps the first row's showType and name.
                    if (temp.ContainsKey(key))
                    {
                        string oldVal = temp[key];
                        string outVal = oldVal.Split(',')[0];
                        float outValFormat = float.Parse(outVal);
                        temp[key] = (outValFormat + value).ToString() + oldVal.Substring(outVal.Length);
                    }
                    else
                    {
                        temp.Add(key, value.ToString() + "," + showType + "," + talentName);
                    }

                }
            }
        }
        return temp;
    }


    /// <summary>
    /// 判断是否为觉醒
    /// </summary>
    /// <param name="talentId"></param>
    /// <returns></returns>
    public bool IsAwakeStrength(string talentId)
    {
        // Awakening talents are exactly the three-character ids beginning with "1".
        if (talentId.Length == 3 && talentId.StartsWith("1"))
        {
            return true;
        }
        return false;
    }


}

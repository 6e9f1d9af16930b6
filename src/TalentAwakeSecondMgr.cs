/*
 * Loads the second-tier talent awakening table and looks up one column for a given career.
 */
using UnityEngine;

public class TalentAwakeSecondMgr : DataSingleton<TalentAwakeSecondMgr>
{
    
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_talentAwakeSecond.txt");    
    }



    //根据职业获取对应的二阶天赋的觉醒属性
    public string GetAwakeValue(string career,TalentAwakeSecondKey keys)
    {
        // Scans every row, so when several rows share a career the last one enumerated wins; no
        // match returns an empty string.
        string value = string.Empty;
        foreach (var item in IdDataDic)
        {
            if (item.Value[TalentAwakeSecondKey.career.ToString()] == career)
            {
                value = item.Value[keys.ToString()];
            }
        }
        return value;
    }

}

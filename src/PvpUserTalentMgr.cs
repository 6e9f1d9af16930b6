/*
 * Talent rows from match data, read either as one talent's level or as all talents of one user
 * keyed by cid.
 */
using System.Collections.Generic;
public class PvpUserTalentMgr : DataSingleton<PvpUserTalentMgr>
{
    public PvpUserTalentMgr()
    {
    }
    //通过天赋id获取ID等级数据
    public int GetTalentLevel(string uid, string tid)
    {
        // The level is read from the row stored under tid. An absent tid gives level 0.
        if (HasID(tid))
        {
            var lv = int.Parse(_GetValueByPropertyName(tid, UserTalentKey.lv.ToString()));
            return lv;
        }
        return 0;

    }
    public override void ApplyDataBase(List<object> values)
    {
        base.ApplyDataBase(values);
    }
    /// <summary>
    /// 通过玩家id得到玩家所学的天赋
    /// </summary>
    public  Dictionary<string,Dictionary<string, string>> GetTalentDatasByUid(string uid )
    {
        Dictionary<string , Dictionary<string,string>> dict = new Dictionary<string, Dictionary<string, string>>();
        foreach (var item in IdDataDic.Values)
        {
            if (item[PvpUserTalentKey.uid.ToString()]==uid)
            {
                var cid = item[PvpUserTalentKey.cid.ToString()];
                    // Dictionary.Add throws if one user has two rows with the same cid.
                    dict.Add(cid, item);
            }
        }
        return dict;
    }
}

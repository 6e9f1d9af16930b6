/*
 * Loads the level gift table and tracks claimed level rewards as level strings in getRewardList,
 * built from the server replies passed to SetData.
 */
using System;
using System.Collections.Generic;
public class LevelRewardMgr : DataSingleton<LevelRewardMgr>
{
    public object curData;
    public List<string> getRewardList = new List<string>();
    public LevelRewardMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_lvgifts.txt");
    }

    public void SetData(object datas)
    {
        curData = datas;
        Dictionary<string, object> dict = curData as Dictionary<string, object>;
        Dictionary<string, object> data = dict["data"] as Dictionary<string, object>;
        // A reply with data.lv records one claim, added only if absent. Any other reply's
        // data.list is the full claimed set, so the list is cleared and rebuilt from each entry's
        // lv.
        if (data.ContainsKey("lv"))
        {
            string level = data["lv"].ToString();
            if (!getRewardList.Contains(level))
            {
                getRewardList.Add(level);
            }
        }
        else
        {
            getRewardList.Clear();
            List<object> list = data["list"] as List<object>;
            for (int i = 0; i < list.Count; i++)
            {
                Dictionary<string, object> tt = list[i] as Dictionary<string, object>;
                getRewardList.Add(tt["lv"].ToString());
            }
        }
    }

}

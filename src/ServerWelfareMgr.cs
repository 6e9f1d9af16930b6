/*
 * Loads the grade reward table and reports a grade from its id column.
 */
using UnityEngine;

public class ServerWelfareMgr : DataSingleton<ServerWelfareMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_pointGift_gradeReward.txt");
    }
    public int maxGrade()
    {
        int num = 0;
        // Each row overwrites num, so the result is the last enumerated row's id, or 0 when empty.
        foreach (var item in idDataDic.Values)
        {
            num = int.Parse(item["id"]);

        }

        return num;
    }
}

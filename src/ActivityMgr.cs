/*
 * Loads the type_dailyActivity.txt table into this shared data singleton when InitData runs.
 */
using UnityEngine;

public class ActivityMgr : DataSingleton<ActivityMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_dailyActivity.txt");
    }
}

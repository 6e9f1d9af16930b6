/*
 * Loads the type_task.txt table into this shared data singleton when InitData runs.
 */
using UnityEngine;
public class AchieveMgr : DataSingleton<AchieveMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_task.txt");
    }
}

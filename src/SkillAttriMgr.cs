/*
 * Loads the type_skillAttri table into this data singleton during initialization.
 */
using UnityEngine;

public class SkillAttriMgr : DataSingleton<SkillAttriMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_skillAttri.txt");
    }
}

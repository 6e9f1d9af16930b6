/*
 * Data table manager that loads type_moduleOpen_rewards.txt through LoadDataSyn after the base
 * initialisation.
 */
using UnityEngine;

public class ModuleOpenRewardMgr : DataSingleton<ModuleOpenRewardMgr>
{
    public ModuleOpenRewardMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_moduleOpen_rewards.txt");
    }
    
}

/*
 * Loads the hero attack step table from type_heroAtkstep.txt on init.
 */
using UnityEngine;

public class HeroAtkStepMgr : DataSingleton<HeroAtkStepMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_heroAtkstep.txt");
    }
}

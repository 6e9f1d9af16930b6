/*
 * Loads the hero ability table from type_heroAbility.txt on init.
 */
using UnityEngine;

public class HeroAbilityMgr : DataSingleton<HeroAbilityMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_heroAbility.txt");
    }
}

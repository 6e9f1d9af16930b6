/*
 * Loads the first recharge table type_firstPunch.txt after the base initialization.
 */
using UnityEngine;
/**
 * 首充
 * */
public class FirstPayMgr : DataSingleton<FirstPayMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_firstPunch.txt");
    }
}

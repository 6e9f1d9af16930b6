/*
 * Loads the resource recovery table into this singleton on init.
 */
using UnityEngine;

public class ResFindMgr : DataSingleton<ResFindMgr> {

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_resourcerecover.txt");
    }
}

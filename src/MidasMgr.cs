/*
 * After the base setup, loads the relic table. Outside play mode it uses LoadData from
 * DataTxt/type_relic; in play mode it uses LoadDataSyn with type_relic.txt.
 */
using UnityEngine;

public class MidasMgr : DataSingleton<MidasMgr>
{
    public MidasMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
        if(!Application.isPlaying)
            LoadData("DataTxt/type_relic",false);
        else
            LoadDataSyn("type_relic.txt");
    }
    
}
